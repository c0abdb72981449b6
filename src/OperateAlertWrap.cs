/*
 * Binds OperateAlert to Lua: New, show with several arities, showReward, and two numeric position
 * constants. Each callback checks its arguments and turns C# exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class OperateAlertWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(OperateAlert), typeof(System.Object));
		L.RegFunction("show", show);
		L.RegFunction("showReward", showReward);
		L.RegFunction("New", _CreateOperateAlert);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// The constants reach Lua as the plain numbers 1 and 2.
		L.RegConstant("LEFT_BUTTOM_POS", 1);
		L.RegConstant("BOTTOM_POS", 2);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateOperateAlert(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				OperateAlert obj = new OperateAlert();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: OperateAlert.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int show(IntPtr L)
	{
		try
		{
			// The overload is chosen by argument count alone: 1, 2, 3 or 6. A count of 0, 4, 5 or
			// 7 and above raises a Lua error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				OperateAlert.show(arg0);
				return 0;
			}
			else if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				OperateAlert.show(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				// The Lua number is cast to int, which truncates toward zero: 2.9 gives 2 and -1.5
				// gives -1.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				OperateAlert.show(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 6)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.String arg3 = ToLua.CheckString(L, 4);
				System.String arg4 = ToLua.CheckString(L, 5);
				System.String arg5 = ToLua.CheckString(L, 6);
				OperateAlert.show(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: OperateAlert.show");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showReward(IntPtr L)
	{
		try
		{
			// showReward needs exactly three arguments: two strings and a number.
			ToLua.CheckArgsCount(L, 3);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			OperateAlert.showReward(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
