/// <summary>
/// Registers LangDefine with Lua through ToLua, offering a no-argument New and the static getValue
/// lookup; each callback reports exceptions as Lua errors.
/// </summary>
public class LangDefineWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(LangDefine), typeof(object));
		L.RegFunction("getValue", getValue);
		L.RegFunction("New", _CreateLangDefine);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLangDefine(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				LangDefine obj = new LangDefine();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LangDefine.New");
			}
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getValue(System.IntPtr L) {
		try {
			// getValue is static, so the single argument is the key itself and no self object is
			// expected; call it with a dot, not a colon.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The Lua number is truncated to int, so 3.7 looks up key 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			string o = LangDefine.getValue(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
