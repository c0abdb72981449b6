/*
 * Exposes ActionState to Lua through ToLua. Register declares the class with three methods, a New
 * constructor, tostring and two read-write fields, value and endTime. Each callback reads its
 * arguments from the Lua stack, calls the C# member and pushes any result. It returns how many
 * values it pushed, and toluaL_exception turns a thrown exception into a Lua error.
 */
using System;
using LuaInterface;

public class ActionStateWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(ActionState), typeof(System.Object), null);
		L.RegFunction("getState", getState);
		L.RegFunction("setState", setState);
		L.RegFunction("reset", reset);
		L.RegFunction("New", _CreateActionState);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("value", get_value, set_value);
		L.RegVar("endTime", get_endTime, set_endTime);
		L.EndClass();
	}

	/// <summary>
	/// Accepts only a call with no arguments; any argument raises a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateActionState(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 0) {
				ActionState obj = new ActionState();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ActionState.New");
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getState(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			ActionState obj = (ActionState)ToLua.CheckObject<ActionState>(L, 1);
			// The Lua number is cast to int, which truncates it; for example, 2.7 becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.getState(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setState(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 3);
			ActionState obj = (ActionState)ToLua.CheckObject<ActionState>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.setState(arg0, arg1);
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int reset(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			ActionState obj = (ActionState)ToLua.CheckObject<ActionState>(L, 1);
			obj.reset();
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_value(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			ActionState obj = (ActionState)o;
			int ret = obj.value;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index value on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_endTime(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			ActionState obj = (ActionState)o;
			float ret = obj.endTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index endTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_value(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			ActionState obj = (ActionState)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.value = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index value on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_endTime(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			ActionState obj = (ActionState)o;
			// The Lua double is narrowed to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.endTime = arg0;
			return 0;
		} catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index endTime on a nil value");
		}
	}
}
