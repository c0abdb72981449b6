/*
 * Exposes ProgressBar to Lua through ToLua. Register declares the class, derived from UIComponent,
 * and binds each Lua-visible name to one static callback here. Each method callback follows the
 * same path: it checks the argument count and takes the ProgressBar from stack slot 1, the
 * colon-call receiver. It then converts the remaining slots to C# values, calls the same-named
 * ProgressBar member and returns how many results it pushed. An exception raised along the way
 * becomes a Lua error through toluaL_exception instead of crossing back into the native Lua
 * runtime. Register must run on a LuaState before scripts touch ProgressBar.
 */
using System;
using LuaInterface;

public class ProgressBarWrap
{
	public static void Register(LuaState L)
	{
		// Passing UIComponent as the base lets Lua find members that are not registered below
		// through the UIComponent registration.
		L.BeginClass(typeof(ProgressBar), typeof(UIComponent));
		L.RegFunction("setDepth", setDepth);
		// The Lua name is the C# method name as spelled, so scripts must call setBgSacle and
		// setBarSacle with that exact spelling.
		L.RegFunction("setBgSacle", setBgSacle);
		L.RegFunction("setBarSacle", setBarSacle);
		L.RegFunction("setBarAtlas", setBarAtlas);
		L.RegFunction("setText", setText);
		L.RegFunction("setBarBgAtlas", setBarBgAtlas);
		L.RegFunction("setBarOffset", setBarOffset);
		L.RegFunction("setNumTxtOffset", setNumTxtOffset);
		L.RegFunction("setNumTxtSize", setNumTxtSize);
		L.RegFunction("setBarPosOffset", setBarPosOffset);
		L.RegFunction("SetDimensions", SetDimensions);
		L.RegFunction("createSlider", createSlider);
		L.RegFunction("addSlidingFun", addSlidingFun);
		L.RegFunction("removeSlidingFun", removeSlidingFun);
		L.RegFunction("addSlideEndFun", addSlideEndFun);
		L.RegFunction("removeSlideEndFun", removeSlideEndFun);
		L.RegFunction("setMaxValue", setMaxValue);
		L.RegFunction("setPercent", setPercent);
		L.RegFunction("setValue", setValue);
		// Lua creates instances with ProgressBar.New(gameObject); the name maps to
		// _CreateProgressBar rather than to a method of the same name.
		L.RegFunction("New", _CreateProgressBar);
		// Makes Lua's tostring on a ProgressBar go through ToLua's op_ToString helper.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// txt is given a getter and no setter, and color the reverse, so from Lua txt can only be
		// read and color only assigned.
		L.RegVar("txt", get_txt, null);
		L.RegVar("color", null, set_color);
		// Every RegFunction and RegVar must sit between BeginClass and EndClass to land on the
		// ProgressBar table.
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled platforms such as IL2CPP hand this static method
	/// to native Lua as a callback; every callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateProgressBar(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the one-argument form is accepted: ProgressBar.New(go) builds a bar, while
			// New() or New(go, 1) both end in the ctor error below.
			if (count == 1)
			{
				// CheckObject validates slot 1 against GameObject before the constructor runs.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				ProgressBar obj = new ProgressBar(arg0);
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that the pushed userdata is the single result.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ProgressBar.New");
			}
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error so it surfaces in the calling script; the
			// same catch closes every callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDepth(IntPtr L)
	{
		try
		{
			// The count includes the receiver: bar:setDepth(5) puts bar in slot 1 and 5 in slot 2,
			// giving the required 2.
			ToLua.CheckArgsCount(L, 2);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so 3.7 becomes
			// 3 and -3.7 becomes -3; setValue, setMaxValue and the other int arguments convert the
			// same way.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setDepth(arg0);
			// Returning 0 means nothing is pushed back, so the Lua call yields no value.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBgSacle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.setBgSacle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBarSacle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.setBarSacle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBarAtlas(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.setBarAtlas(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.setText(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBarBgAtlas(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.setBarBgAtlas(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBarOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.setBarOffset(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setNumTxtOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			// These offsets keep fractions: the double from Lua is narrowed to float, not
			// truncated, so 1.5 stays 1.5.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.setNumTxtOffset(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setNumTxtSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.setNumTxtSize(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBarPosOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.setBarPosOffset(arg0, arg1);
			return 0;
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
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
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
	static int createSlider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.createSlider(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addSlidingFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			// Slot 2 must be a Lua table and slot 3 a function; the pair is handed to ProgressBar
			// unchanged, and the remove callbacks take the same pair shape.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addSlidingFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeSlidingFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.removeSlidingFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addSlideEndFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addSlideEndFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeSlideEndFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.removeSlideEndFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMaxValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setMaxValue(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setPercent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			// setPercent is the one value setter that keeps a fraction, reading the number as
			// float, whereas setValue and setMaxValue truncate to int.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.setPercent(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ProgressBar obj = (ProgressBar)ToLua.CheckObject<ProgressBar>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setValue(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_txt(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception along with a message naming txt.
		object o = null;

		try
		{
			// ToObject does not check the type; a non-ProgressBar in slot 1 fails at the cast
			// below and a nil one at reading txt, and both go to the catch.
			o = ToLua.ToObject(L, 1);
			ProgressBar obj = (ProgressBar)o;
			TextField ret = obj.txt;
			// The TextField goes back to Lua as an object, one result.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index txt on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_color(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ProgressBar obj = (ProgressBar)o;
			// Slot 2 is converted with ToColor before the assignment; slot 1 is the receiver.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.color = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
		}
	}
}
