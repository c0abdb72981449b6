/*
 * Registers WindowMananger with a Lua state so scripts can construct it, get the shared instance,
 * call its window methods and read or assign moduleDic, curScreenWidth and curScreenHeight.
 * Instance-method callbacks check the exact argument count and types, then take the WindowMananger
 * from slot 1 and the arguments from the slots after it. Each callback returns how many values it
 * pushed. The field accessors read slot 1 without a type check. Each callback turns any exception
 * into a Lua error with toluaL_exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class WindowManangerWrap
{
	public static void Register(LuaState L)
	{
		// The names registered below are the names Lua code uses.
		L.BeginClass(typeof(WindowMananger), typeof(object), null);
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("addLuaWindow", addLuaWindow);
		L.RegFunction("setWinTable", setWinTable);
		L.RegFunction("removeAllWindow", removeAllWindow);
		L.RegFunction("hideOtherWindow", hideOtherWindow);
		L.RegFunction("returnToPool", returnToPool);
		L.RegFunction("isWindowShowing", isWindowShowing);
		L.RegFunction("closeTopWindow", closeTopWindow);
		L.RegFunction("resetChildParent", resetChildParent);
		// Lua's WindowMananger.New maps to the constructor callback.
		L.RegFunction("New", _CreateWindowMananger);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("moduleDic", get_moduleDic, set_moduleDic);
		L.RegVar("curScreenWidth", get_curScreenWidth, set_curScreenWidth);
		L.RegVar("curScreenHeight", get_curScreenHeight, set_curScreenHeight);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateWindowMananger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the constructor with no arguments is supported; any argument raises "invalid
			// arguments".
			if (count == 0)
			{
				WindowMananger obj = new WindowMananger();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WindowMananger.New");
			}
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
			// getInstance is static: a colon call passes a self argument and fails this zero-count
			// check.
			ToLua.CheckArgsCount(L, 0);
			WindowMananger instance = WindowMananger.getInstance();
			ToLua.PushObject(L, instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addLuaWindow(IntPtr L)
	{
		try
		{
			// Counts include self, so Lua passes the instance plus two strings; both winName and
			// the table name are strings here.
			ToLua.CheckArgsCount(L, 3);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			string winName = ToLua.CheckString(L, 2);
			string luaTable = ToLua.CheckString(L, 3);
			obj.addLuaWindow(winName, luaTable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setWinTable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			string winName = ToLua.CheckString(L, 2);
			// Unlike addLuaWindow, setWinTable takes an actual Lua table, and a non-table argument
			// raises a Lua error.
			LuaTable luaTable = ToLua.CheckLuaTable(L, 3);
			obj.setWinTable(winName, luaTable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeAllWindow(IntPtr L)
	{
		try
		{
			// A count of 1 means only self; no extra arguments are accepted.
			ToLua.CheckArgsCount(L, 1);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			obj.removeAllWindow();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int hideOtherWindow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			// The list of windows is passed as a Lua table.
			LuaTable winTable = ToLua.CheckLuaTable(L, 2);
			obj.hideOtherWindow(winTable);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int returnToPool(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			// Slot 2 must be a Transform, or CheckObject raises a Lua error.
			Transform t = (Transform)ToLua.CheckObject<Transform>(L, 2);
			obj.returnToPool(t);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isWindowShowing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			string winName = ToLua.CheckString(L, 2);
			// The boolean is pushed as the single result.
			bool showing = obj.isWindowShowing(winName);
			LuaDLL.lua_pushboolean(L, showing);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeTopWindow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			// closeTopWindow's result is pushed back to Lua as a boolean.
			bool closed = obj.closeTopWindow();
			LuaDLL.lua_pushboolean(L, closed);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetChildParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			WindowMananger obj = (WindowMananger)ToLua.CheckObject<WindowMananger>(L, 1);
			// Slot 2 must be a Transform, as in returnToPool.
			Transform t = (Transform)ToLua.CheckObject<Transform>(L, 2);
			obj.resetChildParent(t);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moduleDic(IntPtr L)
	{
		object o = null;

		try
		{
			// If slot 1 is not a WindowMananger the cast throws; o is passed on so that a missing
			// object can be reported as indexing a nil value.
			o = ToLua.ToObject(L, 1);
			WindowMananger obj = (WindowMananger)o;
			Dictionary<string, object> ret = obj.moduleDic;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moduleDic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curScreenWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WindowMananger obj = (WindowMananger)o;
			int ret = obj.curScreenWidth;
			// The width is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curScreenWidth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_curScreenHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WindowMananger obj = (WindowMananger)o;
			int ret = obj.curScreenHeight;
			// The height is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curScreenHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moduleDic(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WindowMananger obj = (WindowMananger)o;
			// The new value must be a Dictionary<string, object>, otherwise CheckObject raises a
			// Lua error.
			Dictionary<string, object> value = (Dictionary<string, object>)ToLua.CheckObject(L, 2, typeof(Dictionary<string, object>));
			obj.moduleDic = value;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moduleDic on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curScreenWidth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WindowMananger obj = (WindowMananger)o;
			// The int cast truncates, e.g. 1280.7 becomes 1280.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.curScreenWidth = value;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curScreenWidth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_curScreenHeight(IntPtr L)
	{
		object o = null;

		try
		{
			// As with the other accessors, slot 1 is cast to WindowMananger without a prior type
			// check.
			o = ToLua.ToObject(L, 1);
			WindowMananger obj = (WindowMananger)o;
			// The int cast truncates, e.g. 720.9 becomes 720.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.curScreenHeight = value;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curScreenHeight on a nil value");
		}
	}
}
