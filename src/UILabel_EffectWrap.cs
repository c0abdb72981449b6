/*
 * Registers UILabel.Effect as a Lua enum. Four read-only fields each push their enum value, and
 * IntToEnum casts a Lua number to the enum. It also installs the type-check and push hooks that
 * generic ToLua code uses to test and push this enum.
 */
using System;
using LuaInterface;

public class UILabel_EffectWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UILabel.Effect));
        // A null setter makes each field read-only from Lua.
        L.RegVar("None", get_None, null);
        L.RegVar("Shadow", get_Shadow, null);
        L.RegVar("Outline", get_Outline, null);
        L.RegVar("Outline8", get_Outline8, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UILabel.Effect>.Check = CheckType;
        StackTraits<UILabel.Effect>.Push = Push;
    }

    static void Push(IntPtr L, UILabel.Effect arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UILabel.Effect), L, pos);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_None(IntPtr L)
    {
        ToLua.Push(L, UILabel.Effect.None);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Shadow(IntPtr L)
    {
        ToLua.Push(L, UILabel.Effect.Shadow);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Outline(IntPtr L)
    {
        ToLua.Push(L, UILabel.Effect.Outline);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Outline8(IntPtr L)
    {
        ToLua.Push(L, UILabel.Effect.Outline8);
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // lua_tonumber yields 0 for a non-number, and the cast has no range check, so any integer
        // passes through as an Effect value.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        UILabel.Effect o = (UILabel.Effect)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
