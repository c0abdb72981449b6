/*
 * Keeps a lazily created singleton list of TimeFrameItem timers, each identified by its callback.
 * add either creates an item or re-arms an existing one. removeCallback only marks an item as
 * ended. frameHandle must be called every frame: it runs each live item with the current
 * Time.time, then drops the ended ones, so a removal takes effect only after that pass.
 */
using UnityEngine;
using System.Collections.Generic;



public class FrameTimerManager
{
    private static FrameTimerManager _instance;

    public static FrameTimerManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new FrameTimerManager();
        }
        return _instance;
    }

    List<TimeFrameItem> list = new List<TimeFrameItem>();

    public FrameTimerManager()
    {
    }

    public void clear()
    {
        list.Clear();
    }

    public void delayCall(float delay, TimeFrameItem.OnTick0 callback){
        add("delayCall", delay, callback, 1);
    }

    public void add(string name ,float delay, TimeFrameItem.OnTick0 callback, int repeat = -1, TimeFrameItem.OnTick0 onOver = null, int priority = 10)
    {
        // When the callback is already live, every item with that callback is re-armed, including
        // ended ones not yet swept out. Their name, onOver and priority keep their old values.
        int i = hasFunction(callback);
        if (i == -1)
        {
            TimeFrameItem item = new TimeFrameItem(name, delay, repeat, callback, onOver, priority);
            list.Add(item);
        }
        else
        {
            for (int n = 0; n < list.Count; ++n)
            {
                if (list[n].callback == callback)
                {
                    list[n].delay = delay;
                    list[n].repeat = repeat;
                    list[n].setEnd = false;
                }
            }
        }
    }

    public void removeCallback(TimeFrameItem.OnTick0 callback)
    {
        int i = hasFunction(callback);
        if (i != -1)
        {
            list[i].setEnd = true;
        }
    }

    /// <summary>
    /// Returns the index of the first live item for the callback, or -1 if there is none. Ended
    /// items waiting for removal are ignored, so add treats an ended callback as new.
    /// </summary>
    public int hasFunction(TimeFrameItem.OnTick0 callback)
    {
        int j = 0;
        for (j = 0; j < list.Count; ++j)
        {
            if (list[j].callback == callback && list[j].isEnd == false)
            {
                return j;
            }
        }
        return -1;
    }
    public void frameHandle()
    {
        int i = 0;
        // A single timestamp is read once, so every item in this pass sees the same time.
        float time = Time.time;
        for (i = 0; i < list.Count; ++i)
        {
            if(!list[i].isEnd)
                list[i].exec(time);
        }


        for (i = 0; i < list.Count; ++i)
        {
            if (list[i].isEnd)
            {
                list.RemoveAt(i);
                // Steps back after RemoveAt so the item that shifted into slot i is checked too.
                i--;
                
            }
        }
    }
}
