/*
 * Exposes the static AudioUtil sound calls and its isAllMute flag to Lua through tolua. Register
 * declares the class on the Lua state and binds each Lua name to a static callback. Each callback
 * checks its arguments on the Lua stack, calls AudioUtil, and returns how many values it pushed.
 * Any C# exception is caught and handed to toluaL_exception, which turns it into a Lua error so it
 * does not cross the native boundary. Lua can only see AudioUtil after Register has run on that
 * state.
 */
using System;
using LuaInterface;

public class AudioUtilWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AudioUtil), typeof(System.Object));
		L.RegFunction("resetBeforeLoadMap", resetBeforeLoadMap);
		L.RegFunction("playBeginClickBtnSound", playBeginClickBtnSound);
		L.RegFunction("playBeginBgMusic", playBeginBgMusic);
		L.RegFunction("playClickBtnSound", playClickBtnSound);
		L.RegFunction("biaoqianClickBtnSound", biaoqianClickBtnSound);
		L.RegFunction("playFinishTask", playFinishTask);
		L.RegFunction("New", _CreateAudioUtil);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Lua reads of isAllMute go through get_isAllMute and writes go through set_isAllMute, so
		// Lua sees it as a plain field.
		L.RegVar("isAllMute", get_isAllMute, set_isAllMute);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAudioUtil(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts only a call with no arguments. Any other count raises a Lua error.
			if (count == 0)
			{
				AudioUtil obj = new AudioUtil();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AudioUtil.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetBeforeLoadMap(IntPtr L)
	{
		try
		{
			// CheckArgsCount turns a call with extra arguments into a Lua error instead of
			// ignoring them.
			ToLua.CheckArgsCount(L, 0);
			AudioUtil.resetBeforeLoadMap();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playBeginClickBtnSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AudioUtil.playBeginClickBtnSound();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playBeginBgMusic(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AudioUtil.playBeginBgMusic();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playClickBtnSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AudioUtil.playClickBtnSound();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int biaoqianClickBtnSound(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AudioUtil.biaoqianClickBtnSound();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playFinishTask(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Slot 1 must hold a real Lua boolean, because luaL_checkboolean raises on any other
			// type.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			AudioUtil.playFinishTask(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isAllMute(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, AudioUtil.isAllMute);
			// Returns 1 because exactly one value, the boolean, was pushed.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isAllMute(IntPtr L)
	{
		try
		{
			// In a setter call, slot 1 holds what is being assigned to and slot 2 holds the new
			// value, so the value is read from 2.
			AudioUtil.isAllMute = LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
