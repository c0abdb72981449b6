/// <summary>
/// 地图上的玩家数据,必须同步根据PlayerData做相应的处理
/// </summary>
public class MpData : AnData {
    /// <summary>
    /// 双休位置数
    /// </summary>
    public const int PUT_ON_NUM = 7;
    /// <summary>
    /// These are the putOnType values stamped on the hanger objects built below.
    /// </summary>
    public const int WING = 1;
    public const int FAIRY = 2;
    public const int FAQI = 3;
    public const int SPOOR = 4;
    public const int FASHIN_HEAD = 5;
    public const int LONGMAI = 6;
    public const int CLOAK = 7;
    public const int OTHER_EFFECT = 90;
	public long pet_id;					//	宠物id  不取第11位的1，客户端判断有没有宠物
	public long escort_id;				//	镖车的协议id
    /// <summary>
    /// Cached hanger objects; each id setter clears its own cache.
    /// </summary>
    protected IPlayerEqu _mountsData;    //坐骑
    protected IPlayerEqu _weaponData;
    protected IPlayerEqu _wingData;
    protected IPlayerEqu _fairyData;
    protected IPlayerEqu _faqiData;
    protected IPlayerEqu _spoorData;
    protected IPlayerEqu _fashionHeadData;
    protected IPlayerEqu _longmaiData;
    protected IPlayerEqu _cloakData;
    public ActionState curState;//角色当前状态

	public int comountConfigId = 0;//人物在骑乘状态 坐骑型号
	public long comountRoleId = 0;//人物在骑乘状态 坐骑id
	public long coplayerID = 0;
	public long comountOwner = 0;//骑主
	public long transId = 0;//变形id
	public int career;

    /// <summary>
    /// curState is created here because every equipment getter calls getState on it without a null
    /// check.
    /// </summary>
    public MpData()
        : base() {
        curState = new ActionState();
    }

    /// <summary>
    /// 获取角色是否在骑乘状态
    /// </summary>
    public bool isInComount {
        get {
            return comountConfigId != 0;
        }
    }

    /// <summary>
    /// True only while riding and when the rider's owner id equals this roleId.
    /// </summary>
    public bool isComountOwner {
        get {
            if (comountConfigId == 0) {
                return false;
            }
            return comountOwner == this.roleId;
        }
    }

	/// <summary>
	/// Returns null while transformed or in the hold state; unlike most getters below, it never
	/// builds the object itself.
	/// </summary>
	public virtual IPlayerEqu weaponVo {
		get {
			if (transId != 0) return null;
			if (curState.getState (ActionState._ST_HOLD_STATE))
				return null;
			return _weaponData;
		}
	}

	protected int _mount_id;
	public int mount_id {
		get{ return _mount_id;}
		// Clears the cached mount object whenever the id changes.
		set{ this._mount_id = value; this._mountsData = null;}
	}
	/// <summary>
	/// Also returns null while riding in another player's mount (comountConfigId non-zero).
	/// </summary>
	public virtual IPlayerEqu mountsData {
		get {
			if (transId != 0) return null;
			//在骑乘状态，有配置
			if (comountConfigId != 0) return null;
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			return _mountsData;
		}
	}

    protected int _cloakId;
    /// <summary>
    /// 披风(这个显示光器，stall_lightword 显示披风)
    /// </summary>
    public int cloakId {
        get { return _cloakId; }
        // A non-zero value is replaced by the "illusion" entry for that id from the Lua
        // "cloak_info" config, so the getter returns the looked-up id, not the assigned one; 0
        // stays 0.
        set { 
		if(value!=0){
			_cloakId = LuaConfigUtil.getConfigInt("cloak_info", value, "illusion");
		}else{
			_cloakId=0;
		}

		_cloakData = null;
		}
    }
	public virtual IPlayerEqu cloakData {
		get {
			if (transId != 0) return null;
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			return _cloakData;
		}
	}

    /// <summary>
    /// 翅膀
    /// </summary>
	public virtual IPlayerEqu wingData {
		get {
			if (transId != 0) return null;
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			return _wingData;
		}
	}

