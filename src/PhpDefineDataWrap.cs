/*
 * Binds PhpDefineData to Lua through ToLua. Register declares the class, its methods, a
 * constructor and getter/setter pairs for its fields, and each static callback runs when Lua
 * touches the matching name. Every callback reads the Lua stack of state L, with the instance at
 * index 1 and any value at index 2, and returns how many results it pushed. Exceptions must not
 * cross into native Lua code, so every catch turns them into a Lua error through toluaL_exception.
 * Register must run before Lua code uses PhpDefineData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class PhpDefineDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every registration goes into the class table opened here, and EndClass closes it, so a
		// new member must be added between the two calls.
		L.BeginClass(typeof(PhpDefineData), typeof(System.Object), null);
		L.RegFunction("initDefaultData", new LuaCSFunction(initDefaultData));
		L.RegFunction("decodeFromServer", new LuaCSFunction(decodeFromServer));
		L.RegFunction("setColorStr", new LuaCSFunction(setColorStr));
		L.RegFunction("getRechargeItemsStr", new LuaCSFunction(getRechargeItemsStr));
		// "New" is the name Lua scripts call to construct an instance, e.g. PhpDefineData.New().
		L.RegFunction("New", new LuaCSFunction(_CreatePhpDefineData));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so reads of the field and assignments to it
		// from Lua both go through the callbacks below.
		L.RegVar("bTishenServer", new LuaCSFunction(get_bTishenServer), new LuaCSFunction(set_bTishenServer));
		L.RegVar("bPhpDataInit", new LuaCSFunction(get_bPhpDataInit), new LuaCSFunction(set_bPhpDataInit));
		L.RegVar("bResPathInit", new LuaCSFunction(get_bResPathInit), new LuaCSFunction(set_bResPathInit));
		L.RegVar("tishenServerAesPw", new LuaCSFunction(get_tishenServerAesPw), new LuaCSFunction(set_tishenServerAesPw));
		L.RegVar("color", new LuaCSFunction(get_color), new LuaCSFunction(set_color));
		L.RegVar("sdk_login_bg", new LuaCSFunction(get_sdk_login_bg), new LuaCSFunction(set_sdk_login_bg));
		L.RegVar("login_bg", new LuaCSFunction(get_login_bg), new LuaCSFunction(set_login_bg));
		L.RegVar("loading_screens", new LuaCSFunction(get_loading_screens), new LuaCSFunction(set_loading_screens));
		L.RegVar("recharge_style", new LuaCSFunction(get_recharge_style), new LuaCSFunction(set_recharge_style));
		L.RegVar("recharge_items", new LuaCSFunction(get_recharge_items), new LuaCSFunction(set_recharge_items));
		L.RegVar("no_func_open_tips", new LuaCSFunction(get_no_func_open_tips), new LuaCSFunction(set_no_func_open_tips));
		L.RegVar("config_replace", new LuaCSFunction(get_config_replace), new LuaCSFunction(set_config_replace));
		L.RegVar("hue", new LuaCSFunction(get_hue), new LuaCSFunction(set_hue));
		L.RegVar("saturation", new LuaCSFunction(get_saturation), new LuaCSFunction(set_saturation));
		L.RegVar("bright", new LuaCSFunction(get_bright), new LuaCSFunction(set_bright));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback from native Lua code, which ahead-of-time
	/// compiled platforms such as iOS need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreatePhpDefineData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count. PhpDefineData.New() sees 0 and pushes one new
			// object. PhpDefineData:New() passes the class table as an argument, sees 1 and raises
			// an error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				PhpDefineData obj = new PhpDefineData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PhpDefineData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int initDefaultData(IntPtr L)
	{
		try
		{
			// Exactly one argument, the instance, is accepted. CheckObject raises a Lua error if
			// it is not a PhpDefineData. The return of 0 means nothing is pushed.
			ToLua.CheckArgsCount(L, 1);
			PhpDefineData obj = (PhpDefineData)ToLua.CheckObject(L, 1, typeof(PhpDefineData));
			obj.initDefaultData();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int decodeFromServer(IntPtr L)
	{
		try
		{
			// Picks between the two decodeFromServer overloads by the type of argument 2: a string
			// is tested first, then a Dictionary<string,object> object. The count must be 2
			// because the instance itself is argument 1.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				PhpDefineData obj = (PhpDefineData)ToLua.CheckObject(L, 1, typeof(PhpDefineData));
				string arg0 = ToLua.ToString(L, 2);
				obj.decodeFromServer(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Dictionary<string, object>>(L, 2))
			{
				PhpDefineData obj = (PhpDefineData)ToLua.CheckObject(L, 1, typeof(PhpDefineData));
				Dictionary<string,object> arg0 = (Dictionary<string,object>)ToLua.ToObject(L, 2);
				obj.decodeFromServer(arg0);
				return 0;
			}
			else
			{
				// Any other shape raises an error naming the method, e.g. obj:decodeFromServer()
				// with no argument or with a number.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: PhpDefineData.decodeFromServer");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setColorStr(IntPtr L)
	{
		try
		{
			// Needs the instance and a string. CheckString raises a Lua error when argument 2 is
			// not a string, before setColorStr runs.
			ToLua.CheckArgsCount(L, 2);
			PhpDefineData obj = (PhpDefineData)ToLua.CheckObject(L, 1, typeof(PhpDefineData));
			string arg0 = ToLua.CheckString(L, 2);
			obj.setColorStr(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getRechargeItemsStr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PhpDefineData obj = (PhpDefineData)ToLua.CheckObject(L, 1, typeof(PhpDefineData));
			// The C# string result is pushed onto the stack, and returning 1 tells Lua that one
			// value comes back.
			string o = obj.getRechargeItemsStr();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bTishenServer(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was found at index 1 to
		// toluaL_exception, together with a message naming the field.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// When index 1 is nil, o is null and reading the field throws, which the catch reports
			// as indexing a nil value. Any other type at index 1 makes the cast throw
			// InvalidCastException, which the same catch handles.
			PhpDefineData obj = (PhpDefineData)o;
			bool ret = obj.bTishenServer;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bTishenServer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bPhpDataInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			bool ret = obj.bPhpDataInit;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bPhpDataInit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bResPathInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			bool ret = obj.bResPathInit;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bResPathInit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_tishenServerAesPw(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// String fields go back through lua_pushstring, one result.
			string ret = obj.tishenServerAesPw;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tishenServerAesPw on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_color(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// Color uses ToLua.Push's Color overload rather than a primitive Lua push.
			UnityEngine.Color ret = obj.color;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sdk_login_bg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			string ret = obj.sdk_login_bg;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sdk_login_bg on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_login_bg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			string ret = obj.login_bg;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index login_bg on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loading_screens(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// Lists go back as C# objects through PushSealed; they are not rebuilt as Lua tables.
			List<string> ret = obj.loading_screens;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loading_screens on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_recharge_style(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			int ret = obj.recharge_style;
			// Integer fields use lua_pushinteger, while saturation and bright use lua_pushnumber.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index recharge_style on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_recharge_items(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			List<int> ret = obj.recharge_items;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index recharge_items on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_no_func_open_tips(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			int ret = obj.no_func_open_tips;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index no_func_open_tips on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_config_replace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			int ret = obj.config_replace;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index config_replace on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hue(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			int ret = obj.hue;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hue on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_saturation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// A float is widened to a Lua number, so 0.1f arrives as about 0.1000000015, not
			// exactly 0.1.
			float ret = obj.saturation;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index saturation on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bright(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			float ret = obj.bright;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bright on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bTishenServer(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters take the instance from index 1 and the new value from index 2. They return 0
			// because an assignment yields no result to Lua.
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// Argument 2 must be a Lua boolean. nil or a number raises a type error before the
			// field changes.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.bTishenServer = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bTishenServer on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bPhpDataInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.bPhpDataInit = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bPhpDataInit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bResPathInit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.bResPathInit = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bResPathInit on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_tishenServerAesPw(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// The field is assigned only after CheckString succeeds, so a failed check leaves the
			// earlier value in place.
			string arg0 = ToLua.CheckString(L, 2);
			obj.tishenServerAesPw = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tishenServerAesPw on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_color(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// color is the one setter that reads its value with ToColor instead of a Check call.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.color = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sdk_login_bg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.sdk_login_bg = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sdk_login_bg on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_login_bg(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.login_bg = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index login_bg on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loading_screens(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// CheckObject requires a List<string> object at index 2, and a plain Lua table does
			// not satisfy it. Lua code has to pass a list that came from C#, such as the one the
			// getter returns.
			List<string> arg0 = (List<string>)ToLua.CheckObject(L, 2, typeof(List<string>));
			obj.loading_screens = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loading_screens on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_recharge_style(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// The int cast truncates the Lua number toward zero, e.g. 2.9 stores 2 and -2.9 stores
			// -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.recharge_style = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index recharge_style on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_recharge_items(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// The same rule as loading_screens applies: only a List<int> object passes
			// CheckObject.
			List<int> arg0 = (List<int>)ToLua.CheckObject(L, 2, typeof(List<int>));
			obj.recharge_items = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index recharge_items on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_no_func_open_tips(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// The same truncation applies here: 1.7 stores 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.no_func_open_tips = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index no_func_open_tips on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_config_replace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// A fractional value such as 0.5 truncates to 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.config_replace = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index config_replace on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hue(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// hue is an int field even though saturation and bright are floats, so a hue of 12.8
			// stores 12.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.hue = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hue on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_saturation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// The double from Lua is narrowed to float, which keeps about seven significant
			// digits; e.g. 1.23456789 stores roughly 1.2345679.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.saturation = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index saturation on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bright(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			PhpDefineData obj = (PhpDefineData)o;
			// bright is narrowed to float in the same way as saturation.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.bright = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bright on a nil value");
		}
	}
}
