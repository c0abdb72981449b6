/*
 * Exposes ImageManager to Lua through ToLua, registering a singleton accessor, a zero-argument
 * constructor and three instance methods. Each callback validates the Lua stack, calls the method
 * and pushes any result, and any thrown exception is turned into a Lua error.
 */
using System;
using LuaInterface;

public class ImageManagerWrap
{
	public static void Register(LuaState L)
    {
		L.BeginClass(typeof(ImageManager), typeof(System.Object));
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("checkImgNew", checkImgNew);
		L.RegFunction("checkImg", checkImg);
		L.RegFunction("cutImage", cutImage);
		L.RegFunction("New", _CreateImageManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateImageManager(IntPtr L)
    {
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Passing any argument to ImageManager.New makes the call fail through luaL_throw
			// instead of constructing an instance.
			if (count == 0)
			{
				ImageManager obj = new ImageManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ImageManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 0);
			ImageManager o = ImageManager.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkImgNew(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Slot 1 holds the receiver and slot 2 the string argument. checkImgNew returns
			// nothing, so the callback pushes no value.
			ImageManager obj = (ImageManager)ToLua.CheckObject<ImageManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.checkImgNew(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkImg(IntPtr L)
    {
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ImageManager obj = (ImageManager)ToLua.CheckObject<ImageManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// checkImg's int is pushed as a Lua integer, which gives Lua one return value.
			int o = obj.checkImg(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int cutImage(IntPtr L)
    {
		try
		{
			// Eight slots are read: the receiver, one string and six numbers. The int cast
			// truncates each number toward zero, so 10.8 is passed as 10.
			ToLua.CheckArgsCount(L, 8);
			ImageManager obj = (ImageManager)ToLua.CheckObject<ImageManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			byte[] o = obj.cutImage(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			// ToLua.Push hands the returned byte array back to Lua as a single value.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
