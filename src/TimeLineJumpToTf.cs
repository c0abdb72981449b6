/*
 * A timeline step that makes one actor jump onto a transform of another thing. decodeConfig reads
 * the step's timeList entry once, and doAction later uses those values to set the jump offset and
 * start the jump. Speed and actSpeed fall back to the map jump values from CommonConfig when the
 * entry leaves them out, so a config without them jumps like a normal map jump.
 */
using UnityEngine;

/**
 * 模式跳跃到目标的某个骨骼位置
 **/
public class TimeLineJumpToTf : TimeLineData
{
    private int speed;
    private int actSpeed;
    private Vector3 pos;
    private Vector3 rot;
    private int dir;
    private int offsetY;
    private int endAct;

    private int tobjId;
    private string bone;  //骨骼名称
    public override void decodeConfig(string configStr, int i)
    {
        base.decodeConfig(configStr, i);

        // Entry i of the act's timeList; tobjId names the thing to land on and bone names the
        // transform to find in it.
        this.tobjId = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "tobjId");
        this.endAct = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "endAct");
        this.bone = LuaConfigUtil.getConfigString(configStr, "timeList", i, "bone");
        this.dir = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "dir");
        this.offsetY = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "offsetY");
        if (LuaConfigUtil.hasConfig(configStr, "timeList", i, "speed"))
        {
            this.speed = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "speed");
        }
        else
        {
            this.speed = CommonConfig.getMapJumpSpeed();
        }

        if (LuaConfigUtil.hasConfig(configStr, "timeList", i, "actSpeed"))
        {
            this.actSpeed = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "actSpeed");
        }
        else
        {
            this.actSpeed = CommonConfig.getMapJumpAcc();
        }
        this.pos = new Vector3();
        // pos and rot are 1-based three-element arrays read as integers, so a config of {10, 0,
        // -5} gives (10, 0, -5).
        this.pos.x =LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos",1);
        this.pos.y = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 2);
        this.pos.z = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 3);
        this.rot = new Vector3();
        this.rot.x = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "rot", 1);
        this.rot.y = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "rot", 2);
        this.rot.z = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "rot", 3);
    }

    /// <summary>
    /// Jumps the target actor to a bone of the tobjId thing. "root" uses the root transform
    /// directly and skips the bone search. Nothing happens when the target thing is not found.
    /// </summary>
    public override void doAction()
    {
        base.doAction();
        AnimalPlayer animalPlayer = getAnimalPlayer(this.targetId);
        if (animalPlayer == null)
        {
            return;
        }

        ThingPlayer to = ThingUtil.instance.getThingById(this.tobjId);
        if (to == null)
        {
            return;
        }


        if (this.bone == "root")
        {
            // rot is treated as Euler angles in degrees, which is what Quaternion.Euler expects.
            animalPlayer.setJumpOffset(this.dir, this.pos, Quaternion.Euler(this.rot));
            animalPlayer.jumpTo(to.root.transform, this.offsetY, this.speed, this.actSpeed, -1, true, false, false, this.endAct);
            return;
        }

        // Searches under the target's root transform for the named bone.
        Transform tf = ContainerUtil.findBoneTransform(to.root.transform, this.bone);

        animalPlayer.setJumpOffset(this.dir, this.pos, Quaternion.Euler(this.rot));
        animalPlayer.jumpTo(tf, this.offsetY, this.speed, this.actSpeed, -1, true, false, false, this.endAct);
    }
}
