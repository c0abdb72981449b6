/*
 * Exposes ActionControl to Lua through ToLua. Register opens a class table for ActionControl with
 * System.Object as its base, binds four instance methods, a constructor named New and __tostring,
 * then closes the table. Each callback reads its arguments from the Lua stack by position, with
 * slot 1 holding the object. It calls the C# member, pushes any result and returns how many values
 * it pushed. Exceptions thrown on the C# side are turned into Lua errors by toluaL_exception.
 */
using System;
using LuaInterface;

public class ActionControlWrap
{
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(ActionControl), typeof(System.Object));
        L.RegFunction("isDoingAction", isDoingAction);
        L.RegFunction("getCanDoAction", getCanDoAction);
        L.RegFunction("setActionState", setActionState);
        L.RegFunction("disableActionState", disableActionState);
        // Lua builds instances as ActionControl.New(player); the wrapper maps that call onto the
        // C# constructor.
        L.RegFunction("New", _CreateActionControl);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateActionControl(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Exactly one stack argument is accepted; calling with none or with two raises a Lua
            // error instead of constructing.
            if (count == 1)
            {
                AnimalPlayer arg0 = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
                ActionControl obj = new ActionControl(arg0);
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ActionControl.New");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int isDoingAction(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            ActionControl obj = (ActionControl)ToLua.CheckObject<ActionControl>(L, 1);
            // luaL_checknumber raises a Lua error for a non-number and returns a double; the cast
            // truncates toward zero, so 2.7 becomes 2.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            bool o = obj.isDoingAction(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getCanDoAction(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            ActionControl obj = (ActionControl)ToLua.CheckObject<ActionControl>(L, 1);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            bool o = obj.getCanDoAction(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int setActionState(IntPtr L)
    {
        try
        {
            // Ten slots are the object plus nine arguments; any other count raises a Lua error
            // before anything is read.
            ToLua.CheckArgsCount(L, 10);
            ActionControl obj = (ActionControl)ToLua.CheckObject<ActionControl>(L, 1);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
            bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
            bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
            bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
            bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
            bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
            bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
            // The last argument is read as a double and narrowed to float.
            float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
            obj.setActionState(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
            // Returning 0 tells Lua that no values were pushed back.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int disableActionState(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            ActionControl obj = (ActionControl)ToLua.CheckObject<ActionControl>(L, 1);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.disableActionState(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
