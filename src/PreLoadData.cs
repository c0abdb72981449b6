using UnityEngine;
using LuaInterface;
using AssetBundles;

public class PreLoadData 
{
	/// <summary>
	/// Plain data holder; only the three public fields are defined here.
	/// </summary>
	public int type;
	public string resName;
	public string winName;
}
