/*
 * Adapts a Lua window table to the IWindow interface used by the window manager. Most properties
 * read fields of the table given to setWinTable and fall back to fixed defaults while no table is
 * set. Depth updates push the window depth into its main UIPanel, spread nested panels above it,
 * and notify Lua through setDepth. Calls into Lua pass the table as the first argument, and
 * function references fetched from it are disposed after use; dispose hands the window to Lua's
 * closeWin and releases the table.
 */
using System.Collections.Generic;

public class LuaWindow : IWindow
{
    private string _winName;
    public string windowClass;
    private LuaInterface.LuaTable _table;
    private int _childIndex;
    private int _depth;
    public void setWinTable(LuaInterface.LuaTable val)
    {
        _table = val;
    }

    public LuaInterface.LuaTable getWinTable()
    {
        return _table;
    }

    public UnityEngine.GameObject content
    {
        get
        {
            if (_table == null)
            {
                return null;
            }
            // The content field is cast directly, so it must hold a GameObject or nil.
            return (UnityEngine.GameObject)_table["content"];
        }
    }

    public string winName
    {
        get
        {
            return _winName;
        }
        set
        {
            _winName = value;
        }
    }

    public int layer
    {
        get
        {
            if (_table == null)
            {
                return 0;
            }
            // A missing layer field reads as 0; otherwise its text form must parse as an int.
            if (_table["layer"] == null)
            {
                return 0;
            }
            return int.Parse(_table["layer"].ToString());
        }
    }

    public int childIndex
    {
        get
        {
            return _childIndex;
        }
        set
        {
            _childIndex = value;
        }
    }

    public int windowDepth
    {
        get
        {
            return _depth;
        }
    }

    /// <summary>
    /// depth is stored even without a table, so windowDepth stays current. zIndex pushes the window
    /// back along z: zIndex 0 gives -200 and zIndex 2 gives -1200.
    /// </summary>
    public void updateWindowDepth(int depth, int zIndex)
    {
        _depth = depth;
        if (_table == null)
        {
            return;
        }
        updatePanelDepth();
        (_table["setDepth"] as LuaInterface.LuaFunction).Call(_table, _depth);
        if (_table["windowObj"] != null)
        {
            (_table["windowObj"] as UnityEngine.GameObject).transform.localPosition
            = new UnityEngine.Vector3(0, 0, -200 - 500 * zIndex);
        }
    }

    public void updatePanelDepth()
    {

        if (_table == null)
        {
            return;
        }
        // offsetDepth must be present in the table, since its text form is parsed without a check.
        int _dpeth_off = int.Parse(_table["offsetDepth"].ToString());

        UIPanel mainPanel = (UIPanel)_table["contentPanel"];
        if (mainPanel != null)
        {
            mainPanel.depth = _depth;
            mainPanel.startingRenderQueue = _depth;
            mainPanel.renderQueue = UIPanel.RenderQueue.StartAt;
        }
        if (mainPanel == null)
        {
            return;
        }
        // GetComponentsInChildren also returns mainPanel itself, which the loop skips.
        UIPanel[] childPanel = mainPanel.gameObject.GetComponentsInChildren<UIPanel>();

        Dictionary<int, int> mapStep2ChildNum = new Dictionary<int, int>();
        for (int i = 0; i < childPanel.Length; ++i)
        {
            if (childPanel[i] != mainPanel)
            {
                UIPanel prt = childPanel[i];
                // The level starts at 1 and climbs from the immediate parent, adding one for each
                // UIPanel reached after the first step, mainPanel included. A panel directly under
                // mainPanel stays at 1; one whose parent is a panel under mainPanel gets 2.
                int nCountParent = 1;
                UIRect parent = prt.parent;
                while (parent != mainPanel && (parent != null))
                {
                    parent = parent.parent;
                    if (parent is UIPanel)
                    {
                        nCountParent++;
                    }
                }

                // Counts panels already met at each level: the first gets 0, the next 1, and so
                // on, in GetComponentsInChildren order.
                if (!mapStep2ChildNum.ContainsKey(nCountParent))
                {
                    mapStep2ChildNum[nCountParent] = 0;
                }
                else
                {
                    mapStep2ChildNum[nCountParent]++;
                }

                // Example: with _depth 100 and offsetDepth 10, two level-1 panels get depths 110
                // and 111 and a level-2 panel gets 120; their render queues start at the same
                // numbers.
                prt.depth = _depth + _dpeth_off * nCountParent + mapStep2ChildNum[nCountParent];
                prt.startingRenderQueue = _depth + _dpeth_off * nCountParent + mapStep2ChildNum[nCountParent];
                prt.renderQueue = UIPanel.RenderQueue.StartAt;
            }
        }

    }

