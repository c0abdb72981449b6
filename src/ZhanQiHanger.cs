/*
 * Supplies mount and attachment data for a model identified by a shape key. The constructor looks
 * up a PlayerHangerConfig entry for that key and, only when a nonzero fashion id is given, an
 * AdornExtendConfig entry too. Getters fall back to fixed defaults or the raw shape string when
 * the hanger entry is missing. The transform getters prefer the extend entry's per-career value
 * when its out flag is true, and otherwise use the hanger entry's per-career value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZhanQiHanger: IPlayerEqu
{	
	public string shapeStr;
	private int career;	
	public int fashionId;
	private PlayerHangerItem phi;
	private AdornExtendItem exItem;

	private int _putOnType;
	public int putOnType
	{
		get
		{
			return this._putOnType;
		}
		set
		{
			this._putOnType = value;
		}
	}

    /// <summary>
    /// Converts the numeric shape to text and then does the same as the string overload, so both
    /// key the config lookups identically.
    /// </summary>
    public ZhanQiHanger(int shape, int career, int fashionId = 0)
    {
        this.shapeStr = shape.ToString();
        this.career = career;
		this.fashionId = fashionId;
		phi = PlayerHangerConfig.instance.getHangerItem(shapeStr);
		if(this.fashionId != 0)
        {
			exItem = AdornExtendConfig.instance.getExtendItem(shapeStr);
		}
    }
	public ZhanQiHanger(string shape, int career, int fashionId = 0)
    {
        this.shapeStr = shape;
        this.career = career;
		this.fashionId = fashionId;
		phi = PlayerHangerConfig.instance.getHangerItem(shapeStr);
		if(this.fashionId != 0)
        {
			exItem = AdornExtendConfig.instance.getExtendItem(shapeStr);
		}
    }

	
	/**额外的效果 **/
	public List<string> exEffectList
	{
		get
		{
			if(phi == null)
			{
				return null;
			}
			return phi.effects;
		}
	}
	public int actOffset
	{
		get
		{
			// A missing entry or an actAdd of zero both give 1; for example, actAdd 3 returns 3.
			if(phi == null || phi.actAdd ==0)
			{
				return 1;
			}
			return phi.actAdd;
		}
	}
	public string getFloder()
	{
		if(phi == null)
		{
			return null;
		}
		return phi.floder;
	}

	public string hideShader
	{
		get
		{
			 if(phi ==null ||phi.hideShader == null)
			{
                return "Custom_zuoqi_mesh_hide1";
			}
			return phi.hideShader;
		}
	}
	/// <summary>
	/// Without a config entry the shape string itself serves as the file name; getModelFile2
	/// returns the same result.
	/// </summary>
	public string getModelFile()
	{
		string returnStr = null;
		if(phi == null)
		{
			returnStr = shapeStr;
		}
		else
		{
			returnStr = phi.fileName;
		}
		return returnStr;
	}
	public string getModelFile2()
	{
		string returnStr = null;
		if(phi == null)
		{
			returnStr = shapeStr;
		}
		else
		{
			returnStr = phi.fileName;
		}
		return returnStr;
	}
	/// <summary>
	/// The career argument is unused, so this returns the same as getFightHangPoint, or null
	/// without an entry.
	/// </summary>
	public string getNormalHangPoint(int career)
	{
		string returnStr = null;
		if(phi != null)
		{
			returnStr = phi.hang;
		}
		return returnStr;
	}//获取挂载名点
	public float getNameOffset()//获取坐骑名字偏移
	{
		if(phi == null)
		{
			return 0.8f;
		}
		// A configured offset of zero cannot be expressed, because it is replaced by the 0.8
		// default.
		if(phi.nameOffset == 0)
		{
			return 0.8f;
		}
		return phi.nameOffset;
	}//获取坐骑名字偏移
	
	public string getModelId()
	{
		string returnStr = null;
		if(phi == null)
		{
			returnStr = shapeStr;
		}
		else
		{
			returnStr = phi.modelName;
		}
		return returnStr;
	}
	public string getModelId2()
	{
		string returnStr = null;
		if(phi == null)
		{
			returnStr = shapeStr;
		}
		else
		{
			returnStr = phi.modelName;
		}
		return returnStr;
	}
	
	public string getFightHangPoint(int career)
	{
		string returnStr = null;
		if(phi != null)
		{
			returnStr = phi.hang;
		}
		return returnStr;
	}
	
	public Vector3 localscale
	{
		get
		{

			// With no hanger entry the extend entry is ignored even if it was loaded.
			if(phi == null)
			{
				return Vector3.one;
			}
			if(exItem != null)
			{
				bool isPar;
				Vector3 exV = exItem.getCareerSca(career,fashionId,out isPar);
				if(isPar)
				{
					return exV;
				}
			}
			return phi.getCareerSca(career);
		}
	}
	public Vector3 localUIScale
	{
		get
		{
			return Vector3.one;
		}
	}
	
	
	public Vector3 localposion
	{
		get
		{
			if(phi == null)
			{
				return Vector3.zero;
			}
			
			if(exItem != null)
			{
				bool isPar;
				Vector3 exV = exItem.getCareerPos(career,fashionId,out isPar);
				if(isPar)
				{
					return exV;
				}
			}
			return phi.getCareerPos(career);
		}
	}
	public Quaternion localrotion
	{
		get
		{
			if(phi == null)
			{
				return Direction2D.ZERO;
			}
			if(exItem != null)
			{
				bool isPar;
				// The extend entry stores Euler angles, so they are converted here, while the
				// hanger entry already returns a quaternion.
				Vector3 exV = exItem.getCareerRot(career,fashionId,out isPar);
				if(isPar)
				{
					return Quaternion.Euler(exV);
				}
			}
			return phi.getCareerRot(career);
		}
	}
	
	
	public bool shieldWeapon
	{
		get
		{
			return false;
		}
	}
	public bool shieldWing
	{
		get
		{
			return false;
		}
	}
	public bool shieldMount
	{
		get
		{
			return false;
		}
	}

	public bool noJump
	{
		get
		{
			return false;
		}
	}
	public bool noAngry
	{
		get
		{
			return false;
		}
	}

	public List<int> getJumpActs //跳跃动作 
	{
		get
		{
			// Returns null rather than an empty list, so callers must check before iterating.
			return null;
		}
	}
}
