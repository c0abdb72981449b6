/*
 * Registers UnityEngine.Coroutine with Lua with no base type, exposing only tostring.
 */
using LuaInterface;
using UnityEngine;

public class UnityEngine_CoroutineWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Coroutine), null, null);
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}
}
