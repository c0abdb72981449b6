/*
 * Exposes DisplayObject to Lua through tolua: Register lists the Lua-visible methods, the
 * constructor and the properties, each bound to one static callback below. Every callback reads
 * its arguments from the Lua stack, where index 1 is the DisplayObject itself and later indexes
 * are the call arguments. It converts them, calls the matching DisplayObject member, pushes any
 * result and returns how many values it pushed. Overloads are chosen by counting stack entries
 * with lua_gettop. Any C# exception is caught and turned into a Lua error through toluaL_exception
 * rather than escaping into native code.
 */
using System;
using LuaInterface;

public class DisplayObjectWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the DisplayObject table with System.Object as its base; every
		// RegFunction and RegVar until EndClass is attached to that table, so EndClass must close
		// the block.
		L.BeginClass(typeof(DisplayObject), typeof(System.Object));
		L.RegFunction("setParent", setParent);
		L.RegFunction("setLocation", setLocation);
		L.RegFunction("setScale", setScale);
		// setSacle is registered as its own entry beside setScale and calls
		// DisplayObject.setSacle, so Lua can reach both names.
		L.RegFunction("setSacle", setSacle);
		L.RegFunction("setRot", setRot);
		L.RegFunction("dispose", dispose);
		L.RegFunction("setEnable", setEnable);
		L.RegFunction("setDepth", setDepth);
		// Lua creates instances with DisplayObject.New(gameObject), which is routed to
		// _CreateDisplayObject.
		L.RegFunction("New", _CreateDisplayObject);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar takes a getter and a setter; name and depth are read-write, while parent,
		// mainContent and isActive pass null as the setter and are read-only from Lua.
		L.RegVar("name", get_name, set_name);
		L.RegVar("parent", get_parent, null);
		L.RegVar("mainContent", get_mainContent, null);
		L.RegVar("isActive", get_isActive, null);
		L.RegVar("depth", get_depth, set_depth);
		L.EndClass();
	}

	/// <summary>
	/// Builds a DisplayObject from exactly one GameObject argument and pushes it as the single
	/// return value; any other argument count raises a Lua error instead of constructing anything.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateDisplayObject(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A dot call such as DisplayObject.New(go) puts only go on the stack, so the count is
			// 1.
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				var obj = new DisplayObject(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DisplayObject.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setParent(IntPtr L)
	{
		try
		{
			// Two entries are required: the object (from a colon call) and the Transform to parent
			// it under.
			ToLua.CheckArgsCount(L, 2);
			DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			obj.setParent(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setLocation(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Colon calls count the object too, so obj:setLocation(1, 2) gives a top of 3 and
			// selects the two-number overload, and obj:setLocation(1, 2, 3) gives 4.
			if (count == 3)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				// luaL_checknumber raises a Lua error for a non-number and returns a double, which
				// is narrowed to float here.
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.setLocation(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.setLocation(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DisplayObject.setLocation");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setScale(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// setScale uses the same overload choice as setLocation: a count of 3 means two
			// numbers and 4 means three.
			if (count == 3)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.setScale(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.setScale(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DisplayObject.setScale");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setSacle(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				obj.setSacle(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.setSacle(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DisplayObject.setSacle");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setRot(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// setRot accepts three or four numbers after the object, which is why its counts are 4
			// and 5 rather than 3 and 4.
			if (count == 4)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.setRot(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.setRot(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: DisplayObject.setRot");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			// dispose takes only the object itself, so any extra argument fails the count check.
			ToLua.CheckArgsCount(L, 1);
			DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
			// luaL_checkboolean requires a Lua boolean in slot 2.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setEnable(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DisplayObject obj = (DisplayObject)ToLua.CheckObject<DisplayObject>(L, 1);
			// The Lua number is cast to int, which drops the fraction toward zero: 2.9 becomes 2
			// and -2.9 becomes -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setDepth(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		// Getters and setters declare o outside the try so that the catch can hand it, together
		// with a property-specific message, to toluaL_exception when the lookup or member access
		// fails.
		object o = null;

		try
		{
			// ToObject is used instead of CheckObject, so a nil self is not rejected here; it
			// reaches the catch when the member is accessed.
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			string ret = obj.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_parent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			UnityEngine.GameObject ret = obj.parent;
			// The GameObject result is pushed with PushSealed; each getter returns 1 for its one
			// pushed value.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index parent on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mainContent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			UnityEngine.GameObject ret = obj.mainContent;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainContent on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isActive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			bool ret = obj.isActive;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isActive on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_depth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			int ret = obj.depth;
			// depth goes back to Lua through lua_pushinteger, which matches the int truncation
			// done by the setters.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index depth on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			// CheckString raises a Lua error when slot 2 is not a string, so name is left
			// unchanged in that case.
			string arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_depth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			DisplayObject obj = (DisplayObject)o;
			// Like setDepth, this setter truncates the incoming number to an int before assigning
			// depth; setters return 0 because nothing is pushed.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.depth = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index depth on a nil value");
		}
	}
}
