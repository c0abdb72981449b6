/*
 * Builds an editable text box on a pooled UI object from three parts: a TextField that displays
 * the text, an NGUI UIInput bound to that field's UILabel, and a BoxCollider sized to the box.
 * Most setters first store the value in a private field and then pass it to the TextField or
 * UIInput when they exist, and buildShowItem reapplies several of these stored values.
 * doWhenReturnPool restores defaults before the object is reused, and doWhenGetOutPool resets
 * colors and turns input back on when it is taken out. Length limits work either as a character
 * count on UIInput or as a byte-length validator that ChatUtil handles.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>  文本输入框  </summary>
public class TextInput : SimpleComponent
{
    private UIInput input;
    private TextField textField;

    private int _fontSize;
    private int _characterLimit;
    private int _maxBytes;
    private UIInput.OnValidate _onValidate;
    
    
    private int _effectStyle;
    private float _effectDistanceX;
    private float _effectDistanceY;
    private int _spacingX;
    private int _spacingY;
    
    /// <summary>
    /// Byte limit read by onCheckByteLenth. Zero means no validator is installed.
    /// </summary>
    private int _limitLen;

    // 默认
    private string _text = "";
    private string _fontName = "heiti_font";
    private UILabel.Overflow _overflowMethod = UILabel.Overflow.ClampContent;
    private string _effectColorStr = "";
    
    public TextInput(GameObject go) : base(go)
    {
        this.buildShowItem();
    }

    [NoToLua]
    public override void doWhenReturnPool()
    {
        base.doWhenReturnPool();
        this.content.name = "TextInput";
        // 重构初始化
        this.onValidate = null;
        this.fontSize = 20;
        this.characterLimit = 0;
        this.maxBytes = 0;
        this._spacingX = 0;
        this._spacingY = 0;
        // Only the backing field is reset here. It is pushed to textField at the end of this
        // method.
        this._overflowMethod = UILabel.Overflow.ClampContent;
        this.effectStyle = 0;
        this.effectColorStr = "";
        this.setEffectDistance(0, 0);
        this.input.enabled = true;
        this.textField.maxLineCount = 0;
        if (textField != null)
        {
            textField.overflowMethod = this._overflowMethod;
        }
    }

    [NoToLua]
    public override void setParent(Transform p)
    {
        // Reparents first, then lets the TextField update against the new parent.
        base.setParent(p);
        textField.updateParent();
    }

    [NoToLua]
    public override Type getPoolType()
    {
        return typeof(TextInput);
    }

    protected override void buildShowItem()
    {
        // Order matters. The TextField must exist before UIInput is added, because the input is
        // bound to its UILabel, and the collider and label sizes use _w and _h from the base
        // object.
        base.buildShowItem();
        this.content.name = "TextInput";
        this.textField = new TextField(this.content);
        textField.setIsPool(false);
        this.textField.fontSize = this._fontSize;
        this.textField.text = this._text;
        this.input = this.content.AddComponent<UIInput>();
        this.input.label = this.textField.uiwidget as UILabel;
        this.input.enabled = true;
        this.input.label.overflowMethod = UILabel.Overflow.ClampContent;
        this.textField.overflowMethod = _overflowMethod;
        this.box = this.content.AddComponent<BoxCollider>();
        // The center x is half the width, so the collider spans from the origin to the right edge.
        // For a width of 200 the center is 100 and the box covers 0 to 200.
        this.box.center = new Vector3((float)(this._w / 2), 0f, 0f);
        this.box.size = new Vector3((float)this._w, (float)this._h, 0f);
        this.box.enabled = true;
        this.textField.SetDimensions(this._w, this._h);
        this.effectStyle = this._effectStyle;
        this.effectColorStr = this._effectColorStr;
        // Reapplies effect settings that were stored in backing fields.
        this.setEffectDistance(_effectDistanceX, _effectDistanceY);
    }

    /*
     * overflowMethod方法
     */
    public UILabel.Overflow overflowMethod
    {
        set
        {
            this._overflowMethod = value;
            if (textField != null)
            {
                textField.overflowMethod = value;
            }
        }
    }

    public string validation
    {
        set
        {
            if (this.input != null)
            {
                // Only the exact string "int" limits input to integers, and any other value clears
                // validation. Nothing happens if input does not exist yet.
                if (value == "int")
                {
                    this.input.validation = UIInput.Validation.Integer;
                }
                else
                {
                    this.input.validation = UIInput.Validation.None;
                }
            }
        }
    }

    public bool inputMouseEnable
    {
        get
        {
            return this.input != null && this.input.enabled;
        }
        set
        {
            // Switches the UIInput and the TextField's mouse handling together, so both stop or
            // resume at once.
            if (this.input != null)
            {
                this.input.enabled = value;
            }
            if (textField != null)
            {
                textField.mouseEnable = value;
            }
        }
    }

    public string defaultText
    {
        get
        {
            if (this.input != null)
            {
                return this.input.defaultText;
            }
            return "";
        }
        set
        {
            if (this.input != null)
            {
                this.input.defaultText = value;
            }
        }
    }

    #region 同步参数
    
    public override void setDepth(int value)
    {
        base.setDepth(value);
        this.textField.setDepth(value);
    }
    
    public override void SetDimensions(int w, int h)
    {
        // The base call updates _w and _h first. The collider and label are then resized from
        // those values, which also replaces any center set through SetBoxCenter.
        base.SetDimensions(w, h);
        this.box.size = new Vector3((float)this._w, (float)this._h, 0f);
        this.box.center = new Vector3((float)(this._w / 2), 0f, 0f);
        this.textField.SetDimensions(this._w, this._h);
    }

    public void SetBoxCenter(int x, int y)
    {
        // Overrides the width-based center until the next SetDimensions call.
        if (this.box != null)
        {
            this.box.center = new Vector3((float)x, (float)y, 0f);
        }
    }

    #endregion

    public void StartInput()
    {
        if (this.input != null)
        {
            // Calls UIInput.Start directly from code.
            this.input.Start();
        }
    }

    public string fontName
    {
        set
        {
            _fontName = value;
            if (this.textField != null)
            {
                this.textField.fontName = value;
            }
        }
    }

    public int fontSize
    {
        set
        {
            _fontSize = value;
            if (this.textField != null)
            {
                this.textField.fontSize = value;
            }
        }
    }

    public string text
    {
        get
        {
            // Reading returns what UIInput currently holds, including anything the user typed.
            // Writing stores _text and pushes it to both the label and the input.
            return input.value;
        }
        set
        {
            _text = value;
            if (this.textField != null)
            {
                this.textField.text = _text;
            }

            if (this.input != null)
            {
                this.input.value = _text;
            }
        }
    }

    public int characterLimit
    {
        set
        {
            _characterLimit = value;
            if (this.input != null)
            {
                this.input.characterLimit = value;
            }
        }
    }

    public int maxBytes
    {
        set
        {
            _maxBytes = value;
        }
    }
    
    public UIInput.OnValidate onValidate
    {
        set
        {
            _onValidate = value;
            if (this.input != null)
            {
                // Replaces the UIInput validator, including one installed by setByteLenLimit. A
                // later setByteLenLimit call replaces it in turn.
                this.input.onValidate = value;
            }
        }
    }

    #region 文本配置

    public override Color color
    {
        get { return base.color; }
        set
        {
            base.color = value;
            if (this.textField != null)
            {
                this.textField.color = value;
            }
        }
    }

    public override string colorStr
    {
        set
        {
            // The TextField always receives the value. The UIInput colors are recomputed only when
            // the value differs from _colorStr.
            textField.colorStr = value;
            if (this._colorStr == value)
            {
                return;
            }

            _colorStr = value;
            if (this.input != null)
            {
                // An empty or null string means plain white for both active and default text.
                if (this._colorStr == null || this._colorStr.Length == 0)
                {
                    this.input.activeTextColor = Color.white;
                    this.input.defaultColor = Color.white;
                }
                else
                {
                    // The string is a decimal ARGB number: 4294901760 (0xFFFF0000) gives a = 1, r
                    // = 1, g = 0, b = 0, which is opaque red. uint.Parse throws on text that is
                    // not numeric.
                    uint colorNum = uint.Parse(this._colorStr);
                    float a = ((colorNum & 4278190080) >> 24) / 255f;
                    float r = ((colorNum & 16711680) >> 16) / 255f;
                    float g = ((colorNum & 65280) >> 8) / 255f;
                    float b = ((colorNum & 255) >> 0) / 255f;
                    var colorVal = new Color(r, g, b, a);
                    this.input.activeTextColor = colorVal;
                    this.input.defaultColor = colorVal;
                }
            }
        }
    }

    public int effectStyle
    {
        set
        {
            _effectStyle = value;
            if (this.textField != null)
            {
                this.textField.effectStyle = value;
            }
        }
    }

    /// <summary>  效果颜色  </summary>
    public virtual string effectColorStr
    {
        set
        {
            _effectColorStr = value;
            if (this.textField != null)
            {
                this.textField.effectColorStr = _effectColorStr;
            }
        }
    }

    /// <summary>  特效位移  </summary>
    public void setEffectDistance(float vx, float vy)
    {
        this._effectDistanceX = vx;
        this._effectDistanceY = vy;
        if (this.textField != null)
        {
            this.textField.setEffectDistance(vx, vy);
        }
    }

    #endregion

    public override void doWhenGetOutPool()
    {
        base.doWhenGetOutPool();
        this.textField.colorStr = "0";
        this.box.enabled = true;
        this.input.enabled = true;
        // Setting _colorStr to "0" together with the white input colors makes a later colorStr of
        // "0" return early, so the colors stay white instead of being parsed into a fully
        // transparent color.
        _colorStr = "0";
        this.input.activeTextColor = Color.white;
        this.input.defaultColor = Color.white;
    }

    public int spacingX
    {
        set
        {
            this._spacingX = value;
            if (this.textField != null)
            {
                this.textField.spacingX = this._spacingX;
            }
        }
    }

    public int spacingY
    {
        set
        {
            this._spacingY = value;
            if (this.textField != null)
            {
                this.textField.spacingY = this._spacingY;
            }
        }
    }

    public int textHeight
    {
        get
        {
            // Size of the label. Both getters return 0 when no TextField exists.
            if (textField != null)
            {
                return textField.height;
            }

            return 0;
        }
    }

    public int texWidth
    {
        get
        {
            if (textField != null)
            {
                return textField.width;
            }

            return 0;
        }
    }

    public override UIWidget.Pivot pivot
    {
        set
        {
            // The pivot changes where the label is anchored, so the stored position is applied
            // again and resetzBoxPos runs afterwards. If textField is missing, only _pivot is
            // updated.
            this._pivot = value;
            if (this.textField != null)
            {
                this.textField.pivot = value;
                this.setLocation(this._posX, this._posY, this._posZ);
                this.resetzBoxPos();
            }
        }
    }

    /// <summary>
    /// 传入最大可读取字节数
    /// </summary>
    public void setByteLenLimit(int num)
    {
        _limitLen = num;
        // Zero removes the validator. Any other value installs onCheckByteLenth, which replaces
        // whatever the onValidate property had set.
        if (_limitLen == 0)
        {
            this.input.onValidate = null;
        }
        else
        {   
            this.input.onValidate = onCheckByteLenth;
        }
    }
    
    protected char onCheckByteLenth(string text, int pos, char ch)
    {
       // UIInput calls this for each typed character and inserts the character returned, so
       // ChatUtil.CheckInput decides what is accepted under _limitLen.
       return ChatUtil.CheckInput(_limitLen, text, ch);
    }

    public int getInputLenth(bool isByte = true)
    {
        // With isByte false this counts the UTF-16 chars of the current value. Otherwise
        // ChatUtil.getCheckLenth measures it.
        if (isByte == false)
        {
            return input.value.Length;
        }
        else
        {
            return ChatUtil.getCheckLenth(input.value);
        }
    }
    
    // 设置文本输入框行数(0表示单行)
    public int maxLineCount
    {
        set
        {
            // Passed straight to the TextField with no backing field, so buildShowItem does not
            // reapply it.
            textField.maxLineCount = value;
        }
    }
}
