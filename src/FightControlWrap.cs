/*
 * Exposes the C# FightControl type to Lua scripts through ToLua, so that Lua can build one from a
 * RolePlayer, call its combat and jump methods, query targets by range, fan or line, and read or
 * write its fields. Register builds the Lua class table, and each static callback is a bridge for
 * one call: it checks the argument count, takes the FightControl from stack slot 1, converts the
 * remaining slots to C# values, calls through, and pushes any result. Every callback returns how
 * many values it left on the Lua stack, and turns C# exceptions into Lua errors.
 */
using UnityEngine;
using System;
using LuaInterface;

public class FightControlWrap
{
	/// <summary>
	/// The registrations must sit between BeginClass and EndClass so that they land in the
	/// FightControl table. Each string is the name Lua sees, bound to the static callback beside
	/// it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(FightControl), typeof(System.Object), null);
		L.RegFunction("resetStep", resetStep);
		L.RegFunction("useSkill", useSkill);
		L.RegFunction("cancelFight", cancelFight);
		L.RegFunction("forceClearNextSkill", forceClearNextSkill);
		L.RegFunction("endAction", endAction);
		L.RegFunction("setAttackTime", setAttackTime);
		L.RegFunction("actJumpCount", actJumpCount);
		L.RegFunction("canJump", canJump);
		L.RegFunction("clearJumpCount", clearJumpCount);
		L.RegFunction("getAttacksByRange", getAttacksByRange);
		L.RegFunction("getAttacksByFan", getAttacksByFan);
		L.RegFunction("getAttacksByLine", getAttacksByLine);
		L.RegFunction("New", _CreateFightControl);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// curSkill gets both a getter and a setter, while attackTypes and isFighting pass null as
		// the setter, so Lua can only read those two.
		L.RegVar("curSkill", get_curSkill, set_curSkill);
		L.RegVar("attackTypes", get_attackTypes, null);
		L.RegVar("isFighting", get_isFighting, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks a callback that native Lua code calls back into, which ahead-of-time
	/// compiled builds need. The int returned is the number of results pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateFightControl(IntPtr L)
	{
		try
		{
			// A constructor call carries no self, so exactly one argument, the RolePlayer, is
			// accepted. Any other count raises a Lua error and nothing is constructed.
			if (LuaDLL.lua_gettop(L) == 1)
			{
				FightControl obj = new FightControl((RolePlayer)ToLua.CheckObject<RolePlayer>(L, 1));
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FightControl.New");
			}
		}
		catch (Exception e)
		{
			// Turns the C# exception into a Lua error rather than letting it unwind through the
			// native Lua call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int resetStep(IntPtr L)
	{
		try
		{
			// Slot 1 holds the instance from Lua's colon call, so the count includes it; 1 means
			// no further arguments.
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			obj.resetStep();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int useSkill(IntPtr L)
	{
		try
		{
			// Five slots are self plus four arguments. Lua numbers are doubles, so the int cast
			// drops any fraction: 2.9 becomes 2 and -2.9 becomes -2.
			ToLua.CheckArgsCount(L, 5);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// Read as a 64-bit integer instead of through a double, so large values keep their
			// full precision.
			System.Int64 arg1 = LuaDLL.tolua_checkint64(L, 3);
			System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
			System.Boolean arg3 = LuaDLL.luaL_checkboolean(L, 5);
			obj.useSkill(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int cancelFight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			obj.cancelFight();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int forceClearNextSkill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			obj.forceClearNextSkill();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int endAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			obj.endAction();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setAttackTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			// The Lua double is narrowed to float, while slots 3 and 4 are truncated to int.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			obj.setAttackTime(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int actJumpCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			obj.actJumpCount();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int canJump(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			System.Boolean o = obj.canJump();
			// The bool result is pushed, and returning 1 tells Lua there is one return value.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int clearJumpCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			obj.clearJumpCount();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getAttacksByRange(IntPtr L)
	{
		try
		{
			// Six slots: self, a Vector2, a float, an int, a bool and a List of int.
			ToLua.CheckArgsCount(L, 6);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			System.Boolean arg3 = LuaDLL.luaL_checkboolean(L, 5);
			// Slot 6 has to pass CheckObject as a C# List of int, which is then handed on to the
			// query.
			System.Collections.Generic.List<System.Int32> arg4 = (System.Collections.Generic.List<System.Int32>)ToLua.CheckObject(L, 6, typeof(System.Collections.Generic.List<System.Int32>));
			System.Collections.Generic.List<System.Int64> o = obj.getAttacksByRange(arg0, arg1, arg2, arg3, arg4);
			// The List of long that the query builds is pushed to Lua as one C# object.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getAttacksByFan(IntPtr L)
	{
		try
		{
			// Eight slots: self, a Vector2, then float, int, float, int, bool and the List of int,
			// in the order getAttacksByFan takes them.
			ToLua.CheckArgsCount(L, 8);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg4 = (System.Int32)LuaDLL.luaL_checknumber(L, 6);
			System.Boolean arg5 = LuaDLL.luaL_checkboolean(L, 7);
			System.Collections.Generic.List<System.Int32> arg6 = (System.Collections.Generic.List<System.Int32>)ToLua.CheckObject(L, 8, typeof(System.Collections.Generic.List<System.Int32>));
			System.Collections.Generic.List<System.Int64> o = obj.getAttacksByFan(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getAttacksByLine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 7);
			FightControl obj = (FightControl)ToLua.CheckObject<FightControl>(L, 1);
			// Unlike the range and fan queries, the line query takes a ThingPlayer object in slot
			// 2 instead of a Vector2.
			ThingPlayer arg0 = (ThingPlayer)ToLua.CheckObject<ThingPlayer>(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3 = (System.Int32)LuaDLL.luaL_checknumber(L, 5);
			System.Boolean arg4 = LuaDLL.luaL_checkboolean(L, 6);
			System.Collections.Generic.List<System.Int32> arg5 = (System.Collections.Generic.List<System.Int32>)ToLua.CheckObject(L, 7, typeof(System.Collections.Generic.List<System.Int32>));
			System.Collections.Generic.List<System.Int64> o = obj.getAttacksByLine(arg0, arg1, arg2, arg3, arg4, arg5);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_curSkill(IntPtr L)
	{
		// Declared outside the try so that the catch can hand the receiver, or null, to the
		// exception helper.
		object o = null;

		try
		{
			// ToObject does not check the type; a wrong type fails at the cast and a nil receiver
			// fails on field access, and both end in the catch below.
			o = ToLua.ToObject(L, 1);
			FightControl obj = (FightControl)o;
			System.Int32 ret = obj.curSkill;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// Passing o with the message lets toluaL_exception report a nil receiver as an index
			// on nil rather than as a raw C# exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curSkill on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_attackTypes(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightControl obj = (FightControl)o;
			System.Collections.Generic.List<System.Int32> ret = obj.attackTypes;
			// Pushes the list as a C# object, so Lua gets the same List that attackTypes holds.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index attackTypes on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isFighting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightControl obj = (FightControl)o;
			System.Boolean ret = obj.isFighting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFighting on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_curSkill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			FightControl obj = (FightControl)o;
			// The new value is in slot 2, with slot 1 the instance, and any fraction is dropped by
			// the int cast.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.curSkill = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curSkill on a nil value");
		}
	}
}
