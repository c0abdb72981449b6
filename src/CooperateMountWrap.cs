/*
 * Exposes CooperateMount to Lua through the ToLua binding. Register declares the class with
 * AnimalPlayer as its base and maps each Lua name to a static callback. Each callback reads its
 * arguments from the Lua stack, with slot 1 as the object itself. It calls the matching C# member,
 * pushes any result and returns how many values it pushed. Exceptions are turned into Lua errors
 * by toluaL_exception. Register has to run before Lua scripts use these names.
 */
using System;
using LuaInterface;

public class CooperateMountWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CooperateMount), typeof(AnimalPlayer), null);
		L.RegFunction("setPosPoint", setPosPoint);
		L.RegFunction("addRider", addRider);
		L.RegFunction("loadBodyComplete", loadBodyComplete);
		L.RegFunction("removeRider", removeRider);
		L.RegFunction("dispose", dispose);
		L.RegFunction("clearRider", clearRider);
		// New maps to a constructor that takes no arguments, and __tostring lets Lua print the
		// object through ToLua.
		L.RegFunction("New", _CreateCooperateMount);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// direction gets both a getter and a setter callback, so Lua can read and assign it.
		L.RegVar("direction", get_direction, set_direction);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCooperateMount(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument count other than zero raises a Lua error instead of creating an object.
			if (count == 0)
			{
				CooperateMount obj = new CooperateMount();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CooperateMount.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setPosPoint(IntPtr L)
	{
		try
		{
			// Exactly five values are required: the mount, three numbers narrowed from double to
			// float, and a boolean.
			ToLua.CheckArgsCount(L, 5);
			CooperateMount obj = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			obj.setPosPoint(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int addRider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CooperateMount obj = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 1);
			// The Lua number is cast to int, so a fraction is truncated toward zero; 2.7 becomes
			// 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			MountPlayer arg1 = (MountPlayer)ToLua.CheckObject<MountPlayer>(L, 3);
			obj.addRider(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int loadBodyComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CooperateMount obj = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 1);
			LoadRequest arg0 = (LoadRequest)ToLua.CheckObject<LoadRequest>(L, 2);
			// The third argument can be any Lua value and is passed on as an untyped object.
			System.Object arg1 = ToLua.ToVarObject(L, 3);
			obj.loadBodyComplete(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int removeRider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CooperateMount obj = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 1);
			// The rider id is read as a 64-bit integer to match the long parameter of removeRider.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.removeRider(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CooperateMount obj = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int clearRider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CooperateMount obj = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 1);
			obj.clearRider();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_direction(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject is used instead of CheckObject, so a nil self gives null. The member access
			// then throws, and the error reports indexing direction on a nil value.
			o = ToLua.ToObject(L, 1);
			CooperateMount obj = (CooperateMount)o;
			float ret = obj.direction;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index direction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_direction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CooperateMount obj = (CooperateMount)o;
			// The new value comes from slot 2 and is narrowed from double to float before it is
			// assigned.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.direction = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index direction on a nil value");
		}
	}
}
