/*
 * Exposes the C# type CooperateMountData to Lua scripts through the ToLua binding layer. Register
 * binds Lua names to the static callbacks below: a constructor, two methods, read-only getters,
 * and four writable fields. Each callback takes a raw Lua state pointer. It reads its arguments
 * from the Lua stack, with the target object at index 1 and any value at index 2. It then calls
 * into the C# object, pushes any result, and returns how many values it pushed. Every callback
 * catches managed exceptions and turns them into Lua errors with toluaL_exception, so no .NET
 * exception escapes into the native Lua runtime.
 */
using System;
using LuaInterface;

public class CooperateMountDataWrap
{
	/// <summary>
	/// Builds the Lua class table in one BeginClass/EndClass bracket, so every RegFunction and
	/// RegVar call must sit between those two calls. AnData is passed as the base type, which links
	/// this class's Lua lookups to AnData's registration.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CooperateMountData), typeof(AnData), null);
		L.RegFunction("genId", new LuaCSFunction(CooperateMountDataWrap.genId));
		L.RegFunction("setPlayer", new LuaCSFunction(CooperateMountDataWrap.setPlayer));
		// Lua scripts create instances with CooperateMountData.New(), which is routed to the
		// zero-argument constructor wrapper below.
		L.RegFunction("New", new LuaCSFunction(CooperateMountDataWrap._CreateCooperateMountData));
		// Lets Lua's tostring(obj) go through ToLua's generic ToString bridge instead of printing
		// a bare userdata address.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("mainId", new LuaCSFunction(CooperateMountDataWrap.get_mainId), new LuaCSFunction(CooperateMountDataWrap.set_mainId));
		L.RegVar("cooperId", new LuaCSFunction(CooperateMountDataWrap.get_cooperId), new LuaCSFunction(CooperateMountDataWrap.set_cooperId));
		// The underscore field is registered with a setter, while actAdd below has only a getter.
		// Lua can therefore write _actAdd but only read actAdd.
		L.RegVar("_actAdd", new LuaCSFunction(CooperateMountDataWrap.get__actAdd), new LuaCSFunction(CooperateMountDataWrap.set__actAdd));
		// From here on a null setter means Lua can read the member but has no registered way to
		// assign it.
		L.RegVar("isDead", new LuaCSFunction(CooperateMountDataWrap.get_isDead), null);
		L.RegVar("actSpeed", new LuaCSFunction(CooperateMountDataWrap.get_actSpeed), null);
		L.RegVar("canBeClick", new LuaCSFunction(CooperateMountDataWrap.get_canBeClick), null);
		L.RegVar("player", new LuaCSFunction(CooperateMountDataWrap.get_player), null);
		L.RegVar("playerNum", new LuaCSFunction(CooperateMountDataWrap.get_playerNum), null);
		L.RegVar("actAdd", new LuaCSFunction(CooperateMountDataWrap.get_actAdd), null);
		L.RegVar("srcCid", new LuaCSFunction(CooperateMountDataWrap.get_srcCid), null);
		// isShowName is the only member in this block that also gets a setter, making it one of
		// the four writable members alongside mainId, cooperId and _actAdd.
		L.RegVar("isShowName", new LuaCSFunction(CooperateMountDataWrap.get_isShowName), new LuaCSFunction(CooperateMountDataWrap.set_isShowName));
		L.RegVar("modelSrc", new LuaCSFunction(CooperateMountDataWrap.get_modelSrc), null);
		L.RegVar("floder", new LuaCSFunction(CooperateMountDataWrap.get_floder), null);
		L.RegVar("hang", new LuaCSFunction(CooperateMountDataWrap.get_hang), null);
		L.RegVar("wing_pos", new LuaCSFunction(CooperateMountDataWrap.get_wing_pos), null);
		L.RegVar("wing_sca", new LuaCSFunction(CooperateMountDataWrap.get_wing_sca), null);
		L.RegVar("wing_rot", new LuaCSFunction(CooperateMountDataWrap.get_wing_rot), null);
		L.RegVar("hang1", new LuaCSFunction(CooperateMountDataWrap.get_hang1), null);
		L.RegVar("wing_pos1", new LuaCSFunction(CooperateMountDataWrap.get_wing_pos1), null);
		L.RegVar("wing_sca1", new LuaCSFunction(CooperateMountDataWrap.get_wing_sca1), null);
		L.RegVar("wing_rot1", new LuaCSFunction(CooperateMountDataWrap.get_wing_rot1), null);
		L.RegVar("hang2", new LuaCSFunction(CooperateMountDataWrap.get_hang2), null);
		L.RegVar("wing_pos2", new LuaCSFunction(CooperateMountDataWrap.get_wing_pos2), null);
		L.RegVar("wing_sca2", new LuaCSFunction(CooperateMountDataWrap.get_wing_sca2), null);
		L.RegVar("wing_rot2", new LuaCSFunction(CooperateMountDataWrap.get_wing_rot2), null);
		L.RegVar("scale", new LuaCSFunction(CooperateMountDataWrap.get_scale), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCooperateMountData(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				CooperateMountData obj = new CooperateMountData();
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				// luaL_throw raises a Lua error with this message. Its return value is assigned
				// only to satisfy the callback's int signature.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CooperateMountData.New");
			}
		}
		catch (Exception e)
		{
			// Converts any managed exception into a Lua error, so it reaches the calling script
			// instead of unwinding through native frames.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int genId(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 0);
			int num = CooperateMountData.genId();
			LuaDLL.lua_pushinteger(L, num);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setPlayer(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// CheckObject validates the type at each index and raises a Lua error on a mismatch,
			// so a wrong argument never reaches setPlayer.
			CooperateMountData cooperateMountData = (CooperateMountData)ToLua.CheckObject<CooperateMountData>(L, 1);
			CooperateMount player = (CooperateMount)ToLua.CheckObject<CooperateMount>(L, 2);
			cooperateMountData.setPlayer(player);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mainId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			long mainId = ((CooperateMountData)obj).mainId;
			// 64-bit ids are pushed with tolua_pushint64 rather than as a Lua number. A double
			// cannot hold every long exactly; for example, 2^53 + 1 would round to 2^53.
			LuaDLL.tolua_pushint64(L, mainId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mainId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cooperId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			long cooperId = ((CooperateMountData)obj).cooperId;
			LuaDLL.tolua_pushint64(L, cooperId);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index cooperId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__actAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int _actAdd = ((CooperateMountData)obj)._actAdd;
			// An int fits a Lua integer exactly, so no 64-bit wrapper is needed here, unlike the
			// ids above.
			LuaDLL.lua_pushinteger(L, _actAdd);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index _actAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isDead(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool isDead = ((CooperateMountData)obj).isDead;
			LuaDLL.lua_pushboolean(L, isDead);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isDead on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_actSpeed(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			double actSpeed = ((CooperateMountData)obj).actSpeed;
			// actSpeed is already a double, which matches a Lua number with no conversion loss.
			LuaDLL.lua_pushnumber(L, actSpeed);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index actSpeed on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_canBeClick(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool canBeClick = ((CooperateMountData)obj).canBeClick;
			LuaDLL.lua_pushboolean(L, canBeClick);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index canBeClick on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_player(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CooperateMount player = ((CooperateMountData)obj).player;
			// Pushes the referenced CooperateMount as a Lua-side object, so scripts can call its
			// own registered members.
			ToLua.PushObject(L, player);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index player on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_playerNum(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int playerNum = ((CooperateMountData)obj).playerNum;
			LuaDLL.lua_pushinteger(L, playerNum);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index playerNum on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_actAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int actAdd = ((CooperateMountData)obj).actAdd;
			LuaDLL.lua_pushinteger(L, actAdd);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index actAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_srcCid(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string srcCid = ((CooperateMountData)obj).srcCid;
			// String members such as srcCid, modelSrc, floder and the hang variants are pushed as
			// Lua strings; each of them is read-only from Lua.
			LuaDLL.lua_pushstring(L, srcCid);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index srcCid on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isShowName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool isShowName = ((CooperateMountData)obj).isShowName;
			LuaDLL.lua_pushboolean(L, isShowName);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowName on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_modelSrc(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string modelSrc = ((CooperateMountData)obj).modelSrc;
			LuaDLL.lua_pushstring(L, modelSrc);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index modelSrc on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_floder(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string floder = ((CooperateMountData)obj).floder;
			LuaDLL.lua_pushstring(L, floder);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index floder on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hang(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string hang = ((CooperateMountData)obj).hang;
			LuaDLL.lua_pushstring(L, hang);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hang on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_pos(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Vector3 is a value type, so the getter reads a copy. Because there is no setter,
			// changing the returned vector in Lua never writes back to the object.
			UnityEngine.Vector3 wing_pos = ((CooperateMountData)obj).wing_pos;
			ToLua.Push(L, wing_pos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_pos on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_sca(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector3 wing_sca = ((CooperateMountData)obj).wing_sca;
			ToLua.Push(L, wing_sca);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_sca on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_rot(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Quaternion is also a struct and is pushed through ToLua's typed Push overload, which
			// converts it to its Lua-side representation.
			UnityEngine.Quaternion wing_rot = ((CooperateMountData)obj).wing_rot;
			ToLua.Push(L, wing_rot);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_rot on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hang1(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// The local is named hang, but it holds hang1. The same happens with the other
			// suffixed getters, which read the members ending in 1 and 2.
			string hang = ((CooperateMountData)obj).hang1;
			LuaDLL.lua_pushstring(L, hang);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hang1 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_pos1(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector3 wing_pos = ((CooperateMountData)obj).wing_pos1;
			ToLua.Push(L, wing_pos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_pos1 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_sca1(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector3 wing_sca = ((CooperateMountData)obj).wing_sca1;
			ToLua.Push(L, wing_sca);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_sca1 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_rot1(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Quaternion wing_rot = ((CooperateMountData)obj).wing_rot1;
			ToLua.Push(L, wing_rot);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_rot1 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hang2(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string hang = ((CooperateMountData)obj).hang2;
			LuaDLL.lua_pushstring(L, hang);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index hang2 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_pos2(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector3 wing_pos = ((CooperateMountData)obj).wing_pos2;
			ToLua.Push(L, wing_pos);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_pos2 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_sca2(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector3 wing_sca = ((CooperateMountData)obj).wing_sca2;
			ToLua.Push(L, wing_sca);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_sca2 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_wing_rot2(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Quaternion wing_rot = ((CooperateMountData)obj).wing_rot2;
			ToLua.Push(L, wing_rot);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index wing_rot2 on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scale(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// scale is read-only and also a Vector3 copy, so the object's scale cannot be changed
			// from Lua through this binding.
			UnityEngine.Vector3 scale = ((CooperateMountData)obj).scale;
			ToLua.Push(L, scale);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mainId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CooperateMountData cooperateMountData = (CooperateMountData)obj;
			long mainId = LuaDLL.tolua_checkint64(L, 2);
			cooperateMountData.mainId = mainId;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index mainId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cooperId(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CooperateMountData cooperateMountData = (CooperateMountData)obj;
			long cooperId = LuaDLL.tolua_checkint64(L, 2);
			cooperateMountData.cooperId = cooperId;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index cooperId on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__actAdd(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CooperateMountData cooperateMountData = (CooperateMountData)obj;
			// luaL_checknumber returns a double, and the cast to int truncates toward zero. An
			// assignment of 3.9 stores 3, and -2.5 stores -2.
			int _actAdd = (int)LuaDLL.luaL_checknumber(L, 2);
			cooperateMountData._actAdd = _actAdd;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index _actAdd on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isShowName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CooperateMountData cooperateMountData = (CooperateMountData)obj;
			// luaL_checkboolean reads index 2 as a boolean. Any error it raises goes through the
			// same catch and nil-value message as the other setters.
			bool isShowName = LuaDLL.luaL_checkboolean(L, 2);
			cooperateMountData.isShowName = isShowName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowName on a nil value");
		}
		return result;
	}
}
