/*
 * Exposes the static msgid and data fields of ProtolBuffer to Lua as variables of a static library
 * named "ProtolBuffer". Getters push one value and return 1. Setters read the new value from stack
 * slot 2 and return 0. Errors in either direction become Lua errors.
 */
using System;
using LuaInterface;

public class ProtolBufferWrap {
	public static void Register(LuaState L) {
		L.BeginStaticLibs("ProtolBuffer");
		L.RegVar("msgid", get_msgid, set_msgid);
		L.RegVar("data", get_data, set_data);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_msgid(IntPtr L) {
		try {
            LuaDLL.lua_pushinteger(L, ProtolBuffer.msgid);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_data(IntPtr L) {
		try {
            // The bytes are pushed as a Lua string of exactly data.Length, so embedded zero bytes
            // are kept; a null data throws inside the try and is reported to Lua as an error.
            LuaDLL.tolua_pushlstring(L, ProtolBuffer.data, ProtolBuffer.data.Length);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_msgid(IntPtr L) {
		try {
			// The int cast truncates the Lua number toward zero, e.g. 3.9 is stored as 3.
			ProtolBuffer.msgid = (int)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_data(IntPtr L) {
		try {
			ProtolBuffer.data = ToLua.CheckByteBuffer(L, 2);
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
