/*
 * Shows one digit as a vertical strip of ten atlas images inside a soft-clipped panel one cell
 * high, and can roll the strip to a target digit. The constructor builds the strip. setNum places
 * it at once, while setRunDetail plans a slowing roll and has a frame timer call onTimerCount
 * until the roll ends. Both work from curValue, so a roll starts from the last value given to
 * setNum.
 */
using UnityEngine;

using System.Collections.Generic;

using System;



public class ChangeSigleNumber:DisplayObject

{

    //--装载容器--//

    private UIPanel uiPanel;

    //--装载位图--//

    private List<AtlasImage> imgs;


    //--每一项的高度--//

    private int perHeight = 40;

    //--已停止转动时的索引--//

    private int selectedIndex = 2;

    //--加速度--//

    private float accSpeed = 100f;

    //--初速度--//

    private float startSpeed = 350f;

    //--移动时间--//

    private float runTime = 0f;

    //--开始移动的时间点--//

    private float startTime = 0;

    //--当前值--//

    private int curValue;

    //--开启初始化--//

    public ChangeSigleNumber(GameObject go) : base(go)

    {

        buildShowItem();

    }

    //--设置当前值--//

    public void setNum(int value)

    {

        //设置当前值--//

        curValue = value;

        //--当前位置--//

        float curY = perHeight * curValue;

        //--设置图片布数显示--//

        for (int i = 0; i < imgs.Count; i++)

        {

            // Image i sits at curY minus i cells, which puts the image for curValue at y 0 inside
            // the clip; for value 3, image 3 is at 0, image 0 at 120 and image 9 at -240.
            imgs[i].setLocation(0, curY - perHeight * i);

        }

    }

    //--开始动态设置--//

    public void setRunDetail(bool isUp,int round,int end)

    {

        //--计算加速度与速度--//

        accSpeed = isUp ? -300: 300;

        //--设置最终值--//

        selectedIndex = end;

        //--行走段--//

        float dis = ((isUp ? 1 : -1) * 10 * perHeight * round + perHeight * selectedIndex - curValue * perHeight );

        // The roll slows to rest exactly at dis. With isUp, round 1, end 5 and curValue 2, dis is
        // 400 + 200 - 80 = 520 and runTime is about 1.86 s. startSpeed comes out near 559, and
        // 559*1.86 - 150*1.86² gives back 520.
        runTime = (float)Math.Sqrt(Math.Abs(2*dis/accSpeed));

        //--初速度--//

        startSpeed = -accSpeed * runTime;

        //--计算开始计数的时间--//

        startTime = Time.realtimeSinceStartup;

        //--开启定时器运行--//

        FrameTimerManager.getInstance().add("onEnterFrame", 0.01f, onTimerCount, -1, null);

        //--立即跑一个TIMER--//

        onTimerCount(0);

    }

    //--设置深度--//

    public void setPanelDepth(int val)

    {

        // Depth and starting render queue take the same value, and StartAt makes the panel's draw
        // calls begin at that queue.
        uiPanel.depth = val;

        uiPanel.startingRenderQueue = val;

        uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;



    }

    //--子类重写的方法用于构建UI--//

    protected override void buildShowItem()

    {

        //--构建底层--//

        base.buildShowItem();

        //--装载位图的数组--//

        imgs = new List<AtlasImage>();

        //--添加容器--//

        uiPanel = content.AddComponent<UIPanel>();

        //--软裁剪--//

        uiPanel.clipping = UIDrawCall.Clipping.SoftClip;

        //--裁剪渐阻区域大小--//

        uiPanel.clipSoftness = new Vector2(2, 2);

        //--裁剪中心相对中心的偏移--//

        uiPanel.clipOffset = new Vector2(0, 0);

        //--不允许锚点相对偏移--//

        uiPanel.anchorOffset = false;

        //--非静态画面--//

        uiPanel.widgetsAreStatic = false;

        //--裁剪区域，与裁剪中心clipOffset得到实际裁剪区域--//

        uiPanel.baseClipRegion = new Vector4(0, 0,26,40);



        // The images are stacked one cell apart, and setNum and onTimerCount always shift the
        // whole strip together, which keeps this spacing.
        for (int i=0;i<10;i++)

        {

            AtlasImage img = UICreate.createUIAtlasImage(content, "number_atlas","a_"+i, 0, perHeight * i,0,0);

            imgs.Add(img);

        }



    }

    //--计数器--//

    private void onTimerCount(float f)

    {

        // Time is counted in seconds since setRunDetail. Inside runTime the offset is start + v0*t
        // + a*t²/2, wrapped to the 400-unit strip, and a negative remainder (C# keeps the
        // dividend's sign) is moved back into range. After runTime the strip snaps to the target
        // digit and the timer is removed.
        float tb = Time.realtimeSinceStartup - startTime;

        //--行走坐标--//

        float locy = 0;

        //--静止或者运动阶段--//

        if (tb <= runTime)

        {

            //--总体高度--//

            int wholeH = imgs.Count * perHeight;

            //--计算时间内坐标移动距离--//

            locy = (curValue * perHeight + startSpeed * tb + accSpeed * tb * tb * 0.5f) % wholeH;

            //--如果小于0,说明未转到目标项，此时需要加上一个总体高度--//

            if (locy < 0) locy += wholeH;



        }

        else

        {

            //--移动到目标位置--//

            locy = perHeight * selectedIndex;

            //--移除定时器--//

            FrameTimerManager.getInstance().removeCallback(onTimerCount);



        }

        for (int i = 0; i < imgs.Count; i++)

        {

            imgs[i].setLocation(0, locy - perHeight * i);

        }

        // Once locy reaches 360 or more, image 0 is moved below image 9 so the strip looks
        // endless; at locy 380 image 9 sits at 20 and image 0 at -20.
        if (locy >= (imgs.Count - 1) * perHeight)

        {

            imgs[0].setLocation(0, locy - perHeight * imgs.Count);

        }

        if (locy > imgs.Count * perHeight)

        {

            locy -= imgs.Count * perHeight;

        }

    }

    //--释放对象--//

    public override void dispose()

    {

        base.dispose();

        // Removes the roll timer so it stops calling onTimerCount after disposal.
        FrameTimerManager.getInstance().removeCallback(onTimerCount);

    }

}
