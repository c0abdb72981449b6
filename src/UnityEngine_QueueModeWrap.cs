/*
 * Registers UnityEngine.QueueMode as a Lua enum with its two named values and an IntToEnum
 * converter, then installs type-check and push hooks so other bindings can pass the enum to and
 * from Lua. Each getter pushes one value and returns 1.
 */
using LuaInterface;
using System;
using UnityEngine;

public class UnityEngine_QueueModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(QueueMode));
		L.RegVar("CompleteOthers", new LuaCSFunction(get_CompleteOthers), null);
		L.RegVar("PlayNow", new LuaCSFunction(get_PlayNow), null);
		L.RegFunction("IntToEnum", new LuaCSFunction(IntToEnum));
		L.EndEnum();
		TypeTraits<QueueMode>.Check = new Func<IntPtr, int, bool>(CheckType);
		StackTraits<QueueMode>.Push = new Action<IntPtr, QueueMode>(Push);
	}

	private static void Push(IntPtr L, QueueMode arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(QueueMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CompleteOthers(IntPtr L)
	{
		ToLua.Push(L, QueueMode.CompleteOthers);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PlayNow(IntPtr L)
	{
		ToLua.Push(L, QueueMode.PlayNow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// The Lua number is cast to int, dropping any fraction, and any int becomes a QueueMode
		// value even if it is not one of the named members.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.QueueMode o = (UnityEngine.QueueMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
