/*
 * Player data on top of MpData that turns equipment and fashion ids into the weapon, cloth and
 * model values its overrides return. Setting a weapon or clothes id, plain or fashion, stores it
 * and updates equipList or fashionList, where 0 removes the slot. weaponVo and clothVo prefer
 * fashion over equipment, and swimming forces a swim outfit for clothes. modelSrc and srcCid go
 * from a getBuffBianXing buff, to clothVo, to career-and-gender defaults. Mount, cloak and wing
 * data are built lazily and withheld while transId is nonzero.
 */
using System.Collections.Generic;
public class UsData: MpData
{
	public int serverId;
	public string serverPrev;
	public int pk_state;
	public int skillBuffIcon;

	public int onLine;// 0：下线角色 1：在线	
	public int profession;
	public string league_name;
	public long league_id;	

	/// <summary>
	/// Keyed by RoleDefine part; a slot exists only while its id is nonzero, which the ContainsKey
	/// checks in weaponVo and clothVo rely on.
	/// </summary>
	protected Dictionary<int, EquipVO> equipList = new Dictionary<int, EquipVO>();
	protected Dictionary<int, EquipVO> fashionList = new Dictionary<int, EquipVO>();

	public int fashion_weapon_id
	{
		get
		{
			return _fashion_weapon_id;
		}
		set
		{
			_fashion_weapon_id = value;
			// Zero clears the fashion slot, so weaponVo falls back to the equipped weapon or the
			// default.
			if (0 == value)
			{
				fashionList.Remove(RoleDefine.PART_WEAPON);
			}
			else
			{
				fashionList[RoleDefine.PART_WEAPON] = new EquipVO(_fashion_weapon_id);
			}
		}
	}
	public int fashion_clothes_id
	{
		get
		{
			return _fashion_clothes_id;
		}
		set
		{
			_fashion_clothes_id = value;
			if (0 == value)
			{
				fashionList.Remove(RoleDefine.PART_CLOTH);
			}
			else
			{
				fashionList[RoleDefine.PART_CLOTH] = new EquipVO(_fashion_clothes_id);
			}
		}
	}

	public int weapon_id
	{
		get
		{
			return _weapon_id;
		}
		set
		{
			_weapon_id = value;
			if (0 == value)
			{
				equipList.Remove(RoleDefine.PART_WEAPON);
			}
			else
			{
				equipList[RoleDefine.PART_WEAPON] = new EquipVO(_weapon_id);
			}
		}
	}
	public int clothes_id
	{
		get
		{
			return _clothes_id;
		}
		set
		{
			_clothes_id = value;
			if (0 == value)
			{
				equipList.Remove(RoleDefine.PART_CLOTH);
			}
			else
			{
				equipList[RoleDefine.PART_CLOTH] = new EquipVO(_clothes_id);
			}
		}
	}

	public int vipLv;
	public int gender;//1：男，2：女	
	public string baseName;
	public int titleId;
	public int force;
	public int vipType;
	int _wing_id;
	int _weapon_id;
	int _clothes_id;
	int _fashion_weapon_id;	// 时装武器
	int _gather_state;		// 采集状态，防止抢拍
	int _ascription_state;

	public override IPlayerEqu mountsData
	{
		get
		{
			// No mount is returned while transId is nonzero; otherwise a ZhanQiHanger is built
			// once from _mount_id and career, then reused.
			if (transId != 0)
				return null;

			if (_mount_id != 0 && _mountsData == null)
			{
				_mountsData = new ZhanQiHanger(_mount_id, career);
			}
			return _mountsData;
		}
	}
	public override IPlayerEqu cloakData
	{
		get
		{
			if (transId != 0)
				return null;

			if (_cloakId != 0 && _cloakData == null)
			{
				_cloakData = new ZhanQiHanger(_cloakId, career);
			}
			return _cloakData;
		}
	}

	public int wingId
	{
		get
		{
			return _wing_id;
		}
		set
		{
			_wing_id = value;
			// Dropping the cached wing data makes wingData rebuild it for the new id on its next
			// read.
			_wingData = null;
		}
	}

