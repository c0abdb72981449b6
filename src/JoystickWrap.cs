using System;

using LuaInterface;

/// <summary>
/// Binds Joystick to Lua through ToLua, registering it under DisplayObject with a New constructor,
/// dispose and tostring. Each callback reads its arguments from the Lua stack and returns how many
/// values it pushed. Any exception becomes a Lua error.
/// </summary>
public class JoystickWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Joystick), typeof(DisplayObject), null);
        L.RegFunction("dispose", new LuaCSFunction(dispose));
        L.RegFunction("New", new LuaCSFunction(_CreateJoystick));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        L.EndClass();
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateJoystick(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Only the one-argument form is accepted, with the GameObject at stack slot 1. Any
            // other count raises a Lua error.
            if (count == 1)
            {
                UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
                Joystick obj = new Joystick(arg0);
                ToLua.PushObject(L, obj);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Joystick.New");
        }
        catch (Exception e)
        {
            // Exceptions, including failed casts from CheckObject, are turned into a Lua error
            // rather than crossing the native boundary.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int dispose(IntPtr L)
    {
        try
        {
            // dispose needs exactly one argument, the Joystick itself as self, so it fails before
            // any work if called with more or without self.
            ToLua.CheckArgsCount(L, 1);
            Joystick obj = (Joystick)ToLua.CheckObject<Joystick>(L, 1);
            obj.dispose();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
