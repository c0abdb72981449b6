/*
 * Registers UIBasicSprite.Type as a Lua enum through ToLua. Each member becomes a read-only field
 * that pushes its value, and IntToEnum converts a Lua number into the enum. Register also installs
 * CheckType and Push into TypeTraits and StackTraits. Generic ToLua marshalling then checks and
 * pushes this enum through these hooks.
 */
using System;
using LuaInterface;

public class UIBasicSprite_TypeWrap
{
	public static void Register(LuaState L)
	{
        L.BeginEnum(typeof(UIBasicSprite.Type));
		L.RegVar("Simple", get_Simple, null);
		L.RegVar("Sliced", get_Sliced, null);
		L.RegVar("Tiled", get_Tiled, null);
		L.RegVar("Filled", get_Filled, null);
		L.RegVar("Advanced", get_Advanced, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();

        // These hooks take effect only after Register has run.
        TypeTraits<UIBasicSprite.Type>.Check = CheckType;
        StackTraits<UIBasicSprite.Type>.Push = Push;
	}

	static void Push(IntPtr L, UIBasicSprite.Type arg)
	{
        ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
        return TypeChecker.CheckEnumType(typeof(UIBasicSprite.Type), L, pos);
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Simple(IntPtr L)
	{
        ToLua.Push(L, UIBasicSprite.Type.Simple);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Sliced(IntPtr L)
	{
        ToLua.Push(L, UIBasicSprite.Type.Sliced);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Tiled(IntPtr L)
	{
        ToLua.Push(L, UIBasicSprite.Type.Tiled);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Filled(IntPtr L)
	{
        ToLua.Push(L, UIBasicSprite.Type.Filled);
        return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Advanced(IntPtr L)
	{
        ToLua.Push(L, UIBasicSprite.Type.Advanced);
        return 1;
	}

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // The int cast drops any fraction and there is no range check. A number outside the
        // declared members still yields a Type value.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        UIBasicSprite.Type o = (UIBasicSprite.Type)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
