/*
 * Exposes the static helpers of LanUtil to Lua scripts as a class table, together with a
 * zero-argument constructor, a tostring hook and two numeric constants. Register builds that table
 * on a LuaState, and from then on the Lua runtime calls the static functions below with the raw
 * state pointer. Every entry point takes the same path: read the argument count, check and convert
 * stack slots into .NET values, call the matching LanUtil member, push any result, and return how
 * many values it pushed. Overloaded helpers pick a target by argument count first and then by
 * argument types in a fixed order, so the order of the branches decides which overload wins.
 * Exceptions raised while converting or calling are turned into Lua errors inside each function.
 */
using System;
using LuaInterface;
using System.Collections.Generic;

/// <summary>
/// Holds no fields or state of its own; every member is static and works only on the Lua stack it
/// is handed.
/// </summary>
public class LanUtilWrap
{
	/// <summary>
	/// Builds the Lua-side class table for LanUtil. Every RegFunction and RegConstant call has to
	/// sit between BeginClass and EndClass, because that pair opens and closes the table the
	/// entries are written into. The Lua names are the keys scripts use, so renaming a string here
	/// changes the script-facing API even when the C# method keeps its name.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Opens the class table for LanUtil and gives it System.Object as its base type.
		L.BeginClass(typeof(LanUtil), typeof(System.Object));
		L.RegFunction("getStrLen", getStrLen);
		L.RegFunction("getValue", getValue);
		L.RegFunction("decodeSdkString", decodeSdkString);
		L.RegFunction("isNumber", isNumber);
		L.RegFunction("StringProfile", StringProfile);
		L.RegFunction("StringProfile3", StringProfile3);
		L.RegFunction("formateStr", formateStr);
		L.RegFunction("formateJsonStr", formateJsonStr);
		L.RegFunction("replaceStr", replaceStr);
		L.RegFunction("copyToClipboard", copyToClipboard);
		L.RegFunction("isIncludeInvalidWord", isIncludeInvalidWord);
		L.RegFunction("isIncludeInvalidName", isIncludeInvalidName);
		L.RegFunction("printStackTrace", printStackTrace);
		L.RegFunction("returnLoadResByUrl", returnLoadResByUrl);
		L.RegFunction("systemGcCollect", systemGcCollect);
		L.RegFunction("luaGcCollect", luaGcCollect);
		L.RegFunction("IsNullOrEmpty", IsNullOrEmpty);
		// Lua's New is mapped to the constructor wrapper, which accepts only the zero-argument
		// form.
		L.RegFunction("New", _CreateLanUtil);
		// tostring on a LanUtil value from Lua goes through ToLua's shared op_ToString handler
		// instead of a handler written for this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Constants are registered as doubles because Lua numbers reach this API as double. They
		// are fixed literals, not read from any field at run time, so Lua always sees 256 and
		// 2048.
		L.RegConstant("BUFF_SIZE", 256.0);
		L.RegConstant("BUFF_SIZE_LIMIT", 2048.0);
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a LuaCSFunction callback so native Lua code can call it under
	/// ahead-of-time compilation. Like every wrapper here, it takes the state pointer and returns
	/// the number of values it left on the stack for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLanUtil(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which on entry is the number of
			// arguments the Lua caller passed.
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance. LanUtil.New() succeeds, while
			// LanUtil.New(1) drops to the error branch.
			if (count == 0)
			{
				LanUtil obj = new LanUtil();
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one result, the new object just pushed, is on the
				// stack.
				return 1;
			}
			else
			{
				// Raises a Lua error with this message instead of returning a value, so the Lua
				// caller sees a failed call.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LanUtil.New");
			}
		}
		catch(Exception e)
		{
			// Catching here keeps a .NET exception from unwinding through native Lua frames;
			// toluaL_exception reports it to Lua as an error instead.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getStrLen(IntPtr L)
	{
		try
		{
			// Requires exactly one argument, so a call with zero or two arguments is rejected
			// before the string is read.
			ToLua.CheckArgsCount(L, 1);
			// CheckString raises a Lua error when slot 1 cannot be read as a string, so
			// LanUtil.getStrLen only ever receives a converted value.
			System.String arg0 = ToLua.CheckString(L, 1);
			int o = LanUtil.getStrLen(arg0);
			// The int result is pushed as a Lua integer, so scripts get a whole number, not a
			// float.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getValue(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The Int32 test comes before the string test, so an argument that passes both checks
			// is routed to the int overload. Any other count, such as two arguments, skips both
			// branches and raises the error below.
			if (count == 1 && TypeChecker.CheckTypes<System.Int32>(L, 1))
			{
				// lua_tonumber returns a double and the cast truncates toward zero, so a Lua value
				// of 3.7 reaches LanUtil.getValue as 3, and -2.9 arrives as -2.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 1);
				System.String o = LanUtil.getValue(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<System.String>(L, 1))
			{
				// Reached only when the single argument failed the Int32 test but passes as a
				// string.
				System.String arg0 = ToLua.ToString(L, 1);
				System.String o = LanUtil.getValue(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// One argument that is neither an Int32 nor a string, such as a table, or any
				// count other than one, ends here.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LanUtil.getValue");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int decodeSdkString(IntPtr L)
	{
		try
		{
			// Exactly one argument, checked as a string, is turned into a dictionary by
			// LanUtil.decodeSdkString.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			Dictionary<System.String, System.String> o = LanUtil.decodeSdkString(arg0);
			// The Dictionary result is handed back to Lua with PushSealed as a single wrapped
			// object, so the function still returns exactly one value.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isNumber(IntPtr L)
	{
		try
		{
			// Exactly one string argument; the boolean answer from LanUtil.isNumber is pushed as a
			// Lua boolean.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			bool o = LanUtil.isNumber(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StringProfile(IntPtr L)
	{
		try
		{
			// StringProfile has fixed-arity overloads for 1 to 12 strings plus a params form. Each
			// fixed branch matches only when the count is equal and every position from 1 to count
			// passes the string check.
			int count = LuaDLL.lua_gettop(L);

			// A single string goes to the one-argument overload, not to the params form with a
			// one-element array.
			if (count == 1 && TypeChecker.CheckTypes<System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String o = LanUtil.StringProfile(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String o = LanUtil.StringProfile(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String>(L, 1))
			{
				// ToLua.ToString reads each slot in order, so argument N from Lua becomes
				// parameter N-1 of the C# call.
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 7 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 8 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 9 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 10 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String arg9 = ToLua.ToString(L, 10);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 11 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String arg9 = ToLua.ToString(L, 10);
				System.String arg10 = ToLua.ToString(L, 11);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 12 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				// Twelve is the largest fixed arity; the next branch takes anything longer.
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String arg9 = ToLua.ToString(L, 10);
				System.String arg10 = ToLua.ToString(L, 11);
				System.String arg11 = ToLua.ToString(L, 12);
				System.String o = LanUtil.StringProfile(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckParamsType<System.String>(L, 1, count - 0))
			{
				// ToParamsString copies slots 1 through count into a new array in stack order.
				System.String[] arg0 = ToLua.ToParamsString(L, 1, count - 0);
				System.String o = LanUtil.StringProfile(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Raised when even the params check fails, for example when one of the arguments
				// is not a string.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LanUtil.StringProfile");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StringProfile3(IntPtr L)
	{
		try
		{
			// StringProfile3 mirrors StringProfile, but every parameter is typed System.Object, so
			// the checks are against Object and values are read with ToVarObject.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<System.Object>(L, 1))
			{
				// ToVarObject converts the Lua value in the slot to a .NET object, which is what
				// lets numbers, booleans and strings share one parameter type.
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.String o = LanUtil.StringProfile3(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.String o = LanUtil.StringProfile3(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 7 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				// Values are read slot by slot in order, so the Lua argument order is kept in the
				// C# parameter list.
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 8 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 9 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 10 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.Object arg9 = ToLua.ToVarObject(L, 10);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 11 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				// The larger arities repeat the same one-check-then-convert pattern with more
				// slots.
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.Object arg9 = ToLua.ToVarObject(L, 10);
				System.Object arg10 = ToLua.ToVarObject(L, 11);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 12 && TypeChecker.CheckTypes<System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				// Twelve values is the largest fixed form; any more falls to the params branch.
				System.Object arg0 = ToLua.ToVarObject(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.Object arg9 = ToLua.ToVarObject(L, 10);
				System.Object arg10 = ToLua.ToVarObject(L, 11);
				System.Object arg11 = ToLua.ToVarObject(L, 12);
				System.String o = LanUtil.StringProfile3(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckParamsType<System.Object>(L, 1, count - 0))
			{
				// ToParamsObject fills the array from slot 1 to slot count in stack order,
				// converting each value as ToVarObject does.
				System.Object[] arg0 = ToLua.ToParamsObject(L, 1, count - 0);
				System.String o = LanUtil.StringProfile3(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Reached when the params type check also fails for the given arguments.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LanUtil.StringProfile3");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int formateStr(IntPtr L)
	{
		try
		{
			// formateStr tries two overloads per count from 2 to 12: the all-string version first,
			// then the version with a string first and objects after. Position 1 must pass the
			// string check in both.
			int count = LuaDLL.lua_gettop(L);

			// With all arguments strings, for example ("{0}-{1}", "a", "b") at count 3, the
			// all-string overload is chosen because its branch comes first.
			if (count == 2 && TypeChecker.CheckTypes<System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String o = LanUtil.formateStr(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.String, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.String o = LanUtil.formateStr(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				// ToVarObject is used for every position after the first, so the first argument
				// always stays a string and the rest may be any Lua value.
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 7 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 7 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 8 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 8 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 9 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				// The all-string branches keep the argument order exactly, with Lua position N
				// passed as C# parameter N-1.
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 9 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 10 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String arg9 = ToLua.ToString(L, 10);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 10 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.Object arg9 = ToLua.ToVarObject(L, 10);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 11 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String arg9 = ToLua.ToString(L, 10);
				System.String arg10 = ToLua.ToString(L, 11);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 11 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.Object arg9 = ToLua.ToVarObject(L, 10);
				System.Object arg10 = ToLua.ToVarObject(L, 11);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 12 && TypeChecker.CheckTypes<System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				System.String arg3 = ToLua.ToString(L, 4);
				System.String arg4 = ToLua.ToString(L, 5);
				System.String arg5 = ToLua.ToString(L, 6);
				System.String arg6 = ToLua.ToString(L, 7);
				System.String arg7 = ToLua.ToString(L, 8);
				System.String arg8 = ToLua.ToString(L, 9);
				System.String arg9 = ToLua.ToString(L, 10);
				System.String arg10 = ToLua.ToString(L, 11);
				System.String arg11 = ToLua.ToString(L, 12);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 12 && TypeChecker.CheckTypes<System.String, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object, System.Object>(L, 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				System.Object arg2 = ToLua.ToVarObject(L, 3);
				System.Object arg3 = ToLua.ToVarObject(L, 4);
				System.Object arg4 = ToLua.ToVarObject(L, 5);
				System.Object arg5 = ToLua.ToVarObject(L, 6);
				System.Object arg6 = ToLua.ToVarObject(L, 7);
				System.Object arg7 = ToLua.ToVarObject(L, 8);
				System.Object arg8 = ToLua.ToVarObject(L, 9);
				System.Object arg9 = ToLua.ToVarObject(L, 10);
				System.Object arg10 = ToLua.ToVarObject(L, 11);
				System.Object arg11 = ToLua.ToVarObject(L, 12);
				System.String o = LanUtil.formateStr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckTypes<System.String>(L, 1) && TypeChecker.CheckParamsType<System.Object>(L, 2, count - 1))
			{
				System.String arg0 = ToLua.ToString(L, 1);
				// The run starts at slot 2, so the array's element 0 is the second Lua argument.
				System.Object[] arg1 = ToLua.ToParamsObject(L, 2, count - 1);
				System.String o = LanUtil.formateStr(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (TypeChecker.CheckParamsType<System.String>(L, 1, count - 0))
			{
				System.String[] arg0 = ToLua.ToParamsString(L, 1, count - 0);
				System.String o = LanUtil.formateStr(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// No overload matched, for example when the first argument is not a string and the
				// rest do not pass as strings either.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LanUtil.formateStr");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int formateJsonStr(IntPtr L)
	{
		try
		{
			// Exactly two arguments, each checked as a string.
			ToLua.CheckArgsCount(L, 2);
			// The local names are swapped against positions, but the values still pass in order:
			// formateJsonStr(a, b) from Lua calls LanUtil.formateJsonStr(a, b).
			System.String arg1 = ToLua.CheckString(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String o = LanUtil.formateJsonStr(arg1, arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int replaceStr(IntPtr L)
	{
		try
		{
			// Exactly three string arguments, handed to LanUtil.replaceStr in the order the Lua
			// caller gave them.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.String o = LanUtil.replaceStr(arg0, arg1, arg2);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int copyToClipboard(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			// The helper returns nothing, so this wrapper returns 0 and the Lua call yields no
			// values.
			LanUtil.copyToClipboard(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isIncludeInvalidWord(IntPtr L)
	{
		try
		{
			// Exactly one string; LanUtil.isIncludeInvalidWord's answer is pushed as a Lua
			// boolean.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			bool o = LanUtil.isIncludeInvalidWord(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isIncludeInvalidName(IntPtr L)
	{
		try
		{
			// Same single-string-to-boolean shape as isIncludeInvalidWord, but calls
			// LanUtil.isIncludeInvalidName.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			bool o = LanUtil.isIncludeInvalidName(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int printStackTrace(IntPtr L)
	{
		try
		{
			// Requires no arguments, so a call that passes any value raises a Lua error before
			// printStackTrace runs.
			ToLua.CheckArgsCount(L, 0);
			LanUtil.printStackTrace();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int returnLoadResByUrl(IntPtr L)
	{
		try
		{
			// Exactly three arguments: two strings followed by a flag.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// luaL_checkboolean raises a Lua error unless slot 3 holds a boolean, so the flag must
			// be passed as true or false.
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			LanUtil.returnLoadResByUrl(arg0, arg1, arg2);
			// Nothing is pushed, so Lua receives no return value even though the call goes
			// through.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int systemGcCollect(IntPtr L)
	{
		try
		{
			// Takes no arguments and returns nothing to Lua; any work happens inside
			// LanUtil.systemGcCollect.
			ToLua.CheckArgsCount(L, 0);
			LanUtil.systemGcCollect();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int luaGcCollect(IntPtr L)
	{
		try
		{
			// Same no-argument, no-result shape as systemGcCollect, but calls
			// LanUtil.luaGcCollect.
			ToLua.CheckArgsCount(L, 0);
			LanUtil.luaGcCollect();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsNullOrEmpty(IntPtr L)
	{
		try
		{
			// Exactly one argument, read with CheckString before LanUtil.IsNullOrEmpty tests it;
			// the result comes back as a Lua boolean.
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			bool o = LanUtil.IsNullOrEmpty(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
