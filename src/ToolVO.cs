/// <summary>
/// Represents one item stack: id, count, bind flag, slot index and pack type are stored on the
/// object, while name, type, color and the drop file, model and effect are read live from the
/// ItemConfigData entry found for the id. The id setter keeps the cached id string and config in
/// step with the id, and colorName combines the config color with the name into a tagged display
/// string.
/// </summary>
public class ToolVO
{
    protected int _counts = 1;

    protected int _index;

    protected int _packType;

    protected int _id;

    protected string _idString;

    protected int _bind;

    protected int _type;

    protected int _sub_type;

    protected ItemConfigData config;

    public bool isNew;

    public ulong timeOut;

    /// <summary>
    /// The counts argument always overwrites the field initializer, so new ToolVO(7) starts with
    /// counts 0, not 1.
    /// </summary>
    public ToolVO(int id, int counts = 0, int bind = 0)
    {
        this._id = id;
        this._counts = counts;
        this._bind = bind;
        this._idString = this._id.ToString();
        // The config is looked up here. Setting id later refreshes _idString and config for the
        // new id.
        this.config = ItemConfigData.getItemConfig(this._id);
    }

    public int id
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
            this._idString = this._id.ToString();
            this.config = ItemConfigData.getItemConfig(this._id);
        }
    }

    public int index
    {
        get
        {
            return this._index;
        }
        set
        {
            this._index = value;
        }
    }

    /// <value>The type of the pack.</value>
	public int packType
    {
        get
        {
            return this._packType;
        }
        set
        {
            this._packType = value;
        }
    }

    public int counts
    {
        get
        {
            return this._counts;
        }
        set
        {
            this._counts = value;
        }
    }

    public int bind
    {
        get
        {
            return this._bind;
        }
        set
        {
            this._bind = value;
        }
    }

    /// <summary>
    /// These config-backed getters dereference config directly, so if getItemConfig returned null
    /// for the id they throw NullReferenceException.
    /// </summary>
    public string name
    {
        get
        {
            string name = this.config.name;
            return name;
        }
    }

    public int type
    {
        get
        {
            int type = this.config.type;
            return type;
        }
    }

    public int color
    {
        get
        {
            int color = this.config.color;
            return color;
        }
    }

    public string drop_file
    {
        get
        {
            string drop_file = this.config.drop_file;
            return drop_file;
        }
    }

    public string drop_model
    {
        get
        {
            string drop_model = this.config.drop_model;
            return drop_model;
        }
    }

    public string drop_effect
    {
        get
        {
            string drop_effect = this.config.drop_effect;
            return drop_effect;
        }
    }

    /// <summary>
    /// Indexes PROP_COLORS_STR by color, so color must be a valid index; the result has the form
    /// [colorString]name[-] and is passed through LanUtil.StringProfile.
    /// </summary>
    public string colorName
    {
        get
        {
            string result = LanUtil.StringProfile(new object[]
        {
            "[",
            FontConfig.PROP_COLORS_STR[this.color],
            "]",
            this.name,
            "[-]"
        
        });
            return result;
        }
    }
}
