/*
 * A toggle widget made of an AtlasImage box and a TextField label under the component's content
 * object. Clicking either child flips the selection, swaps the box sprite from the current style's
 * skin, then notifies a C# delegate and a Lua table/function pair if set. The constructor builds
 * the children and at once runs doWhenGetOutPool, which wires the click handlers and clears the
 * selection. doWhenReturnPool strips those handlers and callbacks, so a pooled instance responds
 * to clicks again only after doWhenGetOutPool runs.
 */
using System;
using UnityEngine;
using LuaInterface;

public class CheckBox : UIComponent
{
    private TextField textField;
    private AtlasImage box;

    private bool _seleted;

    public const int CHECKBOX_STYLE1 = 0;

    //改变文字的通知方法
    private CheckBoxChange _changeFun;
    private LuaTable _changeTable;
    private LuaFunction _changeLuaFun;

    private int _style = 2;

    public CheckBox( GameObject go ) : base(go)
    {
        buildShowItem();
    }

    public override void setGray(bool show)
    {
        base.setGray(show);
        box.setGray(show);
        textField.setGray(show);
    }

    public void setBoxEnable(bool val)
    {
        box.mouseEnable = val;
        textField.mouseEnable = val;
    }

    [NoToLuaAttribute]
    public void addBoxChange( CheckBoxChange changeFun )
    {
        _changeFun = changeFun;
    }

    /// <summary>
    /// The Lua callback fires only when both table and function are set; the table is passed first,
    /// then the new selected value.
    /// </summary>
    public void addBoxChange( LuaTable table, LuaFunction fun)
    {
        _changeTable = table;
        _changeLuaFun = fun;
    }

    /// <summary>
    /// The label is resized after the base call, from _w and _h as they stand then; the null check
    /// covers calls made before buildShowItem creates it.
    /// </summary>
    public override void SetDimensions(int w, int h)
    {
        base.SetDimensions(w, h);
        if(textField != null)
        {
            textField.SetDimensions(_w, _h);
        }
    }

    //对传文字的
    public TextField txt { get { return textField; }}

    /// <summary>
    /// The box sits at x -23 and the left-pivoted label starts at x 3, so the text begins just
    /// right of the box. setDepth and setStyle run only once both children exist, so both get the
    /// depth and sprite.
    /// </summary>
    protected override void buildShowItem()
    {
        base.buildShowItem();
        content.name = "CheckBox";
        box = new AtlasImage(content);
        box.dispathUIClickEvent = false;
        box.setIsPool( false );
        box.setLocation(-23f, 0f, 0);
        textField = new TextField(content);
        textField.dispathUIClickEvent = false;
        textField.setIsPool( false );
        textField.pivot = UIWidget.Pivot.Left;
        textField.SetDimensions(_w, _h);
        textField.setLocation(3, 0, 0);
        textField.fontSize = 22;
        textField.clickScale = false;
        setDepth(_depth);
        setStyle( _style );

        doWhenGetOutPool();
    }
	
	public void setStyle( int val )
	{
		_style = val;
		seleted = _seleted;
	}

    public bool seleted
    {
        get 
        { 
            return _seleted; 
        }
        // Only the sprite changes here; no callback fires. Both states read skin entry 2 of the
        // style, using sprite name 1 when selected and 0 when not.
        set
        {
            _seleted = value;
            if( _seleted )
            {
				StyleStruct temp_1 = Style.getInstance().getStyleSkin( _style, 2 );
                box.setAltas( temp_1.uiatlas, temp_1.spriteNames[ 1 ] );
				box.resetSize();
            }
            else
            {
				StyleStruct temp_2 = Style.getInstance().getStyleSkin( _style, 2 );
				box.setAltas( temp_2.uiatlas, temp_2.spriteNames[ 0 ] );
				box.resetSize();
            }
        }
    }

    private string _label = "";
    public string label
    {
        set
        {
            _label = value;
            if(textField != null)
            {
                textField.text = value;
            }
        }
    }

    public override void setDepth(int value)
    {
        base.setDepth(value);
        if(box != null)
        {
            box.setDepth( value );
        }
        if(textField != null)
        {
            textField.setDepth( value );
        }
    }

    /// <summary>
    /// Restores the defaults from buildShowItem; the reset _style reaches the sprite only when
    /// doWhenGetOutPool sets seleted.
    /// </summary>
    [NoToLuaAttribute]
    public override void doWhenReturnPool()
    {
        base.doWhenReturnPool();
        content.name = "CheckBox";
        label = "";
        _changeFun = null;
        _changeTable = null;
        _changeLuaFun = null;
        SetDimensions(120, 40 );
        box.mouseEnable = true;
        textField.mouseEnable = true;
        textField.fontSize = 22;
        box.clearListener();
		_style = 2;
        textField.clearListener();
        textField.spacingX = 0;
        textField.spacingY = 0;
        textField.clickScale = false;
    }

    /// <summary>
    /// Marking the child widgets changed makes them refresh under their current parent after reuse;
    /// seleted is cleared without notifying callbacks.
    /// </summary>
    [NoToLuaAttribute]
    public override void doWhenGetOutPool()
    {
        base.doWhenGetOutPool();
        box.addClickFuntion(onBoxClick);
        textField.addClickFuntion(onBoxClick);
        box.uiwidget.ParentHasChanged();
        textField.uiwidget.ParentHasChanged();
        box.uiwidget.MarkAsChanged();
        textField.uiwidget.MarkAsChanged();
        textField.clickScale = false;
        seleted = false;
    }

    [NoToLuaAttribute]
    public override void callUIItemClick()
    {
        onBoxClick(null);
    }

    /// <summary>
    /// Toggles first, so callbacks get the new state, e.g. true after clicking an unselected box;
    /// the C# delegate runs before the Lua function, and both run when both are set.
    /// </summary>
    private void onBoxClick(GameObject go)
    {
        seleted = !_seleted;
        if (_changeFun != null)
        {
            _changeFun(_seleted);
        }
        if (_changeTable != null && _changeLuaFun != null)
        {
            _changeLuaFun.Call(_changeTable, _seleted);
        }
    }

    [NoToLuaAttribute]
    public override void setParent(Transform p)
    {
        base.setParent(p);
        box.updateParent();
        textField.updateParent();
    }

    [NoToLuaAttribute]
    public override Type getPoolType()
    {
        return typeof(CheckBox);
    }

    public override Color color
    {
        set {
            base.color = value;
            textField.color = value;
            box.color = value;
        }
    }
}
