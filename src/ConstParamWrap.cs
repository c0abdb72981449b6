/*
 * Exposes ConstParam to Lua: Register declares the class with a no-argument constructor New, the
 * method getRsValue, __tostring and a read-write float property value. Each callback reads its
 * arguments from the Lua stack, calls the C# object, pushes any result and returns how many values
 * it pushed, while exceptions are turned into Lua errors.
 */
using System;
using LuaInterface;

public class ConstParamWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ConstParam), typeof(System.Object));
		L.RegFunction("getRsValue", getRsValue);
		L.RegFunction("New", _CreateConstParam);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("value", get_value, set_value);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateConstParam(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object; any other count raises a Lua error.
			if (count == 0)
			{
				ConstParam obj = new ConstParam();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ConstParam.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getRsValue(IntPtr L)
	{
		try
		{
			// Slot 1 is the ConstParam as self and slot 2 a table, so Lua calls it as
			// obj:getRsValue(t).
			ToLua.CheckArgsCount(L, 2);
			ConstParam obj = (ConstParam)ToLua.CheckObject<ConstParam>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			float o = obj.getRsValue(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_value(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ConstParam obj = (ConstParam)o;
			float ret = obj.value;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// o is kept outside the try so the error call can name the object that failed.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index value on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_value(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ConstParam obj = (ConstParam)o;
			// The Lua number is narrowed to float, and a non-number argument raises an error; the
			// setter pushes nothing, hence 0.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.value = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index value on a nil value");
		}
	}
}
