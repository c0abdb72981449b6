/*
 * Exposes CheckBox to Lua scripts through the tolua binding: Register builds a Lua class table
 * with UIComponent as its base and binds each Lua name to one static callback here. Each callback
 * receives the raw Lua state and reads its arguments by stack slot, with slot 1 holding the
 * CheckBox (or, for New, the GameObject). It then calls the matching CheckBox member, pushes any
 * result and returns how many values it pushed. Exceptions are caught inside every callback and
 * turned into Lua errors by toluaL_exception.
 */
using LuaInterface;
using System;

public class CheckBoxWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so every name registered between them
	/// lands on the CheckBox class table, with UIComponent given as its base type.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CheckBox), typeof(UIComponent), null);
		L.RegFunction("setGray", new LuaCSFunction(CheckBoxWrap.setGray));
		L.RegFunction("setBoxEnable", new LuaCSFunction(CheckBoxWrap.setBoxEnable));
		L.RegFunction("addBoxChange", new LuaCSFunction(CheckBoxWrap.addBoxChange));
		L.RegFunction("SetDimensions", new LuaCSFunction(CheckBoxWrap.SetDimensions));
		L.RegFunction("setStyle", new LuaCSFunction(CheckBoxWrap.setStyle));
		L.RegFunction("setDepth", new LuaCSFunction(CheckBoxWrap.setDepth));
		L.RegFunction("New", new LuaCSFunction(CheckBoxWrap._CreateCheckBox));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A number with value 0 on the class table; setStyle reads its style argument as a number,
		// so the constant can be passed there.
		L.RegConstant("CHECKBOX_STYLE1", 0.0);
		// RegVar takes a getter then a setter. A null setter makes txt read-only from Lua, while
		// label and color have a null getter and can only be assigned.
		L.RegVar("txt", new LuaCSFunction(CheckBoxWrap.get_txt), null);
		L.RegVar("seleted", new LuaCSFunction(CheckBoxWrap.get_seleted), new LuaCSFunction(CheckBoxWrap.set_seleted));
		L.RegVar("label", null, new LuaCSFunction(CheckBoxWrap.set_label));
		L.RegVar("color", null, new LuaCSFunction(CheckBoxWrap.set_color));
		L.EndClass();
	}

	/// <summary>
	/// Backs CheckBox.New and requires exactly one stack value, a GameObject, which is wrapped in a
	/// new CheckBox and pushed, so it returns 1. Calling CheckBox:New(go) with a colon puts the
	/// class table in slot 1 and go in slot 2. The top is then 2, so the invalid-arguments error is
	/// raised instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCheckBox(IntPtr L)
	{
		int result;
		try
		{
			if (LuaDLL.lua_gettop(L) == 1)
			{
				CheckBox obj = new CheckBox((UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject)));
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CheckBox.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Needs exactly two stack values, the box and a boolean, as in cb:setGray(true). A wrong count
	/// fails in CheckArgsCount before the box is touched. It returns 0 because nothing is pushed
	/// back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setGray(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CheckBox checkBox = (CheckBox)ToLua.CheckObject<CheckBox>(L, 1);
			bool isGray = LuaDLL.luaL_checkboolean(L, 2);
			checkBox.setGray(isGray);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same two-value shape as setGray: the box, then a boolean that must really be a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setBoxEnable(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CheckBox checkBox = (CheckBox)ToLua.CheckObject<CheckBox>(L, 1);
			bool isEnable = LuaDLL.luaL_checkboolean(L, 2);
			checkBox.setBoxEnable(isEnable);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes three values: the box, a Lua table and a Lua function, e.g. cb:addBoxChange(self,
	/// self.onChange). The table and function are wrapped as LuaTable and LuaFunction and handed on
	/// together.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addBoxChange(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CheckBox checkBox = (CheckBox)ToLua.CheckObject<CheckBox>(L, 1);
			LuaTable self = ToLua.CheckLuaTable(L, 2);
			LuaFunction func = ToLua.CheckLuaFunction(L, 3);
			checkBox.addBoxChange(self, func);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Lua numbers arrive as doubles and are cast to int, which truncates toward zero: 120.9
	/// becomes 120 and -3.5 becomes -3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDimensions(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CheckBox checkBox = (CheckBox)ToLua.CheckObject<CheckBox>(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			int height = (int)LuaDLL.luaL_checknumber(L, 3);
			checkBox.SetDimensions(width, height);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The style is truncated to int like the sizes, so CHECKBOX_STYLE1 arrives as 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setStyle(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CheckBox checkBox = (CheckBox)ToLua.CheckObject<CheckBox>(L, 1);
			int style = (int)LuaDLL.luaL_checknumber(L, 2);
			checkBox.setStyle(style);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The depth number is truncated to int before reaching CheckBox.setDepth.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setDepth(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CheckBox checkBox = (CheckBox)ToLua.CheckObject<CheckBox>(L, 1);
			int depth = (int)LuaDLL.luaL_checknumber(L, 2);
			checkBox.setDepth(depth);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The instance comes from ToObject with no type check. If slot 1 is nil, the cast yields null
	/// and reading txt throws, which the catch reports with the nil-index message. obj is declared
	/// outside try so the catch can hand it on.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_txt(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextField txt = ((CheckBox)obj).txt;
			ToLua.PushObject(L, txt);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index txt on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the boolean and returns 1, so cb.seleted yields one value in Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_seleted(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool seleted = ((CheckBox)obj).seleted;
			LuaDLL.lua_pushboolean(L, seleted);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index seleted on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Slot 1 is the instance and slot 2 the assigned value, which luaL_checkboolean requires to be
	/// a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_seleted(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CheckBox checkBox = (CheckBox)obj;
			bool seleted = LuaDLL.luaL_checkboolean(L, 2);
			checkBox.seleted = seleted;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index seleted on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only from Lua; slot 2 must be a string accepted by CheckString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_label(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CheckBox checkBox = (CheckBox)obj;
			string label = ToLua.CheckString(L, 2);
			checkBox.label = label;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index label on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only from Lua; slot 2 is converted to a UnityEngine.Color with ToColor before
	/// assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_color(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CheckBox checkBox = (CheckBox)obj;
			UnityEngine.Color color = ToLua.ToColor(L, 2);
			checkBox.color = color;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
		return result;
	}
}
