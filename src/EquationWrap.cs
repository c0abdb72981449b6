/// <summary>
/// Exposes Equation to Lua through ToLua: Register declares the class with a no-argument New
/// constructor, getRsValue and a tostring hook. Each callback reads its arguments from the Lua
/// stack, calls the C# object, pushes one result and turns any exception into a Lua error.
/// </summary>
public class EquationWrap {
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Equation), typeof(object));
		L.RegFunction("getRsValue", getRsValue);
		L.RegFunction("New", _CreateEquation);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateEquation(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				Equation obj = new Equation();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else {
				// Any arguments passed to New are rejected with a Lua error rather than ignored.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Equation.New");
			}
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int getRsValue(System.IntPtr L) {
		try {
			// Exactly two stack slots are needed: the Equation itself (colon-call syntax) and a
			// Lua table of variables, so the LuaTable overload runs.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Equation obj = (Equation)LuaInterface.ToLua.CheckObject<Equation>(L, 1);
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			float o = obj.getRsValue(arg0);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