	protected int _fairyId;
    /// <summary>
    /// 精灵
    /// </summary>
	public virtual  int fairyId{
		get{ return _fairyId;}
		set{ this._fairyId = value; _fairyData = null;}
	}
	/// <summary>
	/// Built on first access and rebuilt whenever _fashion_clothes_id differs from the one the
	/// cached hanger was built with.
	/// </summary>
	public virtual IPlayerEqu  fairyData{
		get {
			if (transId != 0) return null;
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			if (_fairyId != 0) {
				if (_fairyData == null || (_fairyData as ZhanQiHanger).fashionId != _fashion_clothes_id) {
					_fairyData = new ZhanQiHanger (_fairyId, career, _fashion_clothes_id);
					_fairyData.putOnType = FAIRY;
				}
			}
			return _fairyData;
		}
	}

	protected int _faqiId;
    /// <summary>
    /// 法器
    /// </summary>
	public virtual int faqiId{
		get{ return _faqiId;}
		set{ this._faqiId = value; _faqiData = null;}
	}
	public virtual IPlayerEqu faqiData{
		get {
			if (transId != 0) return null;
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			// Built once with fashion id 0 and reused until faqiId changes.
			if (_faqiId != 0 && _faqiData == null) {
				_faqiData = new ZhanQiHanger (_faqiId, career, 0);
				_faqiData.putOnType = FAQI;
			}
			return _faqiData;
		}
	}

    protected int _spoorId;
    /// <summary>
    /// 足迹
    /// </summary>
	public virtual int spoorId{
		get{ return _spoorId;}
		set{ this._spoorId = value; _spoorData = null;}
	}
    /// <summary>
    /// Has no transId check, so it is still returned while transformed.
    /// </summary>
    public virtual IPlayerEqu spoorData {
        get {
            //在拿旗帜
            if (curState.getState(ActionState._ST_HOLD_STATE))
                return null;
            if (_spoorId != 0 && _spoorData == null) {
				_spoorData = new ZhanQiHanger(_spoorId, career, 0);
				_spoorData.putOnType = SPOOR;
            }
            return _spoorData;
        }
    }

	protected int _fashionHeadId;
	public virtual int fashionHeadId{
		get{ return _fashionHeadId;}
		set{ this._fashionHeadId = value; _fashionHeadData = null;}
	}
	protected int _fashion_clothes_id;
    /// <summary>
    /// 时装头饰
    /// </summary>
	public virtual IPlayerEqu fashionHeadData{
		get {
			if (transId != 0) return null;
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			if (_fashionHeadId != 0) {
				if (_fashionHeadData == null || (_fashionHeadData as ZhanQiHanger).fashionId != _fashion_clothes_id) {
					_fashionHeadData = new ZhanQiHanger (_fashionHeadId, career, _fashion_clothes_id);
					_fashionHeadData.putOnType = FASHIN_HEAD;
				}
			}
			return _fashionHeadData;
		}
	}

	protected int _jinglingId;
	/// <summary>
	/// Reads as 0 while in the hold state, but the stored id is kept.
	/// </summary>
	public virtual int jinglingId{
		get{
			if (curState.getState (ActionState._ST_HOLD_STATE))
				return 0;
			return _jinglingId;
		}
		set{ this._jinglingId = value;}
	}

	protected int _longmaiId;
	public virtual int longmaiId{
		get{ return _longmaiId;}
		set{ this._longmaiId = value; _longmaiData = null;}
	}
	public virtual IPlayerEqu longmaiData{
		get {
			//在拿旗帜
			if (curState.getState( ActionState._ST_HOLD_STATE) )
				return null;
			if (_longmaiId != 0 && _longmaiData == null) {
				// The hanger gets _longmaiId + 1100000; for example, id 5 becomes 1100005.
				_longmaiData = new ZhanQiHanger(_longmaiId +1100000, career, 0);
				_longmaiData.putOnType = LONGMAI;
			}
			return _longmaiData;
		}
	}
}
