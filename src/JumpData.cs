/*
 * Thing data whose srcCid and modelSrc both return the stored model id, "jump_point" by default,
 * while showBody is true. Both return an empty string once showBody is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpData : ThingData
{

	public int posX;
	public int posY;
	public int posZ;
	public float targetX;
	public float targetY;
	public float targetZ;
	public float radius;
	private bool _showBody = true;

	public bool showBody
	{
		get
		{
			return _showBody;
		}
		set
		{ 
			_showBody = value;
		}
	}

	public override string srcCid
	{
		get
		{
			if (_showBody)
			{
				return _srcCid;
			}
			return "";
		}
	}
	public List<Vector3> midPoints = new List<Vector3>();
	private bool _isMidPoint;

	public bool isMidPoint
	{
		get
		{
			return _isMidPoint;
		}
		set
		{ 
			this._isMidPoint = value;
		}
	}
	private string _srcCid = "jump_point";

	/// <summary>
	/// This property is write-only. It changes the id that both overridden getters return while
	/// showBody is true.
	/// </summary>
	public string setSrcCid
	{
		set
		{
			_srcCid = value;
		}
	}

	public override string modelSrc
	{
		get
		{
			if (_showBody)
			{
				return _srcCid;
			}
			return "";
		}
	}
}
