/*
 * Exposes UIBasicSprite.AdvancedType to Lua as an enum table with three read-only members and an
 * IntToEnum converter, and installs Push and CheckType so generic marshalling can handle this
 * enum.
 */
using System;
using LuaInterface;

public class UIBasicSprite_AdvancedTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UIBasicSprite.AdvancedType));
		L.RegVar("Invisible", get_Invisible, null);
		L.RegVar("Sliced", get_Sliced, null);
		L.RegVar("Tiled", get_Tiled, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// After these assignments, generic TypeTraits and StackTraits calls for this enum route to
		// the Push and CheckType methods below.
		TypeTraits<UIBasicSprite.AdvancedType>.Check = CheckType;
		StackTraits<UIBasicSprite.AdvancedType>.Push = Push;
	}

	private static void Push(IntPtr L, UIBasicSprite.AdvancedType arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UIBasicSprite.AdvancedType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Invisible(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.AdvancedType.Invisible);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Sliced(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.AdvancedType.Sliced);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Tiled(IntPtr L)
	{
		ToLua.Push(L, UIBasicSprite.AdvancedType.Tiled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Argument 1 is read as a Lua number, cast to int and then to the enum, so 2.7 truncates
		// to 2, and an integer that matches no member still gives an enum value.
		UIBasicSprite.AdvancedType arg = (UIBasicSprite.AdvancedType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
