/*
 * Exposes the `Button` UI class to Lua scripts through the ToLua binding layer. `Register`
 * declares `Button` as a Lua class derived from `UIComponent` and binds each Lua-visible name to
 * one of the static callbacks below. Each callback reads its arguments from the Lua stack, with
 * the Button at index 1, and calls the matching `Button` member. It returns how many values it
 * pushed back: 0 for setters and methods, 1 for getters and the constructor. Any exception is
 * turned into a Lua error by `toluaL_exception`, so it never crosses back into native Lua code.
 */
using System;
using LuaInterface;

public class ButtonWrap
{
	/// <summary>
	/// Must run between the Lua state's binding setup calls so that `BeginClass`/`EndClass` pair
	/// correctly; every name registered in between lands on the `Button` metatable, and missing
	/// members fall back to `UIComponent`.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Button), typeof(UIComponent), null);
		L.RegFunction("setGray", new LuaCSFunction(setGray));
		L.RegFunction("SetDimensions", new LuaCSFunction(SetDimensions));
		L.RegFunction("setBtnEnable", new LuaCSFunction(setBtnEnable));
		L.RegFunction("setMouseEnable", new LuaCSFunction(setMouseEnable));
		L.RegFunction("setStyle", new LuaCSFunction(setStyle));
		L.RegFunction("setDepth", new LuaCSFunction(setDepth));
		L.RegFunction("addClickFuntion", new LuaCSFunction(addClickFuntion));
		L.RegFunction("removeClickFuntion", new LuaCSFunction(removeClickFuntion));
		L.RegFunction("setDisableTime", new LuaCSFunction(setDisableTime));
		// `New` is the Lua-side constructor, called as `Button.New(gameObject)`.
		L.RegFunction("New", _CreateButton);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// `name` is the only member registered with both a getter and a setter.
		L.RegVar("name", new LuaCSFunction(get_name), new LuaCSFunction(set_name));
		L.RegVar("txt", new LuaCSFunction(get_txt), null);
		// `fontSize`, `label` and `color` have no getter, so Lua code can assign them but not read
		// them back.
		L.RegVar("fontSize", null, new LuaCSFunction(set_fontSize));
		L.RegVar("label", null, new LuaCSFunction(set_label));
		L.RegVar("color", null, new LuaCSFunction(set_color));
		// `width` and `height` are read-only from Lua; resizing goes through `SetDimensions`.
		L.RegVar("width", new LuaCSFunction(get_width), null);
		L.RegVar("height", new LuaCSFunction(get_height), null);
		L.EndClass();
	}

	/// <summary>
	/// Accepts exactly one argument, a `GameObject`, and wraps it in a new `Button`. Any other
	/// argument count raises the Lua error below, and a non-GameObject argument makes `CheckObject`
	/// fail.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int _CreateButton(IntPtr L)
	{
		int result;
		try
		{
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				UnityEngine.GameObject obj = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				Button o = new Button(obj);
				ToLua.PushObject(L, o);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Button.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The argument count includes the Button itself, so 2 means one real argument, as in a colon
	/// call `btn:setGray(true)`. A non-boolean second argument fails `luaL_checkboolean`.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int setGray(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			bool gray = LuaDLL.luaL_checkboolean(L, 2);
			button.setGray(gray);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Lua numbers are doubles, and the `(int)` casts truncate toward zero:
	/// `btn:SetDimensions(120.9, -3.7)` becomes width 120, height -3. No range check is made here.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int SetDimensions(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			int height = (int)LuaDLL.luaL_checknumber(L, 3);
			button.SetDimensions(width, height);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int setBtnEnable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			bool enable = LuaDLL.luaL_checkboolean(L, 2);
			button.setBtnEnable(enable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int setMouseEnable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			bool enable = LuaDLL.luaL_checkboolean(L, 2);
			button.setMouseEnable(enable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The style number is truncated to an int before being passed on, so 2.5 becomes style 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int setStyle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			int val = (int)LuaDLL.luaL_checknumber(L, 2);
			button.setStyle(val);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Depth is truncated the same way, so 7.9 becomes depth 7.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int setDepth(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			button.setDepth(value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes a Lua table and a Lua function, three stack slots counting the Button. Both are handed
	/// to `Button.addClickFuntion` unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int addClickFuntion(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			LuaTable go = ToLua.CheckLuaTable(L, 2);
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			button.addClickFuntion(go, luaFunction);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes the same table-and-function pair as `addClickFuntion`; `Button.removeClickFuntion`
	/// receives the pair as given.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int removeClickFuntion(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			LuaTable go = ToLua.CheckLuaTable(L, 2);
			LuaFunction luaFunction = ToLua.CheckLuaFunction(L, 3);
			button.removeClickFuntion(go, luaFunction);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Seconds stay fractional here: the value is narrowed from double to float, not truncated, so
	/// 0.25 stays 0.25.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int setDisableTime(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Button button = (Button)ToLua.CheckObject<Button>(L, 1);
			float seconds = (float)LuaDLL.luaL_checknumber(L, 2);
			button.setDisableTime(seconds);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Property callbacks use `ToObject` rather than `CheckObject`, so the type is not checked up
	/// front. A nil or non-Button self fails at the cast or member access inside the try, and the
	/// catch reports it with the "attempt to index … on a nil value" message and the target it got.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_name(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			string name = ((Button)target).name;
			LuaDLL.lua_pushstring(L, name);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index name on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_txt(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			// The `TextField` is pushed as a userdata object, so Lua gets a handle to it rather
			// than a copy of its text.
			TextField txt = ((Button)target).txt;
			ToLua.PushObject(L, txt);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index txt on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_width(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			int width = ((Button)target).width;
			// `width` and `height` are pushed as Lua integers.
			LuaDLL.lua_pushinteger(L, width);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index width on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_height(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			int height = ((Button)target).height;
			LuaDLL.lua_pushinteger(L, height);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index height on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_name(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			Button button = (Button)target;
			// `CheckString` raises a Lua error if the new name is not a string.
			string name = ToLua.CheckString(L, 2);
			button.name = name;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index name on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_fontSize(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			Button button = (Button)target;
			// The assigned font size is truncated to an int, so 14.6 becomes 14.
			int fontSize = (int)LuaDLL.luaL_checknumber(L, 2);
			button.fontSize = fontSize;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index fontSize on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_label(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			Button button = (Button)target;
			string label = ToLua.CheckString(L, 2);
			button.label = label;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index label on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int set_color(IntPtr L)
	{
		object target = null;
		int result;
		try
		{
			target = ToLua.ToObject(L, 1);
			Button button = (Button)target;
			// `ToColor` converts the Lua value at index 2 into a `UnityEngine.Color` before it is
			// assigned.
			UnityEngine.Color color = ToLua.ToColor(L, 2);
			button.color = color;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, target, "attempt to index color on a nil value");
		}
		return result;
	}
}
