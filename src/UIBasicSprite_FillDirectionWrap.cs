/*
 * Exposes the UIBasicSprite.FillDirection enum to Lua. Register adds one read-only field per
 * member plus IntToEnum. It then installs Push and CheckType in the generic StackTraits and
 * TypeTraits hooks, so other bindings can push and type-check this enum on the Lua stack.
 */
using System;
using LuaInterface;

public class UIBasicSprite_FillDirectionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UIBasicSprite.FillDirection));
		L.RegVar("Horizontal", get_Horizontal, null);
		L.RegVar("Vertical", get_Vertical, null);
		L.RegVar("Radial90", get_Radial90, null);
		L.RegVar("Radial180", get_Radial180, null);
		L.RegVar("Radial360", get_Radial360, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UIBasicSprite.FillDirection>.Check = CheckType;
		StackTraits<UIBasicSprite.FillDirection>.Push = Push;
	}

	static void Push(IntPtr L, UIBasicSprite.FillDirection arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UIBasicSprite.FillDirection), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Horizontal(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.FillDirection.Horizontal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Vertical(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.FillDirection.Vertical);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Radial90(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.FillDirection.Radial90);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Radial180(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.FillDirection.Radial180);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Radial360(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.FillDirection.Radial360);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Any number is accepted and truncated, so 1.9 becomes 1, a non-number reads as 0, and a
		// value matching no member still converts without an error.
		UIBasicSprite.FillDirection arg0 = (UIBasicSprite.FillDirection)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
