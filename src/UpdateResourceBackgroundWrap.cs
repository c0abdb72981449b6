/// <summary>
/// Registers UpdateResourceBackground with a ToLua LuaState, so Lua scripts can construct it, reach
/// its singleton, call its loading methods and read its isLoading and currentProgress values. Each
/// static callback reads its arguments off the Lua stack, calls the matching C# member, pushes any
/// result and returns how many values it pushed. Any exception is caught and passed to
/// toluaL_exception, which raises it as a Lua error instead of letting it cross the native
/// boundary. Instance methods expect the object itself at stack index 1, as in a Lua colon call, so
/// their checked argument counts include it. Register has to run on a LuaState before scripts use
/// the class.
/// </summary>
public class UpdateResourceBackgroundWrap
{
	/// <summary>
	/// RegFunction entries become callable members of the class table. Each RegVar pairs a getter
	/// with a setter; the null setters make isLoading and currentProgress read-only from Lua, while
	/// _instance can also be assigned. __tostring uses ToLua's shared op_ToString.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UpdateResourceBackground), typeof(object));
		L.RegFunction("getInstance", new LuaInterface.LuaCSFunction(getInstance));
		L.RegFunction("startLoad", new LuaInterface.LuaCSFunction(startLoad));
		L.RegFunction("stopLoad", new LuaInterface.LuaCSFunction(stopLoad));
		L.RegFunction("getSpeed", new LuaInterface.LuaCSFunction(getSpeed));
		L.RegFunction("init", new LuaInterface.LuaCSFunction(init));
		L.RegFunction("initDefaultState", new LuaInterface.LuaCSFunction(initDefaultState));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUpdateResourceBackground));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("_instance", new LuaInterface.LuaCSFunction(get__instance), new LuaInterface.LuaCSFunction(set__instance));
		L.RegVar("isLoading", new LuaInterface.LuaCSFunction(get_isLoading), null);
		L.RegVar("currentProgress", new LuaInterface.LuaCSFunction(get_currentProgress), null);
		L.EndClass();
	}

	/// <summary>
	/// New accepts no arguments; any argument count other than zero raises a Lua error naming the
	/// constructor instead of building an object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUpdateResourceBackground(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UpdateResourceBackground obj = new UpdateResourceBackground();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UpdateResourceBackground.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Checks for zero arguments, so it is called with dot syntax, and pushes whatever object the
	/// C# getInstance returns.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getInstance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UpdateResourceBackground o = UpdateResourceBackground.getInstance();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int startLoad(System.IntPtr L)
	{
		try
		{
			// A count of 1 is the object alone. CheckObject raises a Lua error if index 1 is not
			// an UpdateResourceBackground. The call returns 0 because nothing is pushed.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UpdateResourceBackground obj = (UpdateResourceBackground)LuaInterface.ToLua.CheckObject<UpdateResourceBackground>(L, 1);
			obj.startLoad();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int stopLoad(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UpdateResourceBackground obj = (UpdateResourceBackground)LuaInterface.ToLua.CheckObject<UpdateResourceBackground>(L, 1);
			obj.stopLoad();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getSpeed(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UpdateResourceBackground obj = (UpdateResourceBackground)LuaInterface.ToLua.CheckObject<UpdateResourceBackground>(L, 1);
			// The int speed is pushed as a Lua integer, making one return value.
			int o = obj.getSpeed();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int init(System.IntPtr L)
	{
		try
		{
			// The three values are the object, the list and a number. The list must be a C#
			// List<AutoUpdateVo> already handed to Lua, not a plain Lua table. The number is
			// truncated by the cast, so 2.7 arrives as 2.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UpdateResourceBackground obj = (UpdateResourceBackground)LuaInterface.ToLua.CheckObject<UpdateResourceBackground>(L, 1);
			System.Collections.Generic.List<AutoUpdateVo> arg0 = (System.Collections.Generic.List<AutoUpdateVo>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<AutoUpdateVo>));
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.init(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int initDefaultState(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UpdateResourceBackground obj = (UpdateResourceBackground)LuaInterface.ToLua.CheckObject<UpdateResourceBackground>(L, 1);
			obj.initDefaultState();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the static _instance field without checking arguments, so the pushed value may be nil
	/// if the field was never set.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get__instance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, UpdateResourceBackground._instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isLoading(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception. If the
		// indexed value is nil, ToObject gives null, the property read throws, and the error
		// carries the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UpdateResourceBackground obj = (UpdateResourceBackground)o;
			bool ret = obj.isLoading;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isLoading on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_currentProgress(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UpdateResourceBackground obj = (UpdateResourceBackground)o;
			float ret = obj.currentProgress;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index currentProgress on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set__instance(System.IntPtr L)
	{
		try
		{
			// The new value is read from stack index 2 and must be an UpdateResourceBackground; it
			// replaces the C# singleton field that getInstance and get__instance read.
			UpdateResourceBackground arg0 = (UpdateResourceBackground)LuaInterface.ToLua.CheckObject<UpdateResourceBackground>(L, 2);
			UpdateResourceBackground._instance = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
