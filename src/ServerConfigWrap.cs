/*
 * Publishes the static fields and methods of ServerConfig to Lua under the same names, so Lua
 * scripts read and write the shared server, login and device settings held there. Register maps
 * each name to a getter and, where assignable, a setter. Getters push the current field value and
 * return 1, and setters read the new value from stack slot 2, store it and return 0. Every
 * callback catches C# exceptions and hands them to toluaL_exception, so errors surface as Lua
 * errors instead of unwinding through the native Lua runtime.
 */
using System;
using LuaInterface;

public class ServerConfigWrap
{
	public static void Register(LuaState L)
	{
		// Every registration sits between BeginClass and EndClass, which open and close the
		// ServerConfig class table.
		L.BeginClass(typeof(ServerConfig), typeof(System.Object));
		L.RegFunction("initLocalTest", initLocalTest);
		L.RegFunction("resetServer", resetServer);
		// New builds an instance, though every field and method bound below is reached through the
		// class itself.
		L.RegFunction("New", _CreateServerConfig);
		// __tostring routes Lua's tostring on a ServerConfig value to the shared ToLua formatter.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("IMEI", get_IMEI, set_IMEI);
		L.RegVar("isLuaPack", get_isLuaPack, set_isLuaPack);
		L.RegVar("serverId", get_serverId, set_serverId);
		L.RegVar("serverName", get_serverName, set_serverName);
		L.RegVar("sId", get_sId, set_sId);
		L.RegVar("serverURL", get_serverURL, set_serverURL);
		L.RegVar("key", get_key, set_key);
		L.RegVar("market", get_market, set_market);
		L.RegVar("channel", get_channel, set_channel);
		L.RegVar("paltform", get_paltform, set_paltform);
		L.RegVar("sign", get_sign, set_sign);
		L.RegVar("isp", get_isp, set_isp);
		L.RegVar("ip", get_ip, set_ip);
		L.RegVar("flag", get_flag, set_flag);
		L.RegVar("time", get_time, set_time);
		L.RegVar("single_chatPort", get_single_chatPort, set_single_chatPort);
		L.RegVar("single_port", get_single_port, set_single_port);
		L.RegVar("single_chatServer", get_single_chatServer, set_single_chatServer);
		L.RegVar("single_server", get_single_server, set_single_server);
		L.RegVar("cdn_server", get_cdn_server, set_cdn_server);
		L.RegVar("center_server", get_center_server, set_center_server);
		L.RegVar("userID", get_userID, set_userID);
		// Jh_token, Jh_uid, Token, Callback37 and Chenglu_guid are plain string fields with both
		// getter and setter, so Lua may overwrite them at any time.
		L.RegVar("Jh_token", get_Jh_token, set_Jh_token);
		L.RegVar("Jh_uid", get_Jh_uid, set_Jh_uid);
		L.RegVar("Token", get_Token, set_Token);
		L.RegVar("Callback37", get_Callback37, set_Callback37);
		L.RegVar("Chenglu_guid", get_Chenglu_guid, set_Chenglu_guid);
		// device, sysModel, sysVersion and mac have a null setter, which makes them read-only from
		// Lua.
		L.RegVar("device", get_device, null);
		L.RegVar("sysModel", get_sysModel, null);
		L.RegVar("sysVersion", get_sysVersion, null);
		L.RegVar("mac", get_mac, null);
		// SdkLiuhaiHight is an integer field: the getter pushes it as a Lua integer and the setter
		// truncates the incoming number.
		L.RegVar("SdkLiuhaiHight", get_SdkLiuhaiHight, set_SdkLiuhaiHight);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code invoke this static method as a callback on ahead-of-time
	/// platforms such as IL2CPP; every callback in this class carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateServerConfig(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed. Only a call with none, as in
			// ServerConfig.New(), constructs an object.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				ServerConfig obj = new ServerConfig();
				// PushObject wraps the new ServerConfig as a Lua value, and the 1 returned tells
				// Lua that one result was pushed.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument at all lands here and raises a Lua error naming the constructor.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ServerConfig.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initLocalTest(IntPtr L)
	{
		try
		{
			// initLocalTest takes no arguments; CheckArgsCount raises a Lua error if Lua passes
			// any.
			ToLua.CheckArgsCount(L, 0);
			ServerConfig.initLocalTest();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetServer(IntPtr L)
	{
		try
		{
			// The same zero-argument check as initLocalTest runs before resetServer.
			ToLua.CheckArgsCount(L, 0);
			ServerConfig.resetServer();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IMEI(IntPtr L)
	{
		try
		{
			// lua_pushstring puts the current field value on the Lua stack, and returning 1 tells
			// Lua one result is there.
			LuaDLL.lua_pushstring(L, ServerConfig.IMEI);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isLuaPack(IntPtr L)
	{
		try
		{
			// The flag is pushed as a Lua boolean, not a number, so Lua tests it by plain
			// truthiness.
			LuaDLL.lua_pushboolean(L, ServerConfig.isLuaPack);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_serverId(IntPtr L)
	{
		try
		{
			// Integer fields are pushed with lua_pushinteger, so Lua receives a whole number.
			LuaDLL.lua_pushinteger(L, ServerConfig.serverId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_serverName(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.serverName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sId(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.sId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_serverURL(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.serverURL);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_key(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.key);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_market(IntPtr L)
	{
		try
		{
			// market is one of the integer fields, along with serverId, isp, both single ports and
			// SdkLiuhaiHight.
			LuaDLL.lua_pushinteger(L, ServerConfig.market);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_channel(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.channel);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_paltform(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.paltform);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sign(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.sign);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isp(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, ServerConfig.isp);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ip(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.ip);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_flag(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.flag);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_time(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.time);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_single_chatPort(IntPtr L)
	{
		try
		{
			// single_chatPort is pushed as an integer, while single_chatServer further down is
			// pushed as a string.
			LuaDLL.lua_pushinteger(L, ServerConfig.single_chatPort);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_single_port(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, ServerConfig.single_port);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_single_chatServer(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.single_chatServer);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_single_server(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.single_server);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cdn_server(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.cdn_server);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_center_server(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.center_server);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_userID(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.userID);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Jh_token(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.Jh_token);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Jh_uid(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.Jh_uid);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Token(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.Token);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Callback37(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.Callback37);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Chenglu_guid(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.Chenglu_guid);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_device(IntPtr L)
	{
		try
		{
			// device, sysModel, sysVersion and mac have no setter, so these getters are their only
			// bindings.
			LuaDLL.lua_pushstring(L, ServerConfig.device);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sysModel(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.sysModel);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sysVersion(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.sysVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mac(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, ServerConfig.mac);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SdkLiuhaiHight(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, ServerConfig.SdkLiuhaiHight);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IMEI(IntPtr L)
	{
		try
		{
			// Setters are called with the indexed table in slot 1 and the assigned value in slot
			// 2, so the value is always read from index 2.
			ServerConfig.IMEI = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isLuaPack(IntPtr L)
	{
		try
		{
			// luaL_checkboolean reads slot 2 as a Lua boolean for the isLuaPack flag.
			ServerConfig.isLuaPack = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_serverId(IntPtr L)
	{
		try
		{
			// luaL_checknumber returns a double, and the cast truncates toward zero, so assigning
			// 12.9 stores 12 and -3.5 stores -3.
			ServerConfig.serverId = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_serverName(IntPtr L)
	{
		try
		{
			ServerConfig.serverName = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sId(IntPtr L)
	{
		try
		{
			ServerConfig.sId = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_serverURL(IntPtr L)
	{
		try
		{
			ServerConfig.serverURL = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_key(IntPtr L)
	{
		try
		{
			ServerConfig.key = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_market(IntPtr L)
	{
		try
		{
			// The same truncation applies as for serverId: a Lua value of 7.6 makes market 7.
			ServerConfig.market = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_channel(IntPtr L)
	{
		try
		{
			ServerConfig.channel = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_paltform(IntPtr L)
	{
		try
		{
			ServerConfig.paltform = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sign(IntPtr L)
	{
		try
		{
			ServerConfig.sign = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isp(IntPtr L)
	{
		try
		{
			// isp is truncated the same way, so any fractional part from Lua is dropped.
			ServerConfig.isp = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ip(IntPtr L)
	{
		try
		{
			ServerConfig.ip = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_flag(IntPtr L)
	{
		try
		{
			ServerConfig.flag = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_time(IntPtr L)
	{
		try
		{
			// time is stored as a string, so a Lua number must be accepted by CheckString to be
			// assigned here.
			ServerConfig.time = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_single_chatPort(IntPtr L)
	{
		try
		{
			// Port numbers are truncated too: 8080.9 from Lua becomes 8080.
			ServerConfig.single_chatPort = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_single_port(IntPtr L)
	{
		try
		{
			ServerConfig.single_port = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_single_chatServer(IntPtr L)
	{
		try
		{
			ServerConfig.single_chatServer = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_single_server(IntPtr L)
	{
		try
		{
			ServerConfig.single_server = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cdn_server(IntPtr L)
	{
		try
		{
			ServerConfig.cdn_server = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_center_server(IntPtr L)
	{
		try
		{
			// If the value in slot 2 fails the string check, the assignment never runs, so
			// center_server keeps its old value.
			ServerConfig.center_server = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_userID(IntPtr L)
	{
		try
		{
			ServerConfig.userID = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Jh_token(IntPtr L)
	{
		try
		{
			// The token is stored exactly as Lua passed it, with no conversion.
			ServerConfig.Jh_token = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Jh_uid(IntPtr L)
	{
		try
		{
			ServerConfig.Jh_uid = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Token(IntPtr L)
	{
		try
		{
			ServerConfig.Token = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Callback37(IntPtr L)
	{
		try
		{
			ServerConfig.Callback37 = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Chenglu_guid(IntPtr L)
	{
		try
		{
			ServerConfig.Chenglu_guid = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_SdkLiuhaiHight(IntPtr L)
	{
		try
		{
			// The integer setter for SdkLiuhaiHight truncates like the others, so 44.5 is stored
			// as 44.
			ServerConfig.SdkLiuhaiHight = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
