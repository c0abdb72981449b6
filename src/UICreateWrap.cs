/*
 * Exposes the static UICreate factory methods to Lua through the ToLua binding. Register must run
 * on a LuaState before scripts can call them, and it binds each Lua name to one static callback
 * here. Each callback reads its arguments from the Lua stack by position, checks their count and
 * types, forwards them to the matching UICreate method, and pushes any result back, returning how
 * many values it left on the stack. Overloaded methods choose a C# overload from the argument
 * count alone. Exceptions thrown inside a callback are caught and turned into Lua errors.
 */
using System;
using LuaInterface;

public class UICreateWrap
{
	/// <summary>
	/// Opens a Lua class table for UICreate with System.Object as base; every RegFunction between
	/// BeginClass and EndClass lands in that table, so new entries must stay inside the pair.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UICreate), typeof(System.Object), null);
		L.RegFunction("createGameObject", new LuaCSFunction(createGameObject));
		L.RegFunction("createMask", new LuaCSFunction(createMask));
		L.RegFunction("createLabel", new LuaCSFunction(createLabel));
		L.RegFunction("createInput", new LuaCSFunction(createInput));
		L.RegFunction("createUIAtlasImage", new LuaCSFunction(createUIAtlasImage));
		L.RegFunction("createFlyNumSp", new LuaCSFunction(createFlyNumSp));
		L.RegFunction("createImage", new LuaCSFunction(createImage));
		L.RegFunction("createButton", new LuaCSFunction(createButton));
		L.RegFunction("createCheckBox", new LuaCSFunction(createCheckBox));
		L.RegFunction("createProgressBar", new LuaCSFunction(createProgressBar));
		L.RegFunction("createUIEffect", new LuaCSFunction(createUIEffect));
		L.RegFunction("createVideoImage", new LuaCSFunction(createVideoImage));
		L.RegFunction("caculateBounds", new LuaCSFunction(caculateBounds));
		L.RegFunction("setStyleUIAtlas", new LuaCSFunction(setStyleUIAtlas));
		L.RegFunction("addStyle", new LuaCSFunction(addStyle));
		L.RegFunction("createLabelnumBig", new LuaCSFunction(createLabelnumBig));
		// New maps to the constructor wrapper and __tostring to ToLua's generic conversion, so Lua
		// can write UICreate.New() and print the instance.
		L.RegFunction("New", new LuaCSFunction(_CreateUICreate));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// Lua-side constructor: only a call with no arguments builds a UICreate, and any argument
	/// raises a Lua error. The attribute marks the method as a native callback so unmanaged Lua
	/// code can invoke it under AOT.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUICreate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UICreate obj = new UICreate();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error carrying this message.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UICreate.New");
			}
		}
		catch (Exception e)
		{
			// Converts the caught C# exception into a Lua error for the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Dispatches on argument count: one to four arguments choose the createGameObject overload
    /// with that many parameters, the first a GameObject and the rest numbers narrowed to float.
    /// For example createGameObject(go, 10, 20) takes the count == 3 branch and calls the
    /// (GameObject, float, float) overload.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int createGameObject(IntPtr L)
    {
		try
		{
			// lua_gettop gives the number of values on the stack, which at entry are the arguments
			// of this call.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject o = UICreate.createGameObject(arg0);
				// GameObject is a sealed type, so it is pushed with PushSealed.
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				// luaL_checknumber returns a double, so the value is narrowed to float here and
				// may lose precision.
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.GameObject o = UICreate.createGameObject(arg0, arg1);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.GameObject o = UICreate.createGameObject(arg0, arg1, arg2);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.GameObject o = UICreate.createGameObject(arg0, arg1, arg2, arg3);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else
			{
				// No arguments or more than four end here with a Lua error naming the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UICreate.createGameObject");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly six arguments: a GameObject then five numbers, each truncated toward zero
	/// by the int cast, so 3.9 from Lua becomes 3. The MaskObj result goes back through PushObject.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createMask(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error when a different number of values was passed,
			// before any argument is read.
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			MaskObj o = UICreate.createMask(arg0, arg1, arg2, arg3, arg4, arg5);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Seven arguments: a GameObject, one string, then five integers; returns the TextField
	/// UICreate builds.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createLabel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 7);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
			TextField o = UICreate.createLabel(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same layout as createLabel, seven arguments with the string second, but returns a TextInput.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createInput(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 7);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
			TextInput o = UICreate.createInput(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two strings at positions 2 and 3 come before four integers; each position is checked by its
	/// own type, so Lua callers must keep this order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createUIAtlasImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 7);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
			AtlasImage o = UICreate.createUIAtlasImage(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same seven-argument shape as createUIAtlasImage, two strings then four integers, returning a
	/// FlyNumSprite.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createFlyNumSp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 7);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
			FlyNumSprite o = UICreate.createFlyNumSp(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Six arguments: a GameObject, one string and four integers; returns an Image.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			Image o = UICreate.createImage(arg0, arg1, arg2, arg3, arg4, arg5);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same six-argument shape as createImage, returning a Button.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createButton(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			Button o = UICreate.createButton(arg0, arg1, arg2, arg3, arg4, arg5);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same six-argument shape as createImage, returning a CheckBox.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createCheckBox(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			CheckBox o = UICreate.createCheckBox(arg0, arg1, arg2, arg3, arg4, arg5);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Nine arguments: a GameObject, four strings at positions 2 to 5, then four integers at 6 to
	/// 9; returns a ProgressBar.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createProgressBar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 9);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.String arg3 = ToLua.CheckString(L, 4);
			System.String arg4 = ToLua.CheckString(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
			System.Int32 arg7 = (int)LuaDLL.luaL_checknumber(L, 8);
			System.Int32 arg8 = (int)LuaDLL.luaL_checknumber(L, 9);
			ProgressBar o = UICreate.createProgressBar(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Five arguments: a GameObject, two strings, two integers; returns a UIEffect.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createUIEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			UIEffect o = UICreate.createUIEffect(arg0, arg1, arg2, arg3, arg4);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same six-argument shape as createImage, returning a VideoImage.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createVideoImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			VideoImage o = UICreate.createVideoImage(arg0, arg1, arg2, arg3, arg4, arg5);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads a Transform through the generic CheckObject; the UIBounds result goes back through
	/// PushValue, which takes a value type, not PushObject.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int caculateBounds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 1);
			UIBounds o = UICreate.caculateBounds(arg0);
			ToLua.PushValue(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an integer and a string and returns 0, telling Lua the call yields no results.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setStyleUIAtlas(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			UICreate.setStyleUIAtlas(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Dispatches on count like createGameObject: an integer followed by two to five strings
	/// selects the addStyle overload with that many strings. For example addStyle(1, a, b, c) has
	/// count 4 and calls the three-string overload. Nothing is pushed, so each successful branch
	/// returns 0.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int addStyle(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				UICreate.addStyle(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				System.String arg3 = ToLua.CheckString(L, 4);
				UICreate.addStyle(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				System.String arg3 = ToLua.CheckString(L, 4);
				System.String arg4 = ToLua.CheckString(L, 5);
				UICreate.addStyle(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				System.String arg3 = ToLua.CheckString(L, 4);
				System.String arg4 = ToLua.CheckString(L, 5);
				System.String arg5 = ToLua.CheckString(L, 6);
				UICreate.addStyle(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
			{
				// Fewer than three or more than six arguments end here with a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UICreate.addStyle");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes one string and returns the string UICreate produces, pushed as a plain Lua string with
	/// lua_pushstring.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int createLabelnumBig(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			System.String o = UICreate.createLabelnumBig(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
