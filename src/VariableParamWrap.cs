/*
 * Exposes VariableParam to Lua. New builds an instance only when it is called with no arguments.
 * getRsValue takes the object and a Lua table and returns the float result as a Lua number.
 * Exceptions in either become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class VariableParamWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VariableParam), typeof(System.Object));
		L.RegFunction("getRsValue", getRsValue);
		L.RegFunction("New", _CreateVariableParam);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateVariableParam(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument at all, even an explicit nil, makes New raise a Lua error instead of
			// constructing.
			if (count == 0)
			{
				VariableParam obj = new VariableParam();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VariableParam.New");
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
			ToLua.CheckArgsCount(L, 2);
			VariableParam obj = (VariableParam)ToLua.CheckObject<VariableParam>(L, 1);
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
}
