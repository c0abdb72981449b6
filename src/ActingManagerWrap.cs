/*
 * Exposes ActingManager to Lua through ToLua: Register publishes a class table whose entries map
 * to the static wrapper methods below. Each wrapper checks the Lua stack, reads the receiver from
 * slot 1 and any argument from slot 2, and calls the matching ActingManager method. It returns how
 * many values it pushed back to Lua. Any .NET exception is turned into a Lua error instead of
 * escaping into native code.
 */
using System;
using UnityEngine;
using LuaInterface;

public class ActingManagerWrap
{
	public static void Register(LuaState L)
	{
		// The class is registered with System.Object as its base, so Lua sees no other inherited
		// members; "New" maps to the constructor wrapper and "__tostring" uses the ToLua default.
		L.BeginClass(typeof(ActingManager), typeof(System.Object));
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("startAct", startAct);
		L.RegFunction("addCreateThing", addCreateThing);
		L.RegFunction("addCreateCamEffect", addCreateCamEffect);
		L.RegFunction("dispose", dispose);
		L.RegFunction("endAct", endAct);
		L.RegFunction("New", _CreateActingManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets an AOT-compiled build call this static method as a native Lua callback;
	/// every wrapper below carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateActingManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the zero-argument form is accepted; calling New with any argument raises a Lua
			// error.
			if (count == 0)
			{
				ActingManager obj = new ActingManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ActingManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance is a static call, so no self argument may be on the stack.
			ToLua.CheckArgsCount(L, 0);
			ActingManager o = ActingManager.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int startAct(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Slot 1 holds the receiver; ToLua rejects it if it is not an ActingManager.
			ActingManager obj = (ActingManager)ToLua.CheckObject<ActingManager>(L, 1);
			// The Lua number is read as a double and cast, which truncates toward zero: 2.7
			// becomes 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.startAct(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int addCreateThing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ActingManager obj = (ActingManager)ToLua.CheckObject<ActingManager>(L, 1);
			// Read as a full 64-bit integer instead of going through a double, which would lose
			// precision for large ids.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.addCreateThing(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int addCreateCamEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ActingManager obj = (ActingManager)ToLua.CheckObject<ActingManager>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.addCreateCamEffect(arg0);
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
			// dispose and endAct take only the receiver, so the count is 1.
			ToLua.CheckArgsCount(L, 1);
			ActingManager obj = (ActingManager)ToLua.CheckObject<ActingManager>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int endAct(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ActingManager obj = (ActingManager)ToLua.CheckObject<ActingManager>(L, 1);
			obj.endAct();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
