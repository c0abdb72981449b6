/*
 * Lets Lua drive any System.Collections.IEnumerator. Register exposes MoveNext and Reset as
 * methods and Current as a variable whose setter slot is null, which makes it read-only.
 */
using System;
using LuaInterface;

public class System_Collections_IEnumeratorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(System.Collections.IEnumerator), null);
		L.RegFunction("MoveNext", new LuaCSFunction(MoveNext));
		L.RegFunction("Reset", new LuaCSFunction(Reset));
		L.RegVar("Current", new LuaCSFunction(get_Current), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveNext(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckIter requires slot 1 to hold an enumerator, and MoveNext's bool goes back as
			// one Lua boolean.
			System.Collections.IEnumerator obj = (System.Collections.IEnumerator)ToLua.CheckIter(L, 1);
			bool o = obj.MoveNext();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Collections.IEnumerator obj = (System.Collections.IEnumerator)ToLua.CheckIter(L, 1);
			obj.Reset();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Current(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			object ret = ((System.Collections.IEnumerator)o).Current;
			// Current is typed object, so it goes through the general ToLua.Push overload.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Current on a nil value");
		}
	}
}
