/*
 * Exit (teleport) data with a fixed model, whose display name is the target scene's map name.
 */
using UnityEngine;

public class ExitData : ThingData
{
	public int targetScene;

	public int targetX;

	public int targetY;

	public int targetZ;

	private string _exitName;

	public override string srcCid
	{
		get
		{
			return "chuansong";
		}
	}

	public override string nickname
	{
		get
		{
			// Caches the map name on first success. While the map config is missing, this returns
			// null and tries again on the next read.
			if (this._exitName == null && MapConfigData.getConfigData(this.targetScene) != null)
			{
				this._exitName = MapConfigData.getConfigData(this.targetScene).name;
			}
			return this._exitName;
		}
	}

	public override string modelSrc
	{
		get
		{
			return "chuansong";
		}
	}

	public override bool isShowName
	{
		get
		{
			// Visibility follows the global uiShowState, so a value passed to the setter never
			// changes what the getter returns.
			return PlayerData.getInstance().uiShowState == 1;
		}
		set
		{
			base.isShowName = value;
		}
	}

	public override bool showShadow
	{
		get
		{
			return false;
		}
		set
		{
			base.showShadow = value;
		}
	}
}
