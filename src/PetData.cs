/*
 * Pet data that builds its body, mount, weapon and wing models from shape ids, each wrapped in a
 * ZhanQiHanger. Setting a shape id clears the matching cached hanger, and its getter rebuilds the
 * hanger on the next read. beast_id must be set before srcCid or modelSrc is read, because both
 * read through _bodyData.
 */
using System;
using UnityEngine;

public class PetData : MpData, IFollower
{
	public long _master_id;
	protected int _beast_id;
	private int _mount_shape;
	private int _weapon_shape;
	private int _wing_shape;
	private ZhanQiHanger _bodyData;
	protected int _mountType;
	protected int _weaponType;
	protected int _wingType;
	protected int _followType;

	public PetData(int followType, int mountType = 0, int weaponType = 0, int wingType = 0)
	{
		showShadow = false;
		_mountType = mountType;
		_weaponType = weaponType;
		_wingType = wingType;
		_followType = followType;
	}

	public int followType
	{
		get
		{
			return _followType;
		}
	}
	private int _followTarget;

	public int followTarget
	{
		get
		{
			return _followTarget;
		}
		set
		{
			_followTarget = value;
		}
	}

	public long master_id
	{
		get
		{
			return _master_id;
		}
		set
		{
			this._master_id = value;
		}
	}

	public virtual int beast_id
	{
		get
		{
			return _beast_id;
		}
		set
		{
			_beast_id = value;
			_bodyData = new ZhanQiHanger(_beast_id, 0, 0);
		}
	}

	public override bool isFightAct
	{
		get
		{
			return weapon_shape != 0;
		}
	}

	public override string srcCid
	{
		get
		{
			return _bodyData.getModelFile();
		}
	}

	public override string modelSrc
	{
		get
		{
			return _bodyData.getModelId();
		}
	}

	public int mount_shape
	{
		get
		{
			return _mount_shape;
		}
		set
		{
			_mount_shape = value;
			// A nonzero mount shape enables the CAN_RUSH flag, and setting 0 clears it.
			curState.setState(AnConst.CAN_RUSH, value != 0);
			_mountsData = null;
		}
	}

	public override IPlayerEqu mountsData
	{
		get
		{
			if (_mount_shape != 0 && _mountsData == null)
			{
				_mountsData = new ZhanQiHanger(_mount_shape, 0, 0);
			}
			return _mountsData;
		}
	}

	private int _modelId;

	public int weapon_shape
	{
		get
		{
			return _weapon_shape;
		}
		set
		{
			_weapon_shape = value;
			// Zero is replaced by the id from AnUtil.getPetDefaultWeaponId, so isFightAct stays
			// true whenever that default is nonzero.
			if (_weapon_shape == 0)
			{
				_weapon_shape = AnUtil.getPetDefaultWeaponId();
			}
			_weaponData = null;
		}
	}

	public override IPlayerEqu weaponVo
	{
		get
		{
			if (_weaponData == null && _weapon_shape != 0)
			{
				_weaponData = new ZhanQiHanger(_weapon_shape, 0, 0);
			}
			return _weaponData;
		}
	}

	public int wing_shape
	{
		get
		{
			return _wing_shape;
		}
		set
		{
			_wing_shape = value;
			_wingData = null;
		}
	}

	public override IPlayerEqu wingData
	{
		get
		{
			if (_wing_shape != 0)
			{
				// The wing hanger is tied to the body model. It is rebuilt when no hanger is
				// cached or when modelSrc no longer matches _modelId as text. For example, after
				// modelSrc changes from "12" to "15", the next read parses 15 and builds a new
				// hanger with it.
				if (_wingData == null || _modelId.ToString() != modelSrc)
				{
					if (!Int32.TryParse(modelSrc, out _modelId))
					{
						_modelId = 0;
					}
					_wingData = new ZhanQiHanger(_wing_shape, 0, _modelId);
					_wingData.putOnType = 1;
				}
			}
			return _wingData;
		}
	}

	public override bool canBeClick
	{
		get
		{
			return false;
		}
	}
}
