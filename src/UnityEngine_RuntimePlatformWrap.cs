/*
 * Exposes Unity's RuntimePlatform enum to Lua through ToLua. Register opens an enum table on the
 * LuaState, adds one read-only field per platform name and an IntToEnum function, then closes the
 * table. It then installs type-check and push hooks so RuntimePlatform values can cross between
 * Lua and C#. Each field getter and IntToEnum is a native callback that pushes a single enum value
 * onto the Lua stack.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_RuntimePlatformWrap
{
    public static void Register(LuaState L)
    {
        // RegVar and RegFunction calls only attach to the enum table between BeginEnum and
        // EndEnum, so they must stay inside this pair.
        L.BeginEnum(typeof(RuntimePlatform));
        // Passing null as the setter makes each field read-only from Lua; only the getter is
        // registered.
        L.RegVar("OSXEditor", get_OSXEditor, null);
        L.RegVar("OSXPlayer", get_OSXPlayer, null);
        L.RegVar("WindowsPlayer", get_WindowsPlayer, null);
        L.RegVar("WindowsEditor", get_WindowsEditor, null);
        L.RegVar("IPhonePlayer", get_IPhonePlayer, null);
        L.RegVar("Android", get_Android, null);
        L.RegVar("LinuxPlayer", get_LinuxPlayer, null);
        L.RegVar("LinuxEditor", get_LinuxEditor, null);
        L.RegVar("WebGLPlayer", get_WebGLPlayer, null);
        L.RegVar("WSAPlayerX86", get_WSAPlayerX86, null);
        L.RegVar("WSAPlayerX64", get_WSAPlayerX64, null);
        L.RegVar("WSAPlayerARM", get_WSAPlayerARM, null);
        L.RegVar("PS4", get_PS4, null);
        L.RegVar("XboxOne", get_XboxOne, null);
        L.RegVar("tvOS", get_tvOS, null);
        L.RegVar("Switch", get_Switch, null);
        L.RegVar("Lumin", get_Lumin, null);
        L.RegVar("Stadia", get_Stadia, null);
        L.RegVar("CloudRendering", get_CloudRendering, null);
        L.RegVar("GameCoreXboxSeries", get_GameCoreXboxSeries, null);
        L.RegVar("GameCoreXboxOne", get_GameCoreXboxOne, null);
        L.RegVar("PS5", get_PS5, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // These static hooks let generic ToLua code check and push RuntimePlatform values without
        // boxing them through object. Without them, argument checks for this enum would not go
        // through CheckType.
        TypeTraits<RuntimePlatform>.Check = CheckType;
        StackTraits<RuntimePlatform>.Push = Push;
    }

    /// <summary>
    /// The push hook installed in Register; it hands the value to ToLua's enum push overload.
    /// </summary>
    static void Push(IntPtr L, RuntimePlatform arg)
    {
        ToLua.Push(L, arg);
    }

    /// <summary>
    /// Reports whether the Lua value at stack slot pos can be read as a RuntimePlatform.
    /// </summary>
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(RuntimePlatform), L, pos);
    }

    /// <summary>
    /// The attribute marks the method as a native callback, which AOT platforms need before a
    /// static method can be passed to Lua as a C function.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_OSXEditor(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.OSXEditor);
        // Returning 1 tells Lua that exactly one value was pushed as the result.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_OSXPlayer(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.OSXPlayer);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_WindowsPlayer(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.WindowsPlayer);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_WindowsEditor(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.WindowsEditor);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_IPhonePlayer(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.IPhonePlayer);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Android(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.Android);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_LinuxPlayer(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.LinuxPlayer);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_LinuxEditor(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.LinuxEditor);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_WebGLPlayer(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.WebGLPlayer);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_WSAPlayerX86(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.WSAPlayerX86);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_WSAPlayerX64(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.WSAPlayerX64);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_WSAPlayerARM(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.WSAPlayerARM);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PS4(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.PS4);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_XboxOne(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.XboxOne);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_tvOS(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.tvOS);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Switch(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.Switch);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Lumin(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.Lumin);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Stadia(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.Stadia);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_CloudRendering(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.CloudRendering);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_GameCoreXboxSeries(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.GameCoreXboxSeries);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_GameCoreXboxOne(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.GameCoreXboxOne);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PS5(IntPtr L)
    {
        ToLua.Push(L, RuntimePlatform.PS5);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // lua_tonumber yields a double. The cast truncates toward zero, so 2.9 becomes 2 and -1.5
        // becomes -1.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        // An integer cast to an enum is not checked against the named members, so a number with no
        // matching platform still becomes a RuntimePlatform value.
        RuntimePlatform o = (RuntimePlatform)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
