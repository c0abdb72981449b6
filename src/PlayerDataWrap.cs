/*
 * Exposes PlayerData to Lua through the ToLua binding. Register maps method and property names to
 * static callbacks. Each callback reads its arguments from the Lua stack with slot 1 as the
 * object, forwards the call to PlayerData, pushes any result and returns the number of values
 * pushed. Exceptions are turned into Lua errors. Properties registered with both callbacks can be
 * read and assigned from Lua; data, phpData and vipData have only a getter.
 */
using System;
using LuaInterface;

public class PlayerDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PlayerData), typeof(System.Object), null);
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("initData", initData);
		L.RegFunction("dispose", dispose);
		L.RegFunction("setSettingValue", setSettingValue);
		L.RegFunction("getSettingValue", getSettingValue);
		L.RegFunction("isDoingCanMoveSkill", isDoingCanMoveSkill);
		L.RegFunction("New", _CreatePlayerData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("uiShowState", get_uiShowState, set_uiShowState);
		L.RegVar("collectId", get_collectId, set_collectId);
		L.RegVar("changeSceneTime", get_changeSceneTime, set_changeSceneTime);
		L.RegVar("isKuaFuOpen", get_isKuaFuOpen, set_isKuaFuOpen);
		L.RegVar("kuafuServer", get_kuafuServer, set_kuafuServer);
		L.RegVar("kuafuPort", get_kuafuPort, set_kuafuPort);
		L.RegVar("kuafuSession", get_kuafuSession, set_kuafuSession);
		L.RegVar("kuafuAccount", get_kuafuAccount, set_kuafuAccount);
		// Passing null as the setter gives Lua no way to assign data; phpData and vipData below
		// are registered the same way.
		L.RegVar("data", get_data, null);
		L.RegVar("selectedId", get_selectedId, set_selectedId);
		L.RegVar("phpData", get_phpData, null);
		L.RegVar("vipData", get_vipData, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePlayerData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs an object; any other count raises a Lua
			// error.
			if (count == 0)
			{
				PlayerData obj = new PlayerData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PlayerData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance is static, so no self is expected, and the count check rejects any
			// argument at all.
			ToLua.CheckArgsCount(L, 0);
			var o = PlayerData.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int initData(IntPtr L)
	{
		try
		{
			// Two values are required, the PlayerData and a MsgPacket, and CheckObject raises a
			// Lua error if either slot holds a different type.
			ToLua.CheckArgsCount(L, 2);
			PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
			var arg0 = (MsgPacket)ToLua.CheckObject<MsgPacket>(L, 2);
			obj.initData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			// dispose takes only the object itself, so extra arguments are rejected.
			ToLua.CheckArgsCount(L, 1);
			PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setSettingValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
			// The key has to be a Lua string and the value a number. The value is cast to int, so
			// fractions are truncated; 3.9 is stored as 3.
			string arg0 = ToLua.CheckString(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.setSettingValue(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getSettingValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The stored setting is returned to Lua as an integer.
			var o = obj.getSettingValue(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int isDoingCanMoveSkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PlayerData obj = (PlayerData)ToLua.CheckObject<PlayerData>(L, 1);
			// The result is pushed with lua_pushinteger, so Lua receives a number, not a boolean.
			var o = obj.isDoingCanMoveSkill();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiShowState(IntPtr L)
	{
		object o = null;

		try
		{
			// Getters use ToObject instead of CheckObject. A nil self becomes null, the member
			// access throws, and the error names uiShowState as indexed on a nil value. Every
			// getter and setter below follows this pattern, each with its own property name.
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			int ret = obj.uiShowState;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiShowState on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_collectId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			long ret = obj.collectId;
			// collectId is a long, so it is pushed with tolua_pushint64 to keep all 64 bits
			// instead of converting it to a Lua double.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index collectId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_changeSceneTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			float ret = obj.changeSceneTime;
			// The float is widened to a Lua number when pushed.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index changeSceneTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isKuaFuOpen(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			bool ret = obj.isKuaFuOpen;
			// The flag reaches Lua as a true boolean, not as 0 or 1.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isKuaFuOpen on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_kuafuServer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			string ret = obj.kuafuServer;
			// kuafuServer, kuafuSession and kuafuAccount all go to Lua as plain strings.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuServer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_kuafuPort(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			int ret = obj.kuafuPort;
			// kuafuPort is an int and is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuPort on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_kuafuSession(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			string ret = obj.kuafuSession;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuSession on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_kuafuAccount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			string ret = obj.kuafuAccount;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuAccount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_data(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			RoleData ret = obj.data;
			// PushObject wraps the RoleData as a Lua object whose own members come from its
			// separate binding.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index data on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_selectedId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			long ret = obj.selectedId;
			// selectedId is 64-bit like collectId and is pushed the same way.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index selectedId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_phpData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			PhpDefineData ret = obj.phpData;
			// phpData is pushed with PushObject, the same way as data.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index phpData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vipData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			VipData ret = obj.vipData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiShowState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// The new value comes from slot 2 and is cast to int, truncating any fraction.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.uiShowState = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiShowState on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_collectId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// The new value is read as a 64-bit integer to match the long property.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.collectId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index collectId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_changeSceneTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// The Lua double is narrowed to float, which can lose precision on very large or very
			// fine values.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.changeSceneTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index changeSceneTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isKuaFuOpen(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// luaL_checkboolean reads slot 2 as a boolean before it is assigned.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isKuaFuOpen = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isKuaFuOpen on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_kuafuServer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// CheckString requires a string in slot 2 before kuafuServer is replaced.
			string arg0 = ToLua.CheckString(L, 2);
			obj.kuafuServer = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuServer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_kuafuPort(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// The port number is cast to int, so a fractional value is truncated.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.kuafuPort = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuPort on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_kuafuSession(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// The session is read with CheckString, the same as the server and account.
			string arg0 = ToLua.CheckString(L, 2);
			obj.kuafuSession = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuSession on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_kuafuAccount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// The account string is checked and assigned the same way as kuafuServer.
			string arg0 = ToLua.CheckString(L, 2);
			obj.kuafuAccount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kuafuAccount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_selectedId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PlayerData obj = (PlayerData)o;
			// selectedId is read as 64-bit, matching how its getter pushes it.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.selectedId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index selectedId on a nil value");
		}
	}
}
