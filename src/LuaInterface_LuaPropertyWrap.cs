/*
 * Binds LuaProperty's Get and Set to Lua. Each callback checks that slot 1 holds a LuaProperty and
 * returns whatever value count that method reports.
 */
using System;
using UnityEngine;
using LuaInterface;

public class LuaInterface_LuaPropertyWrap
{
	public static void Register(LuaState L)
    {
		L.BeginClass(typeof(LuaProperty), typeof(System.Object));
		
		L.RegFunction("Get", Get);
		L.RegFunction("Set", Set);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);

		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Get(IntPtr L)
    {
		try
		{
			// No argument count is checked here, so the rest of the stack is left for
			// LuaProperty.Get to read.
			LuaProperty obj = (LuaProperty)ToLua.CheckObject(L, 1, typeof(LuaProperty));
			int o = obj.Get(L);
			return o;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Set(IntPtr L)
    {
		try
		{
			LuaProperty obj = (LuaProperty)ToLua.CheckObject(L, 1, typeof(LuaProperty));
			int o = obj.Set(L);
			return o;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
