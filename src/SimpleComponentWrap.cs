/*
 * Binds SimpleComponent to Lua as a subclass of UIComponent. Register maps its methods and
 * properties to the static callbacks below, each of which reads slot 1 as the SimpleComponent and
 * later slots as arguments before calling the matching member. Methods check the exact argument
 * count first, while property accessors cast whatever slot 1 holds and report a nil-index message
 * when that fails. Some properties are one-way: alpha, color and colorStr have only setters, and
 * uiwidget, width and height have only getters.
 */
using System;
using LuaInterface;

public class SimpleComponentWrap
{
	public static void Register(LuaState L)
	{
		// Naming UIComponent as the base lets Lua look up members registered for UIComponent on a
		// SimpleComponent value.
		L.BeginClass(typeof(SimpleComponent), typeof(UIComponent));
		L.RegFunction("checkBounds", checkBounds);
		L.RegFunction("SetDimensions", SetDimensions);
		L.RegFunction("setDepth", setDepth);
		L.RegFunction("addClickFuntion", addClickFuntion);
		L.RegFunction("addMouseUpFuntion", addMouseUpFuntion);
		L.RegFunction("removeClickFuntion", removeClickFuntion);
		L.RegFunction("removeMouseUpFuntion", removeMouseUpFuntion);
		L.RegFunction("clearListener", clearListener);
		L.RegFunction("setGray", setGray);
		L.RegFunction("New", _CreateSimpleComponent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("widget", get_widget, set_widget);
		L.RegVar("clickScale", get_clickScale, set_clickScale);
		L.RegVar("pivot", get_pivot, set_pivot);
		// A null getter makes alpha write-only, so Lua cannot read back the value it set.
		L.RegVar("alpha", null, set_alpha);
		L.RegVar("uiwidget", get_uiwidget, null);
		L.RegVar("mouseEnable", get_mouseEnable, set_mouseEnable);
		L.RegVar("width", get_width, null);
		L.RegVar("height", get_height, null);
		L.RegVar("color", null, set_color);
		L.RegVar("colorStr", null, set_colorStr);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSimpleComponent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The constructor needs exactly one argument, a GameObject in slot 1; any other count
			// raises a Lua error naming SimpleComponent.New.
			if (count == 1)
			{
				// CheckObject raises a Lua error when slot 1 is not a GameObject, before the
				// constructor runs.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				SimpleComponent obj = new SimpleComponent(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SimpleComponent.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkBounds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// For methods, slot 1 is the component itself, as passed by Lua's colon call, so the
			// arguments start at slot 2.
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			// ToVector3 converts the Lua vector in slot 2 for the bounds test, and the resulting
			// bool is pushed as the single return value.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			bool o = obj.checkBounds(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDimensions(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			// Width and height are truncated toward zero: SetDimensions(100.8, 50.2) calls
			// SetDimensions(100, 50).
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetDimensions(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			// Depth is truncated the same way, so 3.9 becomes 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setDepth(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addClickFuntion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			// The listener is passed as a table and a function together. CheckArgsCount requires
			// both, so a call that passes only the function raises a Lua error.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addClickFuntion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addMouseUpFuntion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addMouseUpFuntion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeClickFuntion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			// Removal takes the same table and function pair that was given to addClickFuntion.
			obj.removeClickFuntion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeMouseUpFuntion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.removeMouseUpFuntion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearListener(IntPtr L)
	{
		try
		{
			// clearListener takes only the component, so any extra argument is an error.
			ToLua.CheckArgsCount(L, 1);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			obj.clearListener();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setGray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			SimpleComponent obj = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 1);
			// The gray flag must be a Lua boolean in slot 2.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setGray(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_widget(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever slot 1 held to
		// toluaL_exception, together with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 is nil, obj is null and reading widget throws; the catch then reports the
			// failure as indexing widget on a nil value.
			SimpleComponent obj = (SimpleComponent)o;
			UIWidget ret = obj.widget;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index widget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clickScale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			bool ret = obj.clickScale;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pivot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			UIWidget.Pivot ret = obj.pivot;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pivot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiwidget(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			UIWidget ret = obj.uiwidget;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiwidget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_mouseEnable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			bool ret = obj.mouseEnable;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mouseEnable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_width(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			int ret = obj.width;
			// width and height are pushed as Lua integers and have no setters here; SetDimensions
			// is the bound way to change them.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_height(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			int ret = obj.height;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index height on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_widget(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			// The new widget must be a UIWidget. CheckObject raises a Lua error otherwise, and the
			// old widget stays in place.
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 2);
			obj.widget = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index widget on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickScale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.clickScale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_pivot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			// The pivot arrives as a boxed UIWidget.Pivot enum value, and the cast unboxes it.
			UIWidget.Pivot arg0 = (UIWidget.Pivot)ToLua.CheckObject(L, 2, typeof(UIWidget.Pivot));
			obj.pivot = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pivot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_alpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			// alpha is read as a Lua number and narrowed from double to float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.alpha = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index alpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_mouseEnable(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.mouseEnable = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mouseEnable on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_color(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			// color is converted from a Lua Color value by ToColor, while colorStr below takes a
			// string; both are write-only.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.color = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_colorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SimpleComponent obj = (SimpleComponent)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.colorStr = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorStr on a nil value");
		}
	}
}
