/*
 * Exposes ChatRecordSound to Lua through ToLua. Register declares the class with its methods, a
 * constructor and its properties, and binds each one to a static callback below. Every callback
 * reads its arguments from the Lua stack, calls the C# member, pushes any result, and returns the
 * number of values pushed. Exceptions are turned into Lua errors by toluaL_exception. The property
 * callbacks also pass along the object they read and a "nil value" message.
 */
using System;
using LuaInterface;

public class ChatRecordSoundWrap
{
	/// <summary>
	/// The names registered here are the ones Lua scripts use. voiceWord, soundByte and voiceTime
	/// get a null setter, so they are read-only from Lua. MicrophoneChannel can be both read and
	/// written.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(ChatRecordSound), typeof(System.Object));
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("startRecord", startRecord);
		L.RegFunction("stopRecord", stopRecord);
		L.RegFunction("clear", clear);
		L.RegFunction("clearAudioClipMemory", clearAudioClipMemory);
		L.RegFunction("New", _CreateChatRecordSound);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("MicrophoneChannel", get_MicrophoneChannel, set_MicrophoneChannel);
		L.RegVar("voiceWord", get_voiceWord, null);
		L.RegVar("soundByte", get_soundByte, null);
		L.RegVar("voiceTime", get_voiceTime, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateChatRecordSound(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts only zero arguments. Any other argument count raises a Lua error instead
			// of building an object.
			if (count == 0)
			{
				ChatRecordSound obj = new ChatRecordSound();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ChatRecordSound.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// Takes no arguments, so Lua must call it with a dot (ChatRecordSound.getInstance()),
			// not with a colon.
			ToLua.CheckArgsCount(L, 0);
			ChatRecordSound o = ChatRecordSound.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int startRecord(IntPtr L)
	{
		try
		{
			// Instance methods expect exactly one argument, the object itself, as passed by a
			// colon call in Lua. CheckObject raises a Lua error if that argument is not a
			// ChatRecordSound.
			ToLua.CheckArgsCount(L, 1);
			ChatRecordSound obj = (ChatRecordSound)ToLua.CheckObject<ChatRecordSound>(L, 1);
			obj.startRecord();
			// Returns 0 because the method pushes nothing back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int stopRecord(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ChatRecordSound obj = (ChatRecordSound)ToLua.CheckObject<ChatRecordSound>(L, 1);
			obj.stopRecord();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ChatRecordSound obj = (ChatRecordSound)ToLua.CheckObject<ChatRecordSound>(L, 1);
			obj.clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int clearAudioClipMemory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ChatRecordSound obj = (ChatRecordSound)ToLua.CheckObject<ChatRecordSound>(L, 1);
			obj.clearAudioClipMemory();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MicrophoneChannel(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check. If slot 1 is nil the cast gives null, and reading the
			// property throws. That exception is reported with the "on a nil value" message.
			o = ToLua.ToObject(L, 1);
			ChatRecordSound obj = (ChatRecordSound)o;
			int ret = obj.MicrophoneChannel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MicrophoneChannel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_voiceWord(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChatRecordSound obj = (ChatRecordSound)o;
			string ret = obj.voiceWord;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index voiceWord on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_soundByte(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChatRecordSound obj = (ChatRecordSound)o;
			byte[] ret = obj.soundByte;
			// The byte array is handed to ToLua.Push, which decides how it appears on the Lua
			// side.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundByte on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_voiceTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChatRecordSound obj = (ChatRecordSound)o;
			float ret = obj.voiceTime;
			// The float is pushed as a plain Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index voiceTime on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MicrophoneChannel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ChatRecordSound obj = (ChatRecordSound)o;
			// luaL_checknumber raises a Lua error for a non-number. The int cast truncates, so 2.7
			// sets the channel to 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.MicrophoneChannel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MicrophoneChannel on a nil value");
		}
	}
}
