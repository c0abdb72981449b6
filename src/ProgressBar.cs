/*
 * A horizontal bar widget made of a background image, a left-anchored fill bar, a centred text
 * label and an optional draggable knob. SetDimensions and the offsets decide the track width, and
 * setValue or setPercent turn a number into a fill width and knob position. A drag starts from a
 * click on the knob, runs a frame-timer tick that maps the pointer to a value, and ends on mouse
 * up. Listeners for sliding and slide end can be C# delegates or Lua table-and-function pairs, and
 * doWhenReturnPool resets everything for pooled reuse.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

public class ProgressBar : UIComponent
{
    private TextField numTxt;
    private AtlasImage proBg;
    private AtlasImage proBar;
    private AtlasImage slider;
    private string _bgAtlas;
    private string _bgSpriteName;
    private string _barAtlas;
    private string _barSpriteName;
    private int _barOffsetWidth = 4;
    private int _barOffsetHeight = 4;
    private int _maxValue = 100;
    private string _text;
    private bool isSliding;
    private float startSliderPos;
    private float startMousePos;
    private int _value;

    protected List<ProcessSliderDelegate> slidingCFuns = null;
    protected List<LuaCallBack> slidingLuaFuns = null;
    protected List<ProcessSliderDelegate> slideEndCFuns = null;
    protected List<LuaCallBack> slideEndLuaFuns = null;

    public ProgressBar(GameObject go) : base(go)
    {
        buildShowItem();
        slidingCFuns = new List<ProcessSliderDelegate>();
        slidingLuaFuns = new List<LuaCallBack>();
        slideEndCFuns = new List<ProcessSliderDelegate>();
        slideEndLuaFuns = new List<LuaCallBack>();
    }

    /// <summary>
    /// Re-parents each child widget after the base move. The slider exists only after createSlider,
    /// hence the null check.
    /// </summary>
    [NoToLua]
    public override void setParent(Transform p)
    {
        base.setParent(p);

        numTxt.updateParent();
        proBg.updateParent();
        proBar.updateParent();
        if (slider != null)
        {
            slider.updateParent();
        }
    }

    [NoToLua]
    public override System.Type getPoolType()
    {
        return typeof(ProgressBar);
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();
        mainContent.name = "ProgressBar";

        proBg = new AtlasImage(content);
        proBg.setIsPool(false);
        proBg.setAltas(_bgAtlas, _bgSpriteName);

        proBar = new AtlasImage(content);
        proBar.setIsPool(false);
        // The left pivot keeps the bar's left edge fixed, so changing only its width fills it from
        // left to right.
        proBar.pivot = UIWidget.Pivot.Left;
        proBar.setAltas(_barAtlas, _barSpriteName);

        numTxt = new TextField(content);
        numTxt.setIsPool(false);
        numTxt.pivot = UIWidget.Pivot.Center;
    }

    public override void setDepth(int value)
    {
        // Stacks background, bar, text and slider at depths value through value+3, so each draws
        // above the one before it.
        base.setDepth(value);
        proBg.setDepth(value);
        proBar.setDepth(value + 1);
        numTxt.setDepth(value + 2);
        if (slider != null)
        {
            slider.setDepth(value + 3);
        }
    }

    public TextField txt
    {
        get { return numTxt; }
    }

    public void setBgSacle(int x, int y)
    {
        proBg.setSacle(x, y, 1f);
    }

    public void setBarSacle(int x, int y)
    {
        proBar.setSacle(x, y, 1f);
    }

    public void setBarAtlas(string atlas, string spiteName)
    {
        _barAtlas = atlas;
        _barSpriteName = spiteName;
        if (proBar != null)
        {
            proBar.setAltas(_barAtlas, _barSpriteName);
        }
    }

    public void setText(string val)
    {
        // Only stores the format and shows or hides the label; the label's text is filled in by
        // the next setValue through LanUtil.formateStr.
        _text = val;
        if (val == null || val.Length == 0)
        {
            numTxt.setEnable(false);
        }
        else
        {
            numTxt.setEnable(true);
        }
    }

    public void setBarBgAtlas(string atlas, string spiteName)
    {
        _bgAtlas = atlas;
        _bgSpriteName = spiteName;
        if (proBg != null)
        {
            proBg.setAltas(_bgAtlas, _bgSpriteName);
        }
    }

    /**横竖的偏移值xy为负值，增大背景比进度条多的部分*/
    public void setBarOffset(int offsetWidth, int offsetHeight)
    {
        _barOffsetWidth = offsetWidth;
        _barOffsetHeight = offsetHeight;
        // Re-applies the current size so the new offsets take effect at once.
        SetDimensions(_w, _h);
    }

    public void setNumTxtOffset(float offsetWidth, float offsetHeight)
    {
        if (numTxt != null)
        {
            numTxt.setLocation(offsetWidth, offsetHeight, 0f);
        }
    }

    public void setNumTxtSize(int w, int h)
    {
        if (numTxt != null)
        {
            numTxt.SetDimensions(w, h);
        }
    }

    /**设置bar的偏移位置*/
    public void setBarPosOffset(float offsetWidth, float offsetHeight)
    {
        if (proBar != null)
        {
            proBar.setLocation(offsetWidth, offsetHeight, 0f);
        }
    }

    public override void SetDimensions(int w, int h)
    {
        base.SetDimensions(w, h);
        proBg.SetDimensions(w, h);
        // Example: w 200, h 20 and the default offsets of 4 give a 200x20 background and a 196x16
        // bar whose left edge sits at x -98, centring it. Integer division truncates, so w 201
        // also puts the edge at -98.
        proBar.SetDimensions(w - _barOffsetWidth, h - _barOffsetHeight);
        proBar.setLocation(-(w - _barOffsetWidth) / 2, 0);
    }

    /// <summary>
    /// Restores every field to its initial value and each child to a default pose, hides the text,
    /// destroys the slider and drops all listeners, so an instance taken from the pool starts from
    /// these defaults.
    /// </summary>
    [NoToLua]
    public override void doWhenReturnPool()
    {
        base.doWhenReturnPool();

        if (mainContent != null)
        {
            mainContent.name = "ProgressBar";
        }
        _bgAtlas = null;
        _bgSpriteName = null;
        _barAtlas = null;
        _barSpriteName = null;
        _barOffsetWidth = 4;
        _barOffsetHeight = 4;
        _maxValue = 100;
        _text = null;
        stopSliding();
        isSliding = false;
        startSliderPos = 0;
        startMousePos = 0;
        _value = 0;

        if (numTxt != null)
        {
            numTxt.spacingX = 0;
            numTxt.spacingY = 0;
            numTxt.pivot = UIWidget.Pivot.Center;
            numTxt.setLocation(0, -1, 0);
            numTxt.setRot(0, 0, 0);
            numTxt.setScale(1f, 1f);
            setText(null);
        }

        if (proBg != null)
        {
            proBg.setLocation(0, 0, 0);
            proBg.setRot(0, 0, 0);
            proBg.setScale(1f, 1f);
            proBg.clearAtlas();
        }

        if (proBar != null)
        {
            proBar.setLocation(0, 0, 0);
            proBar.setRot(0, 0, 0);
            proBar.setScale(1f, 1f);
            proBar.clearAtlas();
            proBar.pivot = UIWidget.Pivot.Left;
        }

        if (slider != null)
        {
            // The slider is disposed rather than reset, so a reused bar has no knob until
            // createSlider runs again.
            slider.dispose();
            slider = null;
        }

        stopSliding();
        clearListener();
    }

    public void createSlider(string atlas, string spiteName)
    {
        if (slider == null)
        {
            // An existing slider is reused and only its sprite changes. Its depth follows the
            // value+3 rule from setDepth.
            slider = UICreate.createUIAtlasImage(content, null, null);
        }
        slider.setAltas(atlas, spiteName);
        slider.setDepth(_depth + 3);
        // Mouse up ends the drag and reports the final value; the click handler is what starts
        // dragging.
        slider.addMouseUpFuntion(onSliderMouseUp);
        slider.addClickFuntion(onSliderMouseDown);
    }

    private void onSliderMouseUp(GameObject go)
    {
        stopSliding();
        exeSlideEndFun(_value);
    }

    private void onSliderMouseDown(GameObject go)
    {
        startSliding();
    }

    private void startSliding()
    {
        // The flag prevents onSliding from being registered twice with the frame timer while a
        // drag is already running.
        if (!isSliding)
        {
            isSliding = true;
            // Saves the knob x and the pointer x in this widget's local space. Each later tick
            // then moves the knob by how far the pointer has moved, not to where the pointer is.
            startSliderPos = slider.mainContent.transform.localPosition.x;
            Vector3 prevPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Vector3 mousePos = UICamera.mainCamera.ScreenToWorldPoint(prevPos);
            mousePos = mainContent.transform.InverseTransformPoint(mousePos);
            startMousePos = mousePos.x;
            FrameTimerManager.getInstance().add("slider", 0.001f, onSliding, -1, null, 10);
        }
    }

    private void stopSliding()
    {
        if (isSliding)
        {
            isSliding = false;
            // Removes the tick registered in startSliding; onSliding runs on every tick until this
            // point.
            FrameTimerManager.getInstance().removeCallback(onSliding);
        }
    }

    private void onSliding(float time = 0)
    {
        Vector3 prevPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 mousePos = UICamera.mainCamera.ScreenToWorldPoint(prevPos);
        mousePos = mainContent.transform.InverseTransformPoint(mousePos);
        // Example: a knob starting at 0 with the pointer moved 20 to the right in local units
        // gives pos 20.
        float pos = startSliderPos + mousePos.x - startMousePos;
        int w = _w - _barOffsetWidth;
        float halfW = w / 2f;
        // Clamps the position to the bar track, from -halfW to halfW.
        pos = pos < -halfW ? -halfW : pos;
        pos = pos > (halfW) ? (halfW) : pos;
        int val;
        // The cast covers only pos + halfW; the multiply and divide after it are integer. With w
        // 196, halfW 98 and pos 20, this gives 118 * 100 / 196 = 60; pos -98 gives 0 and pos 98
        // gives _maxValue.
        val = (int)(pos + halfW) * _maxValue / w;
        setValue(val);
    }

    private void exeSlidingFun(float val)
    {
        // Calls the C# delegates first and then the Lua functions, each in the order added. Each
        // Lua table is passed as the first argument so it acts as self.
        int i = 0;
        for (i = 0; i < slidingCFuns.Count; i++)
        {
            slidingCFuns[i](val);
        }
        for (i = 0; i < slidingLuaFuns.Count; i++)
        {
            slidingLuaFuns[i].fun.Call<LuaTable, float>(slidingLuaFuns[i].table, val);
        }
    }

    [NoToLua]
    public void addSlidingFun(ProcessSliderDelegate fun)
    {
        // IndexOf compares delegates, so adding the same delegate twice keeps a single entry.
        if (slidingCFuns.IndexOf(fun) == -1)
            slidingCFuns.Add(fun);
    }

    [NoToLua]
    public void removeSlidingFun(ProcessSliderDelegate value)
    {
        int i = slidingCFuns.IndexOf(value);
        if (i != -1)
            slidingCFuns.RemoveAt(i);
    }

    public void addSlidingFun(LuaTable table, LuaFunction fun)
    {
        int i;
        // A Lua listener is the pair of table and function, and the same pair is stored only once.
        for (i = 0; i < slidingLuaFuns.Count; i++)
        {
            if (slidingLuaFuns[i].table == table && slidingLuaFuns[i].fun == fun)
            {
                return;
            }
        }

        LuaCallBack cb = new LuaCallBack();
        cb.table = table;
        cb.fun = fun;
        slidingLuaFuns.Add(cb);
    }

    public void removeSlidingFun(LuaTable table, LuaFunction fun)
    {
        int i;
        for (i = 0; i < slidingLuaFuns.Count; i++)
        {
            // Removes the first match and stops; since adding never stores duplicates, that match
            // is the only one.
            if (slidingLuaFuns[i].table == table && slidingLuaFuns[i].fun == fun)
            {
                slidingLuaFuns.RemoveAt(i);
                return;
            }
        }
    }

    private void exeSlideEndFun(float val)
    {
        int i = 0;
        for (i = 0; i < slideEndCFuns.Count; i++)
        {
            slideEndCFuns[i](val);
        }
        for (i = 0; i < slideEndLuaFuns.Count; i++)
        {
            slideEndLuaFuns[i].fun.Call<LuaTable, float>(slideEndLuaFuns[i].table, val);
        }
    }

    [NoToLua]
    public void addSlideEndFun(ProcessSliderDelegate fun)
    {
        if (slideEndCFuns.IndexOf(fun) == -1)
            slideEndCFuns.Add(fun);
    }

    [NoToLua]
    public void removeSlideEndFun(ProcessSliderDelegate value)
    {
        int i = slideEndCFuns.IndexOf(value);
        if (i != -1)
            slideEndCFuns.RemoveAt(i);
    }

    public void addSlideEndFun(LuaTable table, LuaFunction fun)
    {
        int i;
        for (i = 0; i < slideEndLuaFuns.Count; i++)
        {
            if (slideEndLuaFuns[i].table == table && slideEndLuaFuns[i].fun == fun)
            {
                return;
            }
        }

        LuaCallBack cb = new LuaCallBack();
        cb.table = table;
        cb.fun = fun;
        slideEndLuaFuns.Add(cb);
    }

    public void removeSlideEndFun(LuaTable table, LuaFunction fun)
    {
        int i;
        for (i = 0; i < slideEndLuaFuns.Count; i++)
        {
            if (slideEndLuaFuns[i].table == table && slideEndLuaFuns[i].fun == fun)
            {
                slideEndLuaFuns.RemoveAt(i);
                return;
            }
        }
    }

    public void setMaxValue(int maxValue)
    {
        _maxValue = maxValue;
    }

    /// <summary>
    /// Takes a fraction of the track from 0 to 1, clamps the width to between 5 and usedWidth, and
    /// moves the knob. It leaves _value unchanged and fires no callbacks. Example: _w 200 with
    /// offset 4 and val 0.5 gives 98, and val 0 gives the minimum of 5.
    /// </summary>
    public void setPercent(float val)
    {
        int usedWidth = _w - _barOffsetWidth;
        int w = (int)(1f * val * usedWidth);
        w = Math.Min(usedWidth, w);
        w = Math.Max(5, w);
        proBar.SetDimensions(w, _h - _barOffsetHeight);
        if (slider != null)
        {
            // The knob x is the bar's right end measured from the centre: w 98 with usedWidth 196
            // gives 0.
            slider.setLocation((float)(w - usedWidth / 2), slider.mainContent.transform.localPosition.y);
        }
    }

    public void setValue(int val)
    {
        _value = val;
        int usedWidth = _w - _barOffsetWidth;
        // Scales val by usedWidth/_maxValue in float and truncates: val 30, _maxValue 100 and
        // usedWidth 196 give 58.8, so 58.
        int w = (int)(1f * val * usedWidth / _maxValue);
        w = Math.Min(usedWidth, w);
        w = Math.Max(5, w);
        proBar.SetDimensions(w, _h - _barOffsetHeight);
        if (slider != null)
        {
            slider.setLocation((float)(w - usedWidth / 2), slider.mainContent.transform.localPosition.y);
        }
        if (_text != null)
        {
            numTxt.text = LanUtil.formateStr(_text, val.ToString());
        }
        // The sliding listeners run on every call, including calls made from code rather than from
        // a drag.
        exeSlidingFun(_value);
    }

    public override Color color
    {
        set
        {
            base.color = value;
            numTxt.color = value;
            proBg.color = value;
            proBar.color = value;
        }
    }

    private void clearListener()
    {
        // Empties all four listener lists and disposes the Lua table of each Lua entry as it is
        // removed. doWhenReturnPool calls this.
        slidingCFuns.Clear();
        while (slidingLuaFuns.Count > 0)
        {
            slidingLuaFuns[0].table.Dispose();
            slidingLuaFuns.RemoveAt(0);
        }
        slideEndCFuns.Clear();
        while (slideEndLuaFuns.Count > 0)
        {
            slideEndLuaFuns[0].table.Dispose();
            slideEndLuaFuns.RemoveAt(0);
        }
    }
}
