/*
 * Exposes VideoImage to Lua through ToLua: Register declares the class as deriving from
 * UIComponent on the Lua side, binds each method name and each get/set property pair to a static
 * callback, and maps New to the constructor. Every callback receives the raw Lua state, reads its
 * arguments from the stack with the VideoImage instance at index 1, forwards the call, and returns
 * how many values it pushed. Any exception on the way, including a failed argument check, is
 * caught and handed to toluaL_exception so it surfaces as a Lua error. Numbers arrive as doubles
 * and are cast to int, which truncates toward zero, so 2.9 becomes 2.
 */
using System;
using LuaInterface;

public class VideoImageWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call sits between BeginClass and EndClass, which open and close
	/// the VideoImage class being built; __tostring reuses the shared ToLua conversion instead of a
	/// custom callback.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VideoImage), typeof(UIComponent));
		L.RegFunction("dispose", new LuaCSFunction(dispose));
		L.RegFunction("setAudioMute", new LuaCSFunction(setAudioMute));
		L.RegFunction("setAudioVolume", new LuaCSFunction(setAudioVolume));
		L.RegFunction("play", new LuaCSFunction(play));
		L.RegFunction("pause", new LuaCSFunction(pause));
		L.RegFunction("stop", new LuaCSFunction(stop));
		L.RegFunction("SetDimensions", new LuaCSFunction(SetDimensions));
		L.RegFunction("setDepth", new LuaCSFunction(setDepth));
		L.RegFunction("setUrl", new LuaCSFunction(setUrl));
		L.RegFunction("addLoadEndFun", new LuaCSFunction(addLoadEndFun));
		L.RegFunction("removeLoadEndFun", new LuaCSFunction(removeLoadEndFun));
		L.RegFunction("addVideoEndFun", new LuaCSFunction(addVideoEndFun));
		L.RegFunction("removeVideoEndFun", new LuaCSFunction(removeVideoEndFun));
		L.RegFunction("New", new LuaCSFunction(_CreateVideoImage));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so a Lua read or an assignment such as
		// v.isLooping = true routes through the matching get_ or set_ callback below.
		L.RegVar("isLooping", new LuaCSFunction(get_isLooping), new LuaCSFunction(set_isLooping));
		L.RegVar("playOnAwake", new LuaCSFunction(get_playOnAwake), new LuaCSFunction(set_playOnAwake));
		L.RegVar("ratioVal", new LuaCSFunction(get_ratioVal), new LuaCSFunction(set_ratioVal));
		L.RegVar("audioCount", new LuaCSFunction(get_audioCount), new LuaCSFunction(set_audioCount));
		L.EndClass();
	}

	/// <summary>
	/// Backs VideoImage.New. Only the one-argument form is accepted: the argument must be a
	/// GameObject, and the new instance is pushed as the single return value; zero or two arguments
	/// fall through to luaL_throw. The MonoPInvokeCallback attribute on each callback lets the
	/// static method be handed to native Lua code under ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateVideoImage(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				VideoImage o = new VideoImage((UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject)));
				ToLua.PushObject(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VideoImage.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly one stack slot, the instance itself, is required; CheckArgsCount throws otherwise
	/// and the catch turns that into a Lua error. Returns 0 because nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int dispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			videoImage.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Called as v:setAudioMute(channel, mute), three slots counting self; the channel is truncated
	/// to int and a non-boolean third value fails luaL_checkboolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setAudioMute(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			int iChannel = (int)LuaDLL.luaL_checknumber(L, 2);
			bool bMute = LuaDLL.luaL_checkboolean(L, 3);
			videoImage.setAudioMute(iChannel, bMute);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same layout as setAudioMute, but the third slot is cast to float, so a volume of 0.5 stays
	/// 0.5 while a channel of 1.7 becomes 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setAudioVolume(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			int iChannel = (int)LuaDLL.luaL_checknumber(L, 2);
			float fVolume = (float)LuaDLL.luaL_checknumber(L, 3);
			videoImage.setAudioVolume(iChannel, fVolume);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only self and starts playback on the wrapped instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int play(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			videoImage.play();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only self; no arguments beyond the instance are allowed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int pause(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			videoImage.pause();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes only self, like play and pause, and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			videoImage.stop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two numbers follow self; both are truncated to int and passed on in the order given.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDimensions(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			int arg = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			videoImage.SetDimensions(arg, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One number follows self and is truncated to int before being passed as the depth.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			int nDepth = (int)LuaDLL.luaL_checknumber(L, 2);
			videoImage.setDepth(nDepth);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Overloaded by argument count: 2 slots call setUrl(url), 3 add a loop count, 4 add
	/// playOnAwake; any other count, such as a bare v:setUrl(), reaches luaL_throw. Because the
	/// branch is chosen by count alone, a 3-slot call with a non-number third value fails its check
	/// instead of trying another overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setUrl(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
				string url = ToLua.CheckString(L, 2);
				videoImage.setUrl(url);
				return 0;
			}
			if (num == 3)
			{
				VideoImage videoImage2 = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
				string url2 = ToLua.CheckString(L, 2);
				int loopCount = (int)LuaDLL.luaL_checknumber(L, 3);
				videoImage2.setUrl(url2, loopCount);
				return 0;
			}
			if (num == 4)
			{
				VideoImage videoImage3 = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
				string url3 = ToLua.CheckString(L, 2);
				int loopCount2 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool playOnAwake = LuaDLL.luaL_checkboolean(L, 4);
				videoImage3.setUrl(url3, loopCount2, playOnAwake);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: VideoImage.setUrl");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a Lua table and a Lua function after self and forwards both; removeLoadEndFun below
	/// uses the identical three-slot layout.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addLoadEndFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			LuaTable target = ToLua.CheckLuaTable(L, 2);
			LuaFunction function = ToLua.CheckLuaFunction(L, 3);
			videoImage.addLoadEndFun(target, function);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same argument layout as addLoadEndFun, forwarded to removeLoadEndFun.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int removeLoadEndFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			LuaTable target = ToLua.CheckLuaTable(L, 2);
			LuaFunction function = ToLua.CheckLuaFunction(L, 3);
			videoImage.removeLoadEndFun(target, function);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a table and a function after self, like addLoadEndFun, but forwards them to
	/// addVideoEndFun.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addVideoEndFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			LuaTable target = ToLua.CheckLuaTable(L, 2);
			LuaFunction function = ToLua.CheckLuaFunction(L, 3);
			videoImage.addVideoEndFun(target, function);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirror of addVideoEndFun with the same three-slot layout.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int removeVideoEndFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VideoImage videoImage = (VideoImage)ToLua.CheckObject<VideoImage>(L, 1);
			LuaTable target = ToLua.CheckLuaTable(L, 2);
			LuaFunction function = ToLua.CheckLuaFunction(L, 3);
			videoImage.removeVideoEndFun(target, function);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getters use ToObject instead of CheckObject and keep obj outside the try so the handler
	/// receives whatever was read, together with a property-specific message. A non-VideoImage
	/// object fails the cast, and a nil slot gives null, which throws at the property access.
	/// Returns 1 for the single pushed boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isLooping(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool isLooping = ((VideoImage)obj).isLooping;
			LuaDLL.lua_pushboolean(L, isLooping);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isLooping on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_isLooping, pushing playOnAwake as a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_playOnAwake(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool playOnAwake = ((VideoImage)obj).playOnAwake;
			LuaDLL.lua_pushboolean(L, playOnAwake);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index playOnAwake on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int value as a Lua integer, returning one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ratioVal(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int ratioVal = ((VideoImage)obj).ratioVal;
			LuaDLL.lua_pushinteger(L, ratioVal);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ratioVal on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_ratioVal for audioCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_audioCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int audioCount = ((VideoImage)obj).audioCount;
			LuaDLL.lua_pushinteger(L, audioCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index audioCount on a nil value");
		}
	}

	/// <summary>
	/// Setters read the new value from slot 2. A nil instance passes the cast as null and only
	/// fails at the assignment, after the value has been checked. Returns 0 as nothing is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isLooping(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VideoImage videoImage = (VideoImage)obj;
			bool isLooping = LuaDLL.luaL_checkboolean(L, 2);
			videoImage.isLooping = isLooping;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isLooping on a nil value");
		}
	}

	/// <summary>
	/// Same as set_isLooping, with a boolean checked from slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_playOnAwake(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VideoImage videoImage = (VideoImage)obj;
			bool playOnAwake = LuaDLL.luaL_checkboolean(L, 2);
			videoImage.playOnAwake = playOnAwake;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index playOnAwake on a nil value");
		}
	}

	/// <summary>
	/// A fractional value is truncated toward zero, so -1.5 is stored as -1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ratioVal(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VideoImage videoImage = (VideoImage)obj;
			int ratioVal = (int)LuaDLL.luaL_checknumber(L, 2);
			videoImage.ratioVal = ratioVal;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ratioVal on a nil value");
		}
	}

	/// <summary>
	/// Same as set_ratioVal; the count is truncated to int before assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_audioCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			VideoImage videoImage = (VideoImage)obj;
			int audioCount = (int)LuaDLL.luaL_checknumber(L, 2);
			videoImage.audioCount = audioCount;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index audioCount on a nil value");
		}
	}
}
