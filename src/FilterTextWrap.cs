/// <summary>
/// Exposes FilterText to Lua through the ToLua binding: Register must run against a Lua state to
/// build the class table that maps Lua names to the static callbacks below. Each callback reads its
/// arguments from the Lua stack by position, with the instance in slot 1 for member calls, then
/// calls the C# member and pushes its result. The return value tells Lua how many results were
/// pushed. Exceptions are turned into Lua errors by toluaL_exception instead of crossing the native
/// boundary.
/// </summary>
public class FilterTextWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(FilterText), typeof(object));
		L.RegFunction("GetFilterStr", GetFilterStr);
		L.RegFunction("IsInvalid", IsInvalid);
		L.RegFunction("GetWeightt", GetWeightt);
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("New", _CreateFilterText);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Both constants are registered as doubles because Lua numbers are doubles; Lua code reads
		// them as plain numbers.
		L.RegConstant("ROLE", 0.0);
		L.RegConstant("ROLE_NAME", 1.0);
		L.RegVar("loadingMsg", get_loadingMsg, set_loadingMsg);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFilterText(System.IntPtr L)
	{
		try
		{
			// Only the zero-argument form is accepted; passing any argument raises a Lua error
			// naming FilterText.New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FilterText obj = new FilterText();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FilterText.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetFilterStr(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			FilterText obj = (FilterText)LuaInterface.ToLua.CheckObject<FilterText>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The cast truncates the Lua number toward zero, so 2.9 arrives as 2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			string o = obj.GetFilterStr(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsInvalid(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			FilterText obj = (FilterText)LuaInterface.ToLua.CheckObject<FilterText>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			// The number is truncated the same way as in GetFilterStr, so -1.5 becomes -1.
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			bool o = obj.IsInvalid(arg0, arg1, arg2);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetWeightt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FilterText obj = (FilterText)LuaInterface.ToLua.CheckObject<FilterText>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			float o = obj.GetWeightt(arg0);
			// The float result is widened to a double when pushed.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			// Called as a static, so no instance occupies slot 1 and any argument is rejected.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			FilterText o = FilterText.GetInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_loadingMsg(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does not type-check, so a nil receiver reaches the cast and fails there;
			// passing o to the catch handler lets it report the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			string[] ret = ((FilterText)o).loadingMsg;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index loadingMsg on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_loadingMsg(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FilterText obj = (FilterText)o;
			string[] arg0 = (string[])LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.loadingMsg = arg0;
			// Zero results are returned because a setter pushes nothing back to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index loadingMsg on a nil value");
		}
	}
}
