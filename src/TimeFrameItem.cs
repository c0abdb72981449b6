/*
 * One timed callback: exec fires it when more than delay has passed since the last firing and
 * counts repeat down, and isEnd turns true at repeat zero or once setEnd is set.
 */
using UnityEngine;
public class TimeFrameItem
{
    public string name;
    public float delay;
    public int repeat;
    public TimeFrameItem.OnTick0 callback;
    public TimeFrameItem.OnTick0 onOver;
    private float lastTime = UnityEngine.Time.time;
    private bool _setEnd;
    public int priority;
    public TimeFrameItem(string name, float delay, int repeat, OnTick0 callBack, OnTick0 onOver = null, int p = 10)
    {
        this.name = name;
        this.delay = delay;
        this.repeat = repeat;
        this.callback = callBack;
        this.onOver = onOver;
        this.priority = p;
    }

    public void exec(float nowTime)
    {
        float d = nowTime - lastTime;
        // lastTime starts at creation time, so the first firing also waits out the delay; with
        // delay 0.5, a tick at 0.51 s fires. A negative repeat never reaches zero, so only setEnd
        // ends it.
        if (lastTime == -1 || d > delay)
        {
            lastTime = nowTime;            
            callback(d);            
            if (repeat > 0)
            {
                repeat--;
            }
        }
    }

    public bool isEnd
    {
        get
        {
            return _setEnd || repeat == 0;
        }
    }

    public bool setEnd
    {
        set
        {
            _setEnd = value;
        }
    }        
        
    public delegate void OnTick0(float deltaTime = 0f);
}
