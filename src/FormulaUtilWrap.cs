/*
 * Exposes FormulaUtil to Lua through ToLua. New builds an instance only when called with no
 * arguments, and createFormula passes one string to the static FormulaUtil.createFormula.
 * Exceptions become Lua errors.
 */
using System;
using LuaInterface;

public class FormulaUtilWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FormulaUtil), typeof(System.Object));
		L.RegFunction("createFormula", createFormula);
		L.RegFunction("New", _CreateFormulaUtil);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateFormulaUtil(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FormulaUtil obj = new FormulaUtil();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FormulaUtil.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createFormula(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The IEquation is pushed as an object whatever its concrete type, and returning 1
			// tells Lua one value was produced.
			IEquation o = FormulaUtil.createFormula(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