    public bool isModel
    {
        get
        {
            if (_table == null)
            {
                return true;
            }
            // bool.Parse accepts the True or False text of a boxed bool regardless of case; with
            // no table, isModel and showBlackMask default to true, the other two flags to false.
            return bool.Parse(_table["isModel"].ToString());
        }
    }

    public bool showBlackMask
    {
        get
        {
            if (_table == null)
            {
                return true;
            }
            return bool.Parse(_table["showBlackMask"].ToString());
        }
    }

    public virtual bool setHasBlackMask
    {
        get
        {
            if (_table == null)
            {
                return false;
            }
            return bool.Parse(_table["setHasBlackMask"].ToString());
        }
    }

    public bool isFullSizeWin
    {
        get
        {
            if (_table == null)
            {
                return false;
            }
            return bool.Parse(_table["isFullSizeWin"].ToString());
        }
    }

    public void setBlackMaskFun(bool value)
    {
        if (_table == null)
        {
            return;
        }
        // The function is called with the table as self and then disposed; if the table has no
        // such function, nothing happens.
        LuaInterface.LuaFunction fun = _table["setBlackMaskFun"] as LuaInterface.LuaFunction;
        if (fun != null)
        {
            fun.Call(_table, value);
            fun.Dispose();
        }
    }

    public void setShowData(object val)
    {
        if (_table == null)
        {
            return;
        }
        LuaInterface.LuaFunction fun = _table["setShowData"] as LuaInterface.LuaFunction;
        if (fun != null)
        {
            fun.Call(_table, val);
            fun.Dispose();
        }

    }

    public void dispose()
    {
        if (_table != null)
        {
            // content is used when windowObj is absent, so one of the two must be set.
            UnityEngine.GameObject win = (UnityEngine.GameObject)_table["windowObj"];
            if(win == null)
            {
                win = (UnityEngine.GameObject)_table["content"];
            }
            // The window goes back to the pool first, then Lua's global closeWin runs with the
            // table, and only after that is the object destroyed and the table released. _table is
            // left null, so a second dispose does nothing.
            WindowMananger.getInstance().returnToPool(win.transform);
            LuaInterface.LuaFunction closeFun = LuaManager.getInstance().getFuntion("closeWin");
            closeFun.Call(_table);
            closeFun.Dispose();
            UnityEngine.GameObject.Destroy(win);
            _table.Dispose();
            _table = null;
        }
    }

    public List < PreLoadData > getPreLoadList()
    {
        if (_table == null)
        {
            return null;
        }
        LuaInterface.LuaFunction fun = _table["getPreLoadList"] as LuaInterface.LuaFunction;
        if (fun != null)
        {
            // null is returned when there is no table, no getPreLoadList function, or the function
            // returns nil.
            LuaInterface.LuaTable list = fun.Invoke<LuaInterface.LuaTable, LuaInterface.LuaTable>(_table);
            if (list == null)
            {
                return null;
            }
            int length = list.Length;
            List < PreLoadData > retList = new List < PreLoadData >();
            Dictionary<string, bool> tmpMap = new Dictionary<string, bool>();
            // Lua arrays are 1-based, so i runs from 1 to Length.
            for (int i=1;i<=length;++i)
            {
                LuaInterface.LuaTable data = list[i] as LuaInterface.LuaTable;
                string resName = (string)data["resName"];
                // Only the first entry for each resName is kept; later duplicates are dropped even
                // when their type differs.
                if (!tmpMap.ContainsKey(resName) || !tmpMap[resName])
                {
                    int type = int.Parse(data["type"].ToString());

                    PreLoadData tmpPre = new PreLoadData();
                    tmpPre.type = type;
                    tmpPre.resName = resName;
                    retList.Add(tmpPre);
                    tmpMap[resName] = true;
                }
                
            }
            list.Dispose();
            fun.Dispose();

            return retList;
        }
        return null;
    }
}
