/*
 * Publishes the UIPanel.RenderQueue enum to Lua as three read-only values and an IntToEnum
 * converter, and installs the enum's check and push hooks in tolua's generic traits.
 */
using System;
using LuaInterface;

public class UIPanel_RenderQueueWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UIPanel.RenderQueue));
		// A null setter makes each member read-only from Lua.
		L.RegVar("Automatic", get_Automatic, null);
		L.RegVar("StartAt", get_StartAt, null);
		L.RegVar("Explicit", get_Explicit, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UIPanel.RenderQueue>.Check = CheckType;
		StackTraits<UIPanel.RenderQueue>.Push = Push;
	}

	static void Push(IntPtr L, UIPanel.RenderQueue arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UIPanel.RenderQueue), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Automatic(IntPtr L)
	{
		ToLua.Push(L, UIPanel.RenderQueue.Automatic);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StartAt(IntPtr L)
	{
		ToLua.Push(L, UIPanel.RenderQueue.StartAt);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Explicit(IntPtr L)
	{
		ToLua.Push(L, UIPanel.RenderQueue.Explicit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber gives 0 for a non-number instead of raising, and the C# cast does no
		// checking, so any integer becomes a RenderQueue, even one that matches no member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UIPanel.RenderQueue o = (UIPanel.RenderQueue)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
