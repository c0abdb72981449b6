/*
 * Bundles the callbacks and context of one load request, with C# delegates and Lua function
 * references side by side. clear() drops all of them, and ends and disposes the Lua functions and
 * the Lua table before nulling them.
 */
using UnityEngine;
using LuaInterface;

public struct Requester {
	public DownCompleteDelegate completeFun;
	public ErrorDelegate errorFun;
	public ProcessDelegate processFun;
	public object customParam;
	public LoadRequest loadRes;
	public LuaTable luaTab;
	public LuaFunction luaCompleteFun;
	public LuaFunction luaErrorFun;
	public LuaFunction luaProFun;

	/// <summary>
	/// Requester is a struct, so clear resets only the instance it is called on; calling it on a
	/// copy leaves the original's references in place.
	/// </summary>
	public void clear() {
		this.completeFun = null;
		this.errorFun = null;
		this.processFun = null;
		this.customParam = null;
		this.loadRes = null;

		if (this.luaCompleteFun != null) {
			this.luaCompleteFun.EndPCall();
			this.luaCompleteFun.Dispose();
			this.luaCompleteFun = null;
		}

		if (this.luaErrorFun != null) {
			this.luaErrorFun.EndPCall();
			this.luaErrorFun.Dispose();
			this.luaErrorFun = null;
		}

		if (this.luaProFun != null) {
			this.luaProFun.EndPCall();
			this.luaProFun.Dispose();
			this.luaProFun = null;
		}

		if (this.luaTab != null) {
			this.luaTab.Dispose();
			this.luaTab = null;
		}
	}
}
