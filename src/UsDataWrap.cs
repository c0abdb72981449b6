/*
 * Exposes the C# UsData type to Lua scripts through the ToLua binding layer, so scripts can create
 * instances, call setRideMount, and read or write its properties by name. Register declares the
 * Lua class with MpData as its base and maps each Lua-visible name to one of the static callbacks
 * below. Every callback takes the Lua state pointer, reads its receiver from stack index 1 and any
 * value from index 2, and returns how many results it pushed. Failures inside a callback are
 * caught and turned into Lua errors rather than escaping into native code.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static registration code and callbacks. It has no instance state, so it can be
/// registered once per Lua state and shared by every UsData object pushed into Lua.
/// </summary>
public class UsDataWrap
{
	/// <summary>
	/// Must run while ToLua is binding types into the given state, before any script touches
	/// UsData. Every name registered between BeginClass and EndClass becomes a member of the
	/// Lua-side UsData table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing MpData as the base lets a Lua lookup for a name not registered here fall through
		// to MpData's bindings. Those bindings must therefore already be registered for inherited
		// members to resolve.
		L.BeginClass(typeof(UsData), typeof(MpData));
		// Exposed as a method rather than a variable, so scripts call it with colon syntax; see
		// the argument check in the callback.
		L.RegFunction("setRideMount", setRideMount);
		// Scripts construct with UsData.New(); only the empty-argument form is accepted by
		// _CreateUsData.
		L.RegFunction("New", _CreateUsData);
		// Routes Lua's tostring() on a UsData value through ToLua's shared handler instead of a
		// per-type function.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a Lua field name with a getter and a setter. Reading obj.serverId in
		// Lua calls get_serverId, and assigning obj.serverId = 5 calls set_serverId.
		L.RegVar("serverId", get_serverId, set_serverId);
		L.RegVar("serverPrev", get_serverPrev, set_serverPrev);
		L.RegVar("pk_state", get_pk_state, set_pk_state);
		L.RegVar("skillBuffIcon", get_skillBuffIcon, set_skillBuffIcon);
		L.RegVar("onLine", get_onLine, set_onLine);
		L.RegVar("profession", get_profession, set_profession);
		L.RegVar("league_name", get_league_name, set_league_name);
		L.RegVar("league_id", get_league_id, set_league_id);
		L.RegVar("vipLv", get_vipLv, set_vipLv);
		L.RegVar("gender", get_gender, set_gender);
		L.RegVar("baseName", get_baseName, set_baseName);
		L.RegVar("titleId", get_titleId, set_titleId);
		L.RegVar("force", get_force, set_force);
		L.RegVar("vipType", get_vipType, set_vipType);
		L.RegVar("angry", get_angry, set_angry);
		L.RegVar("jumpValue", get_jumpValue, set_jumpValue);
		L.RegVar("ascription_state", get_ascription_state, set_ascription_state);
		L.RegVar("fashion_weapon_id", get_fashion_weapon_id, set_fashion_weapon_id);
		L.RegVar("fashion_clothes_id", get_fashion_clothes_id, set_fashion_clothes_id);
		L.RegVar("weapon_id", get_weapon_id, set_weapon_id);
		L.RegVar("clothes_id", get_clothes_id, set_clothes_id);
		// A null setter makes the field read-only from Lua. This applies to mountsData and the
		// others registered with null below; an assignment to one of them from a script does not
		// reach UsData.
		L.RegVar("mountsData", get_mountsData, null);
		L.RegVar("cloakData", get_cloakData, null);
		L.RegVar("wingId", get_wingId, set_wingId);
		L.RegVar("wingData", get_wingData, null);
		L.RegVar("volume", get_volume, null);
		L.RegVar("weaponVo", get_weaponVo, null);
		L.RegVar("showShadow", get_showShadow, set_showShadow);
		L.RegVar("clothVo", get_clothVo, null);
		L.RegVar("modelSrc", get_modelSrc, null);
		L.RegVar("srcCid", get_srcCid, null);
		L.RegVar("isFightAct", get_isFightAct, null);
		L.RegVar("hasMount", get_hasMount, null);
		L.RegVar("hasWing", get_hasWing, null);
		L.RegVar("deadSound", get_deadSound, null);
		L.RegVar("gather_state", get_gather_state, set_gather_state);
		// Closes the class opened at BeginClass. Any RegFunction or RegVar added for UsData must
		// sit before this call to be part of the class.
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks this static method as callable from native Lua code,
	/// which ahead-of-time compiled platforms need in order to build the reverse-call entry point.
	/// All callbacks here carry it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUsData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which for this callback is the
			// number of arguments the script passed to New.
			int count = LuaDLL.lua_gettop(L);

			// Only a zero-argument call builds an object. UsData.New() gives count 0 and succeeds,
			// while UsData:New() passes the class table as an implicit argument, giving count 1
			// and landing in the error branch.
			if (count == 0)
			{
				UsData obj = new UsData();
				// Wraps the new C# object as Lua userdata on the stack; the returned 1 tells Lua
				// that one result, the new object, was pushed.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error with this message for any argument count other than zero; no
				// object is created in that case.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UsData.New");
			}
		}
		catch (Exception e)
		{
			// Converts any exception thrown by the UsData constructor or the push into a Lua
			// error, so the exception does not unwind through the native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards a Lua call to the instance method setRideMount and pushes nothing back, hence the
	/// return of 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setRideMount(IntPtr L)
	{
		try
		{
			// Requires exactly one stack value, the receiver. obj:setRideMount() passes one and
			// succeeds, while obj.setRideMount() passes none and fails here, as does any call with
			// extra arguments.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that index 1 holds a UsData before the cast. A nil or a
			// different type raises an error that the catch block reports.
			UsData obj = (UsData)ToLua.CheckObject<UsData>(L, 1);
			obj.setRideMount();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every get_ callback follows this pattern: fetch the receiver from index 1, cast it, read one
	/// member, push it in the Lua type matching its C# type, and return 1 for the single pushed
	/// result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_serverId(IntPtr L)
	{
		// o is declared outside the try so the catch block can pass it on. If it is still null
		// there, the error is reported with the nil-index message given below rather than the raw
		// exception text.
		object o = null;

		try
		{
			// ToObject fetches without type checking, unlike CheckObject. A wrong type fails at
			// the cast on the next line and a nil receiver fails when the member is read, and both
			// cases end in the catch block.
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.serverId;
			// The int is pushed as a Lua integer, so scripts see the exact stored value.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The message names the field being read, so a script that indexes serverId on a nil
			// value gets an error that identifies the field.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index serverId on a nil value");
		}
	}

	/// <summary>
	/// Pushes a C# string as a Lua string; the same shape is used for league_name, baseName,
	/// modelSrc, srcCid and deadSound.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_serverPrev(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			string ret = obj.serverPrev;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index serverPrev on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pk_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.pk_state;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pk_state on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_skillBuffIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.skillBuffIcon;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skillBuffIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.onLine;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onLine on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_profession(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.profession;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index profession on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_league_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			string ret = obj.league_name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index league_name on a nil value");
		}
	}

	/// <summary>
	/// league_id is a long, so it is pushed through ToLua's 64-bit path instead of as a plain Lua
	/// number, keeping values whose magnitude is above 2^53 exact.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_league_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// The long is read directly; no narrowing to int happens anywhere on this path.
			long ret = obj.league_id;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index league_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_vipLv(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.vipLv;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipLv on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gender(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.gender;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gender on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_baseName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			string ret = obj.baseName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index baseName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_titleId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.titleId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index titleId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_force(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.force;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index force on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_vipType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.vipType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_angry(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.angry;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index angry on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_jumpValue(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.jumpValue;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index jumpValue on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ascription_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.ascription_state;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ascription_state on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fashion_weapon_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.fashion_weapon_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashion_weapon_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fashion_clothes_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.fashion_clothes_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashion_clothes_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_weapon_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.weapon_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weapon_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clothes_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.clothes_id;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clothes_id on a nil value");
		}
	}

	/// <summary>
	/// Pushes an IPlayerEqu reference as a wrapped C# object, so a script receives a handle to the
	/// same instance UsData holds rather than a copy of its fields. Like cloakData, wingData,
	/// weaponVo and clothVo, this field is registered without a setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mountsData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			IPlayerEqu ret = obj.mountsData;
			// PushObject is used instead of a primitive push because the value is a class
			// reference; Lua code can then index the returned object's own registered members.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mountsData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_cloakData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			IPlayerEqu ret = obj.cloakData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cloakData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_wingId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.wingId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wingId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_wingData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			IPlayerEqu ret = obj.wingData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wingData on a nil value");
		}
	}

	/// <summary>
	/// volume is read-only to Lua: it has a getter here but is registered with a null setter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_volume(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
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
	static int get_weaponVo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			IPlayerEqu ret = obj.weaponVo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weaponVo on a nil value");
		}
	}

	/// <summary>
	/// Booleans cross as real Lua booleans, so a script can test obj.showShadow directly in an if
	/// statement.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_showShadow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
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
	static int get_clothVo(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			IPlayerEqu ret = obj.clothVo;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clothVo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_modelSrc(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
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
	static int get_srcCid(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			string ret = obj.srcCid;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index srcCid on a nil value");
		}
	}

	/// <summary>
	/// isFightAct, hasMount and hasWing are boolean reads registered without setters; scripts can
	/// query them but cannot assign them.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isFightAct(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			bool ret = obj.isFightAct;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFightAct on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasMount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			bool ret = obj.hasMount;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasMount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasWing(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			bool ret = obj.hasWing;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasWing on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_deadSound(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			string ret = obj.deadSound;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index deadSound on a nil value");
		}
	}

	/// <summary>
	/// Reads gather_state as an integer; it is the last getter, and its matching setter is the last
	/// callback in this class.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_gather_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int ret = obj.gather_state;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gather_state on a nil value");
		}
	}

	/// <summary>
	/// Every set_ callback reads the receiver from index 1 and the new value from index 2, assigns
	/// it, and returns 0 because an assignment yields no Lua results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_serverId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// luaL_checknumber raises a Lua error when index 2 is not a number. The double is then
			// cast to int, which truncates toward zero: 3.7 stores 3 and -3.7 stores -3. No range
			// check is made before the cast.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The assignment happens only after the value has been validated, so a bad argument
			// leaves the existing serverId unchanged.
			obj.serverId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Setters reuse the getter's nil-index message, so a nil receiver on assignment is
			// reported with the same field name.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index serverId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_serverPrev(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// CheckString validates index 2 before the assignment; a value it rejects raises an
			// error and serverPrev keeps its old value.
			string arg0 = ToLua.CheckString(L, 2);
			obj.serverPrev = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index serverPrev on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pk_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// Same truncating conversion as serverId: a script passing 2.9 sets pk_state to 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.pk_state = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pk_state on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_skillBuffIcon(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.skillBuffIcon = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skillBuffIcon on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onLine(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.onLine = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onLine on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_profession(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.profession = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index profession on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_league_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// Writes league_name through the same string check used for serverPrev and baseName.
			string arg0 = ToLua.CheckString(L, 2);
			obj.league_name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index league_name on a nil value");
		}
	}

	/// <summary>
	/// Pairs with get_league_id by reading a 64-bit integer at index 2, so a large id written from
	/// Lua stays exact on the C# side.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_league_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// tolua_checkint64 is used instead of luaL_checknumber so the value is never rounded
			// through a double before it reaches the long field.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.league_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index league_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_vipLv(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.vipLv = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipLv on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gender(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.gender = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gender on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_baseName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.baseName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index baseName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_titleId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.titleId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index titleId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_force(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.force = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index force on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_vipType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.vipType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vipType on a nil value");
		}
	}

	/// <summary>
	/// angry is stored as an int, so fractional values from Lua lose their fraction. For example,
	/// 10.5 stores 10.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_angry(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.angry = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index angry on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_jumpValue(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.jumpValue = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index jumpValue on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ascription_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ascription_state = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ascription_state on a nil value");
		}
	}

	/// <summary>
	/// fashion_weapon_id, fashion_clothes_id, weapon_id and clothes_id are all plain int setters.
	/// They only store the number and make no further change to mountsData, weaponVo or clothVo
	/// through this callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fashion_weapon_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fashion_weapon_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashion_weapon_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fashion_clothes_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fashion_clothes_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fashion_clothes_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_weapon_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.weapon_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weapon_id on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clothes_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.clothes_id = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clothes_id on a nil value");
		}
	}

	/// <summary>
	/// wingId is writable, but wingData and hasWing have no setters. Scripts change the id here and
	/// can only read the related values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_wingId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.wingId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wingId on a nil value");
		}
	}

	/// <summary>
	/// The only boolean setter in the class; showShadow is both readable and writable from Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_showShadow(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// luaL_checkboolean requires a Lua boolean at index 2. Passing 0 or 1 raises an error
			// instead of being converted, and the stored value stays as it was.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.showShadow = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showShadow on a nil value");
		}
	}

	/// <summary>
	/// Integer setter for gather_state; like the other int setters, it truncates fractional input
	/// and returns no results.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gather_state(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UsData obj = (UsData)o;
			// Validation of index 2 happens before the assignment; a failure here is caught below
			// and becomes a Lua error naming gather_state.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.gather_state = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gather_state on a nil value");
		}
	}
}
