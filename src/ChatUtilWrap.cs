/*
 * Exposes the static ChatUtil chat helpers to Lua through tolua. Register builds a Lua class table
 * whose functions, constant and three static properties each map to a callback below. Every
 * callback reads its arguments from the Lua stack, converts them to C# types, calls the matching
 * ChatUtil member, pushes at most one result and returns how many values it left. The overloaded
 * send methods are chosen by how many arguments Lua passed, and toluaL_exception turns any C#
 * exception into a Lua error. Register must run on a LuaState before Lua code can use ChatUtil.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

public class ChatUtilWrap
{
    public static void Register(LuaState L)
    {
        // Every Reg call below must sit between BeginClass and EndClass so that it lands in the
        // ChatUtil table, which is registered with System.Object as its base type.
        L.BeginClass(typeof(ChatUtil), typeof(System.Object));
        L.RegFunction("CheckInput", CheckInput);
        L.RegFunction("getCheckLenth", getCheckLenth);
        L.RegFunction("getRegExp", getRegExp);
        L.RegFunction("getFilterStr", getFilterStr);
        L.RegFunction("checkStringisChineseReg", checkStringisChineseReg);
        L.RegFunction("getSendChanel", getSendChanel);
        L.RegFunction("sendPrivateMsg", sendPrivateMsg);
        L.RegFunction("sendWordMsg", sendWordMsg);
        L.RegFunction("sendVoiceMsg", sendVoiceMsg);
        L.RegFunction("New", _CreateChatUtil);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // The value is written here as a literal rather than read from ChatUtil, so Lua always
        // sees 100 unless this line changes.
        L.RegConstant("maxChatLength", 100.0);
        // Each RegVar pairs a getter with a setter, so Lua can both read and assign these static
        // fields.
        L.RegVar("maxChatFace", get_maxChatFace, set_maxChatFace);
        L.RegVar("FriendIdList", get_FriendIdList, set_FriendIdList);
        L.RegVar("chatSpriteArray", get_chatSpriteArray, set_chatSpriteArray);
        L.EndClass();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateChatUtil(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // New takes no arguments; any other count raises a Lua error with this message instead
            // of constructing anything.
            if (count == 0)
            {
                ChatUtil obj = new ChatUtil();
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ChatUtil.New");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CheckInput(IntPtr L)
    {
        try
        {
            // Exactly three arguments are required, in this Lua order: slot 1 is the number passed
            // as ChatUtil's first parameter, slot 2 is the string and slot 3 is a character code.
            ToLua.CheckArgsCount(L, 3);
            // The (int) cast truncates toward zero, so 2.9 from Lua becomes 2; the same holds for
            // every numeric argument in this wrapper.
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            // The character arrives as a Lua number and is narrowed through ushort, so 65 becomes
            // 'A' and 65.9 also becomes 'A'.
            char arg2 = (char)(ushort)LuaDLL.luaL_checknumber(L, 3);
            char o = ChatUtil.CheckInput(arg1, arg0, arg2);
            // The result char is pushed as its numeric code, not as a one-character string, so Lua
            // code needs string.char to get text.
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getCheckLenth(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            string arg0 = ToLua.CheckString(L, 1);
            int o = ChatUtil.getCheckLenth(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getRegExp(IntPtr L)
    {
        try
        {
            // Passing any argument at all makes CheckArgsCount fail, even though the method needs
            // none.
            ToLua.CheckArgsCount(L, 0);
            string o = ChatUtil.getRegExp();
            LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getFilterStr(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            string arg0 = ToLua.CheckString(L, 1);
            // The string comes first and the number second, the reverse of CheckInput's order.
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
            string o = ChatUtil.getFilterStr(arg0, arg1);
            LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int checkStringisChineseReg(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            string arg0 = ToLua.CheckString(L, 1);
            bool o = ChatUtil.checkStringisChineseReg(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int getSendChanel(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
            int o = ChatUtil.getSendChanel(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int sendPrivateMsg(IntPtr L)
    {
        try
        {
            // lua_gettop also counts nils passed explicitly, so sendPrivateMsg("a", "b", nil)
            // takes the three-argument branch and then fails the boolean check on slot 3.
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                string arg0 = ToLua.CheckString(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                ChatUtil.sendPrivateMsg(arg0, arg1);
                return 0;
            }
            else if (count == 3)
            {
                string arg0 = ToLua.CheckString(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                // Slot 3 must hold a Lua boolean; the three-argument branch hands it to the
                // three-parameter overload.
                bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
                ChatUtil.sendPrivateMsg(arg0, arg1, arg2);
                return 0;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ChatUtil.sendPrivateMsg");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }



    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int sendWordMsg(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Branches for two to five arguments each repeat the shorter form's conversions and
            // add one trailing parameter, matching the sendWordMsg overloads in order: number,
            // string, string, boolean, number.
            if (count == 2)
            {
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                ChatUtil.sendWordMsg(arg0, arg1);
                return 0;
            }
            else if (count == 3)
            {
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                string arg2 = ToLua.CheckString(L, 3);
                ChatUtil.sendWordMsg(arg0, arg1, arg2);
                return 0;
            }
            else if (count == 4)
            {
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                string arg2 = ToLua.CheckString(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                ChatUtil.sendWordMsg(arg0, arg1, arg2, arg3);
                return 0;
            }
            else if (count == 5)
            {
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                string arg2 = ToLua.CheckString(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                // Slot 5 is truncated to int in the same way as slot 1.
                int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
                ChatUtil.sendWordMsg(arg0, arg1, arg2, arg3, arg4);
                return 0;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ChatUtil.sendWordMsg");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int sendVoiceMsg(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Slot 1 holds a string in the one-argument form but a number in the two- and
            // three-argument forms, so what slot 1 means depends on how many arguments Lua passes.
            if (count == 1)
            {
                string arg0 = ToLua.CheckString(L, 1);
                ChatUtil.sendVoiceMsg(arg0);
                return 0;
            }
            else if (count == 2)
            {
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                ChatUtil.sendVoiceMsg(arg0, arg1);
                return 0;
            }
            else if (count == 3)
            {
                int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
                string arg1 = ToLua.CheckString(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                ChatUtil.sendVoiceMsg(arg0, arg1, arg2);
                return 0;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to method: ChatUtil.sendVoiceMsg");
            }
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_maxChatFace(IntPtr L)
    {
        try
        {
            // The getter ignores the stack and pushes the current static value each time it is
            // read.
            LuaDLL.lua_pushinteger(L, ChatUtil.maxChatFace);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_FriendIdList(IntPtr L)
    {
        try
        {
            ToLua.PushSealed(L, ChatUtil.FriendIdList);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_chatSpriteArray(IntPtr L)
    {
        try
        {
            ToLua.PushSealed(L, ChatUtil.chatSpriteArray);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_maxChatFace(IntPtr L)
    {
        try
        {
            // Setters read the assigned value from slot 2, not slot 1; assigning 3.5 from Lua
            // stores 3.
            ChatUtil.maxChatFace = (int)LuaDLL.luaL_checknumber(L, 2);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_FriendIdList(IntPtr L)
    {
        try
        {
            // CheckObject raises a Lua error when slot 2 is not a List<Int64>; on success the
            // whole static list is replaced rather than edited.
            ChatUtil.FriendIdList = (List<Int64>)ToLua.CheckObject(L, 2, typeof(List<Int64>));
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_chatSpriteArray(IntPtr L)
    {
        try
        {
            // Same replacement rule as FriendIdList, with List<String> as the required type.
            ChatUtil.chatSpriteArray = (List<String>)ToLua.CheckObject(L, 2, typeof(List<String>));
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
