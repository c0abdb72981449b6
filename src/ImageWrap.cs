/*
 * Exposes the Image class to Lua through the ToLua binding layer. Register declares Image as a Lua
 * class deriving from SimpleComponent and maps each Lua name to a static callback. Each callback
 * reads its arguments off the Lua stack, with slot 1 holding the Image for methods and properties.
 * It converts them to C# values, calls the matching Image member and returns how many values it
 * pushed back. Exceptions inside a callback become Lua errors through toluaL_exception instead of
 * escaping into native code. Register has to run on the LuaState before Lua scripts can reach
 * Image.
 */
using System;
using LuaInterface;

public class ImageWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Image), typeof(SimpleComponent), null);
		L.RegFunction("setUrl", setUrl);
		L.RegFunction("setUVRect", setUVRect);
		L.RegFunction("addLoadCompleteFun", addLoadCompleteFun);
		L.RegFunction("removeLoadCompleteFun", removeLoadCompleteFun);
		L.RegFunction("clearRes", clearRes);
		L.RegFunction("setShader", setShader);
		L.RegFunction("setRoundSize", setRoundSize);
		// New maps to _CreateImage, so Lua builds instances with Image.New(gameObject).
		L.RegFunction("New", _CreateImage);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("resetBgSize", get_resetBgSize, set_resetBgSize);
		// No getter is registered for imgTypeNum, so Lua can only assign it, while url below gets
		// only a getter and is read-only.
		L.RegVar("imgTypeNum", null, set_imgTypeNum);
		L.RegVar("url", get_url, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method so native Lua can call it as a function pointer under
	/// ahead-of-time builds such as IL2CPP.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateImage(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a single GameObject argument is accepted; any other count, including zero,
			// raises a Lua error naming Image.New.
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				Image obj = new Image(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Image.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setUrl(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by argument count, self included: 2 calls setUrl(url), 3 adds
			// an int, and 4 adds an int and a bool; any other count raises a Lua error.
			if (count == 2)
			{
				Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				obj.setUrl(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				// The int cast truncates the Lua number toward zero, so 2.7 arrives as 2.
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				obj.setUrl(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.setUrl(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Image.setUrl");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setUVRect(IntPtr L)
	{
		try
		{
			// CheckArgsCount rejects any call that is not exactly self plus one Vector4.
			ToLua.CheckArgsCount(L, 2);
			Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
			UnityEngine.Vector4 arg0 = ToLua.ToVector4(L, 2);
			obj.setUVRect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addLoadCompleteFun(IntPtr L)
	{
		try
		{
			// removeLoadCompleteFun below takes the same table and function pair as this method.
			ToLua.CheckArgsCount(L, 3);
			Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addLoadCompleteFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int removeLoadCompleteFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.removeLoadCompleteFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int clearRes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.clearRes(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setShader(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.setShader(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setRoundSize(IntPtr L)
	{
		try
		{
			// Expects self plus four numbers: the first is truncated to int and the other three
			// are narrowed to float.
			ToLua.CheckArgsCount(L, 5);
			Image obj = (Image)ToLua.CheckObject<Image>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			obj.setRoundSize(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_resetBgSize(IntPtr L)
	{
		// o is declared outside the try so the catch can hand whatever was read to
		// toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			// Unlike the methods, properties use ToObject instead of CheckObject. A nil receiver
			// casts to null and fails on member access, and a wrong type fails the cast; either
			// exception lands in the catch.
			o = ToLua.ToObject(L, 1);
			Image obj = (Image)o;
			System.Boolean ret = obj.resetBgSize;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resetBgSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_url(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Image obj = (Image)o;
			System.String ret = obj.url;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index url on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_resetBgSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Image obj = (Image)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.resetBgSize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index resetBgSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_imgTypeNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Image obj = (Image)o;
			// Truncated to int, like the other numeric arguments in this class.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.imgTypeNum = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index imgTypeNum on a nil value");
		}
	}
}
