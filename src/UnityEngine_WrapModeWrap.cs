/*
 * Exposes Unity's WrapMode enum to Lua as read-only fields and an IntToEnum converter. Each field
 * getter pushes one constant and returns 1. Register also installs Push and CheckType into the
 * generic TypeTraits and StackTraits hooks, so ToLua uses them whenever it marshals a WrapMode.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_WrapModeWrap {
	public static void Register(LuaState L) {
		L.BeginEnum(typeof(WrapMode));
		L.RegVar("Once", get_Once, null);
		L.RegVar("Loop", get_Loop, null);
		L.RegVar("PingPong", get_PingPong, null);
		L.RegVar("Default", get_Default, null);
		L.RegVar("ClampForever", get_ClampForever, null);
		L.RegVar("Clamp", get_Clamp, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// After these assignments, generic ToLua code checks and pushes WrapMode through this
		// class.
		TypeTraits<WrapMode>.Check = CheckType;
		StackTraits<WrapMode>.Push = Push;
	}

	static void Push(IntPtr L, WrapMode arg) {
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos) {
		return TypeChecker.CheckEnumType(typeof(WrapMode), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Once(IntPtr L) {
		ToLua.Push(L, WrapMode.Once);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Loop(IntPtr L) {
		ToLua.Push(L, WrapMode.Loop);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PingPong(IntPtr L) {
		ToLua.Push(L, WrapMode.PingPong);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Default(IntPtr L) {
		ToLua.Push(L, WrapMode.Default);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ClampForever(IntPtr L) {
		ToLua.Push(L, WrapMode.ClampForever);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Clamp(IntPtr L) {
		ToLua.Push(L, WrapMode.Clamp);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L) {
		// lua_tonumber yields 0 for values it cannot convert, and the cast truncates; for example,
		// 2.9 becomes 2. The int is then cast to WrapMode without checking that it names a defined
		// member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		WrapMode o = (WrapMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
