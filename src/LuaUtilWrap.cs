/*
 * Exposes the static methods of LuaUtil to Lua scripts as functions of a LuaUtil class table,
 * through ToLua. Register has to run while the LuaState builds its bindings: it names each Lua
 * function and points it at a wrapper below. Every wrapper reads its arguments from the Lua stack,
 * starting at index 1, and converts them to C# types. It then calls the LuaUtil method of the same
 * name, pushes any result and returns how many values it pushed. A C# exception inside a wrapper
 * is caught and handed to toluaL_exception, so it surfaces as a Lua error instead of escaping into
 * native code.
 */
using System;
using LuaInterface;

public class LuaUtilWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass and EndClass bracket the registrations: every RegFunction between them lands
		// in the LuaUtil class table, whose base is System.Object, so it must stay inside the
		// pair.
		L.BeginClass(typeof(LuaUtil), typeof(System.Object));
		L.RegFunction("addLuaMsg", addLuaMsg);
		L.RegFunction("sendSocket", sendSocket);
		L.RegFunction("updateWindowDepth", updateWindowDepth);
		L.RegFunction("relogin", relogin);
		L.RegFunction("reconnectLoginOut", reconnectLoginOut);
		L.RegFunction("log", log);
		L.RegFunction("getUIItemSize", getUIItemSize);
		L.RegFunction("getPivotOffset", getPivotOffset);
		L.RegFunction("callUIItemClick", callUIItemClick);
		L.RegFunction("getUIItem", getUIItem);
		L.RegFunction("isNull", isNull);
		L.RegFunction("findPath", findPath);
		L.RegFunction("colorHx16toRGB", colorHx16toRGB);
		L.RegFunction("setPlayerState", setPlayerState);
		L.RegFunction("RefreshLuaFile", RefreshLuaFile);
		L.RegFunction("checkUpdate", checkUpdate);
		L.RegFunction("setObjPos", setObjPos);
		L.RegFunction("setTfPos", setTfPos);
		L.RegFunction("setObjScale", setObjScale);
		L.RegFunction("setTfScale", setTfScale);
		L.RegFunction("setObjRot", setObjRot);
		L.RegFunction("setTfRot", setTfRot);
		// New maps to _CreateLuaUtil, so LuaUtil.New() in Lua makes an instance, and __tostring
		// lets Lua print one.
		L.RegFunction("New", _CreateLuaUtil);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets ahead-of-time builds pass this static method to native Lua as a callback;
	/// every wrapper in this class carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLuaUtil(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance; LuaUtil.New(1) falls to the error
			// branch.
			if (count == 0)
			{
				LuaUtil obj = new LuaUtil();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LuaUtil.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addLuaMsg(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Overloads are told apart by argument count, then by the Lua types from index 1: a
			// function or a string as the third argument, with an optional boolean as the fourth.
			// The first branch whose types match wins, and any other combination, such as three
			// arguments with a number third, ends in the invalid-arguments error.
			if (count == 3 && TypeChecker.CheckTypes<int, LuaTable, LuaFunction>(L, 1))
			{
				// luaL_checknumber yields a double and the cast truncates toward zero, so 3.9
				// becomes 3 and -3.9 becomes -3; the other int arguments in this class are read
				// the same way.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
				LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				LuaUtil.addLuaMsg(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<int, LuaTable, string>(L, 1))
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				LuaUtil.addLuaMsg(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, LuaTable, LuaFunction, bool>(L, 1))
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
				LuaFunction arg2 = ToLua.CheckLuaFunction(L, 3);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
				LuaUtil.addLuaMsg(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int, LuaTable, string, bool>(L, 1))
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
				LuaUtil.addLuaMsg(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LuaUtil.addLuaMsg");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int sendSocket(IntPtr L)
	{
		try
		{
			// CheckArgsCount fails any call that does not pass exactly one argument, before
			// LuaUtil is reached.
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			LuaUtil.sendSocket(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateWindowDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			LuaUtil.updateWindowDepth(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int relogin(IntPtr L)
	{
		try
		{
			// A count of zero is checked as well, so relogin(x) fails instead of quietly ignoring
			// x.
			ToLua.CheckArgsCount(L, 0);
			LuaUtil.relogin();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int reconnectLoginOut(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			LuaUtil.reconnectLoginOut();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int log(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			LuaUtil.log(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getUIItemSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string o = LuaUtil.getUIItemSize(arg0);
			// The string result goes back as a single Lua string, hence the return of 1.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getPivotOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Index 1 must hold a SimpleComponent userdata; the Vector2 offset LuaUtil computes is
			// then pushed back as the one result.
			SimpleComponent arg0 = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			UnityEngine.Vector2 o = LuaUtil.getPivotOffset(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int callUIItemClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			LuaUtil.callUIItemClick(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getUIItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.GameObject o = LuaUtil.getUIItem(arg0);
			// PushSealed fits here because GameObject is a sealed type, so the declared type is
			// also the runtime type of any object returned.
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isNull(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The argument must be a UnityEngine.Object; the answer goes back to Lua as a boolean.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
			bool o = LuaUtil.isNull(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int findPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both points are read with ToVector3 rather than a Check call, unlike the other
			// arguments in this class.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			System.Collections.Generic.List<UnityEngine.Vector3> o = LuaUtil.findPath(arg0, arg1);
			// PushObject hands Lua the C# List itself as userdata, not a Lua table of points.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int colorHx16toRGB(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.Color o = LuaUtil.colorHx16toRGB(arg0);
			// The colour parsed from the string is pushed back as the single result.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPlayerState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The table is passed on as a LuaTable reference for LuaUtil to read.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 1);
			LuaUtil.setPlayerState(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshLuaFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			LuaUtil.RefreshLuaFile(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			LuaUtil.checkUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setObjPos(IntPtr L)
	{
		try
		{
			// All six set wrappers take four arguments: the object, then x, y and z from indices 2
			// to 4. Each number is narrowed from double to float, so values keep only float
			// precision.
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LuaUtil.setObjPos(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTfPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			// The Tf variants take a Transform through the generic CheckObject, while the Obj
			// variants ask for a GameObject by passing typeof.
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LuaUtil.setTfPos(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setObjScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LuaUtil.setObjScale(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTfScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LuaUtil.setTfScale(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setObjRot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LuaUtil.setObjRot(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setTfRot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LuaUtil.setTfRot(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
