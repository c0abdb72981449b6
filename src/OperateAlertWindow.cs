/*
 * Shows queued tip messages in two stacks, bottom-center and left-bottom. doShowData queues each
 * incoming MsgStruct by its showpos, keeping at most ten waiting per stack by dropping the oldest.
 * A frame timer started in buildShowItem runs onEnterFrame, which releases at most one waiting
 * message per stack per tick, no sooner than 0.4 s apart for the bottom stack and 0.1 s for the
 * left-bottom one, into a pooled item placed at the front of that stack's visible list. Finished
 * items go back to the pool, and dispose removes the timer callback.
 */
using System.Collections.Generic;

using UnityEngine;

public class OperateAlertWindow : Window
{

    private List<OperateAlerItem> pools;

    private List<OperateAlerItem> bottomItemList;
    private List<OperateAlerItem> leftBottomItemList;
    private const int MaxTipsNumerb = 10;
    private List<MsgStruct> bottomStructList;
    private List<MsgStruct> leftBottomStructList;
    private float lastTopTime = 0;
    private float lastBottomTime = 0;

    public OperateAlertWindow() : base()
    {
        _showBg = false;
        _showClose = false;
        _isModel = false;
        _showBlackMask = false;
        _layer = 6500;
        bottomItemList = new List<OperateAlerItem>();
        leftBottomItemList = new List<OperateAlerItem>();
        bottomStructList = new List<MsgStruct>();
        leftBottomStructList = new List<MsgStruct>();
        pools = new List<OperateAlerItem>();
    }
    public override void dispose()
    {
        base.dispose();
        FrameTimerManager.getInstance().removeCallback(onEnterFrame);
    }
    //创建UI
    protected override void buildShowItem()
    {
        base.buildShowItem();
        gameObject.name = "OperateAlertWindow";
        // Registers onEnterFrame on a 0.01 s interval; dispose removes it again.
        FrameTimerManager.getInstance().add("onEnterFrame", 0.01f, onEnterFrame, -1, null, 10);
    }


    /// <summary>
    /// Reuses the oldest pooled item when one exists, re-enabling it; otherwise builds a new one
    /// under content, so the pool never holds more items than were once shown together.
    /// </summary>
    private OperateAlerItem getOneItem()
    {
        OperateAlerItem item;
        if (pools.Count > 0)
        {
            item = pools[0];
            item.setEnable(true);
            pools.RemoveAt(0);
            return item;
        }

        item = new OperateAlerItem(content, 18);

        return item;
    }

    private void returnOneItem(OperateAlerItem item)
    {
        item.setEnable(false);
        pools.Add(item);
    }

    private void onEnterFrame(float deltaTime=0)
    {
        if (bottomStructList.Count > 0 && Time.realtimeSinceStartup - lastBottomTime > 0.4f)
        {
            lastBottomTime = Time.realtimeSinceStartup;
            MsgStruct temml = bottomStructList[0];
            OperateAlerItem oneItem = getOneItem();
            oneItem.setData(temml.msg, bottomstartX, bottomstartY, Time.realtimeSinceStartup,temml.bgStyle,temml.fontSize,temml.applyGradient,temml.topColor,temml.bottomColor,temml.effectStyle,temml.effectColor,temml.space,temml.pivot);
            bottomStructList.RemoveAt(0);
            // The newest item goes to slot 0, so every older item's target rises by one spacing
            // step.
            bottomItemList.Insert(0, oneItem);
        }
        var bottomIndex = 0;
        // Removing an ended item steps i back so the next entry is not skipped; the slot index
        // counts only live items, so gaps close as items leave.
        for (int i = 0; i < bottomItemList.Count; i++)
        {
            if (bottomItemList[i].isEnd)
            {
                returnOneItem(bottomItemList[i]);
                bottomItemList.RemoveAt(i);
                i--;
            }
            else
            {
                bottomItemList[i].update(bottomIndex);
                bottomIndex++;
            }
        }

        if (leftBottomStructList.Count > 0 && Time.realtimeSinceStartup - lastTopTime > 0.1f)
        {
            lastTopTime = Time.realtimeSinceStartup;
            MsgStruct temml = leftBottomStructList[0];
            OperateAlerItem oneItem = getOneItem();
            oneItem.setData(temml.msg, leftBottomStartX, leftBottomStartY, Time.realtimeSinceStartup,temml.bgStyle,temml.fontSize,temml.applyGradient,temml.topColor,temml.bottomColor,temml.effectStyle,temml.effectColor,temml.space,temml.pivot);
            leftBottomStructList.RemoveAt(0);
            leftBottomItemList.Insert(0, oneItem);
        }
        var leftBottomIndex = 0;
        for (int i = 0; i < leftBottomItemList.Count; i++)
        {
            if (leftBottomItemList[i].isEnd)
            {
                returnOneItem(leftBottomItemList[i]);
                leftBottomItemList.RemoveAt(i);
                i--;
            }
            else
            {
                leftBottomItemList[i].update(leftBottomIndex);
                leftBottomIndex++;
            }
        }
    }

    protected override void doShowData(object val)
    {
        base.doShowData(val);
        if (val == null)
        {
            return;
        }

        // Any showpos other than the two constants is dropped without queuing.
        var temp = (MsgStruct)val;
        if (temp.showpos == OperateAlert.LEFT_BUTTOM_POS)
        {
            checkAdd(leftBottomStructList, temp);
            return;
        }

        if (temp.showpos == OperateAlert.BOTTOM_POS)
        {
            checkAdd(bottomStructList, temp);
        }
    }

    private void checkAdd(List<MsgStruct> list, MsgStruct msg)
    {
        list.Add(msg);
        // With eleven queued, the first one added is discarded, keeping the ten newest.
        while (list.Count > MaxTipsNumerb)
        {
            list.RemoveAt(0);
        }
    }

    private int bottomstartX
    {
        get
        {
            return 0;
        }
    }

    private int bottomstartY
    {
        get
        {
            // Half the virtual height below center plus 155; for a height of 720 this is -360 +
            // 155 = -205.
            return -MainWinDefine.V_height / 2 + 155;
        }
    }

    private int leftBottomStartY
    {
        get
        {
            return -MainWinDefine.V_height / 2 + 115;
        }
    }

    private int leftBottomStartX
    {
        get
        {
            return 200;
        }
    }
}
