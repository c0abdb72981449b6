/*
 * Exposes AtlasImage to Lua scripts through ToLua. Register binds each Lua-side name to a static
 * callback. Each callback reads its arguments off the Lua stack and checks them, calls the
 * matching AtlasImage member, and returns how many values it pushed back. Any C# exception is
 * caught and turned into a Lua error. Register must run on a LuaState before scripts can call New
 * or any of these members.
 */
using System;
using LuaInterface;

public class AtlasImageWrap
{
	public static void Register(LuaState L)
	{
		// Naming SimpleComponent as the base lets Lua reach the members registered for that type
		// as well.
		L.BeginClass(typeof(AtlasImage), typeof(SimpleComponent));
		L.RegFunction("addLoadCompleteFun", addLoadCompleteFun);
		L.RegFunction("removeLoadCompleteFun", removeLoadCompleteFun);
		L.RegFunction("setAltas", setAltas);
		L.RegFunction("setDefault", setDefault);
		L.RegFunction("resetSize", resetSize);
		L.RegFunction("setBoxClliderSize", setBoxClliderSize);
		L.RegFunction("New", _CreateAtlasImage);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null getter or setter makes a variable one-way from Lua: atlas and spiteName can only
		// be read, while type, fillAmount, fillDirection and clickSprite can only be set.
		L.RegVar("dispathUIClickEvent", get_dispathUIClickEvent, set_dispathUIClickEvent);
		L.RegVar("atlas", get_atlas, null);
		L.RegVar("spiteName", get_spiteName, null);
		L.RegVar("type", null, set_type);
		L.RegVar("fillAmount", null, set_fillAmount);
		L.RegVar("fillDirection", null, set_fillDirection);
		L.RegVar("clickSprite", null, set_clickSprite);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateAtlasImage(IntPtr L)
	{
		try
		{
			// The stack count selects the constructor, which accepts exactly one value (a
			// GameObject); any other count raises a Lua error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				AtlasImage obj = new AtlasImage(arg0);
				ToLua.PushObject(L, obj);
				// The return value is the number of results left on the Lua stack, here the single
				// new object.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AtlasImage.New");
			}
		}
		catch (Exception e)
		{
			// Catching here stops a C# exception from unwinding through the native callback and
			// reports it as a Lua error instead.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addLoadCompleteFun(IntPtr L)
	{
		try
		{
			// Three slots are required: the image itself (first, as with colon-call syntax), then
			// a table and a function that are passed through unchanged.
			ToLua.CheckArgsCount(L, 3);
			AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addLoadCompleteFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeLoadCompleteFun(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.removeLoadCompleteFun(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAltas(IntPtr L)
	{
		try
		{
			// The overload is chosen by argument count: three values call the two-string form, and
			// four add a number for the third parameter.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				obj.setAltas(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				string arg1 = ToLua.CheckString(L, 3);
				// The cast truncates toward zero, so 2.7 becomes 2 and -1.5 becomes -1.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				obj.setAltas(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AtlasImage.setAltas");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setDefault(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.setDefault(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetSize(IntPtr L)
	{
		try
		{
			// Only the image itself is expected; an extra argument fails the count check.
			ToLua.CheckArgsCount(L, 1);
			AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
			obj.resetSize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setBoxClliderSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			AtlasImage obj = (AtlasImage)ToLua.CheckObject<AtlasImage>(L, 1);
			// The three Lua numbers are narrowed from double to float before the call.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.setBoxClliderSize(arg0, arg1, arg2);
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
		// o is declared outside the try so the catch can hand it to toluaL_exception together with
		// the nil-index message.
		object o = null;

		try
		{
			// ToObject does no type check, so a wrong value fails at the cast or, for nil, at the
			// member access, and both failures land in the catch.
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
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
	static int get_atlas(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			string ret = obj.atlas;
			// A getter pushes one value and returns 1, which gives the Lua expression its value.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlas on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spiteName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			string ret = obj.spiteName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spiteName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dispathUIClickEvent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			// The new value is the second stack slot, after the object being indexed.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.dispathUIClickEvent = arg0;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dispathUIClickEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			// Enum values arrive as boxed objects, and CheckObject verifies the UIBasicSprite.Type
			// before the unboxing cast.
			UIBasicSprite.Type arg0 = (UIBasicSprite.Type)ToLua.CheckObject(L, 2, typeof(UIBasicSprite.Type));
			obj.type = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fillAmount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// The number is passed on as it is, with no clamping in this layer.
			obj.fillAmount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fillAmount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fillDirection(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			// Like type, the fill direction must be a boxed UIBasicSprite.FillDirection; a plain
			// number fails CheckObject.
			UIBasicSprite.FillDirection arg0 = (UIBasicSprite.FillDirection)ToLua.CheckObject(L, 2, typeof(UIBasicSprite.FillDirection));
			obj.fillDirection = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fillDirection on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_clickSprite(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			AtlasImage obj = (AtlasImage)o;
			// CheckString requires a string argument in the second slot.
			string arg0 = ToLua.CheckString(L, 2);
			obj.clickSprite = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clickSprite on a nil value");
		}
	}
}
