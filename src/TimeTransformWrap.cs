/*
 * Exposes the TimeTransform time-formatting class to Lua scripts through ToLua bindings. Register
 * builds the Lua class table and maps each Lua name to one static callback here. Each callback
 * reads its arguments from the Lua stack, with slot 1 holding the TimeTransform instance for
 * instance methods. It then calls the matching TimeTransform member, pushes the string or object
 * result, and returns the count of Lua results. Each callback catches any managed exception and
 * turns it into a Lua error instead of letting it escape into native code.
 */
using System;
using LuaInterface;

public class TimeTransformWrap
{
	/// <summary>
	/// Must run once against a LuaState before scripts use TimeTransform. Every RegFunction call
	/// between BeginClass and EndClass adds an entry to the class table that BeginClass opened, so
	/// the pairing and order must be kept.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares TimeTransform to Lua with object as its base type.
		L.BeginClass(typeof(TimeTransform), typeof(object), null);
		L.RegFunction("getInstance", new LuaCSFunction(TimeTransformWrap.getInstance));
		L.RegFunction("secondFill", new LuaCSFunction(TimeTransformWrap.secondFill));
		L.RegFunction("transSeconds6", new LuaCSFunction(TimeTransformWrap.transSeconds6));
		L.RegFunction("transSeconds9", new LuaCSFunction(TimeTransformWrap.transSeconds9));
		L.RegFunction("transSeconds8", new LuaCSFunction(TimeTransformWrap.transSeconds8));
		L.RegFunction("abortSeconds", new LuaCSFunction(TimeTransformWrap.abortSeconds));
		L.RegFunction("transSeconds1", new LuaCSFunction(TimeTransformWrap.transSeconds1));
		L.RegFunction("transSeconds3", new LuaCSFunction(TimeTransformWrap.transSeconds3));
		L.RegFunction("transSeconds12", new LuaCSFunction(TimeTransformWrap.transSeconds12));
		L.RegFunction("transTimeLeft", new LuaCSFunction(TimeTransformWrap.transTimeLeft));
		L.RegFunction("transSeconds2", new LuaCSFunction(TimeTransformWrap.transSeconds2));
		L.RegFunction("transSeconds4", new LuaCSFunction(TimeTransformWrap.transSeconds4));
		L.RegFunction("getFormatNormalTime", new LuaCSFunction(TimeTransformWrap.getFormatNormalTime));
		L.RegFunction("getFormatNormalTime2", new LuaCSFunction(TimeTransformWrap.getFormatNormalTime2));
		L.RegFunction("transSeconds11", new LuaCSFunction(TimeTransformWrap.transSeconds11));
		L.RegFunction("transSeconds13", new LuaCSFunction(TimeTransformWrap.transSeconds13));
		L.RegFunction("transSeconds15", new LuaCSFunction(TimeTransformWrap.transSeconds15));
		L.RegFunction("transSeconds14", new LuaCSFunction(TimeTransformWrap.transSeconds14));
		L.RegFunction("GetUnix", new LuaCSFunction(TimeTransformWrap.GetUnix));
		// Lua creates instances with TimeTransform.New(), which is routed to _CreateTimeTransform
		// rather than a method of that name.
		L.RegFunction("New", new LuaCSFunction(TimeTransformWrap._CreateTimeTransform));
		// Lets Lua's tostring() on an instance go through ToLua's generic conversion helper.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// Marks a static method that native Lua calls back into, which AOT-compiled Mono/IL2CPP builds
	/// need for such callbacks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateTimeTransform(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop gives the number of arguments on the stack. Only a call with no arguments
			// builds an object, so New(x) fails.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				TimeTransform o = new TimeTransform();
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				// luaL_throw raises a Lua error; its return value is kept only to satisfy the int
				// return type.
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TimeTransform.New");
			}
		}
		catch (Exception e)
		{
			// Converts any managed exception from the constructor or push into a Lua error so it
			// does not unwind across the native boundary.
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		int result;
		try
		{
			// Takes no arguments, so Lua calls this as TimeTransform.getInstance() with a dot, not
			// a colon.
			ToLua.CheckArgsCount(L, 0);
			TimeTransform o = TimeTransform.getInstance();
			ToLua.PushObject(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int secondFill(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Chooses between the two secondFill overloads by the types in slots 2 to 4, with slot
			// 1 checked separately as the instance. The int form is tried first, so reordering the
			// branches changes which overload a given call reaches.
			if (num == 4 && TypeChecker.CheckTypes<int, int, string>(L, 2))
			{
				TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
				// lua_tonumber returns a double, and the cast truncates toward zero: 3.9 becomes 3
				// and -3.9 becomes -3.
				int sec1 = (int)LuaDLL.lua_tonumber(L, 2);
				int lenght = (int)LuaDLL.lua_tonumber(L, 3);
				string flag = ToLua.ToString(L, 4);
				string s = timeTransform.secondFill(sec1, lenght, flag);
				LuaDLL.lua_pushstring(L, s);
				result = 1;
			}
			else if (num == 4 && TypeChecker.CheckTypes<string, int, string>(L, 2))
			{
				TimeTransform timeTransform2 = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
				// The string branch passes the second argument to the string overload as text,
				// without converting it.
				string sec2 = ToLua.ToString(L, 2);
				int lenght2 = (int)LuaDLL.lua_tonumber(L, 3);
				string flag2 = ToLua.ToString(L, 4);
				string s2 = timeTransform2.secondFill(sec2, lenght2, flag2);
				LuaDLL.lua_pushstring(L, s2);
				result = 1;
			}
			else
			{
				// Any argument count other than four, or a type mix that neither overload accepts,
				// ends up here as a Lua error.
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: TimeTransform.secondFill");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds6(IntPtr L)
	{
		int result;
		try
		{
			// The count of 4 includes the instance in slot 1, so a Lua call obj:transSeconds6(t,
			// a, b) supplies three arguments.
			ToLua.CheckArgsCount(L, 4);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// luaL_checknumber raises a Lua error for a value that is not a number; the int cast
			// then drops any fraction, e.g. 90.7 becomes 90.
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			// Both flags must be real Lua booleans, checked by luaL_checkboolean, before they are
			// passed in order (tamp, flag, isfull).
			bool flag = LuaDLL.luaL_checkboolean(L, 3);
			bool isfull = LuaDLL.luaL_checkboolean(L, 4);
			string s = timeTransform.transSeconds6(tamp, flag, isfull);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds9(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			string s = timeTransform.transSeconds9(tamp);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds8(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// Reads the timestamp as an unsigned 64-bit value, so values above int range reach
			// transSeconds8 without the truncating int cast used elsewhere.
			ulong tamp = LuaDLL.tolua_checkuint64(L, 2);
			// CheckString requires slot 3 to hold a string, which is passed unchanged as the
			// format flag.
			string flag = ToLua.CheckString(L, 3);
			string s = timeTransform.transSeconds8(tamp, flag);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int abortSeconds(IntPtr L)
	{
		int result;
		try
		{
			// Expects the instance plus one number, so obj:abortSeconds(t) is the only accepted
			// form.
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			string s = timeTransform.abortSeconds(tamp);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds1(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			// Same layout as transSeconds3 and transSeconds15: instance, int seconds, and a
			// boolean forwarded as isfull.
			bool isfull = LuaDLL.luaL_checkboolean(L, 3);
			string s = timeTransform.transSeconds1(tamp, isfull);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds3(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			bool isfull = LuaDLL.luaL_checkboolean(L, 3);
			string s = timeTransform.transSeconds3(tamp, isfull);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds12(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			string s = timeTransform.transSeconds12(tamp);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transTimeLeft(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			string s = timeTransform.transTimeLeft(tamp);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds2(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// Reads a signed 64-bit value, unlike the int-cast wrappers, so large or negative
			// second counts pass through whole.
			long seconds = LuaDLL.tolua_checkint64(L, 2);
			string s = timeTransform.transSeconds2(seconds);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds4(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// Shares transSeconds2's stack layout; only the TimeTransform method called differs.
			long seconds = LuaDLL.tolua_checkint64(L, 2);
			string s = timeTransform.transSeconds4(seconds);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getFormatNormalTime(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// A static member, so there is no instance slot and the input string sits in slot 1;
			// Lua calls TimeTransform.getFormatNormalTime(s) with a dot.
			string str = ToLua.CheckString(L, 1);
			string formatNormalTime = TimeTransform.getFormatNormalTime(str);
			LuaDLL.lua_pushstring(L, formatNormalTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getFormatNormalTime2(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Same static layout as getFormatNormalTime, with the string forwarded to
			// getFormatNormalTime2.
			string str = ToLua.CheckString(L, 1);
			string formatNormalTime = TimeTransform.getFormatNormalTime2(str);
			LuaDLL.lua_pushstring(L, formatNormalTime);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds11(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			string s = timeTransform.transSeconds11(tamp);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds13(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// Reads the value as signed 64-bit, while transSeconds8 takes a flag the same way but
			// reads it unsigned, so negative input is rejected there yet accepted here.
			long tamp = LuaDLL.tolua_checkint64(L, 2);
			string flag = ToLua.CheckString(L, 3);
			string s = timeTransform.transSeconds13(tamp, flag);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds15(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// luaL_checknumber raises a Lua error for a value that is not a number; the cast then
			// drops any fraction before the call.
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			bool isfull = LuaDLL.luaL_checkboolean(L, 3);
			string s = timeTransform.transSeconds15(tamp, isfull);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int transSeconds14(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TimeTransform timeTransform = (TimeTransform)ToLua.CheckObject<TimeTransform>(L, 1);
			// Uses the same single-number form as transSeconds9, transSeconds11 and
			// transSeconds12, so any fraction is truncated before the call.
			int tamp = (int)LuaDLL.luaL_checknumber(L, 2);
			string s = timeTransform.transSeconds14(tamp);
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetUnix(IntPtr L)
	{
		int result;
		try
		{
			// A static call taking no arguments, so TimeTransform.GetUnix() with anything passed
			// fails the count check.
			ToLua.CheckArgsCount(L, 0);
			string unix = TimeTransform.GetUnix();
			LuaDLL.lua_pushstring(L, unix);
			// Returning 1 tells Lua that exactly one value, the string pushed just above, is the
			// call's result.
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}
}
