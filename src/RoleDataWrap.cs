/*
 * Exposes RoleData to Lua through ToLua. Register declares the class with UsData as its base and
 * binds Lua names to the static callbacks below. Each callback reads its arguments from the Lua
 * stack, calls the matching RoleData member, pushes any result and returns how many values it
 * pushed. Exceptions are caught and passed to toluaL_exception to be reported on the Lua side.
 */
using System;
using LuaInterface;
using Proto;

public class RoleDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(RoleData), typeof(UsData), null);
		L.RegFunction("readFromServer", new LuaCSFunction(RoleDataWrap.readFromServer));
		L.RegFunction("isMyEnemy", new LuaCSFunction(RoleDataWrap.isMyEnemy));
		L.RegFunction("clearWall", new LuaCSFunction(RoleDataWrap.clearWall));
		L.RegFunction("addClearWall", new LuaCSFunction(RoleDataWrap.addClearWall));
		L.RegFunction("isWallClear", new LuaCSFunction(RoleDataWrap.isWallClear));
		// Lua builds a new RoleData by calling RoleData.New().
		L.RegFunction("New", new LuaCSFunction(RoleDataWrap._CreateRoleData));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("moneyData", new LuaCSFunction(RoleDataWrap.get_moneyData), new LuaCSFunction(RoleDataWrap.set_moneyData));
		L.RegVar("exp", new LuaCSFunction(RoleDataWrap.get_exp), new LuaCSFunction(RoleDataWrap.set_exp));
		L.RegVar("chatScene", new LuaCSFunction(RoleDataWrap.get_chatScene), new LuaCSFunction(RoleDataWrap.set_chatScene));
		L.RegVar("last_scene", new LuaCSFunction(RoleDataWrap.get_last_scene), new LuaCSFunction(RoleDataWrap.set_last_scene));
		L.RegVar("collectId", new LuaCSFunction(RoleDataWrap.get_collectId), new LuaCSFunction(RoleDataWrap.set_collectId));
		// The setter slot is null, so canBeClick is read-only from Lua.
		L.RegVar("canBeClick", new LuaCSFunction(RoleDataWrap.get_canBeClick), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateRoleData(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only the zero-argument form is accepted; RoleData.New(x) raises a Lua error instead
			// of ignoring x.
			if (num == 0)
			{
				RoleData obj = new RoleData();
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: RoleData.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int readFromServer(IntPtr L)
	{
		int result;
		try
		{
			// Slot 1 is the RoleData itself, as in a colon call, and slot 2 is the Proto80400101
			// message; a wrong count or type throws and is reported as a Lua error.
			ToLua.CheckArgsCount(L, 2);
			RoleData roleData = (RoleData)ToLua.CheckObject<RoleData>(L, 1);
			Proto80400101 data = (Proto80400101)ToLua.CheckObject<Proto80400101>(L, 2);
			roleData.readFromServer(data);
			// Returns 0 because nothing is pushed back to Lua.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isMyEnemy(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RoleData roleData = (RoleData)ToLua.CheckObject<RoleData>(L, 1);
			// The uid is read through the int64 path rather than as a plain Lua number.
			long uid = LuaDLL.tolua_checkint64(L, 2);
			bool b = roleData.isMyEnemy(uid);
			// One boolean is pushed, so the function returns 1.
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int clearWall(IntPtr L)
	{
		int result;
		try
		{
			// Only the RoleData itself is expected, so any extra argument is rejected.
			ToLua.CheckArgsCount(L, 1);
			RoleData roleData = (RoleData)ToLua.CheckObject<RoleData>(L, 1);
			roleData.clearWall();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addClearWall(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RoleData roleData = (RoleData)ToLua.CheckObject<RoleData>(L, 1);
			// The id is read as int64, the same way isWallClear reads it.
			long tempId = LuaDLL.tolua_checkint64(L, 2);
			roleData.addClearWall(tempId);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int isWallClear(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RoleData roleData = (RoleData)ToLua.CheckObject<RoleData>(L, 1);
			// Takes the same kind of int64 id as addClearWall and returns one boolean.
			long tempId = LuaDLL.tolua_checkint64(L, 2);
			bool b = roleData.isWallClear(tempId);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_moneyData(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			// The getters fetch slot 1 with ToObject and cast it without a type check; obj and the
			// nil-index message go to toluaL_exception so that a nil self can be reported in those
			// terms.
			obj = ToLua.ToObject(L, 1);
			MoneyData moneyData = ((RoleData)obj).moneyData;
			ToLua.PushObject(L, moneyData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index moneyData on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_exp(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// exp is a double and goes back as a Lua number.
			double d = ((RoleData)obj).exp;
			LuaDLL.lua_pushnumber(L, d);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index exp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_chatScene(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Pushed with lua_pushinteger because the field is an int.
			int i = ((RoleData)obj).chatScene;
			LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index chatScene on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_last_scene(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Same pattern as chatScene: the int field is pushed as a Lua integer.
			int i = ((RoleData)obj).last_scene;
			LuaDLL.lua_pushinteger(L, i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index last_scene on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_collectId(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Pushed with tolua_pushint64, so the full 64-bit id reaches Lua.
			long l = ((RoleData)obj).collectId;
			LuaDLL.tolua_pushint64(L, l);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index collectId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_canBeClick(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Returns the current flag as one boolean; there is no matching setter.
			bool b = ((RoleData)obj).canBeClick;
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index canBeClick on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_moneyData(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			RoleData roleData = (RoleData)obj;
			// The new value must be a MoneyData, and CheckObject rejects other types.
			MoneyData moneyData = (MoneyData)ToLua.CheckObject<MoneyData>(L, 2);
			roleData.moneyData = moneyData;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index moneyData on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_exp(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			RoleData roleData = (RoleData)obj;
			// The Lua number is stored as a double unchanged.
			double exp = (double)LuaDLL.luaL_checknumber(L, 2);
			roleData.exp = exp;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index exp on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_chatScene(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			RoleData roleData = (RoleData)obj;
			// The Lua number is cast to int, which truncates toward zero, e.g. 3.7 is stored as 3.
			int chatScene = (int)LuaDLL.luaL_checknumber(L, 2);
			roleData.chatScene = chatScene;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index chatScene on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_last_scene(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			RoleData roleData = (RoleData)obj;
			// Truncated to int in the same way as chatScene.
			int last_scene = (int)LuaDLL.luaL_checknumber(L, 2);
			roleData.last_scene = last_scene;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index last_scene on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_collectId(IntPtr L)
	{
		int result;
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			RoleData roleData = (RoleData)obj;
			// Read through the int64 path, matching how get_collectId pushes the value.
			long collectId = LuaDLL.tolua_checkint64(L, 2);
			roleData.collectId = collectId;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index collectId on a nil value");
		}
		return result;
	}
}
