/*
 * Lets Lua use + and - on a C# event wrapper. Each metamethod takes the EventObject in slot 1,
 * converts slot 2 to a delegate of the event's own type, records it and the operation, and pushes
 * the same object back.
 */
using UnityEngine;
using System;
using LuaInterface;

public class LuaInterface_EventObjectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LuaInterface.EventObject), typeof(System.Object), null);
		L.RegFunction("__add", op_Addition);
		L.RegFunction("__sub", op_Subtraction);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Subtraction(IntPtr L)
	{
		try
		{
			LuaInterface.EventObject obj = (LuaInterface.EventObject)ToLua.CheckObject(L, 1, typeof(LuaInterface.EventObject));
			// obj.type sets which delegate type slot 2 must convert to. The EventObject is changed
			// in place, not copied, before it is pushed.
			obj.func = ToLua.CheckDelegate(obj.type, L, 2);
			obj.op = LuaInterface.EventOp.Sub;
			ToLua.Push(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Addition(IntPtr L)
	{
		try
		{
			LuaInterface.EventObject obj = (LuaInterface.EventObject)ToLua.CheckObject(L, 1, typeof(LuaInterface.EventObject));
			obj.func = ToLua.CheckDelegate(obj.type, L, 2);
			obj.op = LuaInterface.EventOp.Add;
			ToLua.Push(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
