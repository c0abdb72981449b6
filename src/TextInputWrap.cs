/*
 * Binds TextInput to Lua: Register creates a class table based on SimpleComponent and attaches
 * method callbacks and property accessors. Each of these is a static function that reads arguments
 * from numbered Lua stack slots, forwards them to the TextInput in slot 1 and returns the count of
 * values it pushed. Methods enforce exact argument counts through CheckArgsCount and fetch the
 * instance with a typed CheckObject. Property accessors fetch it with an untyped ToObject and fail
 * only when the cast or member access throws. Exceptions are caught inside each callback and
 * raised in Lua via toluaL_exception, and the accessors add a nil-index message naming the
 * property.
 */
using LuaInterface;
using System;

public class TextInputWrap
{
	/// <summary>
	/// Of the properties, only inputMouseEnable, defaultText, text and color have both a getter and
	/// a setter. textHeight and texWidth have no setter and are read-only. All the others have a
	/// null getter and can only be assigned from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TextInput), typeof(SimpleComponent), null);
		L.RegFunction("setDepth", new LuaCSFunction(TextInputWrap.setDepth));
		L.RegFunction("SetDimensions", new LuaCSFunction(TextInputWrap.SetDimensions));
		L.RegFunction("SetBoxCenter", new LuaCSFunction(TextInputWrap.SetBoxCenter));
		L.RegFunction("StartInput", new LuaCSFunction(TextInputWrap.StartInput));
		L.RegFunction("setEffectDistance", new LuaCSFunction(TextInputWrap.setEffectDistance));
		L.RegFunction("setByteLenLimit", new LuaCSFunction(TextInputWrap.setByteLenLimit));
		L.RegFunction("getInputLenth", new LuaCSFunction(TextInputWrap.getInputLenth));
		L.RegFunction("New", new LuaCSFunction(TextInputWrap._CreateTextInput));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("overflowMethod", null, new LuaCSFunction(TextInputWrap.set_overflowMethod));
		L.RegVar("validation", null, new LuaCSFunction(TextInputWrap.set_validation));
		L.RegVar("inputMouseEnable", new LuaCSFunction(TextInputWrap.get_inputMouseEnable), new LuaCSFunction(TextInputWrap.set_inputMouseEnable));
		L.RegVar("defaultText", new LuaCSFunction(TextInputWrap.get_defaultText), new LuaCSFunction(TextInputWrap.set_defaultText));
		L.RegVar("fontName", null, new LuaCSFunction(TextInputWrap.set_fontName));
		L.RegVar("fontSize", null, new LuaCSFunction(TextInputWrap.set_fontSize));
		L.RegVar("text", new LuaCSFunction(TextInputWrap.get_text), new LuaCSFunction(TextInputWrap.set_text));
		L.RegVar("characterLimit", null, new LuaCSFunction(TextInputWrap.set_characterLimit));
		L.RegVar("maxBytes", null, new LuaCSFunction(TextInputWrap.set_maxBytes));
		L.RegVar("onValidate", null, new LuaCSFunction(TextInputWrap.set_onValidate));
		L.RegVar("color", new LuaCSFunction(TextInputWrap.get_color), new LuaCSFunction(TextInputWrap.set_color));
		L.RegVar("colorStr", null, new LuaCSFunction(TextInputWrap.set_colorStr));
		L.RegVar("effectStyle", null, new LuaCSFunction(TextInputWrap.set_effectStyle));
		L.RegVar("effectColorStr", null, new LuaCSFunction(TextInputWrap.set_effectColorStr));
		L.RegVar("spacingX", null, new LuaCSFunction(TextInputWrap.set_spacingX));
		L.RegVar("spacingY", null, new LuaCSFunction(TextInputWrap.set_spacingY));
		L.RegVar("textHeight", new LuaCSFunction(TextInputWrap.get_textHeight), null);
		L.RegVar("texWidth", new LuaCSFunction(TextInputWrap.get_texWidth), null);
		L.RegVar("pivot", null, new LuaCSFunction(TextInputWrap.set_pivot));
		L.RegVar("maxLineCount", null, new LuaCSFunction(TextInputWrap.set_maxLineCount));
		L.EndClass();
	}

	/// <summary>
	/// Works like the CheckBox constructor: exactly one value, a GameObject, is allowed.
	/// TextInput.New(go) returns the new input, while a colon call or an extra argument makes the
	/// top differ from 1 and raises the invalid-arguments error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateTextInput(IntPtr L)
	{
		int result;
		try
		{
			if (LuaDLL.lua_gettop(L) == 1)
			{
				TextInput obj = new TextInput((UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject)));
				ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TextInput.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Two values: the input and a depth number truncated to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setDepth(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			int depth = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.setDepth(depth);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Width and height are truncated toward zero, so SetDimensions(200.8, 30.2) passes 200 and 30.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetDimensions(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			int height = (int)LuaDLL.luaL_checknumber(L, 3);
			textInput.SetDimensions(width, height);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Both coordinates are truncated like the sizes: SetBoxCenter(10.6, -4.2) passes 10 and -4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBoxCenter(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			int x = (int)LuaDLL.luaL_checknumber(L, 2);
			int y = (int)LuaDLL.luaL_checknumber(L, 3);
			textInput.SetBoxCenter(x, y);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Takes only the instance, since CheckArgsCount(L, 1) is exact: ti:StartInput() works, but
	/// ti:StartInput(true) is rejected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartInput(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			textInput.StartInput();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Offsets keep their fractions but narrow from double to float, so 1.5 passes exactly while a
	/// long decimal loses trailing digits.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setEffectDistance(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			float offsetX = (float)LuaDLL.luaL_checknumber(L, 2);
			float offsetY = (float)LuaDLL.luaL_checknumber(L, 3);
			textInput.setEffectDistance(offsetX, offsetY);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The limit number is truncated to int before being forwarded.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setByteLenLimit(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			int byteCharLen = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.setByteLenLimit(byteCharLen);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// The boolean in slot 2 is required, so there is no default. The integer that
	/// TextInput.getInputLenth returns is pushed and 1 is returned, as in local n =
	/// ti:getInputLenth(false).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInputLenth(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TextInput textInput = (TextInput)ToLua.CheckObject<TextInput>(L, 1);
			bool is16BitCharType = LuaDLL.luaL_checkboolean(L, 2);
			int inputLenth = textInput.getInputLenth(is16BitCharType);
			LuaDLL.lua_pushinteger(L, inputLenth);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Reads the flag through the untyped instance path and pushes it as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_inputMouseEnable(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool inputMouseEnable = ((TextInput)obj).inputMouseEnable;
			LuaDLL.lua_pushboolean(L, inputMouseEnable);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inputMouseEnable on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the string with lua_pushstring and returns one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defaultText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string defaultText = ((TextInput)obj).defaultText;
			LuaDLL.lua_pushstring(L, defaultText);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultText on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pairs with set_text; the current string is pushed as one return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_text(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string text = ((TextInput)obj).text;
			LuaDLL.lua_pushstring(L, text);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the Color through ToLua.Push; set_color reads it back with ToColor.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_color(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Color color = ((TextInput)obj).color;
			ToLua.Push(L, color);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only: pushes the integer height with lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_textHeight(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int textHeight = ((TextInput)obj).textHeight;
			LuaDLL.lua_pushinteger(L, textHeight);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index textHeight on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Read-only counterpart to textHeight, pushed as an integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_texWidth(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int texWidth = ((TextInput)obj).texWidth;
			LuaDLL.lua_pushinteger(L, texWidth);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index texWidth on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Slot 2 is type-checked as UILabel.Overflow by CheckObject and then unboxed by the enum cast;
	/// a plain number or string is rejected.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_overflowMethod(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			UILabel.Overflow overflowMethod = (UILabel.Overflow)ToLua.CheckObject(L, 2, typeof(UILabel.Overflow));
			textInput.overflowMethod = overflowMethod;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index overflowMethod on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only string property; slot 2 must pass CheckString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_validation(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			string validation = ToLua.CheckString(L, 2);
			textInput.validation = validation;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index validation on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Setter for the flag that get_inputMouseEnable reads; slot 2 must be a boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_inputMouseEnable(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			bool inputMouseEnable = LuaDLL.luaL_checkboolean(L, 2);
			textInput.inputMouseEnable = inputMouseEnable;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index inputMouseEnable on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Setter for the value that get_defaultText returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_defaultText(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			string defaultText = ToLua.CheckString(L, 2);
			textInput.defaultText = defaultText;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index defaultText on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only; the name string is assigned as given.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fontName(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			string fontName = ToLua.CheckString(L, 2);
			textInput.fontName = fontName;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// The size number is truncated to int: 18.9 becomes 18.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fontSize(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int fontSize = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.fontSize = fontSize;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index fontSize on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Setter paired with get_text; slot 2 must pass CheckString.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_text(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			string text = ToLua.CheckString(L, 2);
			textInput.text = text;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only limit, truncated to int before assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_characterLimit(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int characterLimit = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.characterLimit = characterLimit;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterLimit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only byte cap, truncated to int; a separate entry from the setByteLenLimit method.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_maxBytes(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int maxBytes = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.maxBytes = maxBytes;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxBytes on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Slot 2 is turned into a UIInput.OnValidate delegate by CheckDelegate before it is stored on
	/// the input.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onValidate(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			UIInput.OnValidate onValidate = (UIInput.OnValidate)ToLua.CheckDelegate<UIInput.OnValidate>(L, 2);
			textInput.onValidate = onValidate;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index onValidate on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Converts slot 2 with ToColor; the value can be read back through get_color.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_color(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			UnityEngine.Color color = ToLua.ToColor(L, 2);
			textInput.color = color;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only string form of the color, assigned without parsing here.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_colorStr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			string colorStr = ToLua.CheckString(L, 2);
			textInput.colorStr = colorStr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index colorStr on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Effect style number truncated to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_effectStyle(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int effectStyle = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.effectStyle = effectStyle;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index effectStyle on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only string assigned to effectColorStr unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_effectColorStr(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			string effectColorStr = ToLua.CheckString(L, 2);
			textInput.effectColorStr = effectColorStr;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index effectColorStr on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Horizontal spacing, truncated toward zero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_spacingX(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int spacingX = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.spacingX = spacingX;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index spacingX on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Vertical spacing, truncated like spacingX.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_spacingY(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int spacingY = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.spacingY = spacingY;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index spacingY on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Slot 2 must be a UIWidget.Pivot; CheckObject checks the type before the enum cast.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_pivot(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			UIWidget.Pivot pivot = (UIWidget.Pivot)ToLua.CheckObject(L, 2, typeof(UIWidget.Pivot));
			textInput.pivot = pivot;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index pivot on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Write-only line cap, truncated to int before assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_maxLineCount(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			TextInput textInput = (TextInput)obj;
			int maxLineCount = (int)LuaDLL.luaL_checknumber(L, 2);
			textInput.maxLineCount = maxLineCount;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxLineCount on a nil value");
		}
		return result;
	}
}
