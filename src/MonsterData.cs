/*
 * Provides monster display and behaviour settings by reading the "monster" config table for objId
 * through LuaConfigUtil. Most values are read lazily on first access and then cached. Per-instance
 * fields use a sentinel (-1, null, a zero vector or a flag) to mean "not loaded yet". Type, volume
 * and sky_hit are instead cached in static dictionaries shared by every instance with the same
 * objId. resetDefaultSrc clears only some per-instance caches; the static entries and the other
 * fields keep their first loaded values.
 */
using System.Collections.Generic;
using UnityEngine;
public class MonsterData : AnData
{
	/// <summary>
	/// Static, keyed by objId, filled on first lookup and never cleared here. Both isCollect and
	/// getMonsterTypeById share it.
	/// </summary>
	private static Dictionary<int, int> monsterTypeDic = new Dictionary<int, int>();

	private static Dictionary<int, int> monsterVolumeDic = new Dictionary<int, int>();

	private static Dictionary<int, int> monsterSkyHitDic = new Dictionary<int, int>();

	private string _nickName;

	private string _defaultSrc;

	private string _modelSrc;

	private int _isBoss = -1;

	private int _no_face_target = -1;

	private int _repelled = -1;

	private float _collectTime = -1f;

	private int _showFlash = -1;

	private Color32 _flashColor;

	private bool _colorSet;

	private float _flashWidth = -1f;

	private int _hide_name = -1;

	private int _show_hpBar = -1;

	private int _noSelect = -1;

	private string _selectedSound;

	private Vector3 _avatarScale;

	private Vector3 _avatarRot;

	private bool isSetRot;

	public override string nickname
	{
		get
		{
			if (_nickName == null)
			{
				_nickName = LuaConfigUtil.getConfigString("monster", objId, "name");
			}
			return _nickName;
		}
		set
		{
			base.nickname = value;
		}
	}

	public override bool faceTarget
	{
		get
		{
			// -1 means not yet read. A missing key is stored as 0, so the monster faces its target
			// unless the config value is exactly 1.
			if (_no_face_target == -1)
			{
				if (LuaConfigUtil.hasConfig("monster", objId, "no_face_target"))
				{
					_no_face_target = LuaConfigUtil.getConfigInt("monster", objId, "no_face_target");
				}
				else
				{
					_no_face_target = 0;
				}
			}
			return _no_face_target != 1;
		}
	}

	public override int sky_hit
	{
		get
		{
			if (!monsterSkyHitDic.ContainsKey(objId))
			{
				monsterSkyHitDic[objId] = LuaConfigUtil.getConfigInt("monster", objId, "sky_hit");
			}
			return monsterSkyHitDic[objId];
		}
	}

	public override bool repelled
	{
		get
		{
			if (_repelled == -1)
			{
				_repelled = LuaConfigUtil.getConfigInt("monster", objId, "repelled");
			}
			// The monster can be repelled only when the config value is 0. A value such as 1
			// disables it.
			return _repelled == 0;
		}
	}

	public override string srcCid
	{
		get
		{
			// An active transform buff overrides the configured source each call without touching
			// the cache, so the normal source returns once the buff is gone.
			BuffVo buffBianXing = getBuffBianXing();
			if (buffBianXing == null)
			{
				if (_defaultSrc == null)
				{
					_defaultSrc = LuaConfigUtil.getConfigString("monster", objId, "jid");
					// An empty or missing "jid" falls back to the id itself. For example, objId
					// 1203 gives "1203".
					if (_defaultSrc == null || _defaultSrc.Length == 0)
					{
						_defaultSrc = objId.ToString();
					}
				}
				return _defaultSrc;
			}
			return buffBianXing.bianxingFile;
		}
	}

	public override string modelSrc
	{
		get
		{
			BuffVo buffBianXing = getBuffBianXing();
			if (buffBianXing == null)
			{
				if (_modelSrc == null)
				{
					_modelSrc = LuaConfigUtil.getConfigString("monster", objId, "jid");
					if (_modelSrc == null || _modelSrc.Length == 0)
					{
						_modelSrc = objId.ToString();
					}
				}
				return _modelSrc;
			}
			return buffBianXing.bianxingModel;
		}
	}

	public int monsterType
	{
		get
		{
			if (!monsterTypeDic.ContainsKey(objId))
			{
				monsterTypeDic[objId] = LuaConfigUtil.getConfigInt("monster", objId, "monster_type");
			}
			return monsterTypeDic[objId];
		}
	}

	public override bool isCollect
	{
		get
		{
			if (!monsterTypeDic.ContainsKey(objId))
			{
				monsterTypeDic[objId] = LuaConfigUtil.getConfigInt("monster", objId, "monster_type");
			}
			// Only types 1 through 9 count as collectables. Type 3 gives true, while 0 or 10 give
			// false.
			return monsterTypeDic[objId] >= 1 && monsterTypeDic[objId] <= 9;
		}
	}

	public float collectTime
	{
		get
		{
			if (_collectTime == -1f)
			{
				// The config value is in milliseconds, so 1500 becomes 1.5 seconds.
				_collectTime = LuaConfigUtil.getConfigInt("monster", objId, "collect_time") * 0.001f;
			}
			return _collectTime;
		}
	}

	public bool showFlash
	{
		get
		{
			if (_showFlash == -1)
			{
				_showFlash = LuaConfigUtil.getConfigInt("monster", objId, "show_flash");
			}
			return _showFlash == 1;
		}
	}

