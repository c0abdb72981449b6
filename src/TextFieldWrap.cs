/*
 * Exposes TextField to Lua through tolua. Register binds a Lua name to each static callback below.
 * Each callback reads its arguments off the Lua stack, calls the matching TextField member and
 * pushes any result back. Methods expect the TextField itself at stack index 1, so every argument
 * count includes it. Each callback catches every exception and hands it to toluaL_exception, which
 * turns it into a Lua error so it does not cross the native boundary. The int a callback returns
 * is the number of results it pushed: 1 for getters and value-returning methods, 0 for setters and
 * void methods.
 */
using System;
using LuaInterface;

public class TextFieldWrap
{
	public static void Register(LuaState L)
	{
		// Naming SimpleComponent as the base links this class to the base's registration, so
		// members bound there are also reachable from a TextField.
		L.BeginClass(typeof(TextField), typeof(SimpleComponent));
		L.RegFunction("setGray", setGray);
		L.RegFunction("clearListener", clearListener);
		L.RegFunction("addUrlClickFuntion", addUrlClickFuntion);
		L.RegFunction("removeUrlClickFuntion", removeUrlClickFuntion);
		L.RegFunction("getUrlByMousePos", getUrlByMousePos);
		L.RegFunction("lastPrintedSize", lastPrintedSize);
		L.RegFunction("updateNGUIText", updateNGUIText);
		L.RegFunction("setEffectDistance", setEffectDistance);
		// "New" is the Lua-side constructor. "__tostring" uses tolua's shared op_ToString, so
		// tostring() on a TextField gives the C# ToString text.
		L.RegFunction("New", _CreateTextField);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar takes a getter and then a setter. dispathUIClickEvent, text and fontName get
		// both. printedSize and localSize get only a getter. The remaining fields get only a
		// setter, so Lua code can assign them, but this wrapper gives no way to read them back.
		L.RegVar("dispathUIClickEvent", get_dispathUIClickEvent, set_dispathUIClickEvent);
		L.RegVar("printedSize", get_printedSize, null);
		L.RegVar("localSize", get_localSize, null);
		L.RegVar("overflowMethod", null, set_overflowMethod);
		L.RegVar("maxLineCount", null, set_maxLineCount);
		L.RegVar("spacingX", null, set_spacingX);
		L.RegVar("spacingY", null, set_spacingY);
		L.RegVar("text", get_text, set_text);
		L.RegVar("fontName", get_fontName, set_fontName);
		L.RegVar("fontSize", null, set_fontSize);
		L.RegVar("effectStyle", null, set_effectStyle);
		L.RegVar("applyGradient", null, set_applyGradient);
		L.RegVar("gradientTop", null, set_gradientTop);
		L.RegVar("gradientBottom", null, set_gradientBottom);
		L.RegVar("effectColorStr", null, set_effectColorStr);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as a callback from native Lua code, which AOT
	/// builds such as IL2CPP need when a managed method is passed as a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTextField(IntPtr L)
	{
		try
		{
			// The constructor reads the raw stack size instead of calling CheckArgsCount. Exactly
			// one argument, a GameObject, builds a TextField around it. Zero arguments, or two or
			// more, fall through to luaL_throw with the message below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// CheckObject with the type rejects anything at index 1 that is not a GameObject;
				// the resulting error ends in the catch.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				TextField obj = new TextField(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TextField.New");
			}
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
			// CheckArgsCount counts the receiver, so 2 means the TextField plus one boolean, as in
			// tf:setGray(true). The dot form tf.setGray(true) passes only one value and fails the
			// count.
			ToLua.CheckArgsCount(L, 2);
			// CheckObject<TextField> rejects a receiver of any other type before any member is
			// touched.
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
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
	static int clearListener(IntPtr L)
	{
		try
		{
			// Only the receiver is expected, because clearListener takes no Lua arguments.
			ToLua.CheckArgsCount(L, 1);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			obj.clearListener();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addUrlClickFuntion(IntPtr L)
	{
		try
		{
			// Three stack slots are expected: the receiver, a Lua table at 2 and a Lua function at
			// 3. The table and function are passed on to TextField as LuaTable and LuaFunction
			// references.
			ToLua.CheckArgsCount(L, 3);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addUrlClickFuntion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeUrlClickFuntion(IntPtr L)
	{
		try
		{
			// This has the same shape as addUrlClickFuntion. The table and function go straight to
			// TextField's removeUrlClickFuntion.
			ToLua.CheckArgsCount(L, 3);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.removeUrlClickFuntion(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getUrlByMousePos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			string o = obj.getUrlByMousePos();
			// lua_pushstring puts the returned string on the stack, and returning 1 tells Lua that
			// one result is waiting.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int lastPrintedSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			// CheckString requires a string at index 2. The Vector2 result is pushed with
			// ToLua.Push as a Lua-side Vector2.
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Vector2 o = obj.lastPrintedSize(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateNGUIText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			obj.updateNGUIText();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setEffectDistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TextField obj = (TextField)ToLua.CheckObject<TextField>(L, 1);
			// Both offsets arrive as Lua numbers (doubles) and are narrowed to float before
			// setEffectDistance.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.setEffectDistance(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dispathUIClickEvent(IntPtr L)
	{
		// o is declared outside the try so the catch can pass toluaL_exception whatever ToObject
		// returned. The "attempt to index … on a nil value" message covers the case where that
		// receiver was nil.
		object o = null;

		try
		{
			// ToObject does no type check. A receiver of the wrong type surfaces as an
			// InvalidCastException on the cast below and goes to the catch.
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			bool ret = obj.dispathUIClickEvent;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dispathUIClickEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_printedSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// printedSize has no setter registered, so Lua can only read it; localSize below works
			// the same way.
			UnityEngine.Vector2 ret = obj.printedSize;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index printedSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_localSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			UnityEngine.Vector2 ret = obj.localSize;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index localSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			string ret = obj.text;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fontName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			string ret = obj.fontName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fontName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dispathUIClickEvent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// luaL_checkboolean requires a boolean at index 2 before the flag is assigned.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.dispathUIClickEvent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dispathUIClickEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_overflowMethod(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// The value at index 2 must be a UILabel.Overflow enum object. CheckObject returns it
			// boxed, and the cast unboxes it.
			UILabel.Overflow arg0 = (UILabel.Overflow)ToLua.CheckObject(L, 2, typeof(UILabel.Overflow));
			obj.overflowMethod = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index overflowMethod on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_maxLineCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// The int cast truncates the Lua number toward zero, so 2.9 sets 2 and -1.5 sets -1.
			// This holds for every int setter in this class.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.maxLineCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maxLineCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spacingX(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.spacingX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spacingX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spacingY(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.spacingY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spacingY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_text(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// CheckString reads the new text at index 2. text is one of the three fields with both
			// a getter and a setter.
			string arg0 = ToLua.CheckString(L, 2);
			obj.text = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fontName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.fontName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fontName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fontSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// fontSize, effectStyle and applyGradient are all ints cast from Lua numbers, with the
			// same truncation as maxLineCount.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.fontSize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fontSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effectStyle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.effectStyle = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectStyle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_applyGradient(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// applyGradient is an int, not a boolean, so Lua must pass a number; passing true
			// fails luaL_checknumber.
			obj.applyGradient = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index applyGradient on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gradientTop(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			// Gradient colours arrive as strings and are passed unchanged; gradientBottom and
			// effectColorStr take strings the same way.
			string arg0 = ToLua.CheckString(L, 2);
			obj.gradientTop = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gradientTop on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_gradientBottom(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.gradientBottom = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gradientBottom on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_effectColorStr(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TextField obj = (TextField)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.effectColorStr = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectColorStr on a nil value");
		}
	}
}
