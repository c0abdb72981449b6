/*
 * Exposes the TweenUtil singleton to Lua scripts through the tolua bridge. Register binds each
 * Lua-visible name to a static callback. When Lua calls one, the callback reads its arguments off
 * the Lua stack, where index 1 holds the TweenUtil instance for method calls, converts them to C#
 * values, forwards them to the matching TweenUtil overload and returns how many results it pushed.
 * The overloaded methods pick a C# overload by the number of stack entries, and every callback
 * turns a C# exception into a Lua error instead of letting it cross the native boundary. Register
 * must run on a LuaState before scripts can use these names.
 */
using System;
using LuaInterface;

public class TweenUtilWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so every RegFunction must sit between
	/// them. A callback that is not registered here stays unreachable from Lua even though it
	/// exists in this class.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TweenUtil), typeof(System.Object));
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("addTween", addTween);
		L.RegFunction("addTweenTargetPos", addTweenTargetPos);
		L.RegFunction("addTweenTargetScale", addTweenTargetScale);
		L.RegFunction("addTweenTargetRot", addTweenTargetRot);
		L.RegFunction("addTransTween", addTransTween);
		L.RegFunction("stop", stop);
		L.RegFunction("dispose", dispose);
		// __tostring is the Lua metamethod behind tostring(), so printing a TweenUtil from Lua
		// goes through the shared ToLua formatter.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, which AOT builds such as IL2CPP
	/// need in order to hand it to the Lua C library as a function pointer; every callback below
	/// carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance is called from Lua without a self, so the stack must be empty; any extra
			// argument makes CheckArgsCount fail, and the catch below reports that to Lua.
			ToLua.CheckArgsCount(L, 0);
			TweenUtil o = TweenUtil.getInstance();
			ToLua.PushObject(L, o);
			// The return value is the number of results left on the Lua stack: here one, the
			// pushed instance.
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception converts the C# exception into a Lua error so it does not unwind
			// through native frames; every callback here ends with the same catch.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTween(IntPtr L)
	{
		try
		{
			// lua_gettop counts every stack entry, including self at index 1. For example,
			// tween:addTween(go, 1, 0.5, pos, rot, scale) gives 7: self plus six arguments.
			int count = LuaDLL.lua_gettop(L);

			// Two overloads take seven entries, so the count alone cannot choose between them.
			// CheckTypes inspects the six entries from index 2, trying the Transform form first
			// and then the GameObject form. If neither matches, control falls past every other
			// count test to the error at the end.
			if (count == 7 && TypeChecker.CheckTypes<UnityEngine.Transform, float, float, System.Nullable<UnityEngine.Vector3>, System.Nullable<UnityEngine.Quaternion>, System.Nullable<UnityEngine.Vector3>>(L, 2))
			{
				// CheckObject at index 1 requires self to be a TweenUtil. A call written with a
				// dot instead of a colon shifts every argument down one slot and changes the
				// count.
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// The three vector and rotation slots are read with CheckNullable and reach
				// TweenUtil as Vector3? and Quaternion? values.
				System.Nullable<UnityEngine.Vector3> arg3 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				System.Nullable<UnityEngine.Quaternion> arg4 = ToLua.CheckNullable<UnityEngine.Quaternion>(L, 6);
				System.Nullable<UnityEngine.Vector3> arg5 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 7);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5);
				// Returning 0 tells Lua the call produced no results, since none of the tween
				// methods here hand a value back to the script.
				return 0;
			}
			else if (count == 7 && TypeChecker.CheckTypes<UnityEngine.GameObject, float, float, System.Nullable<UnityEngine.Vector3>, System.Nullable<UnityEngine.Quaternion>, System.Nullable<UnityEngine.Vector3>>(L, 2))
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Nullable<UnityEngine.Vector3> arg3 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				System.Nullable<UnityEngine.Quaternion> arg4 = ToLua.CheckNullable<UnityEngine.Quaternion>(L, 6);
				System.Nullable<UnityEngine.Vector3> arg5 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 7);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 9)
			{
				// From nine entries up, overloads are told apart by count alone, with no
				// CheckTypes test. A value of the wrong type in any slot is rejected by that
				// slot's Check call rather than leading to another overload being tried.
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Nullable<UnityEngine.Vector3> arg3 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				System.Nullable<UnityEngine.Quaternion> arg4 = ToLua.CheckNullable<UnityEngine.Quaternion>(L, 6);
				System.Nullable<UnityEngine.Vector3> arg5 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 7);
				// Entries 8 and 9 are a Lua table and a Lua function, passed on as LuaTable and
				// LuaFunction references. In every overload that has them, the table comes
				// directly before the function.
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				return 0;
			}
			else if (count == 10)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Nullable<UnityEngine.Vector3> arg3 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				System.Nullable<UnityEngine.Quaternion> arg4 = ToLua.CheckNullable<UnityEngine.Quaternion>(L, 6);
				System.Nullable<UnityEngine.Vector3> arg5 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 7);
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				// The ten-entry form adds one number after the function; the twelve-entry form
				// below then adds a boolean and one more number.
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				return 0;
			}
			else if (count == 12)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Nullable<UnityEngine.Vector3> arg3 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 5);
				System.Nullable<UnityEngine.Quaternion> arg4 = ToLua.CheckNullable<UnityEngine.Quaternion>(L, 6);
				System.Nullable<UnityEngine.Vector3> arg5 = ToLua.CheckNullable<UnityEngine.Vector3>(L, 7);
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				float arg10 = (float)LuaDLL.luaL_checknumber(L, 12);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				return 0;
			}
			else if (count == 15)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// The fifteen-entry form carries twelve plain numbers in entries 3 to 14 in place
				// of nullable vectors, then a boolean in entry 15. The seventeen-entry form holds
				// eleven numbers, then a table, a function, a number and a boolean.
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				float arg9 = (float)LuaDLL.luaL_checknumber(L, 11);
				float arg10 = (float)LuaDLL.luaL_checknumber(L, 12);
				float arg11 = (float)LuaDLL.luaL_checknumber(L, 13);
				float arg12 = (float)LuaDLL.luaL_checknumber(L, 14);
				bool arg13 = LuaDLL.luaL_checkboolean(L, 15);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13);
				return 0;
			}
			else if (count == 17)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				float arg9 = (float)LuaDLL.luaL_checknumber(L, 11);
				float arg10 = (float)LuaDLL.luaL_checknumber(L, 12);
				float arg11 = (float)LuaDLL.luaL_checknumber(L, 13);
				LuaTable arg12 = ToLua.CheckLuaTable(L, 14);
				LuaFunction arg13 = ToLua.CheckLuaFunction(L, 15);
				float arg14 = (float)LuaDLL.luaL_checknumber(L, 16);
				bool arg15 = LuaDLL.luaL_checkboolean(L, 17);
				obj.addTween(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13, arg14, arg15);
				return 0;
			}
			else
			{
				// This branch handles any entry count not listed above, and seven entries whose
				// types match neither seven-entry form; luaL_throw raises the message as a Lua
				// error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TweenUtil.addTween");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTweenTargetPos(IntPtr L)
	{
		try
		{
			// Three overloads are chosen by entry count alone. Nine entries are self, a
			// GameObject, six numbers and a boolean. Eleven replace the sixth number with a table
			// and a function, followed by a number and a boolean. Twelve add one more number at
			// the end.
			int count = LuaDLL.lua_gettop(L);

			if (count == 9)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
				bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
				obj.addTweenTargetPos(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				return 0;
			}
			else if (count == 11)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				obj.addTweenTargetPos(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				return 0;
			}
			else if (count == 12)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				float arg10 = (float)LuaDLL.luaL_checknumber(L, 12);
				obj.addTweenTargetPos(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				return 0;
			}
			else
			{
				// Any other count, including ten entries, which no overload takes, ends here as a
				// Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TweenUtil.addTweenTargetPos");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTweenTargetScale(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The layout matches addTweenTargetPos for nine and eleven entries, but there is no
			// twelve-entry form, so a call with one more trailing number ends in the error branch
			// below.
			if (count == 9)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
				bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
				obj.addTweenTargetScale(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				return 0;
			}
			else if (count == 11)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				obj.addTweenTargetScale(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TweenUtil.addTweenTargetScale");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTweenTargetRot(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overloads mirror addTweenTargetScale: nine entries for the plain form, and
			// eleven for the form with a table, a function, a number and a boolean.
			if (count == 9)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
				bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
				obj.addTweenTargetRot(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				return 0;
			}
			else if (count == 11)
			{
				TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
				LuaTable arg6 = ToLua.CheckLuaTable(L, 8);
				LuaFunction arg7 = ToLua.CheckLuaFunction(L, 9);
				float arg8 = (float)LuaDLL.luaL_checknumber(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				obj.addTweenTargetRot(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: TweenUtil.addTweenTargetRot");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTransTween(IntPtr L)
	{
		try
		{
			// Exactly five entries are required: self, a GameObject, two numbers and a Vector3.
			ToLua.CheckArgsCount(L, 5);
			TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			// Entry 5 is read with ToLua.ToVector3, unlike the other slots, which use a Check
			// call.
			UnityEngine.Vector3 arg3 = ToLua.ToVector3(L, 5);
			obj.addTransTween(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stop(IntPtr L)
	{
		try
		{
			// Two entries are required: self, and the GameObject that is passed to TweenUtil.stop.
			ToLua.CheckArgsCount(L, 2);
			TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.stop(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			// Only self is expected, so Lua must call tween:dispose() with a colon. The dot form
			// passes zero entries, and the count check fails.
			ToLua.CheckArgsCount(L, 1);
			TweenUtil obj = (TweenUtil)ToLua.CheckObject<TweenUtil>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
