/*
 * Makes MsgUtil's event bus usable from Lua through ToLua: scripts can add and remove listeners,
 * fire events and run the dead-listener sweep. unSerialize carries NoToLua and is not registered.
 * Each wrapper reads its arguments from the Lua stack, calls MsgUtil and returns the number of
 * values it pushed.
 */
using System;
using LuaInterface;

public class MsgUtilWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MsgUtil), typeof(System.Object));
		L.RegFunction("addEventListener", addEventListener);
		L.RegFunction("removeEventListener", removeEventListener);
		L.RegFunction("callFunc", callFunc);
		L.RegFunction("checkDispose", checkDispose);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addEventListener(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string arg0 = ToLua.CheckString(L, 1);
			// CheckDelegate turns the Lua function at index 2 into a funcDelegate. The key MsgUtil
			// returns is pushed, so the script can later remove the listener by that key.
			MsgUtil.funcDelegate arg1 = (MsgUtil.funcDelegate)ToLua.CheckDelegate<MsgUtil.funcDelegate>(L, 2);
			int o = MsgUtil.addEventListener(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeEventListener(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The key form is tested first. A number as the second argument removes by key, which
			// only succeeds when the name also matches the listener's own; a function removes by
			// delegate.
			if (count == 2 && TypeChecker.CheckTypes<string, int>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				MsgUtil.removeEventListener(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, MsgUtil.funcDelegate>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				MsgUtil.funcDelegate arg1 = (MsgUtil.funcDelegate)ToLua.CheckDelegate<MsgUtil.funcDelegate>(L, 2);
				MsgUtil.removeEventListener(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MsgUtil.removeEventListener");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int callFunc(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With one argument the event fires with a null parameter; with two, ToVarObject
			// converts any Lua value at index 2 into a C# object for the listeners.
			if (count == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				MsgUtil.callFunc(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, object>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				object arg1 = ToLua.ToVarObject(L, 2);
				MsgUtil.callFunc(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: MsgUtil.callFunc");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkDispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			MsgUtil.checkDispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
