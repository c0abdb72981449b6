using System.Collections.Generic;

/// <summary>
/// One step of a cutscene ("act"). The act config act_&lt;id&gt; lists its steps in timeList; each
/// entry names the step type, the thing it acts on (targetId) and when it runs (time, ms after the
/// start), and the subclasses read their own fields in decodeConfig. decodeTimeList builds the
/// steps of an act and play schedules one on the frame timer.
/// </summary>
public class TimeLineData
{
    public const int ADD_CAM_EFFECT = 1;
    public const int REMOVE_CAM_EFFECT = 2;
    public const int ADD_EFFECT = 3;
    public const int REMOVE_EFFECT = 4;
    public const int COLLECT = 5;
    public const int DISPOSE_OBJ = 6;
    public const int JUMP_POINT = 7;
    public const int JUMP_TO_TF = 8;
    public const int LUA_EVENT = 9;
    public const int END = 10;

    public long targetId;
    public int type;
    public int time;

    /// <summary>
    /// Reads entry i (1-based) of configStr's timeList.
    /// </summary>
    public virtual void decodeConfig(string configStr, int i)
    {
        type = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "type");
        targetId = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "targetId");
        time = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "time");
    }

    public virtual void doAction()
    {
    }

    public AnimalPlayer getAnimalPlayer(long id)
    {
        return ThingUtil.instance.getThingById(id) as AnimalPlayer;
    }

    /// <summary>
    /// Runs doAction once, time ms from now.
    /// </summary>
    public void play()
    {
        FrameTimerManager.getInstance().delayCall(time / 1000f, onTime);
    }

    public void stop()
    {
        FrameTimerManager.getInstance().removeCallback(onTime);
    }

    private void onTime(float deltaTime = 0f)
    {
        doAction();
    }

    /// <summary>
    /// The step class for a timeList type, or null for an unknown type.
    /// </summary>
    public static TimeLineData create(int type)
    {
        switch (type)
        {
            case ADD_CAM_EFFECT: return new TimeLineAddCamEffect();
            case REMOVE_CAM_EFFECT: return new TimeLineRemoveCamEffect();
            case ADD_EFFECT: return new TimeLineAddEffect();
            case REMOVE_EFFECT: return new TimeLineRemoveEffect();
            case COLLECT: return new TimeLineCollect();
            case DISPOSE_OBJ: return new TimeLineDisposeObj();
            case JUMP_POINT: return new TimeLineJumpPoint();
            case JUMP_TO_TF: return new TimeLineJumpToTf();
            case LUA_EVENT: return new TimeLineLuaEvent();
            case END: return new TimeLineEnd();
        }
        return null;
    }

    /// <summary>
    /// Builds every step of an act config (for example "act_3") in timeList order, skipping entries
    /// of an unknown type.
    /// </summary>
    public static List<TimeLineData> decodeTimeList(string configStr)
    {
        List<TimeLineData> list = new List<TimeLineData>();
        int len = LuaConfigUtil.getConfigLen(configStr, "timeList");
        for (int i = 1; i <= len; i++)
        {
            TimeLineData step = create(LuaConfigUtil.getConfigInt(configStr, "timeList", i, "type"));
            if (step != null)
            {
                step.decodeConfig(configStr, i);
                list.Add(step);
            }
        }
        return list;
    }
}
