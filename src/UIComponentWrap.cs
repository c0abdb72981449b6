/*
 * Exposes UIComponent to Lua through ToLua: Register declares it as a subclass of DisplayObject
 * and binds a constructor, three methods, read-only width and height, and a read-write color. Each
 * callback reads its arguments from the Lua stack, returns how many values it pushed, and turns
 * any C# exception into a Lua error through toluaL_exception instead of letting it reach native
 * code.
 */
using System;
using LuaInterface;

public class UIComponentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIComponent), typeof(DisplayObject), null);
		L.RegFunction("SetDimensions", new LuaCSFunction(UIComponentWrap.SetDimensions));
		L.RegFunction("setGray", new LuaCSFunction(UIComponentWrap.setGray));
		L.RegFunction("dispose", new LuaCSFunction(UIComponentWrap.dispose));
		L.RegFunction("New", new LuaCSFunction(UIComponentWrap._CreateUIComponent));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A null setter makes width and height read-only from Lua.
		L.RegVar("width", new LuaCSFunction(UIComponentWrap.get_width), null);
		L.RegVar("height", new LuaCSFunction(UIComponentWrap.get_height), null);
		L.RegVar("color", new LuaCSFunction(UIComponentWrap.get_color), new LuaCSFunction(UIComponentWrap.set_color));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a callback on ahead-of-time
	/// compiled platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIComponent(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Only the one-argument form is accepted; any other argument count raises a Lua error
			// naming UIComponent.New.
			if (num == 1)
			{
				UnityEngine.GameObject go = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UIComponent obj = new UIComponent(go);
				ToLua.PushObject(L, obj);
				result = 1;
				return result;
			}
			result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UIComponent.New");
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDimensions(IntPtr L)
	{
		int result;
		try
		{
			// Expects self, width and height; the numbers are truncated to int, so 10.9 becomes
			// 10.
			ToLua.CheckArgsCount(L, 3);
			UIComponent uIComponent = (UIComponent)ToLua.CheckObject<UIComponent>(L, 1);
			int w = (int)LuaDLL.luaL_checknumber(L, 2);
			int h = (int)LuaDLL.luaL_checknumber(L, 3);
			uIComponent.SetDimensions(w, h);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setGray(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIComponent uIComponent = (UIComponent)ToLua.CheckObject<UIComponent>(L, 1);
			bool state = LuaDLL.luaL_checkboolean(L, 2);
			uIComponent.setGray(state);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int dispose(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIComponent uIComponent = (UIComponent)ToLua.CheckObject<UIComponent>(L, 1);
			uIComponent.dispose();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_width(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// ToObject does no type check, so a nil or non-UIComponent value throws on the cast or
			// member access, and the catch reports it with the nil-index message.
			obj = ToLua.ToObject(L, 1);
			int val = ((UIComponent)obj).width;
			LuaDLL.lua_pushinteger(L, val);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index width on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_height(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int val = ((UIComponent)obj).height;
			LuaDLL.lua_pushinteger(L, val);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index height on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_color(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Color o = ((UIComponent)obj).color;
			ToLua.Push(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_color(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UIComponent uIComponent = (UIComponent)obj;
			// Argument 2 is converted to a Unity Color and assigned; the call returns 0 because a
			// setter pushes nothing.
			UnityEngine.Color color = ToLua.ToColor(L, 2);
			uIComponent.color = color;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
		return result;
	}
}
