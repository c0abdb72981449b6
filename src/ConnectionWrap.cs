/*
 * Exposes the Connection class to Lua through the ToLua binding layer. Each static callback reads
 * its arguments from the Lua stack at L, calls the matching Connection constructor, method or
 * field, pushes any result, and returns how many values it pushed. Register builds the Lua class
 * table that links each name to its callback. Any .NET exception inside a callback is caught and
 * turned into a Lua error by toluaL_exception, so it does not escape into native code.
 */
using System;

using LuaInterface;

public class ConnectionWrap
{
    /// <summary>
    /// Runs for Connection.New in Lua. Only the three-argument form is accepted: a string and two
    /// numbers. Any other count raises a Lua error naming the constructor. The new object is pushed
    /// as a userdata, so it returns 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateConnection(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            if (count == 3)
            {
                string str = ToLua.CheckString(L, 1);
                // The cast truncates the Lua number toward zero, so 8.9 becomes 8 and -2.5 becomes
                // -2. luaL_checknumber raises a Lua error if the slot is not a number.
                int p0 = (int)LuaDLL.luaL_checknumber(L, 2);
                int p1 = (int)LuaDLL.luaL_checknumber(L, 3);
                Connection obj = new Connection(str,p0,p1);
                ToLua.PushObject(L, obj);
                return 1;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Connection.New");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// A Lua colon call such as conn:connect(a, b, c) places the object at index 1. That is why
    /// four stack values are required, and any other count fails in CheckArgsCount. The boolean
    /// result of Connection.connect is pushed back, so the call returns 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int connect(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 4);
            // CheckObject raises an error unless slot 1 holds a Connection userdata, so a nil or
            // wrong receiver fails here, before any argument is read.
            Connection obj = (Connection)ToLua.CheckObject<Connection>(L, 1);
            string p0 = ToLua.CheckString(L, 2);
            int p1 = (int)LuaDLL.luaL_checknumber(L, 3);
            bool p2 = LuaDLL.luaL_checkboolean(L, 4);
            bool o = obj.connect(p0, p1, p2);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes only the receiver and pushes nothing, so it returns 0 and the Lua call yields no
    /// values. The same pattern serves onBagTimer and close.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int reconnect(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Connection obj = (Connection)ToLua.CheckObject<Connection>(L, 1);
            obj.reconnect();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int onBagTimer(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Connection obj = (Connection)ToLua.CheckObject<Connection>(L, 1);
            obj.onBagTimer();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Expects the receiver, a number and a byte buffer. The number is truncated to int as in the
    /// constructor, and slot 3 is read through CheckByteBuffer.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int sendBytes(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 3);
            Connection obj = (Connection)ToLua.CheckObject<Connection>(L, 1);
            int p0 = (int)LuaDLL.luaL_checknumber(L, 2);
            byte[] p1 = ToLua.CheckByteBuffer(L, 3);
            obj.sendBytes(p0, p1);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Pushes the boolean from Connection.isConnect as the only return value.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int isConnect(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Connection obj = (Connection)ToLua.CheckObject<Connection>(L, 1);
            bool o = obj.isConnect();
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int close(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Connection obj = (Connection)ToLua.CheckObject<Connection>(L, 1);
            obj.close();
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// This getter runs when Lua reads conn.bagMax. Unlike the methods, it does not check the
    /// argument count or type. ToObject reads slot 1 loosely, and a nil or foreign receiver fails
    /// later, at the cast or the field read.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_bagMax(IntPtr L)
    {
        // o is declared outside the try so the catch block can still pass whatever was read from
        // slot 1 to toluaL_exception, together with the message for a nil target.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            int ret = obj.bagMax;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index bagMax on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_server(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            string ret = obj.server;
            // The string is pushed as it is, so a null server value goes straight to
            // lua_pushstring.
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index server on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_port(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            int ret = obj.port;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index port on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_socket_type(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            int ret = obj.socket_type;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index socket_type on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isIP(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            bool ret = obj.isIP;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isIP on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_isIPv4(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            bool ret = obj.isIPv4;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isIPv4 on a nil value");
        }
    }

    /// <summary>
    /// This setter runs on assignment such as conn.bagMax = 10. Slot 1 is the object and slot 2 is
    /// the new value. A non-number in slot 2 raises an error through luaL_checknumber, and a
    /// fractional value is truncated, so 10.6 stores 10.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_bagMax(IntPtr L)
    {
        object o = null;
        
        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.bagMax = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index bagMax on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_server(IntPtr L)
    {
        object o = null;
        
        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            // CheckString raises an error if slot 2 cannot be read as a string, so server is left
            // unchanged on bad input.
            string arg0 = ToLua.CheckString(L, 2);
            obj.server = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index server on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_port(IntPtr L)
    {
        object o = null;
        
        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.port = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index port on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_socket_type(IntPtr L)
    {
        object o = null;
        
        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.socket_type = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index socket_type on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isIP(IntPtr L)
    {
        object o = null;
        
        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            // luaL_checkboolean enforces a boolean in slot 2 before the field is touched. The same
            // check guards set_isIPv4.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.isIP = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isIP on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_isIPv4(IntPtr L)
    {
        object o = null;
        
        try
        {
            o = ToLua.ToObject(L, 1);
            Connection obj = (Connection)o;
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.isIPv4 = arg0;
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index isIPv4 on a nil value");
        }
    }

    /// <summary>
    /// Builds the Lua-side Connection table with System.Object as its base. All registrations sit
    /// between BeginClass and EndClass, which open and close that class table. A callback not
    /// listed here cannot be reached from Lua.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(Connection), typeof(System.Object));
        L.RegFunction("connect", new LuaCSFunction(connect));
        L.RegFunction("reconnect", new LuaCSFunction(reconnect));
        L.RegFunction("onBagTimer", new LuaCSFunction(onBagTimer));
        L.RegFunction("sendBytes", new LuaCSFunction(sendBytes));
        L.RegFunction("isConnect", new LuaCSFunction(isConnect));
        L.RegFunction("close", new LuaCSFunction(close));
        // The constructor is registered under the name New, so Lua code calls Connection.New(...)
        // instead of the C# constructor syntax.
        L.RegFunction("New", new LuaCSFunction(_CreateConnection));
        // __tostring uses the shared ToLua.op_ToString helper, so tostring on a Connection in Lua
        // goes through that helper rather than through a callback in this class.
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // The four constants are registered as numeric fields with values 1 to 4 on the class
        // table and can be read without an instance.
        L.RegConstant("MAIN_SOCKET", 1);
        L.RegConstant("CHAT_SOCKET", 2);
        L.RegConstant("KUAFU_SOCKET", 3);
        L.RegConstant("VALIDATION_SOCKET", 4);
        // Each RegVar pairs a getter with a setter, so every one of these six fields can be both
        // read and assigned from Lua.
        L.RegVar("bagMax", new LuaCSFunction(get_bagMax), new LuaCSFunction(set_bagMax));
        L.RegVar("server", new LuaCSFunction(get_server), new LuaCSFunction(set_server));
        L.RegVar("port", new LuaCSFunction(get_port), new LuaCSFunction(set_port));
        L.RegVar("socket_type", new LuaCSFunction(get_socket_type), new LuaCSFunction(set_socket_type));
        L.RegVar("isIP", new LuaCSFunction(get_isIP), new LuaCSFunction(set_isIP));
        L.RegVar("isIPv4", new LuaCSFunction(get_isIPv4), new LuaCSFunction(set_isIPv4));
        L.EndClass();
    }
}
