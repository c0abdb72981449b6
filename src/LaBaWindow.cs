/*
 * Runs a scrolling announcement bar. doShowData queues each BulletinVo as many times as its circle
 * count, re-sorts the queue by ascending priority and starts playback if idle. updateData moves
 * the head of the queue into the clipped container and starts a frame timer. onEnterFrame then
 * slides the container left on each tick and calls updateData again once the text has fully left
 * the clip area. When the queue is empty the window closes itself.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏小喇叭跑马灯
/// </summary>
public class LaBaWindow : Window
{
    // 小喇叭滚动动画移动速度
    private const float RUN_SPEED = 4f;
    // 滚动条区域背景图
    private AtlasImage bgSp;
    // 小喇叭图标
    private AtlasImage labaSp;
    // 消息容器
    private BulletinContent container;

    private UnityEngine.GameObject maskObj;
    private UIPanel maskPanel;

    private float _curPos;
    private List<BulletinVo> list;
    private bool isRunning;

    /// <summary>
    /// 构造方法
    /// </summary>
    public LaBaWindow()
    {
        // The bar is a fixed 1000x40 on layer 6500, with no modal blocking, background or close
        // button.
        _isModel = false;
        _showBg = false;
        _showClose = false;
        winWidth = 1000;
        winHeight = 40;
        _layer = 6500;
        list = new List<BulletinVo>();
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public override void dispose()
    {
        base.dispose();
        // Removes the scroll timer so onEnterFrame no longer runs against a disposed container.
        FrameTimerManager.getInstance().removeCallback(onEnterFrame);
    }

    /// <summary>
    /// 渲染面板
    /// </summary>
    protected override void buildShowItem()
    {
        base.buildShowItem();

        bgSp = UICreate.createUIAtlasImage(content, "iconantlas2", "laba_bg");
        bgSp.setDepth(1);
        bgSp.SetDimensions(1000, 45);

        labaSp = UICreate.createUIAtlasImage(content, "iconantlas2", "dalaba");
        labaSp.setDepth(2);
        labaSp.setLocation(-448f, 0f);

        // The child panel soft-clips its widgets to an 850x55 rectangle centred on the bar. Its
        // depth and render queue sit 10 above the window, so the scrolling text draws over the
        // background.
        maskObj = UICreate.createGameObject(content);
        maskPanel = maskObj.AddComponent<UIPanel>();
        maskPanel.depth = _depth + 10;
        maskPanel.startingRenderQueue = _depth + 10;
        maskPanel.renderQueue = UIPanel.RenderQueue.StartAt;
        maskPanel.clipping = UIDrawCall.Clipping.SoftClip;
        maskPanel.clipSoftness = new UnityEngine.Vector2(2, 2);
        maskPanel.clipOffset = UnityEngine.Vector2.zero;
        maskPanel.anchorOffset = false;
        maskPanel.widgetsAreStatic = false;
        maskPanel.baseClipRegion = new UnityEngine.Vector4(0, 0, 850, 55);

        // 消息容器
        container = new BulletinContent(maskObj);

        content.transform.localPosition = new UnityEngine.Vector3(0, MainWinDefine.V_height / 2 - 158);
    }

    /// <summary>
    /// 消息滚动时的刷新逻辑
    /// </summary>
    private void updateData()
    {
        if (list.Count > 0) // 判断是否播放完成
        {
            container.setText(list[0].content);
            list.RemoveAt(0);
            // Resetting the position here starts every message at the right edge of the clip area.
            containerPos = 425; // mask区域宽度的一半
            if (!isRunning)
            {
                isRunning = true;
                // The timer is added only for the first message, ticks every 0.02 seconds, and is
                // reused by later messages.
                FrameTimerManager.getInstance().add("onEnterFrame", 0.02f, onEnterFrame, -1);
            }
        }
        else
        {
            onClose(null);
        }
    }

    private float containerPos
    {
        set
        {
            _curPos = value;
            container.setLocation(_curPos, 0);
        }
        get
        {
            return _curPos;
        }
    }

    /// <summary>
    /// 定时刷新逻辑
    /// </summary>
    /// <param name="deltaTime"></param>
    private void onEnterFrame(float deltaTime = 0)
    {
        containerPos -= RUN_SPEED;

        // 滚动完成
        int rightPos = (int)(-425 - container.getWidth());
        if (containerPos <= rightPos)
        {
            updateData();
        }
    }

    /// <summary>
    /// 刷新逻辑
    /// </summary>
    /// <param name="val"></param>
    protected override void doShowData(object val)
    {
        base.doShowData(val);

        // val must be a BulletinVo, otherwise vo is null and reading circle throws. A circle of
        // zero or less queues nothing.
        BulletinVo vo = val as BulletinVo;
        // 放入队列中按优先级重排顺序
        for (int i = 0; i < vo.circle; i++)
        {
            list.Add(vo);
        }

        // 队列排序
        list = sort(list);

        // 队列最大长度，如果太长的话就截取
        if (list.Count > 20)
        {
            // After the ascending sort, index 0 holds the smallest priority value, so that entry
            // is the one dropped.
            list.RemoveAt(0);
        }

        // 判断是否在播放
        if (!isRunning)
        {
            updateData();
        }
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="list"></param>
    private List<BulletinVo> sort(List<BulletinVo> list)
    {
        // 优先级从小到大排序
        int count = list.Count;
        // Sorts in place by swapping whenever an earlier entry has a larger priority than a later
        // one. For example, [3,1,2] becomes [1,3,2] and then [1,2,3], so smaller values play
        // first.
        for (int i = 0; i < count; i++)
        {
            for (int j = i + 1; j < count; j++)
            {
                int pra1 = list[i].priority;
                int pra2 = list[j].priority;

                if (pra1 > pra2)
                {
                    BulletinVo tmpVo = list[i];
                    list[i] = list[j];
                    list[j] = tmpVo;
                }
            }
        }

        return list;
    }
}
