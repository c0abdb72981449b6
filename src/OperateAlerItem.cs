/*
 * One floating tip: a label over an optional background sprite that fades in, holds, drifts up
 * while fading out, and then reports itself finished. setData primes it with text, style, start
 * position and a start time; update is then called each frame with the item's slot index, which
 * sets a target height and eases the current height toward it; isEnd tells the owner when to
 * recycle it. All timing uses Time.realtimeSinceStartup measured from the given start time.
 */
using UnityEngine;

class OperateAlerItem : DisplayObject
{
    private int startPosX;

    private TextField txt;
    private AtlasImage bgSp;
    private int _size;
    private float _showTime;
    private int _startPos;
    private int _targetPos;
    private int _curPos;
    private const float DELAY = 1.5f;
    private const float SHOW_TIME = 0.2f;
    private const float SHOWING_TIME = 1.3f;
    private const float HIDE_TIME = 0.2f;
    private int space=40;

    public OperateAlerItem(GameObject go, int size = 18):base(go)
    {
        // _size must be stored before buildShowItem runs, since that method reads it for the
        // label's font size.
        _size = size;
        buildShowItem();
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();
        txt = UICreate.createLabel(content, "label", 0, 0, 100, 30, 20);
        txt.pivot = UIWidget.Pivot.Center;
        txt.fontSize = _size;
        
        // ResizeFreely lets the label's size follow its text, which setData relies on when sizing
        // the background.
        txt.overflowMethod = UILabel.Overflow.ResizeFreely;
        txt.setLocation(0, 0, 0);
        txt.setDepth(2);

        bgSp = UICreate.createUIAtlasImage(content, "iconantlas1", "xxpzdi", 0, 0, 0, 0);
        bgSp.pivot = UIWidget.Pivot.Center;
        bgSp.name = "txtBG";
        bgSp.setDepth(1);
        bgSp.setLocation(0, 0, 0);
    }

    public void update(int index)
    {
        var t = Time.realtimeSinceStartup - _showTime;
        // With more than four visible items (index above 3), an item still before its fade-out
        // gets its start time moved back so t is exactly 1.3, pushing it straight into fade-out.
        if (index > 3 && t < SHOWING_TIME)
        {
            _showTime = Time.realtimeSinceStartup - SHOWING_TIME;
            t = SHOWING_TIME;
        }

        var y = 0f;
        //渐入
        if (t < SHOW_TIME)
        {
            _targetPos = _startPos + index * space;
            y = t / SHOW_TIME;
            updateAlpha(y);
        }
        //正在显示
        else if (t < SHOWING_TIME)
        {
            updateAlpha(1);
            _targetPos = _startPos + index * space;
        }
        //渐出
        else if (t < DELAY)
        {
            _targetPos = _startPos + 50 + index * space;
            y = 1 - (t - SHOWING_TIME) / SHOW_TIME;
            updateAlpha(1 - (t - SHOWING_TIME) / SHOW_TIME);
        }
        // Moves 20% of the remaining gap each call, truncated to int: from -50 toward 0 it goes
        // -40, -32, -25 and settles near the target.
        _curPos = (int)(_curPos + (_targetPos - _curPos) * 0.2f);
        setLocation(startPosX, _curPos);
    }

    public virtual void setData(string str, int startPosX, int startPosY, float showTime, string bg = null, int frontSize=18,int applyGradient=0, string topColor="",string bottomColor="",int effectStyle=0,string effectColor="",int space = 40,UIWidget.Pivot p = UIWidget.Pivot.Center)
    {
        this.space= space;
        this.startPosX = startPosX;
        this.txt.mainContent.transform.localRotation=Direction2D.ZERO;
        this.bgSp.mainContent.transform.localRotation = Direction2D.ZERO;
        txt.text = str;
        txt.pivot = p;
        this.txt.fontSize = frontSize;
        this.txt.applyGradient = applyGradient;
        this.txt.setLocation(0, 0, 0);
        if (applyGradient == 1)
        {
            this.txt.gradientTop = topColor;
            this.txt.gradientBottom = bottomColor;
        }
        this.txt.effectStyle = effectStyle;
        if (effectStyle != 0)
        {
            this.txt.effectColorStr=effectColor;
            this.txt.setEffectDistance(1, 1);
        }
        this._showTime = showTime;
        this._startPos = startPosY;
        // Starts 50 units below the rest position so the first updates ease it upward.
        this._curPos = startPosY - 50;
        if (bg!=null)
        {
            this.bgSp.setEnable(true);
            this.bgSp.setAltas("iconantlas2", bg);
            // Sized after the text is set so the frame is 120 wider and 20 taller than the resized
            // label.
            this.bgSp.SetDimensions(txt.width + 120, txt.height + 20);
        }
        else
        {
            this.bgSp.setEnable(false);
        }
        
        setLocation(startPosX, _curPos);
    }

    protected virtual void updateAlpha(float value)
    {
        txt.alpha = value;
        bgSp.alpha = value;
    }

    public bool isEnd
    {
        get
        {
            var t = Time.realtimeSinceStartup - _showTime;
            return t > DELAY;
        }
    }
}
