/*
 * Spaces out queued callbacks in time through one shared instance. addDelayCall puts a callback
 * into one of two lists and registers a tick with FrameTimerManager. On each tick onFrame runs at
 * most the head of each list, and only once that list's own interval has passed since its last
 * run. removeDelayCall only marks entries, and onFrame sweeps marked entries after running.
 * dispose empties both lists and unregisters the tick, and start registers it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DelayManager
{
    private static DelayManager _instance;

    // 怪物过场
    private float lastTime;

    // 特效过场
    private float lastTime2;

    private bool isRunning;

    private List<DelayCallBack> objList = new List<DelayCallBack>();

    private List<DelayCallBack> effectList = new List<DelayCallBack>();

    public static DelayManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new DelayManager();
        }
        return _instance;
    }

    ///<summary>
    ///销毁
    ///</summary>
    public void dispose()
    {
        objList.Clear();
        effectList.Clear();
        if (isRunning)
        {
            isRunning = false;
            FrameTimerManager.getInstance().removeCallback(onFrame);
        }
    }

    public void start()
    {
        if (!isRunning)
        {
            isRunning = true;
            FrameTimerManager.getInstance().add("DelayManager", 0.01f, onFrame);
        }
    }

    private void onFrame(float dt)
    {
        // lastTime advances only when a call runs. With an interval of 0.5 s, three queued calls
        // run about 0.5 s apart, and the 0.01 s tick makes each gap slightly longer.
        if (Time.realtimeSinceStartup - lastTime > CommonConfig.getMonsterShowIntaerval())
        {
            if (objList.Count > 0 && !objList[0].isDispose)
            {
                lastTime = Time.realtimeSinceStartup;
                DelayCallBack c = objList[0];
                c.callBack();
                c.isDispose = true;
            }
        }
        if (Time.realtimeSinceStartup - lastTime2 > CommonConfig.getEffectShowIntaerval())
        {
            if (effectList.Count > 0 && !effectList[0].isDispose)
            {
                lastTime2 = Time.realtimeSinceStartup;
                DelayCallBack c = effectList[0];
                c.callBack();
                c.isDispose = true;
            }
        }
        // Stepping i back after RemoveAt keeps the entry that shifted into slot i from being
        // skipped.
        for (int i = 0; i < objList.Count; i++)
        {
            if (objList[i].isDispose)
            {
                objList.RemoveAt(i);
                i--;
            }
        }
        for (int i = 0; i < effectList.Count; i++)
        {
            if (effectList[i].isDispose)
            {
                effectList.RemoveAt(i);
                i--;
            }
        }
    }

    ///<summary>
    ///添加延迟调用
    ///</summary>
    public void addDelayCall(int type, VoidCallback vc)
    {
        List<DelayCallBack> list = getCallList(type);
        // Duplicates are found by delegate equality. An entry that is marked but not yet swept
        // still counts, so the same callback is not queued again until the next tick removes it.
        if (hasDelayCall(type, vc) == -1)
        {
            DelayCallBack obj = new DelayCallBack();
            obj.callBack = vc;
            obj.isDispose = false;
            list.Add(obj);
        }
        start();
    }

    ///<summary>
    ///remove移除回调
    ///</summary>
    public void removeDelayCall(int type, VoidCallback vc)
    {
        int index = hasDelayCall(type, vc);
        List<DelayCallBack> list = getCallList(type);
        if (index != -1)
        {
            // The entry stays in the list until the next onFrame sweep; a marked head is never
            // run.
            list[index].isDispose = true;
        }
    }

    ///<summary>
    ///hasDelayCall检查是否存在延迟调用
    ///</summary>
    public int hasDelayCall(int type, VoidCallback vc)
    {
        List<DelayCallBack> list = getCallList(type);
        for (int i = 0; i < list.Count; i++)
        {
            if ((list[i].callBack) == vc)
            {
                return i;
            }
        }
        return -1;
    }

    ///<summary>
    ///getCallList
    ///</summary>
    private List<DelayCallBack> getCallList(int type)
    {
        // Type 1 selects the first list; every other value, including unknown ones, selects the
        // effect list.
        if (type == 1)
        {
            return objList;
        }
        return effectList;
    }
}

///<summary>
///delay调用体
///</summary>
public class DelayCallBack
{
    public VoidCallback callBack;
    public bool isDispose;
}
