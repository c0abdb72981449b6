/*
 * Registers the generic KeyValuePair<,> type with a ToLua LuaState as a Lua class named
 * "KeyValuePair", with read-only Key and Value fields and a __tostring handler. Each getter takes
 * the pair from Lua stack slot 1, calls the getter by name, pushes the result and returns 1, the
 * count of values pushed. On an exception it returns through toluaL_exception with a nil-index
 * message.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class System_Collections_Generic_KeyValuePairWrap
{
	public static void Register(LuaState L)
	{
		// The open generic type is registered, so this one wrapper serves pairs of any type
		// arguments.
		L.BeginClass(typeof(System.Collections.Generic.KeyValuePair<,>), null,"KeyValuePair");
		L.RegFunction("__tostring",ToLua.op_ToString);
		L.RegVar("Key", get_Key,null);
		L.RegVar("Value", get_Value,null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Key(IntPtr L)
	{
        object o = null;

        try
        {
			o=ToLua.ToObject(L,1);
						object ret=null;
		// Called by method name because the open generic type gives no typed Key property to call
		// here.
		ret=LuaMethodCache.CallSingleMethod("get_Key",o);
			ToLua.Push(L,ret);
			return 1;
		}
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e,o, "attempt to index Key on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Value(IntPtr L)
	{
        object o = null;

        try
        {
			o=ToLua.ToObject(L,1);
						object ret=null;
		ret=LuaMethodCache.CallSingleMethod("get_Value",o);
			ToLua.Push(L,ret);
			return 1;
		}
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e,o, "attempt to index Value on a nil value");
		}
	}
}
