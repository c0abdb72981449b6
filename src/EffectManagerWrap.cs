/*
 * Exposes EffectManager to Lua with the same tolua pattern. Register builds the class table, and
 * each wrapper unpacks the Lua stack, calls the C# member and returns the number of values pushed,
 * turning exceptions into Lua errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class EffectManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(EffectManager), typeof(object));
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("playActionEffect", new LuaCSFunction(playActionEffect));
		L.RegFunction("New", new LuaCSFunction(_CreateEffectManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateEffectManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts no arguments and creates a new EffectManager on each call.
			if (count == 0)
			{
				EffectManager obj = new EffectManager();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: EffectManager.New");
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
			ToLua.CheckArgsCount(L, 0);
			EffectManager obj = EffectManager.getInstance();
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playActionEffect(IntPtr L)
	{
		try
		{
			// Needs exactly seven stack values: the manager, a ThingPlayer, a string, three
			// numbers narrowed from double to float, and a second ThingPlayer. A wrong count or
			// type raises a Lua error before playActionEffect runs.
			ToLua.CheckArgsCount(L, 7);
			EffectManager obj = (EffectManager)ToLua.CheckObject<EffectManager>(L, 1);
			ThingPlayer arg0 = (ThingPlayer)ToLua.CheckObject<ThingPlayer>(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			ThingPlayer arg5 = (ThingPlayer)ToLua.CheckObject<ThingPlayer>(L, 7);
			obj.playActionEffect(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
