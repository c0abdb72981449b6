/*
 * Exposes UploadManager to Lua. getInstance and New are static. Every other callback expects the
 * UploadManager itself in stack slot 1, as a colon call supplies, so the argument counts include
 * it. Overloads are chosen by argument count, and for uploadFile also by the types in slots 3 to
 * 7. A count that matches no overload raises a Lua error naming the method, and exceptions return
 * to Lua as errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class UploadManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UploadManager), typeof(object));
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("clearRequest", new LuaCSFunction(clearRequest));
		L.RegFunction("addUpPHPDataInfo", new LuaCSFunction(addUpPHPDataInfo));
		L.RegFunction("cleanUpPHPDataInfo", new LuaCSFunction(cleanUpPHPDataInfo));
		L.RegFunction("uploadPhpPost", new LuaCSFunction(uploadPhpPost));
		L.RegFunction("uploadPhpPostByEncryTokenstr", new LuaCSFunction(uploadPhpPostByEncryTokenstr));
		L.RegFunction("uploadFile", new LuaCSFunction(uploadFile));
		L.RegFunction("dispose", new LuaCSFunction(dispose));
		L.RegFunction("New", new LuaCSFunction(_CreateUploadManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// New creates a fresh UploadManager on each call and accepts only zero arguments. getInstance
	/// instead pushes whatever UploadManager.getInstance returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUploadManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UploadManager obj = new UploadManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UploadManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance takes zero arguments, so call it with a dot, as
			// UploadManager.getInstance(). A colon call would pass the class table and fail the
			// count check.
			ToLua.CheckArgsCount(L, 0);
			UploadManager o = UploadManager.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearRequest(IntPtr L)
	{
		try
		{
			// Four slots are expected: the manager, a string, a table and a function, in that
			// order.
			ToLua.CheckArgsCount(L, 4);
			UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
			LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.clearRequest(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addUpPHPDataInfo(IntPtr L)
	{
		try
		{
			// Three slots are expected: the manager followed by two strings.
			ToLua.CheckArgsCount(L, 3);
			UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.addUpPHPDataInfo(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int cleanUpPHPDataInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
			obj.cleanUpPHPDataInfo();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int uploadPhpPost(IntPtr L)
	{
		try
		{
			// Counts include the receiver. From Lua, mgr:uploadPhpPost(a, b) arrives as 3 and
			// takes the two-string overload. Passing a string, a table, two functions and a
			// boolean arrives as 6.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				obj.uploadPhpPost(arg0, arg1);
				return 0;
			}
			else if (count == 6)
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
				LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				// luaL_checkboolean raises a Lua error unless the last slot holds a boolean.
				bool arg4 = LuaDLL.luaL_checkboolean(L, 6);
				obj.uploadPhpPost(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 7)
			{
				// With 7 slots, one extra string comes before the table; with 8 slots, two extra
				// strings do. The boolean always comes last.
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
				obj.uploadPhpPost(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 8)
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				LuaTable arg3 = ToLua.CheckLuaTable(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				obj.uploadPhpPost(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				// Any other count, such as 4 or 5, matches no overload and raises this Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UploadManager.uploadPhpPost");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int uploadPhpPostByEncryTokenstr(IntPtr L)
	{
		try
		{
			// Same scheme as uploadPhpPost, but there is no 6-slot form. A call that passes one
			// string, a table, two functions and a boolean therefore fails.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				obj.uploadPhpPostByEncryTokenstr(arg0, arg1);
				return 0;
			}
			else if (count == 7)
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				LuaTable arg2 = ToLua.CheckLuaTable(L, 4);
				LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 7);
				obj.uploadPhpPostByEncryTokenstr(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 8)
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				string arg2 = ToLua.CheckString(L, 4);
				LuaTable arg3 = ToLua.CheckLuaTable(L, 5);
				LuaFunction arg4 = ToLua.CheckLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.CheckLuaFunction(L, 7);
				bool arg6 = LuaDLL.luaL_checkboolean(L, 8);
				obj.uploadPhpPostByEncryTokenstr(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UploadManager.uploadPhpPostByEncryTokenstr");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int uploadFile(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads take 7 slots, so the type in slot 3 decides: a byte buffer picks this
			// branch and a string picks the next. CheckTypes tests slots 3 through 7 together.
			if (count == 7 && TypeChecker.CheckTypes<byte[], string, LuaTable, LuaFunction, LuaFunction>(L, 3))
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				byte[] arg1 = ToLua.CheckByteBuffer(L, 3);
				// CheckTypes has already verified slots 3 to 7, so the To readers convert them
				// without a second check. Only the receiver and slot 2 are checked again.
				string arg2 = ToLua.ToString(L, 4);
				LuaTable arg3 = ToLua.ToLuaTable(L, 5);
				LuaFunction arg4 = ToLua.ToLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.ToLuaFunction(L, 7);
				obj.uploadFile(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 7 && TypeChecker.CheckTypes<string, string, LuaTable, LuaFunction, LuaFunction>(L, 3))
			{
				UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				string arg2 = ToLua.ToString(L, 4);
				LuaTable arg3 = ToLua.ToLuaTable(L, 5);
				LuaFunction arg4 = ToLua.ToLuaFunction(L, 6);
				LuaFunction arg5 = ToLua.ToLuaFunction(L, 7);
				obj.uploadFile(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
			{
				// A 7-slot call also lands here when slot 3 is neither a byte buffer nor a string,
				// or when a later slot has another type.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UploadManager.uploadFile");
			}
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
			// One slot is expected: the manager itself.
			ToLua.CheckArgsCount(L, 1);
			UploadManager obj = (UploadManager)ToLua.CheckObject<UploadManager>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
