/*
 * Base description of one object in the scene: ids, position, direction, speed, camp and display
 * flags. Its virtual properties return fixed defaults here (attackable, not dead, no model source,
 * scale one, white name), and subclasses can override them.
 */
using UnityEngine;

public class ThingData
{
    public long roleId;

    public int objId = 0;

    private int _kind;

    private string _nickname;

    public int colorId;

    public float px;

    public float py;

    public float pz;

    public int space_id;

    private int _scene_id = 0;

    public int fight_state;

    protected bool _isShowHpBar;

    public int spd;

    public float dir;

    /// <summary>
    /// A public field that is also read and written through cid.
    /// </summary>
    public int _cid;

    public int camp_id;

    public long sub_id;

    protected string _category;

    /**是不是必须显示，调过spModel的加载*/
    public bool mustShow;

    public bool noDelay;

    public bool talkFaceTarget = true;

    protected bool _isShowName = true;

    private bool _showShadow = true;

    protected bool _canBeClick = true;

    public ThingData()
    {

    }

    public virtual bool showShadow
    {
        get { return _showShadow; }
        set { _showShadow = value; }
    }

    public virtual bool isShowName
    {
        // The name shows only when this object's flag is on and the player's uiShowState is 1.
        // Setting this property changes only the object's own flag.
        get { return _isShowName && PlayerData.getInstance().uiShowState == 1; }
        set { _isShowName = value; }
    }

    public virtual bool isShowHpBar
    {
        get { return _isShowHpBar; }
        set { _isShowHpBar = value; }
    }

    public virtual int kind
    {
        get { return _kind; }
        set { _kind = value; }
    }

    public int cid
    {
        get { return _cid; }
        set { _cid = value; }
    }

    public virtual bool canBeAttacked
    {
        get { return true; }
    }

    public virtual string nickname
    {
        get { return _nickname; }
        set { _nickname = value; }
    }

    /// <summary>
    /// Empty in this class, so the category getter here resolves to "monster".
    /// </summary>
    public virtual string srcCid
    {
        get { return ""; }
    }

    public virtual string modelSrc
    {
        get { return ""; }
    }

    public virtual string defaultSrcCid
    {
        get { return ""; }
    }

    public virtual string defaultModelSrc
    {
        get { return ""; }
    }

    public virtual Vector3 scale
    {
        get { return Vector3.one; }
    }

    public virtual Vector3 rot
    {
        get { return Vector3.zero; }
    }

    public virtual bool isDead
    {
        get { return false; }
    }

    public virtual int volume
    {
        get { return 1; }
    }

    public virtual bool canBeClick
    {
        get { return _canBeClick; }
        set { _canBeClick = value; }
    }

    public virtual bool isCollect
    {
        get { return false; }
    }

    public virtual string nameColor
    {
        // A bracketed hex colour code for white.
        get { return "[FFFFFF]"; }
    }

    public virtual string deadSound
    {
        get { return null; }
    }

    public int scene_id
    {
        get { return _scene_id; }
        set { _scene_id = value; }
    }

    public virtual string category
    {
        get {
            // Computed once from srcCid and then cached. A first character of 6 or 7 gives
            // "mounts", while any other character or an empty srcCid gives "monster": "6102"
            // becomes mounts and "3001" becomes monster. Setting null makes the next get recompute
            // it.
            if (_category == null)
            {
                if (!string.IsNullOrEmpty(srcCid) && (srcCid.Substring(0, 1) == "6" || srcCid.Substring(0, 1) == "7"))
                {
                    _category = "mounts";
                }
                else
                {
                    _category = "monster";
                }
            }
            return _category; 
        }
        set { _category = value; }
    }
}
