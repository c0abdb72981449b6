/*
 * Exposes MonsterData to Lua through the ToLua binding layer. Register builds the Lua-side class
 * table and maps each Lua name to a static callback. Each callback reads its arguments off the Lua
 * stack, calls or reads the MonsterData instance, pushes any result, and returns how many values
 * it pushed. Every callback wraps its work in try/catch and converts exceptions into Lua errors
 * with toluaL_exception, so failures surface in the calling script.
 */
using System;
using LuaInterface;
using UnityEngine;

public class MonsterDataWrap
{
	/// <summary>
	/// Registers MonsterData with AnData as its base type. Every RegFunction and RegVar must sit
	/// between BeginClass and EndClass, because they fill the class table that BeginClass opens and
	/// EndClass closes.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(MonsterData), typeof(AnData), null);
		L.RegFunction("resetDefaultSrc", new LuaCSFunction(resetDefaultSrc));
		L.RegFunction("getMonsterTypeById", new LuaCSFunction(getMonsterTypeById));
		// Lua builds instances as MonsterData.New(a, b), which is routed to _CreateMonsterData
		// rather than to a constructor name.
		L.RegFunction("New", new LuaCSFunction(_CreateMonsterData));
		// Lets tostring() on a MonsterData in Lua go through ToLua's shared op_ToString helper.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A non-null second callback makes the field writable from Lua. Only nickname, isShowName
		// and isShowHpBar get setters; every other field passes null and is read-only from
		// scripts.
		L.RegVar("nickname", new LuaCSFunction(get_nickname), new LuaCSFunction(set_nickname));
		L.RegVar("faceTarget", new LuaCSFunction(get_faceTarget), null);
		L.RegVar("sky_hit", new LuaCSFunction(get_sky_hit), null);
		L.RegVar("repelled", new LuaCSFunction(get_repelled), null);
		L.RegVar("srcCid", new LuaCSFunction(get_srcCid), null);
		L.RegVar("modelSrc", new LuaCSFunction(get_modelSrc), null);
		L.RegVar("monsterType", new LuaCSFunction(get_monsterType), null);
		L.RegVar("isCollect", new LuaCSFunction(get_isCollect), null);
		L.RegVar("collectTime", new LuaCSFunction(get_collectTime), null);
		L.RegVar("showFlash", new LuaCSFunction(get_showFlash), null);
		L.RegVar("flashColor", new LuaCSFunction(get_flashColor), null);
		L.RegVar("flashWidth", new LuaCSFunction(get_flashWidth), null);
		L.RegVar("isBoss", new LuaCSFunction(get_isBoss), null);
		L.RegVar("isShowName", new LuaCSFunction(get_isShowName), new LuaCSFunction(set_isShowName));
		L.RegVar("isShowHpBar", new LuaCSFunction(get_isShowHpBar), new LuaCSFunction(set_isShowHpBar));
		L.RegVar("volume", new LuaCSFunction(get_volume), null);
		L.RegVar("canBeAttacked", new LuaCSFunction(get_canBeAttacked), null);
		L.RegVar("noSelect", new LuaCSFunction(get_noSelect), null);
		L.RegVar("canNotBeCollected", new LuaCSFunction(get_canNotBeCollected), null);
		L.RegVar("selectedSound", new LuaCSFunction(get_selectedSound), null);
		L.RegVar("scale", new LuaCSFunction(get_scale), null);
		L.RegVar("rot", new LuaCSFunction(get_rot), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, which AOT-compiled platforms
	/// require before Lua can call into it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMonsterData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed. Only exactly two are accepted, so
			// MonsterData.New(1001) with one argument falls through to the "invalid arguments"
			// error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				// The first argument is read as a 64-bit integer. The second is read as a Lua
				// number and truncated by the int cast, so 3.9 becomes 3.
				long arg = LuaDLL.tolua_checkint64(L, 1);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 2);
				MonsterData obj = new MonsterData(arg, arg2);
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one value, the new object, is on the stack.
				return 1;
			}
			// luaL_throw raises a Lua error carrying this message instead of returning a value.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MonsterData.New");
		}
		catch (Exception e)
		{
			// Any exception thrown by the constructor or the argument checks becomes a Lua error
			// here.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int resetDefaultSrc(IntPtr L)
	{
		try
		{
			// The single expected argument is the instance itself, as in the colon call
			// m:resetDefaultSrc(). CheckObject raises an error if slot 1 is not a MonsterData.
			ToLua.CheckArgsCount(L, 1);
			MonsterData obj = (MonsterData)ToLua.CheckObject<MonsterData>(L, 1);
			obj.resetDefaultSrc();
			// Returns 0 because the method pushes nothing back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getMonsterTypeById(IntPtr L)
	{
		try
		{
			// This is a static lookup, so slot 1 holds the id and there is no self argument. The
			// cast truncates a fractional Lua number toward zero.
			ToLua.CheckArgsCount(L, 1);
			int arg = (int)LuaDLL.luaL_checknumber(L, 1);
			int monsterTypeById = MonsterData.getMonsterTypeById(arg);
			// The int result is pushed as a Lua integer, and returning 1 gives one result to the
			// caller.
			LuaDLL.lua_pushinteger(L, monsterTypeById);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_nickname(IntPtr L)
	{
		// obj is declared outside the try block so the catch block can pass whatever was read from
		// slot 1, possibly null, to toluaL_exception together with the nil-index message.
		object obj = null;
		try
		{
			// ToObject reads slot 1 without checking its type. If that value is not a MonsterData,
			// the cast throws; if it is nil, the field access throws. The catch below handles both
			// cases.
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			string nickname = monsterData.nickname;
			LuaDLL.lua_pushstring(L, nickname);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index nickname on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_faceTarget(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool faceTarget = monsterData.faceTarget;
			LuaDLL.lua_pushboolean(L, faceTarget);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index faceTarget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sky_hit(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// Integer fields such as sky_hit, monsterType, volume and noSelect go through
			// lua_pushinteger, so Lua receives them as integers.
			int sky_hit = monsterData.sky_hit;
			LuaDLL.lua_pushinteger(L, sky_hit);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index sky_hit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_repelled(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool repelled = monsterData.repelled;
			LuaDLL.lua_pushboolean(L, repelled);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index repelled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_srcCid(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			string srcCid = monsterData.srcCid;
			LuaDLL.lua_pushstring(L, srcCid);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index srcCid on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_modelSrc(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			string modelSrc = monsterData.modelSrc;
			LuaDLL.lua_pushstring(L, modelSrc);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index modelSrc on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_monsterType(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			int monsterType = monsterData.monsterType;
			LuaDLL.lua_pushinteger(L, monsterType);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index monsterType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isCollect(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool isCollect = monsterData.isCollect;
			LuaDLL.lua_pushboolean(L, isCollect);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isCollect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_collectTime(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// Float fields such as collectTime and flashWidth are pushed with lua_pushnumber, so
			// Lua receives them as plain numbers.
			float collectTime = monsterData.collectTime;
			LuaDLL.lua_pushnumber(L, collectTime);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index collectTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_showFlash(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool showFlash = monsterData.showFlash;
			LuaDLL.lua_pushboolean(L, showFlash);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index showFlash on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_flashColor(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// Color32 is a struct, so reading the field copies it. The copy is handed to Lua
			// through ToLua.PushValue.
			Color32 flashColor = monsterData.flashColor;
			ToLua.PushValue(L, flashColor);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index flashColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_flashWidth(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			float flashWidth = monsterData.flashWidth;
			LuaDLL.lua_pushnumber(L, flashWidth);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index flashWidth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isBoss(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool isBoss = monsterData.isBoss;
			LuaDLL.lua_pushboolean(L, isBoss);
			// Each getter returns 1 because it leaves exactly one value on the Lua stack.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isBoss on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isShowName(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool isShowName = monsterData.isShowName;
			LuaDLL.lua_pushboolean(L, isShowName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isShowHpBar(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool isShowHpBar = monsterData.isShowHpBar;
			LuaDLL.lua_pushboolean(L, isShowHpBar);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowHpBar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_volume(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			int volume = monsterData.volume;
			LuaDLL.lua_pushinteger(L, volume);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index volume on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_canBeAttacked(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool canBeAttacked = monsterData.canBeAttacked;
			LuaDLL.lua_pushboolean(L, canBeAttacked);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index canBeAttacked on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_noSelect(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			int noSelect = monsterData.noSelect;
			LuaDLL.lua_pushinteger(L, noSelect);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index noSelect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_canNotBeCollected(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			bool canNotBeCollected = monsterData.canNotBeCollected;
			LuaDLL.lua_pushboolean(L, canNotBeCollected);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index canNotBeCollected on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_selectedSound(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			string selectedSound = monsterData.selectedSound;
			LuaDLL.lua_pushstring(L, selectedSound);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index selectedSound on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scale(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// Vector3 is a struct, so scale is copied into a local before ToLua.Push sends it to
			// Lua. No setter is registered for scale, so Lua cannot assign the field back.
			Vector3 scale = monsterData.scale;
			ToLua.Push(L, scale);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rot(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// rot follows the same struct-copy path as scale and is likewise read-only from Lua.
			Vector3 rot = monsterData.rot;
			ToLua.Push(L, rot);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_nickname(IntPtr L)
	{
		object obj = null;
		try
		{
			// For a setter, slot 1 is the instance and slot 2 is the value being assigned, as in
			// m.nickname = "x".
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// CheckString raises a Lua error when slot 2 is not a string, so the field is left
			// unchanged on bad input.
			string nickname = ToLua.CheckString(L, 2);
			monsterData.nickname = nickname;
			// Returns 0 because an assignment gives no value back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index nickname on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isShowName(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// luaL_checkboolean requires a boolean in slot 2. A number or string there raises an
			// error instead of being treated as truthy.
			bool isShowName = LuaDLL.luaL_checkboolean(L, 2);
			monsterData.isShowName = isShowName;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isShowHpBar(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MonsterData monsterData = (MonsterData)obj;
			// Same path as set_isShowName: the boolean is checked first and then written straight
			// into the field, with no other side effect on the instance.
			bool isShowHpBar = LuaDLL.luaL_checkboolean(L, 2);
			monsterData.isShowHpBar = isShowHpBar;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isShowHpBar on a nil value");
		}
	}
}
