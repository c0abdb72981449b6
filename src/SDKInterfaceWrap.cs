/*
 * Exposes SDKInterface to Lua as a class derived from MonoBehaviour. Register binds Lua names to
 * the static callbacks below, and each callback reads its arguments from the Lua stack, calls the
 * matching SDKInterface member and returns how many values it pushed. Every callback turns a C#
 * exception into a Lua error through toluaL_exception, so failures surface in the calling Lua
 * script.
 */
using System;
using LuaInterface;

public class SDKInterfaceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SDKInterface), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Create", Create);
		L.RegFunction("CallSDKInterface", CallSDKInterface);
		L.RegFunction("OpenAlbum", OpenAlbum);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null setter makes Instance read-only from Lua, while SdkConfig below has both a getter
		// and a setter.
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("SdkConfig", get_SdkConfig, set_SdkConfig);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Create(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			SDKInterface.Create();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CallSDKInterface(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by argument count: one string calls the single-argument form,
			// two strings call the two-argument form, and any other count, including zero, raises
			// a Lua error naming the method.
			if (count == 1)
			{
				string arg0 = ToLua.CheckString(L, 1);
				SDKInterface.CallSDKInterface(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				SDKInterface.CallSDKInterface(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SDKInterface.CallSDKInterface");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OpenAlbum(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			SDKInterface.OpenAlbum();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Unity's equality operator is used, so a destroyed object compares equal to nil; a
			// value that is not a UnityEngine.Object fails the cast and becomes a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.Push(L, SDKInterface.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SdkConfig(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, SDKInterface.SdkConfig);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SdkConfig(IntPtr L)
	{
		try
		{
			// Slot 1 holds the class table being indexed, so the new value is read from slot 2.
			SDKInterface.SdkConfig = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
