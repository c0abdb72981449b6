/*
 * Exposes NpcPlayer to Lua through ToLua as a subclass of AnimalPlayer. It registers a
 * constructor, two methods, tostring and a taskEffect property. Each callback reads its arguments
 * from the Lua stack, calls the C# member, pushes any result and returns the number of values
 * pushed. Exceptions are turned into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;
using UnityEngine;

public class NpcPlayerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(NpcPlayer), typeof(AnimalPlayer), null);
        L.RegFunction("loadBodyComplete", new LuaCSFunction(loadBodyComplete));
		L.RegFunction("playSelectedSound", new LuaCSFunction(playSelectedSound));
		L.RegFunction("New", new LuaCSFunction(_CreateNpcPlayer));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("taskEffect", new LuaCSFunction(get_taskEffect), new LuaCSFunction(set_taskEffect));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNpcPlayer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New() with no arguments or with one GameObject picks the matching constructor; any
			// other count raises a Lua error.
			if (count == 0)
			{
				NpcPlayer obj = new NpcPlayer();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				GameObject arg0 = (GameObject)ToLua.CheckObject(L, 1, typeof(GameObject));
				NpcPlayer obj = new NpcPlayer(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: NpcPlayer.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loadBodyComplete(IntPtr L)
	{
		try
		{
			// Stack slot 1 is the NpcPlayer itself, so three slots mean two real arguments, and
			// the third may be any Lua value.
			ToLua.CheckArgsCount(L, 3);
			NpcPlayer obj = (NpcPlayer)ToLua.CheckObject<NpcPlayer>(L, 1);
			LoadRequest arg0 = (LoadRequest)ToLua.CheckObject<LoadRequest>(L, 2);
			object arg1 = ToLua.ToVarObject(L, 3);
			obj.loadBodyComplete(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playSelectedSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NpcPlayer obj = (NpcPlayer)ToLua.CheckObject<NpcPlayer>(L, 1);
			obj.playSelectedSound();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_taskEffect(IntPtr L)
	{
		object obj = null;

		try
		{
			// The object is read without a type check, so a null or non-NpcPlayer value throws at
			// the cast or field access and becomes a Lua error.
			obj = ToLua.ToObject(L, 1);
			int ret = ((NpcPlayer)obj).taskEffect;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index taskEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_taskEffect(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			NpcPlayer obj1 = (NpcPlayer)obj;
			// The Lua number is truncated toward zero: 3.7 sets 3 and -3.7 sets -3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj1.taskEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index taskEffect on a nil value");
		}
	}
}
