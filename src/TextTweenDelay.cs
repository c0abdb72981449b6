/*
 * Queues floating combat-text requests and releases them gradually through FrameTimerManager. Both
 * addTextTween overloads copy their positions into a TextTweenData entry and start a repeating
 * 0.03-second timer if one is not already running. On each tick, delayTextTween takes entries from
 * the front and shows at most two whose target and attacker still exist. The timer is removed once
 * the queue is empty. While GlobalVar.isFullWindow is set, queued entries are thrown away. dispose
 * clears everything and nulls the singleton, so the next getInstance builds a new one.
 */
using UnityEngine;
using System.Collections.Generic;


public class TextTweenDelay {
    private static TextTweenDelay _instance;

    public static TextTweenDelay getInstance(){
        if(_instance == null){
            _instance = new TextTweenDelay();
        }
        return _instance;
    }
    /// <summary>
    /// True while delayTextTween is registered with FrameTimerManager. It ensures add is called
    /// only once per run.
    /// </summary>
    private bool isRunning = false;
    private List<TextTweenData> delayList = new List<TextTweenData>();
    private TextTweenEffect textEffect = new TextTweenEffect();

    public void dispose()
    {
        delayList.Clear();
        textEffect.destroy();
        isRunning = false;
        FrameTimerManager.getInstance().removeCallback(delayTextTween);
        _instance = null;
    }


    public void addTextTween(long sid, long aid, Vector3 showPos, Vector3 attackPos, int type, double num, int attSource)
    {
        if(GlobalVar.isFullWindow)
        {
            delayList.Clear();
            return;
        }

        TextTweenData data = new TextTweenData();
        data.ttype = 1;
        data.showId = sid;
        data.attackerId = aid;
        data.type = type;
        data.num = num;
        data.attSource = attSource;
        data.showPos = new Vector3(showPos.x, showPos.y, showPos.z);
        data.attackPos = new Vector3(attackPos.x, attackPos.y, attackPos.z);

        this.delayList.Add(data);
        // Keeps the queue below MAX_LIST_LEN by dropping the oldest entries. For example, 19
        // queued plus 1 new makes 20, the oldest is removed, and 19 remain.
        while (this.delayList.Count >= MAX_LIST_LEN)
        {
            this.delayList.RemoveAt(0);
        }

        if(!isRunning)
        {
            isRunning = true;
            FrameTimerManager.getInstance().add("delayTextTween", 0.03f, delayTextTween);
        }
    }


    public void addTextTween(long sid,long aid,Vector3 showPos, Vector3 attackPos, string wa, string wn)
    {
        if(GlobalVar.isFullWindow)
        {
            delayList.Clear();
            return;
        }

        // Unlike the numeric overload, this one drops the new entry when the queue is full and
        // leaves older entries in place.
        if (this.delayList.Count < MAX_LIST_LEN)
        {
            TextTweenData data = new TextTweenData();
            data.ttype = 2;
            data.showId = sid;
            data.attackerId = aid;
            data.wa = wa;
            data.wn = wn;
            data.showPos = new Vector3(showPos.x, showPos.y, showPos.z);
            data.attackPos = new Vector3(attackPos.x, attackPos.y, attackPos.z);

            this.delayList.Add(data);
        }
        if (!isRunning)
        {
            isRunning = true;
            FrameTimerManager.getInstance().add("delayTextTween", 0.03f, delayTextTween);
        }
    }

    void delayTextTween(float deltaTime = 0)
    {
        // At most two entries are shown per tick. The loop also stops once 0.03 s of real time has
        // passed.
        int count0 = 2;

        if (GlobalVar.isFullWindow)
        {
            delayList.Clear();
        }

        float cur = Time.realtimeSinceStartup;
        while (count0 > 0 && delayList.Count > 0 && (Time.realtimeSinceStartup-cur) < 0.03f)
        {
            TextTweenData data = delayList[0];
            delayList.RemoveAt(0);
            //目标已销毁
            if (data.showId != 0 && ThingUtil.instance.getThingById(data.showId)==null)
                continue;
            //攻击者已销毁
            if (data.attackerId != 0 && ThingUtil.instance.getThingById(data.attackerId) == null)
                continue;

            count0--;
            if (data.ttype == 1)
            {
                addFightText(data.type, data.num, data.attSource, data.attackPos, data.showPos);
            }
            else if (data.ttype == 2)
            {
                addSkillFlyTxt(data.wa, data.wn, data.attackPos, data.showPos);
            }
        }
        if(delayList.Count == 0)
        {
            isRunning = false;
            FrameTimerManager.getInstance().removeCallback(delayTextTween);
        }
    }

    void addFightText(int type, double num, int attSource, Vector3 attackPos, Vector3 showPos)
    {
        NumberSprite nd = null;
        GameObject parent = ContainerUtil.getConainer("Thing");
        // Only types 1, 2, 3, 11 and 16 build a sprite; any other type returns without showing
        // anything. Type 1 gets no act-type part. Types 1 and 2 get a prefix only when attSource
        // is 2 or 3.
        if (type == 1 || type == 2 || type == 3 ||
            type == 11 || type == 16)
        {
            nd = new NumberSprite(parent);
            if (type == 1 || type == 2)
            {
                if (attSource == 2 || attSource == 3)
                    nd.addPreType(attSource);
            }
            if (type != 1)
                nd.addActType(attSource, type, num);

            if (num != 0)
            {
                // The value is floored before its sign is tested. So -12.3 becomes -13 and is
                // shown as 13. A value of 0.4 floors to 0 and adds neither a sign nor digits.
                num = System.Math.Floor(num);

                if (num > 0)
                {
                    nd.addAdd(attSource);
                    nd.addNum(attSource,type,System.Math.Abs(num));
                }
                else if (num < 0)
                {
                    // A minus sign is added only for type 16 or attSource 0. Other negative values
                    // show their digits alone.
                    if (type == 16 || attSource == 0)
                        nd.addCut(attSource);
                    nd.addNum(attSource, type, System.Math.Abs(num));
                }
            }
        }
        if (nd == null)
            return;
        nd.name = "num";
        nd.buildNums();

        // Builds the direction from attacker to target in the XZ plane only. Unity's normalized
        // returns a zero vector when the two positions coincide, so the text then gets no offset.
        Vector3 p = new Vector3(0, 0, 0);
        p.x = showPos.x - attackPos.x;
        p.z = showPos.z - attackPos.z;

        p = p.normalized;
        if (type == 2)
        {
            p *= CommonConfig.getCriFlyWordDis();
        }
        else
        {
            p *= CommonConfig.getFlyWordDis();
        }
        // Tween mode 2 is used for attSource 0 or 4, or for type 16. Otherwise type 2 uses mode 3
        // and everything else uses mode 1.
        if (attSource == 0 || attSource == 4
            || type == 16)
        {
            textEffect.beginTween(showPos, nd, p, 2);


        }
        else
        {
            if (type == 2)
            {
                textEffect.beginTween(showPos, nd, p, 3);
            }
            else
            {
                textEffect.beginTween(showPos, nd, p, 1);
            }

        }
    }
    protected void addSkillFlyTxt(string wa, string wn, Vector2 attackPos, Vector2 showPos)
    {

    }

    const int MAX_LIST_LEN = 20;

    public void updateFaceCam()
    {
        textEffect.updateFaceCam();
    }
}
