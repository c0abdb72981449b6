/*
 * Exposes LoadManager to Lua through toLua. Register builds the class table and binds each name to
 * a static callback. Each callback reads its arguments off the Lua stack, calls the matching
 * LoadManager member and pushes the result back. Instance methods expect the LoadManager at stack
 * slot 1, so Lua calls them with colon syntax and their own arguments start at slot 2. Where
 * LoadManager has several overloads, a callback picks one by how many values are on the stack and,
 * when counts tie, by the types found from slot 2 on. Every callback turns a C# exception into a
 * Lua error.
 */
using System;
using LuaInterface;

public class LoadManagerWrap
{
	/// <summary>
	/// Run from LuaBinder's queue. The class table it builds records System.Object as LoadManager's
	/// base.
	/// </summary>
	public static void Register(LuaState L)
	{
		// BeginClass opens the class table and EndClass closes it, so every RegFunction call for
		// LoadManager must stay between the two.
		L.BeginClass(typeof(LoadManager), typeof(System.Object));
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("clearError", clearError);
		L.RegFunction("isLoading", isLoading);
		L.RegFunction("isSameResourceParam", isSameResourceParam);
		L.RegFunction("Load", Load);
		L.RegFunction("removeLoad", removeLoad);
		L.RegFunction("OnFrame", OnFrame);
		L.RegFunction("clearResource", clearResource);
		L.RegFunction("onCheckDispose", onCheckDispose);
		L.RegFunction("showResList", showResList);
		L.RegFunction("getJsonParamStr", getJsonParamStr);
		L.RegFunction("getResource", getResource);
		L.RegFunction("hasResource", hasResource);
		L.RegFunction("returnResource", returnResource);
		// New maps to the parameterless constructor, so each LoadManager.New() builds a new
		// instance.
		L.RegFunction("New", _CreateLoadManager);
		// Lets Lua's tostring() print a wrapped LoadManager using its C# ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a callback that native Lua code can invoke, which
	/// AOT platforms need for functions handed to native code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLoadManager(IntPtr L)
	{
		try
		{
			// lua_gettop counts the values Lua passed. LoadManager.New() gives 0, while
			// LoadManager:New() passes the class table, gives 1 and falls into the error branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LoadManager obj = new LoadManager();
				ToLua.PushObject(L, obj);
				// The returned int is the number of results left on the stack for Lua, here the
				// one new object.
				return 1;
			}
			else
			{
				// Reports this message to Lua as an error for any call that passed arguments.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LoadManager.New");
			}
		}
		catch (Exception e)
		{
			// Hands the C# exception to Lua as an error, so a failing LoadManager call surfaces on
			// the Lua side with the C# message.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance is static, so it must be called as LoadManager.getInstance(). Colon
			// syntax would pass the class table and fail this count of zero.
			ToLua.CheckArgsCount(L, 0);
			LoadManager o = LoadManager.getInstance();
			// PushObject wraps the C# reference as userdata, which Lua then passes back at slot 1
			// as self for the instance methods below.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearError(IntPtr L)
	{
		try
		{
			// The only value is the instance itself, so the call is obj:clearError() with nothing
			// else.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error if slot 1 does not hold a LoadManager, for example when
			// the method is called with a dot and no object.
			LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
			obj.clearError();
			// Returning 0 pushes nothing, so the Lua call yields no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isLoading(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads take three stack values, so the types decide. The delegate test runs
			// first, and the LuaTable branch is tried only when it fails. This order sets which
			// overload wins whenever a value could pass both tests.
			if (count == 3 && TypeChecker.CheckTypes<string, DownCompleteDelegate>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// CheckDelegate turns the Lua value at slot 3 into a DownCompleteDelegate for the
				// C# call.
				DownCompleteDelegate arg1 = (DownCompleteDelegate)ToLua.CheckDelegate<DownCompleteDelegate>(L, 3);
				bool o = obj.isLoading(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, LuaTable>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// The table reaches C# as a LuaTable reference to the Lua table, not as converted
				// values.
				LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				bool o = obj.isLoading(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Any other count or type combination ends here, such as a number at slot 3.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.isLoading");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isSameResourceParam(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
			// luaL_checknumber yields a double, and the cast truncates toward zero, so 2.9 arrives
			// as 2 and -1.5 as -1. A value that is not a number raises a Lua error.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.isSameResourceParam(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		try
		{
			// Load's overloads differ only by how many trailing parameters they take, so the count
			// alone picks one. With the instance in slot 1, a count of 3 passes an int and a
			// string, and a count of 4 adds a bool. Counts 6 to 13 pass int, string, table and two
			// functions, then append in turn a function, an int, a float, a bool, a bool, an int
			// and a bool. For example, obj:Load(1, "a", t, f, g) puts 6 values on the stack and
			// takes the five-argument overload. Counts of 5, below 3 or above 13 reach the error
			// at the end.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				bool o = obj.Load(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// Slot 4 is read with luaL_checkboolean, so it must hold a boolean.
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool o = obj.Load(arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 6)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// From this count on, slots 4 to 6 are always a table followed by two functions.
				// Only the values after them vary.
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 7)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 8)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 9)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
				// Casting to float narrows the Lua double, so the value keeps only single
				// precision.
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 10)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				bool arg8 = LuaDLL.luaL_checkboolean(L, 10);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 11)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				bool arg8 = LuaDLL.luaL_checkboolean(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 12)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				bool arg8 = LuaDLL.luaL_checkboolean(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				int arg10 = (int)LuaDLL.luaL_checknumber(L, 12);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 13)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
				float arg7 = (float)LuaDLL.luaL_checknumber(L, 9);
				bool arg8 = LuaDLL.luaL_checkboolean(L, 10);
				bool arg9 = LuaDLL.luaL_checkboolean(L, 11);
				int arg10 = (int)LuaDLL.luaL_checknumber(L, 12);
				bool arg11 = LuaDLL.luaL_checkboolean(L, 13);
				bool o = obj.Load(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Reached for any count that no branch above handles.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.Load");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeLoad(IntPtr L)
	{
		try
		{
			// Requires exactly three values: the instance, a string and a table.
			ToLua.CheckArgsCount(L, 3);
			LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
			obj.removeLoad(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFrame(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A count of 1 calls the parameterless OnFrame. A count of 2 passes slot 2 as a float.
			if (count == 1)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				obj.OnFrame();
				return 0;
			}
			else if (count == 2)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				obj.OnFrame(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.OnFrame");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearResource(IntPtr L)
	{
		try
		{
			// Only the instance may be passed, and nothing is returned to Lua.
			ToLua.CheckArgsCount(L, 1);
			LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
			obj.clearResource();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onCheckDispose(IntPtr L)
	{
		try
		{
			// Each extra value adds one trailing parameter, in order a bool, a List<int> and a
			// bool, so counts 1 to 4 map to the four overloads. Every branch returns the int
			// result.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				int o = obj.onCheckDispose();
				// The int result goes back to Lua as an integer.
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				int o = obj.onCheckDispose(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				// Slot 3 must hold a C# List<int> pushed as userdata. A plain Lua table does not
				// pass the CheckObject type test.
				System.Collections.Generic.List<int> arg1 = (System.Collections.Generic.List<int>)ToLua.CheckObject<System.Collections.Generic.List<int>>(L, 3);
				int o = obj.onCheckDispose(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				System.Collections.Generic.List<int> arg1 = (System.Collections.Generic.List<int>)ToLua.CheckObject<System.Collections.Generic.List<int>>(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				int o = obj.onCheckDispose(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.onCheckDispose");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showResList(IntPtr L)
	{
		try
		{
			// Takes only the instance and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
			obj.showResList();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getJsonParamStr(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A count of 3 passes two strings. A count of 4 adds a bool, which goes to the
			// three-parameter overload.
			if (count == 3)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string o = obj.getJsonParamStr(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				string o = obj.getJsonParamStr(arg0, arg1, arg2);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.getJsonParamStr");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getResource(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads take three values, so slot 2 decides. The string test is tried first,
			// and the LoadRequest overload is used only when it fails.
			if (count == 3 && TypeChecker.CheckTypes<string, string>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LoadParam o = obj.getResource(arg0, arg1);
				// The LoadParam found is pushed as userdata for later use with returnResource.
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<LoadRequest, string>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				LoadRequest arg0 = (LoadRequest)ToLua.CheckObject<LoadRequest>(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LoadParam o = obj.getResource(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.getResource");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int hasResource(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Slot 2 decides as in getResource: the string test is tried first, then the
			// LoadRequest test.
			if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				bool o = obj.hasResource(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<LoadRequest>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				LoadRequest arg0 = (LoadRequest)ToLua.CheckObject<LoadRequest>(L, 2);
				bool o = obj.hasResource(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.hasResource");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int returnResource(IntPtr L)
	{
		try
		{
			// Counts 3 and 4 each have two overloads, split by whether slot 2 passes the string
			// test or the LoadParam test. Counts 5 and 6 have one overload each, so they skip the
			// type tests. A string at slot 2 there raises an error from CheckObject instead of
			// selecting another branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<string, string>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				obj.returnResource(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<LoadParam, string>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				LoadParam arg0 = (LoadParam)ToLua.CheckObject<LoadParam>(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				obj.returnResource(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, string, bool>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.returnResource(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<LoadParam, string, bool>(L, 2))
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				LoadParam arg0 = (LoadParam)ToLua.CheckObject<LoadParam>(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.returnResource(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				LoadParam arg0 = (LoadParam)ToLua.CheckObject<LoadParam>(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				// This form of CheckObject takes the expected type as a Type and tests slot 5
				// against UnityEngine.GameObject.
				UnityEngine.GameObject arg3 = (UnityEngine.GameObject)ToLua.CheckObject(L, 5, typeof(UnityEngine.GameObject));
				obj.returnResource(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6)
			{
				LoadManager obj = (LoadManager)ToLua.CheckObject<LoadManager>(L, 1);
				LoadParam arg0 = (LoadParam)ToLua.CheckObject<LoadParam>(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				UnityEngine.GameObject arg3 = (UnityEngine.GameObject)ToLua.CheckObject(L, 5, typeof(UnityEngine.GameObject));
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				obj.returnResource(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				// Any other count, or types that fit neither overload of counts 3 and 4, ends
				// here.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LoadManager.returnResource");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
