/*
 * Plain data record holding a type code, a resource name and a window name.
 */
using UnityEngine;
using LuaInterface;

public class PreLoadData 
{
	public int type;
	public string resName;
	public string winName;
}