	public override IPlayerEqu wingData
	{
		get
		{
			// No wing while transId is nonzero; a zero _wing_id leaves the cache null and returns
			// null.
			if (transId != 0)
				return null;

			if (_wing_id != 0 && _wingData == null)
			{
				_wingData = new WingHangerData(_wing_id, career);
				_wingData.putOnType = 1;
			}
			return _wingData;
		}
	}

	public int ascription_state
	{
		get
		{
			return _ascription_state;
		}
		set
		{
			_ascription_state = value;
		}
	}

	public override int volume
	{
		get
		{
			return CommonConfig.getPlayerVolume();
		}
	}

	public override IPlayerEqu weaponVo
	{
		get
		{
			// Order is fashion weapon, then equipped weapon, then a fresh default EquipVO from
			// career and gender, so an empty slot still yields a weapon.
			IPlayerEqu tmpLv = null;
			if (fashionList.ContainsKey(RoleDefine.PART_WEAPON))
			{
				tmpLv = fashionList[RoleDefine.PART_WEAPON];
			}
			else if (equipList.ContainsKey(RoleDefine.PART_WEAPON))
			{
				tmpLv = equipList[RoleDefine.PART_WEAPON];
			}
			else
			{
				tmpLv = new EquipVO(AnUtil.getDefaultWeaponId(career, gender));
			}
			return tmpLv;
		}
	}

	public override bool showShadow
	{
		get
		{
			// No shadow while swimming, whatever the base value says; the setter only changes the
			// base value.
			return base.showShadow && !curState.getState(StateDefine.STTE_SWIM);
		}
		set
		{
			base.showShadow = value;
		}
	}

	public IPlayerEqu clothVo
	{
		get
		{
			IPlayerEqu tmpLv = null;
			// Swimming overrides fashion and equipment with the career's swim cloth; with neither
			// slot set the result is null, which modelSrc and srcCid turn into defaults.
			if (curState.getState(StateDefine.STTE_SWIM))
			{
				tmpLv = new EquipVO(CommonConfig.getSwimCloth(career));
			}
			else if (fashionList.ContainsKey(RoleDefine.PART_CLOTH))
			{
				tmpLv = fashionList[RoleDefine.PART_CLOTH];
			}
			else if (equipList.ContainsKey(RoleDefine.PART_CLOTH))
			{
				tmpLv = equipList[RoleDefine.PART_CLOTH];
			}
			return tmpLv;
		}
	}

	public override string modelSrc
	{
		get
		{
			// A getBuffBianXing buff's model takes precedence over any clothing.
			BuffVo tmpLv = getBuffBianXing();
			if (tmpLv != null)
			{
				return tmpLv.bianxingModel;
			}

			if (clothVo == null)
			{
				return AnUtil.getDefaultModelId(career, gender);
			}
			return clothVo.getModelId();
		}
	}
	public override string srcCid
	{
		get
		{
			BuffVo tmpLv = getBuffBianXing();
			if (tmpLv != null)
			{
				return tmpLv.bianxingFile;
			}

			if (clothVo == null)
			{
				return AnUtil.getDefaultCId(career, gender);
			}
			return clothVo.getModelFile();
		}
	}
	public override bool isFightAct
	{
		get
		{
			return curState.getState(StateDefine.STATE_COMBAT);
		}
	}
	public bool hasMount
	{
		get
		{
			return _mount_id != 0;
		}
	}
	public bool hasWing
	{
		get
		{
			return _wing_id != 0;
		}
	}
	public override string deadSound
	{
		get
		{
			if (gender == RoleDefine.FEMALE)
				return "player_dead_female";

			return "player_dead_male";
		}
	}
	public void setRideMount()
	{
		curState.setState(StateDefine.STATE_RIDE, true);
		curState.setState(2, true);
	}

	public int gather_state
	{
		get
		{
			return _gather_state;
		}
		set
		{
			_gather_state = value;
		}
	}
    public int angry;
    public int jumpValue;
}
