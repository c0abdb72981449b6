/*
 * Binds CommonUtil's static members into Lua. Register declares the class to a LuaState, and Lua
 * code can reach CommonUtil only after that. Each callback reads its arguments from the Lua stack,
 * calls the matching CommonUtil member, pushes any result and returns how many values it pushed.
 * An exception thrown inside a callback is turned into a Lua error by toluaL_exception instead of
 * escaping the callback.
 */
using System;
using LuaInterface;

public class CommonUtilWrap
{
	/// <summary>
	/// RegVar pairs a getter with a setter. isGooglePlatform64 gets both, so Lua can assign it.
	/// isApplePlatform and lanType pass null for the setter and are read-only from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CommonUtil), typeof(object));
		L.RegFunction("clearMemory", new LuaCSFunction(clearMemory));
		L.RegFunction("logError", new LuaCSFunction(logError));
		L.RegFunction("isConnected", new LuaCSFunction(isConnected));
		L.RegFunction("getReplaceFileName", new LuaCSFunction(getReplaceFileName));
		L.RegFunction("getVersionInfo", new LuaCSFunction(getVersionInfo));
		L.RegFunction("getMD5", new LuaCSFunction(getMD5));
		L.RegFunction("getBatteryLevel", new LuaCSFunction(getBatteryLevel));
		L.RegFunction("isWifi", new LuaCSFunction(isWifi));
		L.RegFunction("New", new LuaCSFunction(_CreateCommonUtil));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("isGooglePlatform64", new LuaCSFunction(get_isGooglePlatform64), new LuaCSFunction(set_isGooglePlatform64));
		L.RegVar("isApplePlatform", new LuaCSFunction(get_isApplePlatform), null);
		L.RegVar("lanType", new LuaCSFunction(get_lanType), null);
		L.EndClass();
	}

	/// <summary>
	/// The constructor accepts only a call with zero arguments. Any other count raises a Lua error
	/// carrying the message below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCommonUtil(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CommonUtil obj = new CommonUtil();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CommonUtil.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearMemory(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly the expected number of arguments
			// was passed, here zero.
			ToLua.CheckArgsCount(L, 0);
			CommonUtil.clearMemory();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int logError(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Lua stack slots count from 1, so the single string argument is read from slot 1.
			string arg0 = ToLua.CheckString(L, 1);
			CommonUtil.logError(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isConnected(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = CommonUtil.isConnected();
			// Returning 1 tells Lua that one result, the pushed boolean, is on the stack.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getReplaceFileName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string o = CommonUtil.getReplaceFileName(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getVersionInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			string o = CommonUtil.getVersionInfo();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getMD5(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string o = CommonUtil.getMD5(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getBatteryLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			float o = CommonUtil.getBatteryLevel();
			// The float battery level is pushed as a Lua number, a double, so Lua sees the same
			// value widened.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isWifi(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = CommonUtil.isWifi();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isGooglePlatform64(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, CommonUtil.isGooglePlatform64);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isApplePlatform(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, CommonUtil.isApplePlatform);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lanType(IntPtr L)
	{
		try
		{
			// lanType goes out as a Lua integer, not as a floating-point number.
			LuaDLL.lua_pushinteger(L, CommonUtil.lanType);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isGooglePlatform64(IntPtr L)
	{
		try
		{
			// The setter takes the assigned value from stack slot 2 and raises a Lua error if it
			// is not a boolean.
			CommonUtil.isGooglePlatform64 = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
