/*
 * Displays one named sprite from an atlas that LoadManager loads asynchronously, with registered
 * Lua callbacks and a one-shot fallback image. setAltas cancels any pending load and returns the
 * held resource, then resolves the atlas path through a static cache shared by every instance and
 * requests the load. On success, onLoadComplete assigns the atlas and sprite, sizes the widget and
 * collider, applies player-wide colour and material settings, and then calls the Lua callbacks. On
 * a load error or a missing sprite, it loads the default set by setDefault. doWhenReturnPool
 * releases the resource and resets all state so the object can be reused.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;


public class AtlasImage : SimpleComponent
{
    private string _atlas;//集图名
    private string _spiteName;//图片名
    private string _url;//图集名对应路径

    private UIBasicSprite.Type _type;
    private float _fillAmount = 1;
    private UIBasicSprite.FillDirection _fillDirection;

    /// <summary>
    /// Maps atlas name to its resolved path, built once per name and shared by all instances;
    /// entries are never removed here.
    /// </summary>
    private static Dictionary<string, string> dic = new Dictionary<string, string>();//atlasDic

    /// <summary>
    /// Held between a successful load and the next setAltas or clearRes, which return it to
    /// LoadManager under the "AtlasImage" tag before dropping it.
    /// </summary>
    private AtlasLoadParam res;

    protected List<LuaCallBack> loadCompleteLuaList;

    private string _clickSprite = null;

    public bool dispathUIClickEvent = true;


    private string _defaultAtlas;
    private string _defaultSpiteName;

    public AtlasImage(GameObject go)
        : base(go)
    {
        // Set before buildShowItem, because buildShowItem copies _type onto the new UISprite.
        this._type = UIBasicSprite.Type.Sliced;
        this.buildShowItem();
        this.loadCompleteLuaList = new List<LuaCallBack>();
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();
        this.mainContent.name = "AtlasImage";
        // A UISprite is added only when no widget exists yet.
        if (this.widget == null)
        {
            this.widget = mainContent.AddComponent<UISprite>();
            this.pivot = UIWidget.Pivot.Center;
            (this.widget as UISprite).type = this._type;
        }
    }

    public void addLoadCompleteFun(LuaTable table, LuaFunction fun)
    {
        // An exact table/function pair already registered is ignored, so each callback fires at
        // most once per load.
        for (int i = 0; i < this.loadCompleteLuaList.Count; i++)
        {
            if (this.loadCompleteLuaList[i].table == table && this.loadCompleteLuaList[i].fun == fun)
            {
                return;
            }
        }
        LuaCallBack cb = new LuaCallBack();
        cb.table = table;
        cb.fun = fun;
        this.loadCompleteLuaList.Add(cb);
    }

    public void removeLoadCompleteFun(LuaTable table, LuaFunction fun)
    {
        for (int i = 0; i < this.loadCompleteLuaList.Count; i++)
        {
            if (this.loadCompleteLuaList[i].table == table && this.loadCompleteLuaList[i].fun == fun)
            {
                // Only the first match is removed; addLoadCompleteFun never stores a duplicate, so
                // there is at most one.
                this.loadCompleteLuaList.RemoveAt(i);
                return;
            }
        }
    }

    public void setAltas(string atlas, string spiteName)
    {
        // Uses priority 99 for the load request.
        this.setAltas(atlas, spiteName, 99);
    }

    public void setAltas(string atlas, string spiteName, int priority)
    {
        // Unregisters onLoadComplete from the previous URL's load before the fields change, so
        // that load no longer reaches this object.
        if (this._atlas != null)
        {
            LoadManager.getInstance().removeLoad(this._url, this.onLoadComplete);
        }
        if (this.res != null)
        {
            LoadManager.getInstance().returnResource(this.res, "AtlasImage");
            this.res = null;
        }
        this._atlas = atlas;
        this._spiteName = spiteName;
        // A null or empty atlas or sprite name only clears: the old load is cancelled and the
        // resource returned, but nothing new is requested and the widget keeps whatever it showed.
        if (this._atlas != null && this._spiteName != null && this._atlas != "" && this._spiteName != "")
        {
            if (!dic.ContainsKey(this._atlas)) dic[this._atlas] = LanUtil.StringProfile("/uiatlas/", UrlManager.fixFileSuffix(this._atlas));
            this._url = dic[this._atlas];
            LoadManager.getInstance().LoadModuleResource(this._url, this.onLoadComplete, null, this.onErrorLoaded, null, priority);
        }

    }

    public string atlas
    {
        get
        {
            return this._atlas;
        }
    }

    public string spiteName
    {
        get
        {
            return this._spiteName;
        }
    }

    /// <summary>
    /// The default is used only once, because resetToDefault clears these fields before loading
    /// them; a default that also fails does not retry.
    /// </summary>
    public void setDefault(string defaultAtlas, string defaultSpiteName)
    {
        this._defaultAtlas = defaultAtlas;
        this._defaultSpiteName = defaultSpiteName;
    }

    private void onErrorLoaded(LoadRequest request)
    {
        resetToDefault();
    }

    public UIBasicSprite.Type type
    {
        // The setter stores the value and also applies it to the sprite when the widget already
        // exists; the same holds for fillAmount and fillDirection.
        set
        {
            if (this.widget != null)
            {
                (this.widget as UISprite).type = value;
            }
            this._type = value;
        }
    }

    public float fillAmount
    {
        set
        {
            if (this.widget != null)
            {
                (this.widget as UISprite).fillAmount = value;
            }
            this._fillAmount = value;
        }
    }

    public UIBasicSprite.FillDirection fillDirection
    {
        set
        {
            if (this.widget != null)
            {
                (this.widget as UISprite).fillDirection = value;
            }
            this._fillDirection = value;
        }
    }

    private void onLoadComplete(LoadRequest lr, object obj)
    {
        // If the display object is gone, returns without taking the resource.
        if (LuaUtil.isNull(this.mainContent))
        {
            return;
        }
        this.res = LoadManager.getInstance().getResource(lr, "AtlasImage") as AtlasLoadParam;
        // A missing atlas or sprite counts as a failure: the resource is returned, an error is
        // logged, and the default is tried.
        if (this.res.uiatlas == null || this.res.uiatlas.GetSprite(this._spiteName) == null)
        {
            LoadManager.getInstance().returnResource(this.res, "AtlasImage");
            Debug.LogError("UI缺失,图集名：" + this.atlas + "，图片名：" + this.spiteName);
            this.res = null;
            resetToDefault();
            return;
        }
        (this.widget as UISprite).atlas = this.res.uiatlas;
        (this.widget as UISprite).spriteName = this._spiteName;
        (this.widget as UISprite).color = this._color * PlayerData.getInstance().phpData.color;
        (this.widget as UISprite).alpha = this._alpha;

        if (this.widget == null || this.widget.gameObject == null)
        {
            clearRes();
            return;
        }

        // A size of 0 by 0 means no explicit size, so the sprite's native pixel size is stored in
        // _w and _h. When that size comes out as exactly 100 by 100, resetSize and resetzBoxPos
        // run before the scale is reapplied.
        if (this._w == 0 && this._h == 0)
        {
            (this.widget as UISprite).MakePixelPerfect();
            this._w = this.widget.width;
            this._h = this.widget.height;
            if (this._w == 100 && this._h == 100)
            {
                this.resetSize();
                this.resetzBoxPos();
            }
            this.setSacle(this._scaX, this._scaY, this._scaZ);
        }
        else
        {
            this.SetDimensions(this._w, this._h);
        }
        // Keeps the collider the same size as the final widget.
        if (this.box != null)
        {
            this.box.size = new Vector3(this._w, this._h, 0);
        }
        // Hue, saturation and brightness are written to the material only when this flag equals 1.
        if(PlayerData.getInstance().phpData.no_func_open_tips == 1)
        { 
            this.widget.material.SetInt("_Hue", PlayerData.getInstance().phpData.hue);
            this.widget.material.SetFloat("_Saturation", PlayerData.getInstance().phpData.saturation);
            this.widget.material.SetFloat("_Bright", PlayerData.getInstance().phpData.bright);
	   }
        // Callbacks run in registration order and receive their table and mainContent.
        for (int i = 0; i < loadCompleteLuaList.Count; i++)
        {
            loadCompleteLuaList[i].fun.Call(loadCompleteLuaList[i].table, this.mainContent);
        }

    }

    private void resetToDefault()
    {
        // Both default names must be set for the fallback to run.
        if (_defaultAtlas != null && _defaultSpiteName != null)
        {
            string defaultAtlas = this._defaultAtlas, defaultSpiteName = this._defaultSpiteName;
            _defaultAtlas = null;
            _defaultSpiteName = null;
            this.setAltas(defaultAtlas, defaultSpiteName);
        }
    }

    /// <summary>
    /// With no loaded resource, zeroing _w and _h makes the next load use the sprite's native size.
    /// </summary>
    public void resetSize()
    {
        if (this.res != null)
        {
            UISpriteData format = this.res.uiatlas.GetSprite(this._spiteName);
            if (format != null)
            {
                this.SetDimensions(format.width, format.height);
            }
        }
        else
        {
            this._w = 0;
            this._h = 0;
        }
    }

    private void clearRes()
    {
        // Cancels the pending load and forgets the atlas, so a later callback cannot apply to this
        // object.
        if (this._url != null)
        {
            LoadManager.getInstance().removeLoad(this._url, this.onLoadComplete);
            this._url = null;
        }
        this._atlas = null;
        if (this.res != null)
        {
            LoadManager.getInstance().returnResource(this.res, "AtlasImage");
            this.res = null;
        }
    }

    [NoToLuaAttribute]
    public void clearAtlas()
    {
        (this.widget as UISprite).atlas = null;
        (this.widget as UISprite).spriteName = null;
    }

    [NoToLuaAttribute]
    public override void doWhenReturnPool()
    {
        base.doWhenReturnPool();
        // clearRes runs after the base reset, so the load is cancelled and the resource returned
        // before the fields go back to their defaults.
        this.clearRes();
        if (this.mainContent != null)
        {
            this.mainContent.name = "AtlasImage";
        }
        (this.widget as UISprite).atlas = null;
        (this.widget as UISprite).spriteName = null;
        (this.widget as UISprite).type = UIBasicSprite.Type.Sliced;
        (this.widget as UISprite).fillAmount = 1;
        this._type = UIBasicSprite.Type.Sliced;
        this._fillDirection = UIBasicSprite.FillDirection.Horizontal;
        this._fillAmount = 1;
        this.color = Color.white;
        this._clickSprite = null;
        this._defaultAtlas = null;
        this._defaultSpiteName = null;
        this.SetDimensions(0, 0);
        // Each callback's Lua table is disposed as its entry is removed.
        while (this.loadCompleteLuaList.Count > 0)
        {
            this.loadCompleteLuaList[0].table.Dispose();
            this.loadCompleteLuaList.RemoveAt(0);
        }
    }

    public string clickSprite
    {
        set
        {
            _clickSprite = value;
        }
    }

    protected override void onPress(GameObject go, bool state)
    {
        base.onPress(go, state);
        // With a click sprite set, it is shown while pressed, and the loaded sprite name comes
        // back on release.
        if (this._clickSprite != null)
        {
            if (state)
            {
                (this.widget as UISprite).spriteName = this._clickSprite;
            }
            else
            {
                (this.widget as UISprite).spriteName = this._spiteName;
            }
        }
    }

    [NoToLuaAttribute]
    public override Type getPoolType()
    {
        return typeof(AtlasImage);
    }

    public void setBoxClliderSize(float x, float y, float z)
    {
        // Does nothing when there is no collider.
        if (this.box != null)
        {
            this.box.size = new Vector3(x, y, z);
        }
    }
}
