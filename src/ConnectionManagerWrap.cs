/*
 * Exposes ConnectionManager to Lua through ToLua. Register declares the class and binds each
 * Lua-visible name to a static callback. Each callback reads its arguments from the Lua stack,
 * calls the matching static or instance method and pushes any result. The integer a callback
 * returns is the number of values it leaves for Lua: 0 for void methods and 1 otherwise. Any C#
 * exception thrown inside a callback is caught and passed to toluaL_exception, which raises it as
 * a Lua error instead of letting it cross into native code.
 */
using System;
using LuaInterface;

public class ConnectionManagerWrap
{
	public static void Register(LuaState L)
    {
		// BeginClass and EndClass must bracket the registrations, and each name registered between
		// them becomes a field of the ConnectionManager table, with System.Object as its base.
		L.BeginClass(typeof(ConnectionManager), typeof(System.Object));
		L.RegFunction("getInstace", getInstace);
		L.RegFunction("getConnection", getConnection);
		L.RegFunction("closeConnenction", closeConnenction);
		L.RegFunction("isConnection", isConnection);
		L.RegFunction("connectionSocket", connectionSocket);
		L.RegFunction("onBagTimer", onBagTimer);
		L.RegFunction("errorAlert", errorAlert);
		L.RegFunction("reLogin", reLogin);
		L.RegFunction("clearConnection", clearConnection);
		L.RegFunction("stopReconnect", stopReconnect);
		L.RegFunction("sdkLoginOut", sdkLoginOut);
		L.RegFunction("loginOut", loginOut);
		L.RegFunction("closeAllSocket", closeAllSocket);
		L.RegFunction("decodeServerAddresses", decodeServerAddresses);
		L.RegFunction("isIPv4", isIPv4);
		// New maps to the constructor wrapper, and __tostring routes Lua's tostring on an instance
		// through ToLua's shared op_ToString.
		L.RegFunction("New", _CreateConnectionManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as callable from native code, which ahead-of-time platforms
	/// need for delegates handed to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateConnectionManager(IntPtr L)
    {
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs an instance, so ConnectionManager.New(x)
			// from Lua gets the luaL_throw error instead.
			if (count == 0)
			{
				ConnectionManager obj = new ConnectionManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ConnectionManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstace(IntPtr L)
    {
		try
		{
			// getInstace is static, so no self argument is expected and the stack must be empty.
			ToLua.CheckArgsCount(L, 0);
			ConnectionManager o = ConnectionManager.getInstace();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getConnection(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Stack slot 1 is the receiver, as with Lua's colon-call syntax, and the method
			// arguments start at slot 2.
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			// Lua numbers arrive as doubles, and the cast truncates toward zero, so 2.9 becomes 2
			// and -1.5 becomes -1.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Connection o = obj.getConnection(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeConnenction(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.closeConnenction(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isConnection(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.isConnection(arg0);
			// The result goes back as a native Lua boolean, not a number.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int connectionSocket(IntPtr L)
    {
		try
		{
			// Six slots are read in order: the receiver, an integer, a string, another integer and
			// two booleans.
			ToLua.CheckArgsCount(L, 6);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
			obj.connectionSocket(arg0, arg1, arg2, arg3, arg4);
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
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			obj.onBagTimer();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int errorAlert(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.errorAlert(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reLogin(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			// ToVarObject takes any Lua value in this slot, so no type check happens here and
			// reLogin receives whatever object the conversion yields.
			System.Object arg0 = ToLua.ToVarObject(L, 2);
			obj.reLogin(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearConnection(IntPtr L)
    {
		try
		{
			// The only required slot is the receiver, and the same pattern holds for
			// stopReconnect, sdkLoginOut, loginOut and closeAllSocket below.
			ToLua.CheckArgsCount(L, 1);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			obj.clearConnection();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopReconnect(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			obj.stopReconnect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sdkLoginOut(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			obj.sdkLoginOut();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int loginOut(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			obj.loginOut();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int closeAllSocket(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			obj.closeAllSocket();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int decodeServerAddresses(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The decoded text is pushed with lua_pushstring, so Lua receives it as a plain string
			// value.
			string o = obj.decodeServerAddresses(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isIPv4(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ConnectionManager obj = (ConnectionManager)ToLua.CheckObject<ConnectionManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The int from isIPv4 is pushed as a Lua integer, so Lua sees the value exactly as
			// returned.
			int o = obj.isIPv4(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