	public Color32 flashColor
	{
		get
		{
			if (!_colorSet)
			{
				// The flag is set before loading so that a missing key is cached as the default
				// colour rather than retried on every access.
				_colorSet = true;
				if (!LuaConfigUtil.hasConfig("monster", objId, "flashColor"))
				{
					_flashColor = new Color32(234, 195, 234, 251);
				}
				else
				{
					int r = LuaConfigUtil.getConfigInt("monster", objId, "flashColor", 1);
					int g = LuaConfigUtil.getConfigInt("monster", objId, "flashColor", 2);
					int b = LuaConfigUtil.getConfigInt("monster", objId, "flashColor", 3);
					int a = LuaConfigUtil.getConfigInt("monster", objId, "flashColor", 4);
					// Components are read from 1-based positions 1 to 4. Casting to byte keeps
					// only the low 8 bits, so 300 would become 44.
					_flashColor = new Color32((byte)r, (byte)g, (byte)b, (byte)a);
				}
			}
			return _flashColor;
		}
	}

	public float flashWidth
	{
		get
		{
			if (_flashWidth == -1f)
			{
				if (!LuaConfigUtil.hasConfig("monster", objId, "flashWidth"))
				{
					_flashWidth = 0.35f;
				}
				else
				{
					_flashWidth = LuaConfigUtil.getConfigFloat("monster", objId, "flashWidth");
				}
			}
			return _flashWidth;
		}
	}

	public bool isBoss
	{
		get
		{
			if (_isBoss == -1)
			{
				_isBoss = LuaConfigUtil.getConfigInt("monster", objId, "boss");
			}
			return _isBoss == 1;
		}
	}

	public override bool isShowName
	{
		get
		{
			if (_hide_name == -1)
			{
				_hide_name = LuaConfigUtil.getConfigInt("monster", objId, "hide_name");
			}
			// The name is shown only when the config says not to hide it and the player's UI show
			// state is 1. Both conditions are re-checked each call except the cached config value.
			return _hide_name == 0 && PlayerData.getInstance().uiShowState == 1;
		}
		set
		{
			_isShowName = value;
		}
	}

	public override bool isShowHpBar
	{
		get
		{
			if (_show_hpBar == -1)
			{
				_show_hpBar = LuaConfigUtil.getConfigInt("monster", objId, "show_blood");
			}
			return _show_hpBar == 1;
		}
		set
		{
			_isShowHpBar = value;
		}
	}

	public override int volume
	{
		get
		{
			if (!monsterVolumeDic.ContainsKey(objId))
			{
				monsterVolumeDic[objId] = LuaConfigUtil.getConfigInt("monster", objId, "volume");
			}
			return monsterVolumeDic[objId];
		}
	}

	public override bool canBeAttacked
	{
		get
		{
			if (_noSelect == -1)
			{
				_noSelect = LuaConfigUtil.getConfigInt("monster", objId, "noSelect");
			}
			// Both conditions must hold: noSelect must not be 1 and the base class must also allow
			// attacks.
			return _noSelect != 1 && base.canBeAttacked;
		}
	}

	public int noSelect
	{
		get
		{
			if (_noSelect == -1)
			{
				_noSelect = LuaConfigUtil.getConfigInt("monster", objId, "noSelect");
			}
			return _noSelect;
		}
	}

	public bool canNotBeCollected
	{
		get
		{
			// Unlike noSelect, this reads the config on every call and does not touch the
			// _noSelect cache.
			int configInt = LuaConfigUtil.getConfigInt("monster", objId, "noSelect");
			if (configInt == 1)
			{
				return true;
			}
			return false;
		}
	}

	public string selectedSound
	{
		get
		{
			if (_selectedSound == null)
			{
				_selectedSound = LuaConfigUtil.getConfigString("monster", objId, "selected_sound");
			}
			return _selectedSound;
		}
	}

	public override Vector3 scale
	{
		get
		{
			// A zero vector marks the value as not loaded. A configured scale of 0 or less becomes
			// 1, giving (1,1,1), which also keeps the sentinel from being stored.
			if (_avatarScale == Vector3.zero)
			{
				float num = LuaConfigUtil.getConfigFloat("monster", objId, "scale");
				if (num <= 0f)
				{
					num = 1f;
				}
				_avatarScale = new Vector3(num, num, num);
			}
			return _avatarScale;
		}
	}

	public override Vector3 rot
	{
		get
		{
			// Uses a separate flag because a configured rotation of (0,0,0) is valid and cannot
			// serve as the not-loaded marker.
			if (!isSetRot)
			{
				isSetRot = true;
				if (LuaConfigUtil.hasConfig("monster", objId, "rot"))
				{
					float x = LuaConfigUtil.getConfigFloat("monster", objId, "rot", 1);
					float y = LuaConfigUtil.getConfigFloat("monster", objId, "rot", 2);
					float z = LuaConfigUtil.getConfigFloat("monster", objId, "rot", 3);
					_avatarRot = new Vector3(x, y, z);
				}
				else
				{
					_avatarRot = Vector3.zero;
				}
			}
			return _avatarRot;
		}
	}

	public MonsterData(long roleId, int objId)
	{
		this.roleId = roleId;
		this.objId = objId;
	}

	/// <summary>
	/// Forces the listed per-instance values to reload from config on their next access.
	/// </summary>
	public void resetDefaultSrc()
	{
		_isBoss = -1;
		_nickName = null;
		_repelled = -1;
		_defaultSrc = null;
		_modelSrc = null;
		_showFlash = -1;
		_hide_name = -1;
		_noSelect = -1;
		_selectedSound = null;
		_avatarScale = Vector3.zero;
	}

	public static int getMonsterTypeById(int monsterId)
	{
		if (!monsterTypeDic.ContainsKey(monsterId))
		{
			monsterTypeDic[monsterId] = LuaConfigUtil.getConfigInt("monster", monsterId, "monster_type");
		}
		return monsterTypeDic[monsterId];
	}
}
