/*
 * Builds a camera-facing row of sprites for a floating number. The add methods queue sprite
 * descriptions (atlas, sprite name, width) in order. buildNums turns that queue into pooled
 * FlyNumSprite pieces centred on the origin, then clears it. dispose returns the pieces to the
 * pool. faceCam copies the main camera's rotation onto the root so the row faces the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberSprite : DisplayObject
{
    /// <summary>
    /// Powers of ten from 10^13 down to 1, walked by addNum to split a value into digits.
    /// </summary>
    private static long[] NumList = new long[] { 10000000000000,
                                                1000000000000,
                                                100000000000,
                                                10000000000,
                                                1000000000,
                                                100000000,
                                                10000000,
                                                1000000,
                                                100000,
                                                10000,
                                                1000,
                                                100,
                                                10,
                                                1};

    /// <summary>
    /// -1 means digit widths come from spriteAttWidth; any other value overrides the width of every
    /// digit.
    /// </summary>
    public int numWidth = -1;

    private List<NumStruct> contents = new List<NumStruct>();

    private List<FlyNumSprite> list = new List<FlyNumSprite>();

    public NumberSprite(GameObject go)
        : base(go)
    {
        faceCam();
    }

    public void addPreType(int attSource)
    {
        NumStruct data;
        data.spiteName = TextTweenDefine.spritePreType[attSource];
        data.atlas = "number_atlas";
        data.width = TextTweenDefine.spritePreWidth[attSource];
        contents.Add(data);
    }

    public void addActType(int attSource, int type, double num)
    {
        //"普通攻击"跳出来忽略
        if (attSource == 0 && type == 2)
        {
            return;
        }

        //属性忽略
        if (type == 16)
        {
            return;
        }

        // Types other than 3, 2 and 11 still add this default entry, with a null sprite name and
        // width 0.
        NumStruct data = default(NumStruct);
        if (type == 3)
        {
            data.spiteName = TextTweenDefine.spriteDogeType[attSource];
            data.atlas = "number_atlas";
            data.width = TextTweenDefine.spriteDogeWidth[attSource];
        }
        else if (type == 2)
        {
            // The MINE source swaps in its own sprite name but keeps the width from spriteCriWidth
            // at that index.
            data.spiteName = attSource != (int)ATT_RADIO_TYPE.MINE ? TextTweenDefine.spriteCriType[attSource] : TextTweenDefine.my_cri_txt;
            if (attSource == (int)ATT_RADIO_TYPE.DAMAGE && num == 0)
            {
                data.spiteName = TextTweenDefine.hdcri;
            }
            //增加一下自己的跳字显示
            data.atlas = "number_atlas";
            data.width = TextTweenDefine.spriteCriWidth[attSource];
        }
        else if (type == 11)
        {
            data.spiteName = TextTweenDefine.spriteJumpDogeType[attSource];
            data.atlas = "number_atlas";
            data.width = TextTweenDefine.spriteJumpDogeWidth[attSource];
        }
        contents.Add(data);
    }

    public void addAdd(int attSource)
    {
        NumStruct data;
        data.spiteName = TextTweenDefine.spriteAddType[attSource];
        data.atlas = "number_atlas";
        data.width = TextTweenDefine.spriteAttWidth[attSource];
        contents.Add(data);
    }

    public void addCut(int attSource)
    {
        NumStruct data;
        data.spiteName = TextTweenDefine.spriteCutType[attSource];
        data.atlas = "number_atlas";
        data.width = TextTweenDefine.spriteAttWidth[attSource];
        contents.Add(data);
    }

    /**
     * num为绝对值
     */
    public void addNum(int attSource, int type, double n)
    {
        bool add = false;

        for (int i = 0; i < NumList.Length; i++)
        {
            // Leading zeros are skipped until the first power of ten not above n. After that every
            // power emits a digit, so inner zeros stay. For n = 305, 100 gives 3 (n becomes 5), 10
            // gives 0 and 1 gives 5. A value below 1, such as 0, adds no digit.
            if (!add && n >= NumList[i])
            {
                add = true;
            }
            if (add)
            {
                int currentNum = (int)(n / NumList[i]);
                n = n % NumList[i];

                NumStruct data;
                string typeString = TextTweenDefine.spriteAttType[attSource];
                // Type 2 digits use the spriteCriType prefix plus an underscore instead of the
                // spriteAttType name.
                if (type == 2)
                {
                    typeString = TextTweenDefine.spriteCriType[attSource] + "_";
                }
                string named = LanUtil.StringProfile(typeString, StringCache.getInstance().getNumStr(currentNum));
                data.spiteName = named;
                data.atlas = "number_atlas";
                data.width = numWidth == -1 ? TextTweenDefine.spriteAttWidth[attSource] : numWidth;
                contents.Add(data);
            }
        }
    }

    public void buildNums()
    {
        int leng = contents.Count;
        int i = 0;

        int fullWidth = 0;
        i = 0;
        for (; i < leng; i++)
        {
            fullWidth += contents[i].width;
        }

        // Starting at minus half the total width centres the row: each piece moves half its width,
        // is placed, then moves the other half. Widths 20, 20 and 30 give a total of 70, a start
        // of -35, and centres at -25, -5 and 20. Integer halving drops a unit for odd widths.
        fullWidth = fullWidth / 2;
        fullWidth = -fullWidth;
        i = 0;
        for (; i < leng; i++)
        {
            FlyNumSprite fsp;
            NumStruct data = contents[i];
            fsp = UICreate.createFlyNumSp(content, data.atlas, data.spiteName);
            fullWidth += data.width / 2;
            fsp.setLocation(fullWidth, 0);
            fsp.depth = _depth;
            fullWidth += data.width / 2;

            list.Add(fsp);
        }

        // Clearing the queue lets the same instance be filled and built again; pieces already
        // built stay in list.
        contents.Clear();
    }

    public override void dispose()
    {
        while (list.Count > 0)
        {
            // Each piece goes back to the pool before base.dispose runs.
            PoolManager.returnPoolObject(list[0]);
            list.RemoveAt(0);
        }

        base.dispose();
    }

    public void faceCam()
    {
        if (GlobalVar.gameWorld == null)
        {
            return;
        }
        // In the constructor the list is still empty, so only the root turns; later calls also
        // reset each built piece's local rotation to Direction2D.ZERO.
        mainContent.transform.rotation = GlobalVar.gameWorld.main_camera.transform.rotation;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].mainContent.transform.localRotation = Direction2D.ZERO;
        }
    }

    struct NumStruct
    {
        public string atlas;
        public string spiteName;
        public int width;
    }
}
