/*
 * Registers LuaField with a Lua state so scripts can call Get and Set on it. Each callback checks
 * that stack slot 1 holds a LuaField and passes the raw state to it.
 */
using System;
using LuaInterface;

public class LuaInterface_LuaFieldWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaField), typeof(object), null);
		L.RegFunction("Get", Get);
		L.RegFunction("Set", Set);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Get(IntPtr L)
	{
		try
		{
			// The int the field returns is handed back to Lua as its result count, and any
			// exception is turned into a Lua error by toluaL_exception.
			return (int)(((LuaField)ToLua.CheckObject(L, 1, typeof(LuaField))).Get(L));
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Set(IntPtr L)
	{
		try
		{
			return (int)(((LuaField)ToLua.CheckObject(L, 1, typeof(LuaField))).Set(L));
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
