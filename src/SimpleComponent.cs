/*
 * Wraps an NGUI UIWidget as a pooled UI component that can react to presses. Input is wired
 * lazily: the first add*Funtion call or mouseEnable = true attaches a UIEventListener and a
 * BoxCollider to the widget's GameObject. From then on, onPress runs click handlers on press and
 * mouse-up handlers on release. C# delegates and Lua table/function pairs are kept in separate
 * lists and deduplicated when added. Size, pivot, depth, alpha and color setters forward to the
 * widget once assigned. The collider center is recomputed from the pivot, and pool hooks reset
 * listeners, colors and pivot between uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class SimpleComponent : UIComponent
{
    protected UIEventListener listener;
    protected BoxCollider box;
    public UIWidget widget;
    /// <summary>
    /// Click handlers live in list (C#) and luaList (Lua), and release handlers in the two mouseUp
    /// lists. All four are cleared together by clearListener.
    /// </summary>
    protected List<UIEventListener.VoidDelegate> list;
    protected List<LuaCallBack> luaList;
    protected List<UIEventListener.VoidDelegate> mouseUpList;
    protected List<LuaCallBack> mouseUpLuaList;
    protected UIWidget.Pivot _pivot = UIWidget.Pivot.Left;
    protected string _colorStr = "";
    protected float _alpha = 1;
    public bool clickScale = true;
    protected bool _mouseEnable = true;

    public SimpleComponent(GameObject go)
        : base(go)
    {
        list = new List<UIEventListener.VoidDelegate>();
        luaList = new List<LuaCallBack>();
        mouseUpList = new List<UIEventListener.VoidDelegate>();
        mouseUpLuaList = new List<LuaCallBack>();
    }

    [NoToLua]
    public override void setParent(Transform p)
    {
        base.setParent(p);
        updateParent();
    }

    [NoToLua]
    public void updateParent()
    {
        if (widget != null)
        {
            widget.ParentHasChanged();
        }
    }

    /// <summary>
    /// Converts the world point into mainContent's local space and tests it against the collider's
    /// rectangle, ignoring z. For example, size 100x40 at center (50,0) accepts x from 0 to 100 and
    /// y from -20 to 20. A missing or disabled collider always yields false.
    /// </summary>
    public bool checkBounds(Vector3 vec)
    {
        if (box == null || box.enabled == false)
        {
            return false;
        }
        Vector3 pos = mainContent.transform.InverseTransformPoint(vec);
        Vector3 _size = box.size;
        Vector3 _center = box.center;

        float minX = _center.x - _size.x / 2;
        float maxX = _center.x + _size.x / 2;
        float minY = _center.y - _size.y / 2;
        float maxY = _center.y + _size.y / 2;

        if (minX <= pos.x && maxX >= pos.x && minY <= pos.y && maxY >= pos.y)
        {
            return true;
        }
        return false;

    }

    public virtual UIWidget.Pivot pivot
    {
        get
        {
            return _pivot;
        }

        // Reapplies the stored location so the widget is positioned against the new pivot, then
        // moves the collider to match.
        set
        {
            _pivot = value;
            if (widget != null)
            {
                widget.pivot = value;
                setLocation(_posX, _posY, _posZ);
                resetzBoxPos();
            }
        }
    }

    public float alpha
    {
        set
        {
            _alpha = value;
            if (widget != null)
            {
                widget.alpha = value;
            }
        }
    }

    public UIWidget uiwidget
    {
        get
        {
            return widget;
        }
    }

    public bool mouseEnable
    {
        set
        {
            _mouseEnable = value;
            // Enabling goes through checkListener, which builds the listener and collider on first
            // use and so needs widget to be set.
            if (_mouseEnable)
            {
                checkListener();
            }
            else
            {
                if (listener != null)
                {
                    listener.enabled = false;
                }
                if (box != null)
                {
                    box.enabled = false;
                }
            }
        }

        get
        {
            return _mouseEnable;
        }
    }

    /// <summary>
    /// Forwards the size that the base class stored in _w/_h, then resizes and recenters the
    /// collider so the hit area keeps matching the widget.
    /// </summary>
    public override void SetDimensions(int w, int h)
    {
        base.SetDimensions(w, h);
        if (widget != null)
        {
            widget.SetDimensions(_w, _h);
            if (box != null)
            {
                box.size = new Vector3(_w, _h, 0);
            }
            resetzBoxPos();
        }
    }

    public override int width
    {
        get
        {
            if (widget == null)
            {
                return _w;
            }
            return widget.width;
        }
    }

    public override int height
    {
        get
        {
            if (widget == null)
            {
                return _h;
            }
            return widget.height;
        }
    }

    public override void setDepth(int value)
    {
        base.setDepth(value);
        if (widget != null)
        {
            widget.depth = _depth;
        }
    }

    /// <summary>
    /// Dereferences widget, so a widget must be assigned before any add function or mouseEnable =
    /// true. Later calls only sync the enabled state of the listener and collider with
    /// _mouseEnable.
    /// </summary>
    protected void checkListener()
    {
        if (listener == null)
        {
            listener = UIEventListener.Get(widget.gameObject);
            listener.onPress = onPress;
            box = widget.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(widget.width, widget.height, 0);
            widget.autoResizeBoxCollider = true;
            resetzBoxPos();
        }
        else
        {
            listener.enabled = _mouseEnable;
            box.enabled = _mouseEnable;
        }
    }

    /// <summary>
    /// A pair whose table and function match an existing entry is ignored, so each pair is called
    /// once per press.
    /// </summary>
    public void addClickFuntion(LuaTable table, LuaFunction fun)
    {
        checkListener();
        for (int i = 0; i < luaList.Count; i++)
        {
            if (luaList[i].table == table && luaList[i].fun == fun)
            {
                return;
            }
        }
        LuaCallBack luaCallBack = new LuaCallBack();
        luaCallBack.table = table;
        luaCallBack.fun = fun;
        luaList.Add(luaCallBack);
    }

    [NoToLua]
    public void addClickFuntion(UIEventListener.VoidDelegate value)
    {
        checkListener();
        if (list.IndexOf(value) == -1)
        {
            list.Add(value);
        }
    }

    public void addMouseUpFuntion(LuaTable table, LuaFunction fun)
    {
        checkListener();
        for (int i = 0; i < mouseUpLuaList.Count; i++)
        {
            if (mouseUpLuaList[i].table == table && mouseUpLuaList[i].fun == fun)
            {
                return;
            }
        }
        LuaCallBack luaCallBack = new LuaCallBack();
        luaCallBack.table = table;
        luaCallBack.fun = fun;
        mouseUpLuaList.Add(luaCallBack);
    }

    [NoToLua]
    public void addMouseUpFuntion(UIEventListener.VoidDelegate value)
    {
        checkListener();
        if (mouseUpList.IndexOf(value) == -1)
        {
            mouseUpList.Add(value);
        }
    }

    /// <summary>
    /// Only the first match is removed; because adding deduplicates, there is at most one. The
    /// table is not disposed here.
    /// </summary>
    public void removeClickFuntion(LuaTable table, LuaFunction fun)
    {
        for (int i = 0; i < luaList.Count; i++)
        {
            if (luaList[i].table == table && luaList[i].fun == fun)
            {
                luaList.RemoveAt(i);
                return;
            }
        }
    }

    [NoToLua]
    public void removeClickFuntion(UIEventListener.VoidDelegate value)
    {
        int index = list.IndexOf(value);
        if (index != -1)
        {
            list.RemoveAt(index);
        }
    }

    public void removeMouseUpFuntion(LuaTable table, LuaFunction fun)
    {
        for (int i = 0; i < mouseUpLuaList.Count; i++)
        {
            if (mouseUpLuaList[i].table == table && mouseUpLuaList[i].fun == fun)
            {
                mouseUpLuaList.RemoveAt(i);
                return;
            }
        }
    }

    [NoToLua]
    public void removeMouseUpFuntion(UIEventListener.VoidDelegate value)
    {
        int index = mouseUpList.IndexOf(value);
        if (index != -1)
        {
            mouseUpList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Offsets the center half a size away from the pivot so the box covers the widget. For
    /// example, pivot Left with _w 100 gives center (50,0), spanning x 0 to 100.
    /// </summary>
    protected virtual void resetzBoxPos()
    {
        if (box != null)
        {
            switch (_pivot)
            {
                case UIWidget.Pivot.Bottom:
                    box.center = new Vector3(0, _h / 2, 0);
                    break;
                case UIWidget.Pivot.BottomLeft:
                    box.center = new Vector3(_w / 2, _h / 2, 0);
                    break;
                case UIWidget.Pivot.BottomRight:
                    box.center = new Vector3(-_w / 2, _h / 2, 0);
                    break;
                case UIWidget.Pivot.Center:
                    box.center = new Vector3(0, 0, 0);
                    break;
                case UIWidget.Pivot.Left:
                    box.center = new Vector3(_w / 2, 0, 0);
                    break;
                case UIWidget.Pivot.Right:
                    box.center = new Vector3(-_w / 2, 0, 0);
                    break;
                case UIWidget.Pivot.Top:
                    box.center = new Vector3(0, -_h / 2, 0);
                    break;
                case UIWidget.Pivot.TopLeft:
                    box.center = new Vector3(_w / 2, -_h / 2, 0);
                    break;
                case UIWidget.Pivot.TopRight:
                    box.center = new Vector3(-_w / 2, -_h / 2, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// C# handlers receive the widget's GameObject, and Lua functions receive their table followed
    /// by mainContent.
    /// </summary>
    [NoToLua]
    public override void callUIItemClick()
    {
        int i = 0;
        for (i = 0; i < list.Count; i++)
        {
            list[i](widget.gameObject);
        }
        for (i = 0; i < luaList.Count; i++)
        {
            luaList[i].fun.Call(luaList[i].table, mainContent);
        }
    }

    /// <summary>
    /// While pressed, the content is scaled 0.1 above its stored scale and restored on release.
    /// Click handlers fire on press-down; mouse-up handlers fire on release.
    /// </summary>
    protected virtual void onPress(GameObject go, bool state)
    {
        if (!_mouseEnable)
        {
            return;
        }
        if (clickScale && mainContent != null && mainContent.transform != null)
        {
            float i = state ? 0.1f : 0;
            mainContent.transform.localScale = new Vector3(_scaX + i, _scaY + i, 1);
        }
        if (state)
        {
            callUIItemClick();
        }
        else
        {
            for (int i = 0; i < mouseUpList.Count; i++)
            {
                mouseUpList[i](go);
            }
            for (int i = 0; i < mouseUpLuaList.Count; i++)
            {
                mouseUpLuaList[i].fun.Call(mouseUpLuaList[i].table, mainContent);
            }
        }
    }

    /// <summary>
    /// Sets only the flag. The listener and collider that clearListener disabled stay off until the
    /// next checkListener call re-enables them.
    /// </summary>
    [NoToLua]
    public override void doWhenGetOutPool()
    {
        base.doWhenGetOutPool();
        if (widget != null)
        {
            widget.enabled = true;
        }
        _mouseEnable = true;
    }

    [NoToLua]
    public override void doWhenReturnPool()
    {
        base.doWhenReturnPool();
        // Listeners are cleared first, then visual state is reset. setGray(false) runs while
        // _colorStr still holds its value, so a gray label gets its string color back before the
        // field is emptied.
        clearListener();
        alpha = 1;
        color = Color.white;
        setGray(false);
        _colorStr = "";
        pivot = UIWidget.Pivot.Center;
        _mouseEnable = true;
    }

    public virtual void clearListener()
    {
        if (box != null)
        {
            box.enabled = false;
        }
        if (listener != null)
        {
            listener.enabled = false;
        }
        list.Clear();
        // Each Lua entry's table is disposed before it is removed from the front of the list,
        // until the list is empty.
        while (luaList.Count > 0)
        {
            luaList[0].table.Dispose();
            luaList.RemoveAt(0);
        }
        mouseUpList.Clear();
        while (mouseUpLuaList.Count > 0)
        {
            mouseUpLuaList[0].table.Dispose();
            mouseUpLuaList.RemoveAt(0);
        }
        clickScale = true;
    }

    /// <summary>
    /// The stored color is multiplied by the global tint in phpData.color before it reaches the
    /// widget.
    /// </summary>
    public override Color color
    {
        set
        {
            base.color = value;
            if (widget != null)
            {
                widget.color = _color * PlayerData.getInstance().phpData.color;
            }
        }
    }

    /// <summary>
    /// Setting the current value again does nothing. The widget must be a UILabel. Null or empty
    /// gives black; otherwise uint.Parse reads a decimal number as ARGB, with alpha in the top
    /// byte, then red, green and blue. For example, 4294901760 (0xFFFF0000) gives opaque red. Text
    /// that is not a number makes uint.Parse throw.
    /// </summary>
    public virtual string colorStr
    {
        set
        {
            if (_colorStr == value)
            {
                return;
            }
            _colorStr = value;
            if (widget != null)
            {
                if (_colorStr == null || _colorStr.Length == 0)
                {
                    (widget as UILabel).color = Color.black;
                }
                else
                {
                    uint num = uint.Parse(_colorStr);
                    float num2 = ((num & 4278190080u) >> 24) / 255.0f;
                    float num3 = ((num & 16711680u) >> 16) / 255.0f;
                    float num4 = ((num & 65280u) >> 8) / 255.0f;
                    float num5 = (num & 255u) / 255.0f;
                    Color c = new Color(num3, num4, num5, num2);
                    (widget as UILabel).color = c * PlayerData.getInstance().phpData.color;
                }
            }
        }
    }

    /// <summary>
    /// Repeated calls with the same state return early. Turning gray on saves the color held before
    /// it, so turning it off can restore that color unless a color string takes precedence.
    /// </summary>
    public override void setGray(bool show)
    {
        if (isGray == show)
        {
            return;
        }
        isGray = show;
        if (show)
        {
            Color _oldColor = _color;
            color = new Color(0, 1, 1, 1);
            oldColor = _oldColor;
        }
        else
        {
            if (_colorStr != "" && _colorStr != null)
            {
                string oldcolor = _colorStr;
                // Emptied first so the colorStr setter's same-value check does not skip reapplying
                // the string color.
                _colorStr = "";
                colorStr = oldcolor;
            }
            else 
            {
                color = oldColor;
            }
        }
    }
}
