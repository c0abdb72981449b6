/*
 * Exposes the C# ThingData type to Lua scripts through the tolua binding layer, with one static
 * native callback per operation. Register creates a Lua class table for ThingData and maps a
 * zero-argument constructor, string conversion and a list of named properties onto the callbacks
 * defined below. Each getter reads the ThingData object from Lua stack slot 1, converts one field
 * to a Lua value and pushes it. Each setter reads the object from slot 1 and the new value from
 * slot 2, then assigns it. Properties registered with a null setter can be read from Lua but not
 * assigned. Every callback turns a thrown .NET exception into a Lua error instead of letting it
 * cross the native boundary.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own; every member is static and works only on the Lua stack passed in as
/// L.
/// </summary>
public class ThingDataWrap
{
	/// <summary>
	/// Must run once on the given LuaState before any Lua code refers to ThingData. The BeginClass
	/// and EndClass calls bracket every registration, so all entries between them attach to the
	/// same class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares ThingData with System.Object as its base type for the Lua side; the third
		// argument is null here.
		L.BeginClass(typeof(ThingData), typeof(System.Object), null);
		// Lua code constructs instances with ThingData.New(); the call goes to _CreateThingData,
		// which accepts no arguments.
		L.RegFunction("New", _CreateThingData);
		// Lets Lua's tostring() on a ThingData instance use tolua's shared ToString operator
		// rather than a per-class function.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar binds a Lua field name to a getter and a setter; reading obj.roleId in Lua
		// calls get_roleId and assigning it calls set_roleId.
		L.RegVar("roleId", get_roleId, set_roleId);
		L.RegVar("objId", get_objId, set_objId);
		L.RegVar("colorId", get_colorId, set_colorId);
		L.RegVar("px", get_px, set_px);
		L.RegVar("py", get_py, set_py);
		L.RegVar("pz", get_pz, set_pz);
		L.RegVar("space_id", get_space_id, set_space_id);
		L.RegVar("fight_state", get_fight_state, set_fight_state);
		L.RegVar("talkFaceTarget", get_talkFaceTarget, set_talkFaceTarget);
		L.RegVar("spd", get_spd, set_spd);
		L.RegVar("dir", get_dir, set_dir);
		L.RegVar("_cid", get__cid, set__cid);
		L.RegVar("camp_id", get_camp_id, set_camp_id);
		L.RegVar("sub_id", get_sub_id, set_sub_id);
		L.RegVar("mustShow", get_mustShow, set_mustShow);
		L.RegVar("noDelay", get_noDelay, set_noDelay);
		L.RegVar("showShadow", get_showShadow, set_showShadow);
		L.RegVar("canBeClick", get_canBeClick, set_canBeClick);
		L.RegVar("isShowName", get_isShowName, set_isShowName);
		L.RegVar("isShowHpBar", get_isShowHpBar, set_isShowHpBar);
		L.RegVar("kind", get_kind, set_kind);
		L.RegVar("cid", get_cid, set_cid);
		// A null setter makes canBeAttacked read-only from Lua; the same holds for srcCid through
		// deadSound below, which have no set_ callback in this class.
		L.RegVar("canBeAttacked", get_canBeAttacked, null);
		L.RegVar("nickname", get_nickname, set_nickname);
		L.RegVar("srcCid", get_srcCid, null);
		L.RegVar("modelSrc", get_modelSrc, null);
		L.RegVar("defaultSrcCid", get_defaultSrcCid, null);
		L.RegVar("defaultModelSrc", get_defaultModelSrc, null);
		L.RegVar("scale", get_scale, null);
		L.RegVar("rot", get_rot, null);
		L.RegVar("isDead", get_isDead, null);
		L.RegVar("volume", get_volume, null);
		L.RegVar("isCollect", get_isCollect, null);
		L.RegVar("nameColor", get_nameColor, null);
		L.RegVar("deadSound", get_deadSound, null);
		// scene_id and category come after the read-only block but are registered with setters, so
		// Lua can assign both.
		L.RegVar("scene_id", get_scene_id, set_scene_id);
		L.RegVar("category", get_category, set_category);
		// Closes the class table opened by BeginClass; registrations after this point would not
		// belong to ThingData.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback so it can be handed to the Lua
	/// runtime as a LuaCSFunction, which matters under ahead-of-time compilation. The int it
	/// returns is the number of values left on the Lua stack as results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateThingData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed, since a fresh C function call
			// starts with only its arguments on the stack.
			int count = LuaDLL.lua_gettop(L);

			// Only the zero-argument form is supported; a call like ThingData.New(5) has count 1
			// and goes to the error branch.
			if (count == 0)
			{
				ThingData obj = new ThingData();
				// Wraps the new object as Lua userdata and pushes it; returning 1 tells Lua that
				// this single value is the call's result.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error with this message; luaL_throw's return value is passed back
				// only to satisfy the int signature.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ThingData.New");
			}
		}
		catch (Exception e)
		{
			// Catches any .NET exception from construction and converts it to a Lua error so it
			// does not unwind through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getters all follow this pattern: take self from slot 1, cast, read one field, push it,
	/// return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_roleId(IntPtr L)
	{
		// Declared outside the try so the catch block can still pass whatever was read from slot 1
		// to the exception handler.
		object o = null;

		try
		{
			// Slot 1 holds self, because Lua field access obj.roleId calls the getter with the
			// object as its first argument.
			o = ToLua.ToObject(L, 1);
			// If slot 1 was nil, o is null and the cast succeeds with null, so the field read on
			// the next line throws; a non-ThingData value makes the cast itself throw
			// InvalidCastException.
			ThingData obj = (ThingData)o;
			long ret = obj.roleId;
			// roleId is a 64-bit long, so it is pushed as a tolua int64 rather than a Lua number;
			// a double cannot hold every long, e.g. 9007199254740993 (2^53 + 1) would round to
			// 9007199254740992.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The handler receives the exception, the object from slot 1 and a message describing
			// an index on nil, which is the case where o is null.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roleId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_objId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.objId;
			// int fields fit exactly in a Lua number, so they are pushed with lua_pushinteger and
			// need no int64 wrapper.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index objId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_colorId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.colorId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_px(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float ret = obj.px;
			// A float widens to the double that lua_pushnumber takes without loss, so Lua sees the
			// exact stored value.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index px on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_py(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float ret = obj.py;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index py on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pz(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float ret = obj.pz;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pz on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_space_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.space_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index space_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fight_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.fight_state;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fight_state on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_talkFaceTarget(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.talkFaceTarget;
			// C# bool maps directly to a Lua boolean, so Lua sees true or false rather than 1 or
			// 0.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index talkFaceTarget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.spd;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dir(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float ret = obj.dir;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dir on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get__cid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj._cid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _cid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_camp_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.camp_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index camp_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sub_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			long ret = obj.sub_id;
			// sub_id is a long like roleId and uses the same int64 push to keep its full 64-bit
			// range.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sub_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mustShow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.mustShow;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mustShow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_noDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.noDelay;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index noDelay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_showShadow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.showShadow;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showShadow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canBeClick(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.canBeClick;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canBeClick on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isShowName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.isShowName;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShowName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isShowHpBar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.isShowHpBar;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShowHpBar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_kind(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.kind;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kind on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.cid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_canBeAttacked(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.canBeAttacked;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canBeAttacked on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nickname(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.nickname;
			// Strings are pushed as Lua strings, so Lua receives a separate string value rather
			// than a reference to the C# string object.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nickname on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_srcCid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.srcCid;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcCid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelSrc(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.modelSrc;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelSrc on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultSrcCid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.defaultSrcCid;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultSrcCid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultModelSrc(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.defaultModelSrc;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultModelSrc on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			UnityEngine.Vector3 ret = obj.scale;
			// Vector3 is a struct, so it goes through ToLua.Push's Vector3 overload, which
			// converts it into tolua's Lua-side vector value.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			UnityEngine.Vector3 ret = obj.rot;
			// rot is pushed the same way as scale; it has no setter, so Lua cannot assign a new
			// Vector3 through this binding.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isDead(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.isDead;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_volume(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.volume;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index volume on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isCollect(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool ret = obj.isCollect;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isCollect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nameColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.nameColor;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nameColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_deadSound(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			string ret = obj.deadSound;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index deadSound on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scene_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int ret = obj.scene_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scene_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_category(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// category is the last getter; it pushes a string like nickname but, unlike the other
			// string fields apart from nickname, has a setter registered.
			string ret = obj.category;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index category on a nil value");
		}
	}

	/// <summary>
	/// Setters follow this pattern: self in slot 1, new value in slot 2, assign, return 0 because
	/// nothing is pushed back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_roleId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// tolua_checkint64 reads slot 2 as a 64-bit integer, so large ids assigned from Lua
			// keep the precision that a plain number would lose.
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.roleId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index roleId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_objId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// luaL_checknumber returns a double and the cast truncates toward zero, so assigning
			// 3.7 stores 3 and -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.objId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index objId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_colorId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.colorId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_px(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// The double from Lua narrows to float here, so a value such as 0.1 is stored as the
			// nearest float and reads back slightly different from the double Lua passed.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.px = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index px on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_py(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.py = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index py on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pz(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.pz = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pz on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_space_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.space_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index space_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fight_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fight_state = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fight_state on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_talkFaceTarget(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// Reads slot 2 as a Lua boolean before assigning; the bool setters below use the same
			// call.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.talkFaceTarget = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index talkFaceTarget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spd(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.spd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spd on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dir(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.dir = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dir on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set__cid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj._cid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _cid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_camp_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.camp_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index camp_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sub_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// Reads sub_id as int64, matching get_sub_id, so a value read from Lua and written
			// back keeps all 64 bits.
			long arg0 = (long)LuaDLL.tolua_checkint64(L, 2);
			obj.sub_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sub_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mustShow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.mustShow = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mustShow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_noDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.noDelay = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index noDelay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_showShadow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.showShadow = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showShadow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_canBeClick(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.canBeClick = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index canBeClick on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isShowName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isShowName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShowName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isShowHpBar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isShowHpBar = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShowHpBar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_kind(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// kind uses the same double-to-int truncation as objId; assigning 1.9 stores 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.kind = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index kind on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cid = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nickname(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// ToLua.CheckString reads slot 2 as a string and converts it to a C# string before
			// assignment.
			string arg0 = ToLua.CheckString(L, 2);
			obj.nickname = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nickname on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scene_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// scene_id is an int, so the value from Lua is truncated toward zero, as in the other
			// int setters.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.scene_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scene_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_category(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ThingData obj = (ThingData)o;
			// category is read from slot 2 with the same CheckString call as nickname; this is the
			// last setter and, like all setters here, leaves nothing on the stack.
			string arg0 = ToLua.CheckString(L, 2);
			obj.category = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index category on a nil value");
		}
	}
}
