/*
 * Registers NullObject with Lua as a class named null, with no members.
 */
using LuaInterface;

public class System_NullObjectWrap {
	public static void Register(LuaState L) {
		L.BeginClass(typeof(NullObject), null, "null");
		L.EndClass();
	}
}
