/*
 * ToLua binding that exposes WinParam to Lua. Register declares the class, its New constructor,
 * the getWinParam function, three ACTION constants and the read-write type, action and data
 * fields, each backed by a static callback here. Every callback reads its arguments from the Lua
 * stack, calls into WinParam, pushes its results and returns how many it pushed. Any C# exception
 * is turned into a Lua error.
 */
using System;
using LuaInterface;
public class WinParamWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(WinParam), typeof(System.Object), null);
		L.RegFunction("getWinParam", new LuaCSFunction(getWinParam));
		L.RegFunction("New", new LuaCSFunction(_CreateWinParam));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Lua numbers are doubles, so the constants are registered as 0d, 1d and 2d.
		L.RegConstant("ACTION_AUTO", 0d);
		L.RegConstant("ACTION_OPEN", 1d);
		L.RegConstant("ACTION_CLOSE", 2d);
		L.RegVar("type", new LuaCSFunction(get_type), new LuaCSFunction(set_type));
		L.RegVar("action", new LuaCSFunction(get_action), new LuaCSFunction(set_action));
		L.RegVar("data", new LuaCSFunction(get_data), new LuaCSFunction(set_data));
		L.EndClass();
	}

	/// <summary>
	/// This attribute lets AOT platforms such as iOS call this static method from native Lua; every
	/// callback here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateWinParam(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Chooses the WinParam constructor form by argument count. With one argument, action
			// is 0 and data is null; zero or more than three arguments raise a Lua error.
			if (count == 1)
			{
				String arg0 = ToLua.CheckString(L, 1);
				WinParam obj = new WinParam(arg0, 0, null);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				String arg0 = ToLua.CheckString(L, 1);
				// The cast truncates the Lua number, so 2.7 becomes action 2.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				WinParam obj = new WinParam(arg0, arg1, null);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				String arg0 = ToLua.CheckString(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				// Any Lua value is accepted as data.
				object arg2 = ToLua.ToVarObject(L, 3);
				WinParam obj = new WinParam(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: WinParam.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getWinParam(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Uses the same one-to-three argument dispatch as New, but calls the matching
			// getWinParam overload, so what it returns depends on WinParam.
			if (count == 1)
			{
				String arg0 = ToLua.CheckString(L, 1);
				WinParam o = WinParam.getWinParam(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2)
			{
				String arg0 = ToLua.CheckString(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				WinParam o = WinParam.getWinParam(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				String arg0 = ToLua.CheckString(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				WinParam o = WinParam.getWinParam(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: WinParam.getWinParam");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object o = null;

		try
		{
			// Argument 1 is the WinParam instance. If it is nil or another type, the cast or the
			// field access throws, and the catch hands the exception, o and the nil-index message
			// to toluaL_exception.
			o = ToLua.ToObject(L, 1);
			WinParam obj = (WinParam)o;
			String ret = obj.type;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_action(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WinParam obj = (WinParam)o;
			int ret = obj.action;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index action on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_data(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WinParam obj = (WinParam)o;
			var ret = obj.data;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index data on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WinParam obj = (WinParam)o;
			String arg0 = ToLua.CheckString(L, 2);
			obj.type = arg0;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_action(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WinParam obj = (WinParam)o;
			// A value that is not a number fails in luaL_checknumber; a number is truncated as in
			// New.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.action = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index action on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_data(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			WinParam obj = (WinParam)o;
			object arg0 = ToLua.ToVarObject(L, 2);
			obj.data = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index data on a nil value");
		}
	}
}
