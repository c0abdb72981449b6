/*
 * Binds ConfigManager into a Lua state in the tolua style. Register opens a class table, attaches
 * each static wrapper as a function or as a getter/setter pair, and then closes it. Each wrapper
 * reads its arguments from the Lua stack, with the ConfigManager in slot 1 for instance members,
 * calls the matching C# member, pushes any result and returns how many values it pushed.
 * Exceptions are caught in each wrapper and handed to toluaL_exception, so they surface as Lua
 * errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class ConfigManagerWrap
{
	/// <summary>
	/// BeginClass and EndClass must bracket the RegFunction and RegVar calls. Each RegVar here
	/// pairs a getter with a setter, so all four variables can be both read and written from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ConfigManager), typeof(object));
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("loadFirstFileList", new LuaCSFunction(loadFirstFileList));
		L.RegFunction("reloadIosReplaceFile", new LuaCSFunction(reloadIosReplaceFile));
		L.RegFunction("getConfig", new LuaCSFunction(getConfig));
		L.RegFunction("loadConfig", new LuaCSFunction(loadConfig));
		L.RegFunction("loadOtherConfig", new LuaCSFunction(loadOtherConfig));
		L.RegFunction("New", new LuaCSFunction(_CreateConfigManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("hasLoaded", new LuaCSFunction(get_hasLoaded), new LuaCSFunction(set_hasLoaded));
		L.RegVar("firstConfigLoaded", new LuaCSFunction(get_firstConfigLoaded), new LuaCSFunction(set_firstConfigLoaded));
		L.RegVar("FIRSTCSHARP_CONFIG_TYPE", new LuaCSFunction(get_FIRSTCSHARP_CONFIG_TYPE), new LuaCSFunction(set_FIRSTCSHARP_CONFIG_TYPE));
		L.RegVar("OTHERLUA_CONFIG_TYPE", new LuaCSFunction(get_OTHERLUA_CONFIG_TYPE), new LuaCSFunction(set_OTHERLUA_CONFIG_TYPE));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method so native code can call back into it under
	/// ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateConfigManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a bare New() is accepted, and any argument makes luaL_throw raise an error.
			// Each accepted call creates a new ConfigManager.
			if (count == 0)
			{
				ConfigManager obj = new ConfigManager();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ConfigManager.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless the stack holds exactly this many values,
			// here none.
			ToLua.CheckArgsCount(L, 0);
			ConfigManager obj = ConfigManager.getInstance();
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadFirstFileList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConfigManager obj = (ConfigManager)ToLua.CheckObject<ConfigManager>(L, 1);
			obj.loadFirstFileList();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reloadIosReplaceFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConfigManager obj = (ConfigManager)ToLua.CheckObject<ConfigManager>(L, 1);
			obj.reloadIosReplaceFile();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getConfig(IntPtr L)
	{
		try
		{
			// Needs two stack values: the manager in slot 1 and the config name string in slot 2.
			// The returned IConfigDataBase is pushed as one object.
			ToLua.CheckArgsCount(L, 2);
			ConfigManager obj = (ConfigManager)ToLua.CheckObject<ConfigManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			IConfigDataBase o = obj.getConfig(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadConfig(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ConfigManager obj = (ConfigManager)ToLua.CheckObject<ConfigManager>(L, 1);
			// Slot 2 is converted to a FirstConfigStruct and slot 3 to a ConfigLoadedCallBack
			// delegate, so Lua can pass a function as the load callback.
			FirstConfigStruct arg0 = StackTraits<FirstConfigStruct>.Check(L, 2);
			ConfigLoadedCallBack arg1 = (ConfigLoadedCallBack)ToLua.CheckDelegate<ConfigLoadedCallBack>(L, 3);
			obj.loadConfig(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadOtherConfig(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConfigManager obj = (ConfigManager)ToLua.CheckObject<ConfigManager>(L, 1);
			obj.loadOtherConfig();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject is used rather than CheckObject, so a nil receiver fails inside the try and
			// is reported with the nil-index message naming the field.
			o = ToLua.ToObject(L, 1);
			bool ret = ((ConfigManager)o).hasLoaded;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasLoaded on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_firstConfigLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((ConfigManager)o).firstConfigLoaded;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index firstConfigLoaded on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FIRSTCSHARP_CONFIG_TYPE(IntPtr L)
	{
		try
		{
			// Static getters read nothing from the stack and just push the current int.
			LuaDLL.lua_pushinteger(L, ConfigManager.FIRSTCSHARP_CONFIG_TYPE);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OTHERLUA_CONFIG_TYPE(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, ConfigManager.OTHERLUA_CONFIG_TYPE);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_hasLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ConfigManager obj = (ConfigManager)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.hasLoaded = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasLoaded on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_firstConfigLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ConfigManager obj = (ConfigManager)o;
			// luaL_checknumber returns a double and the cast truncates toward zero, so 2.7 from
			// Lua stores 2 and -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.firstConfigLoaded = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index firstConfigLoaded on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FIRSTCSHARP_CONFIG_TYPE(IntPtr L)
	{
		try
		{
			// Static setters still take the new value from slot 2 and leave slot 1 unread, with
			// the same truncating cast as the instance setter.
			ConfigManager.FIRSTCSHARP_CONFIG_TYPE = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OTHERLUA_CONFIG_TYPE(IntPtr L)
	{
		try
		{
			ConfigManager.OTHERLUA_CONFIG_TYPE = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
