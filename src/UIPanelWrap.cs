using System;
using LuaInterface;

public class UIPanelWrap
{
	public static void Register(LuaState L)
	{
		// The class itself, for typeof(UIPanel): a Lua window adds its content panel with AddComponent.
		L.BeginClass(typeof(UIPanel), typeof(UIRect));
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}
}
