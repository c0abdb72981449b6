/*
 * Exposes the Version class to Lua: a no-argument New constructor, tostring, and three static
 * fields that Lua can read and write. Every callback catches C# exceptions and turns them into Lua
 * errors with toluaL_exception. Getters push one value and return 1; setters read the new value
 * from stack slot 2 and return 0.
 */
using System;
using LuaInterface;

public class VersionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Version), typeof(System.Object), null);
		L.RegFunction("New", _CreateVersion);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("PROGRAM_VERSION", get_PROGRAM_VERSION, set_PROGRAM_VERSION);
		L.RegVar("SHOW_VERSION", get_SHOW_VERSION, set_SHOW_VERSION);
		L.RegVar("SHOW_VERSION_NUM", get_SHOW_VERSION_NUM, set_SHOW_VERSION_NUM);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateVersion(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object; any argument raises a Lua error.
			if (count == 0)
			{
				Version obj = new Version();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Version.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PROGRAM_VERSION(IntPtr L)
	{
		try
		{
			LuaDLL.tolua_pushint64(L, Version.PROGRAM_VERSION);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SHOW_VERSION(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, Version.SHOW_VERSION);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SHOW_VERSION_NUM(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Version.SHOW_VERSION_NUM);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PROGRAM_VERSION(IntPtr L)
	{
		try
		{
			// The value is checked as a 64-bit integer, so non-integer input raises a Lua error
			// through the catch.
			Version.PROGRAM_VERSION = LuaDLL.tolua_checkint64(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SHOW_VERSION(IntPtr L)
	{
		try
		{
			Version.SHOW_VERSION = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SHOW_VERSION_NUM(IntPtr L)
	{
		try
		{
			// luaL_checknumber returns a double and the cast drops the fraction, e.g. 3.9 is
			// stored as 3.
			Version.SHOW_VERSION_NUM = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
