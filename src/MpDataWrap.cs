/*
 * Exposes MpData to Lua scripts through ToLua. Register declares the class with AnData as its Lua
 * base, then binds a constructor, a string conversion, nine numeric constants and a set of
 * properties to the static callbacks below. Each callback gets the raw Lua state and reads the
 * instance from stack slot 1; setters also read the new value from slot 2. It then either pushes a
 * result or assigns the field, and returns how many values it left for Lua. Every callback catches
 * .NET exceptions and hands them to toluaL_exception, which turns them into Lua errors.
 */
using System;
using LuaInterface;

public class MpDataWrap
{
	/// <summary>
	/// Every RegFunction, RegConstant and RegVar call between BeginClass and EndClass is attached
	/// to MpData, so new entries must stay inside that pair. Passing typeof(AnData) as the base
	/// makes members registered for AnData reachable from MpData objects in Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MpData), typeof(AnData));
		L.RegFunction("New", _CreateMpData);
		L.RegFunction("__tostring", ToLua.op_ToString);
        // Constants are registered as doubles because they become Lua numbers. PUT_ON_NUM and
        // CLOAK both hold 7, so comparing a Lua value against either name gives the same result.
        L.RegConstant("PUT_ON_NUM", 7d);
        L.RegConstant("WING", 1d);
        L.RegConstant("FAIRY", 2d);
        L.RegConstant("FAQI", 3d);
        L.RegConstant("SPOOR", 4d);
        L.RegConstant("FASHIN_HEAD", 5d);
        L.RegConstant("LONGMAI", 6d);
        L.RegConstant("CLOAK", 7d);
        // OTHER_EFFECT is 90, outside the run 1 to 7 used by the other slot constants, so a Lua
        // range test from 1 to PUT_ON_NUM would not include it.
        L.RegConstant("OTHER_EFFECT", 90d);
		// Properties registered with both a getter and a setter can be read and written from Lua.
		// The long-valued ones are pet_id, escort_id, comountRoleId, coplayerID, comountOwner and
		// transId, and their callbacks go through the int64 push and check calls.
		L.RegVar("pet_id", get_pet_id, set_pet_id);
		L.RegVar("escort_id", get_escort_id, set_escort_id);
		L.RegVar("curState", get_curState, set_curState);
		L.RegVar("comountConfigId", get_comountConfigId, set_comountConfigId);
		L.RegVar("comountRoleId", get_comountRoleId, set_comountRoleId);
		L.RegVar("coplayerID", get_coplayerID, set_coplayerID);
		L.RegVar("comountOwner", get_comountOwner, set_comountOwner);
		L.RegVar("transId", get_transId, set_transId);
		L.RegVar("career", get_career, set_career);
		// Passing null as the setter leaves no C# callback for assignment, so isInComount and each
		// member registered this way is read-only from Lua.
		L.RegVar("isInComount", get_isInComount, null);
		L.RegVar("isComountOwner", get_isComountOwner, null);
		L.RegVar("weaponVo", get_weaponVo, null);
		L.RegVar("mount_id", get_mount_id, set_mount_id);
		L.RegVar("mountsData", get_mountsData, null);
		L.RegVar("cloakId", get_cloakId, set_cloakId);
		L.RegVar("cloakData", get_cloakData, null);
		L.RegVar("wingData", get_wingData, null);
		L.RegVar("fairyId", get_fairyId, set_fairyId);
		L.RegVar("fairyData", get_fairyData, null);
		L.RegVar("faqiId", get_faqiId, set_faqiId);
		L.RegVar("faqiData", get_faqiData, null);
		L.RegVar("spoorId", get_spoorId, set_spoorId);
		L.RegVar("spoorData", get_spoorData, null);
		L.RegVar("fashionHeadId", get_fashionHeadId, set_fashionHeadId);
		L.RegVar("fashionHeadData", get_fashionHeadData, null);
		L.RegVar("jinglingId", get_jinglingId, set_jinglingId);
		L.RegVar("longmaiId", get_longmaiId, set_longmaiId);
		L.RegVar("longmaiData", get_longmaiData, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMpData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				MpData obj = new MpData();
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one value, the pushed object, is the result of the
				// call.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MpData.New");
			}
		}
		catch(Exception e)
		{
			// An exception thrown by the MpData constructor or by the push is turned into a Lua
			// error here instead of escaping the callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pet_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long ret = obj.pet_id;
			// tolua_pushint64 keeps the full 64-bit value. Pushed as a plain double, ids above
			// 2^53 would round: 9007199254740993 would come back as 9007199254740992.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pet_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_escort_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long ret = obj.escort_id;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index escort_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_curState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// ActionState is pushed with PushObject rather than as a number, and set_curState
			// reads it back with CheckObject<ActionState>, so Lua passes it around in that object
			// form.
			ActionState ret = obj.curState;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curState on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_comountConfigId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.comountConfigId;
			// An int field is pushed with lua_pushinteger, so Lua sees an ordinary number rather
			// than going through the int64 calls used for long fields.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index comountConfigId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_comountRoleId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long ret = obj.comountRoleId;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index comountRoleId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_coplayerID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long ret = obj.coplayerID;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index coplayerID on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_comountOwner(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long ret = obj.comountOwner;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index comountOwner on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_transId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long ret = obj.transId;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index transId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_career(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.career;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index career on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isInComount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// The flag comes back as a Lua boolean. Neither isInComount nor isComountOwner has a
			// setter, so their values can only change through MpData itself.
			bool ret = obj.isInComount;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInComount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isComountOwner(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			bool ret = obj.isComountOwner;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isComountOwner on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_weaponVo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// weaponVo, like every IPlayerEqu member in Register, is pushed with PushObject and
			// has no setter. Lua can read the object it returns but cannot replace it through this
			// property.
			IPlayerEqu ret = obj.weaponVo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponVo on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mount_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// mount_id is paired in Register with the read-only mountsData. Whether that data
			// follows a change to the id depends on MpData; these callbacks do nothing beyond
			// reading and writing the field.
			int ret = obj.mount_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mount_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mountsData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			IPlayerEqu ret = obj.mountsData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mountsData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_cloakId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.cloakId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cloakId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_cloakData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			IPlayerEqu ret = obj.cloakData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cloakData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wingData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// wingData is registered without a matching id property. jinglingId is the reverse: an
			// id registered without a matching data property.
			IPlayerEqu ret = obj.wingData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wingData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fairyId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.fairyId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fairyId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fairyData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			IPlayerEqu ret = obj.fairyData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fairyData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_faqiId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.faqiId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faqiId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_faqiData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			IPlayerEqu ret = obj.faqiData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faqiData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spoorId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.spoorId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spoorId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spoorData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			IPlayerEqu ret = obj.spoorData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spoorData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fashionHeadId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.fashionHeadId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashionHeadId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fashionHeadData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			IPlayerEqu ret = obj.fashionHeadData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashionHeadData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_jinglingId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// Same int path as the other ids: read the field, push it with lua_pushinteger and
			// return 1.
			int ret = obj.jinglingId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index jinglingId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_longmaiId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			int ret = obj.longmaiId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index longmaiId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_longmaiData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// This is the last getter and has the same shape as the others: one value pushed and 1
			// returned, or a Lua error carrying the longmaiData message.
			IPlayerEqu ret = obj.longmaiData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index longmaiData on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_pet_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// The value is checked before the assignment line runs. If tolua_checkint64 rejects
			// slot 2, pet_id keeps its previous value.
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.pet_id = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pet_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_escort_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.escort_id = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index escort_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_curState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// CheckObject<ActionState> verifies that slot 2 holds an ActionState before the cast.
			// A value of another type fails there, and curState is left unchanged.
			ActionState arg0 = (ActionState)ToLua.CheckObject<ActionState>(L, 2);
			obj.curState = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curState on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_comountConfigId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// luaL_checknumber reads a double and the cast truncates toward zero: assigning 12.9
			// stores 12 and -3.5 stores -3. A table or other non-number fails the check before the
			// field is written.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.comountConfigId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index comountConfigId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_comountRoleId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// comountRoleId takes the int64 path, unlike comountConfigId just above, so large
			// values keep all their digits on the way in.
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.comountRoleId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index comountRoleId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_coplayerID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.coplayerID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index coplayerID on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_comountOwner(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.comountOwner = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index comountOwner on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_transId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.transId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index transId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_career(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// career takes the same double-to-int path, so a fractional value loses its fraction
			// without any error being raised.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.career = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index career on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mount_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// Only the id field is written here; nothing in this callback touches mountsData.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mount_id = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mount_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_cloakId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// cloakId is written the same way; cloakData stays read-only and is not updated by
			// this callback.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cloakId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cloakId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fairyId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// fairyId uses the same truncating conversion, so 4.99 from Lua is stored as 4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fairyId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fairyId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_faqiId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// faqiId follows the same check-then-assign order, so a failed check leaves the stored
			// id as it was.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.faqiId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index faqiId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spoorId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// spoorId is assigned directly from the truncated number, without any range check in
			// this callback.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.spoorId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spoorId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fashionHeadId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// fashionHeadId behaves the same as the other int ids, and fashionHeadData remains
			// read-only.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fashionHeadId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashionHeadId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_jinglingId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// jinglingId accepts any Lua number and stores its truncated int value.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.jinglingId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index jinglingId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_longmaiId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			MpData obj = (MpData)o;
			// This is the last setter: the truncated number from slot 2 replaces longmaiId, and 0
			// is returned because nothing is pushed.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.longmaiId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index longmaiId on a nil value");
		}
	}
}
