/*
 * Holds one scene unit's combat and status values on top of ThingData, and derives from them
 * whether it can be hit, how its name is coloured, whether it counts as dead and what its buffs
 * allow. Buffs are kept in buffDataList, and each finder scans it in order and returns the first
 * match, so when entries repeat the earliest one wins. Several virtual properties return fixed
 * defaults that subclasses can override.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnData : ThingData {
	public AttackVO attacking;
	
	/// <summary>
	/// -1 means no speed has been cached yet; actSpeed fills it from spd on the first read.
	/// </summary>
	private double _actSpd = -1;
	protected int _lvl = 0;

	public bool isSetDead = false;
	public int bianXingState = 0;
	public int kongjuState = 0;
	public long hp = 0;
	public long maxHp = 0;
	public long mp = 0;
	public long maxMp = 0;
	public int attack = 0;
	public int defence = 0;
	public int hit = 0;
	public int dodge = 0;
	public int crit = 0;
	public int toughness = 0;
	public int critAdd = 0;
	public int damageBonus = 0;
	public int damageReduction = 0;
	public int pkValue = 0;
	public int charm = 0;
	public long fighting = 0;
	public bool IsUI = false;
	public int killValue = 0;

	public List<BuffVo> buffDataList = new List<BuffVo>();

	public virtual int lvl {
		get {
			return this._lvl;
		}
		set {
			this._lvl = value;
		}
	}
    public virtual int sky_hit
    {
        get
        {
            return 1;
        }
    }

    public virtual int life_num
	{
		get {
			return 0;
		}
	}
	
	public virtual bool repelled {
		get {
			return false;
		}
	}
	
	public virtual bool hurt {
		get {
			return true;
		}
	}
	
	public virtual bool faceTarget {
		get {
			return true;
		}
	}
	
	public virtual bool isFightAct{
		get {
			return false;
		}
	}

	public override string nameColor {
		get {
			// NPCs are yellow. A non-NPC that is not the local role turns red when it has a camp
			// (nonzero) that differs from the local player's camp, or when it has no camp and is a
			// monster. Every other case uses the base colour.
			if (kind == AnKind.NPC) {
				return "[FFFF00]";
			} else {
                if(roleId != GlobalVar.roleId ){
                    if (camp_id != 0)
                    {
                        if (camp_id != PlayerData.getInstance().data.camp_id)
                        {
                            return "[FF0000]";
                        }
                    }
                    else if (kind == AnKind.MONSTER)
                    {
                        return "[FF0000]";
                    }
                }
            }
			return base.nameColor;
		}
	}
	
	public override bool isDead
	{
		// Reading this has a side effect: once hp is 0 or below, isSetDead is cleared, so
		// canBeAttacked then rejects the unit by its hp check instead of the flag.
		get {		
			bool bl = hp <= 0;
			if(bl)isSetDead = false ; 
		    return bl;
		}
	}
		
	public virtual double actSpeed
	{
		get {
			// The first read caches spd. After that, if spd has changed, the live value is
			// returned and the cache keeps its first value: with spd 5 then 7, reads give 5, then
			// 7.
			if(_actSpd == -1) _actSpd = spd;
			if(_actSpd != spd) return spd;
			return _actSpd;
		}
	}

	public BuffVo findBuffVo(int id)
    {
        for (int i = 0; i < buffDataList.Count; i++)
        {
            if (buffDataList[i].buffId == id)
            {
                return buffDataList[i];
            }
        }
        return null;
    }

    public void removeBuffData(int id)
    {
        for (int i = 0; i < buffDataList.Count; i++)
        {
            if (buffDataList[i].buffId == id)
            {
                // Stepping i back after RemoveAt stops the entry that shifted into slot i from
                // being skipped, so every buff with this id is removed.
                buffDataList.RemoveAt(i);
                i--;
            }
        }
    }

    public BuffVo getBuffHunLuan()
    {
        for (int i = 0; i < buffDataList.Count; i++)
        {
            if (buffDataList[i].hunluan)
            {
                return buffDataList[i];
            }
        }
        return null;
    }

    public BuffVo getBuffKongJu()
    {
        for (int i = 0; i < buffDataList.Count; i++)
        {
            if (buffDataList[i].kongju)
            {
                return buffDataList[i];
            }
        }
        return null;
    }
    
    public BuffVo getBuffBianXing()
    {
        for (int i = 0; i < buffDataList.Count; i++)
        {
            if (buffDataList[i].bianxing)
            {
                return buffDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Type 3 asks whether attacking is allowed and type 1 whether moving is, and any one buff that
    /// forbids it gives false. Any other type, or an empty list, gives true.
    /// </summary>
    public bool getBuffCanDo(int type)
    {
        for (int i = 0; i < buffDataList.Count; i++)
        {
            if (type == 3) 
            {
                if (!buffDataList[i].canAttack) 
                {
                    return false;
                }
            }
            else if (type == 1)
            {
                if (!buffDataList[i].canMove)
                {
                    return false;
                }
            }
        }
        return true;
    }
    
    public override bool canBeAttacked
	{
		get {
			// Only monsters and users can be targeted. The unit must also have hp above 0, not be
			// flagged by isSetDead, and be outside a safe area, where any nonzero result from
			// isInSafeArea counts as inside.
			if (kind != AnKind.MONSTER && kind != AnKind.USER) {
				return false;
			}
			if (hp <= 0) {
				return false;
			}

			if(isSetDead){
				return false;
			}

			if(Scene3DControl.getInstance().isInSafeArea(new Vector3(px,py,pz)) != 0){
				return false;
			}

			return true;
		}
	}

	private int _reliveSec = 0;
	public int reliveSec
	{
		set {
			_reliveSec = value;
		}
		get {
			return _reliveSec;
		}
	}

	private string _otherName = "";
	public string otherName
	{
		
		set {
			_otherName = value;
		}
		get {
			return _otherName;
		}
	}

	private int _otherLvl = 0;
	public int otherLvl
	{
		set {
			_otherLvl = value;
		}
		get {
			return _otherLvl;
		}
	}
}
