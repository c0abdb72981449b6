/*
 * Exposes the JingLingAddData class to Lua scripts through ToLua. Register declares the Lua class,
 * a zero-argument constructor and one getter/setter pair per field. selfId gets only a getter, so
 * it is read-only from Lua. Every callback follows the same pattern: it reads the target object
 * from stack slot 1 and, for setters, the new value from slot 2. It returns the number of values
 * it pushed, and it turns any managed exception into a Lua error instead of letting it cross the
 * native boundary.
 */
using System;
using LuaInterface;
public class JingLingAddDataWrap
{
	public static void Register(LuaState L)
	{
		// Registration must sit between BeginClass and EndClass so that each RegFunction and
		// RegVar is attached to this class's metatable.
		L.BeginClass(typeof(JingLingAddData), typeof(object), null);
		L.RegFunction("New", _CreateJingLingAddData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("ownerId", get_ownerId, set_ownerId);
		L.RegVar("sharpId", get_sharpId, set_sharpId);
		L.RegVar("px", get_px, set_px);
		L.RegVar("py", get_py, set_py);
		L.RegVar("pz", get_pz, set_pz);
		// Passing null as the setter means a Lua assignment to selfId has no C# handler.
		L.RegVar("selfId", get_selfId, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateJingLingAddData(IntPtr L)
	{
		try
		{
			// lua_gettop returns the argument count, so New() with no arguments builds an object.
			// Any call with arguments, such as New(1), raises the "invalid arguments" Lua error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				JingLingAddData obj = new JingLingAddData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: JingLingAddData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ownerId(IntPtr L)
	{
		object obj = null;
		try
		{
			// If slot 1 is nil or not a JingLingAddData, the cast throws. The catch then reports
			// the error, passing the object so the nil-index message can be chosen when obj is
			// null.
			obj = ToLua.ToObject(L, 1);
			long ownerId = ((JingLingAddData)obj).ownerId;
			// tolua_pushint64 keeps the full 64-bit value, which a plain Lua number (a double)
			// could not hold exactly above 2^53.
			LuaDLL.tolua_pushint64(L, ownerId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ownerId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sharpId(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int sharpId = ((JingLingAddData)obj).sharpId;
			// The int widens losslessly into a Lua integer.
			LuaDLL.lua_pushinteger(L, sharpId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index sharpId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_px(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float px = ((JingLingAddData)obj).px;
			// The float is widened to a double for Lua, so the value is preserved exactly.
			LuaDLL.lua_pushnumber(L, px);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index px on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_py(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float py = ((JingLingAddData)obj).py;
			LuaDLL.lua_pushnumber(L, py);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index py on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_pz(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float pz = ((JingLingAddData)obj).pz;
			LuaDLL.lua_pushnumber(L, pz);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pz on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_selfId(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			long selfId = ((JingLingAddData)obj).selfId;
			LuaDLL.tolua_pushint64(L, selfId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index selfId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ownerId(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			JingLingAddData jingLingAddData = (JingLingAddData)obj;
			// tolua_checkint64 raises a Lua error if argument 2 cannot be read as a 64-bit
			// integer, keeping large ids intact on the way in.
			long ownerId = LuaDLL.tolua_checkint64(L, 2);
			jingLingAddData.ownerId = ownerId;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ownerId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sharpId(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			JingLingAddData jingLingAddData = (JingLingAddData)obj;
			// Lua passes a double. The cast to int truncates toward zero, so 2.9 becomes 2 and
			// -2.9 becomes -2.
			int sharpId = (int)LuaDLL.luaL_checknumber(L, 2);
			jingLingAddData.sharpId = sharpId;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index sharpId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_px(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			JingLingAddData jingLingAddData = (JingLingAddData)obj;
			// The double from Lua is narrowed to float, so digits beyond single precision are
			// lost.
			float px = (float)LuaDLL.luaL_checknumber(L, 2);
			jingLingAddData.px = px;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index px on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_py(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			JingLingAddData jingLingAddData = (JingLingAddData)obj;
			float py = (float)LuaDLL.luaL_checknumber(L, 2);
			jingLingAddData.py = py;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index py on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_pz(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			JingLingAddData jingLingAddData = (JingLingAddData)obj;
			float pz = (float)LuaDLL.luaL_checknumber(L, 2);
			jingLingAddData.pz = pz;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pz on a nil value");
		}
	}
}
