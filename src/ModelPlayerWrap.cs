/// <summary>
/// Exposes ModelPlayer to Lua as a class whose methods, constructor, fields and the LoadCallback
/// delegate type can be called from scripts. Register binds each Lua name to a static function
/// here, and each of those functions reads its arguments off the Lua stack, forwards them to the
/// matching ModelPlayer member and pushes any result back. Method calls expect the ModelPlayer
/// itself at stack slot 1 and the real arguments from slot 2 onward, so argument counts include
/// that object. Every function catches exceptions and turns them into Lua errors instead of letting
/// them cross into native code.
/// </summary>
public class ModelPlayerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table that the RegFunction and RegVar calls fill, and
		// EndClass must close it after all members are registered; registering outside that pair
		// would not attach to ModelPlayer.
		L.BeginClass(typeof(ModelPlayer), typeof(System.Object), null);
		L.RegFunction("addLuaLoadedCallBack", new LuaInterface.LuaCSFunction(addLuaLoadedCallBack));
		L.RegFunction("init", new LuaInterface.LuaCSFunction(init));
		L.RegFunction("setRotEnable", new LuaInterface.LuaCSFunction(setRotEnable));
		L.RegFunction("dispose", new LuaInterface.LuaCSFunction(dispose));
		L.RegFunction("setRenderQueue", new LuaInterface.LuaCSFunction(setRenderQueue));
		L.RegFunction("setPosition", new LuaInterface.LuaCSFunction(setPosition));
		L.RegFunction("getPosition", new LuaInterface.LuaCSFunction(getPosition));
		L.RegFunction("setDir", new LuaInterface.LuaCSFunction(setDir));
		L.RegFunction("setAction", new LuaInterface.LuaCSFunction(setAction));
		L.RegFunction("updateBody", new LuaInterface.LuaCSFunction(updateBody));
		L.RegFunction("setActive", new LuaInterface.LuaCSFunction(setActive));
		// Lua names are case-sensitive, so this entry and the lower-case setRenderQueue above stay
		// separate entries bound to different overloads with different argument counts.
		L.RegFunction("SetRenderQueue", new LuaInterface.LuaCSFunction(SetRenderQueue));
		L.RegFunction("setGray", new LuaInterface.LuaCSFunction(setGray));
		L.RegFunction("New", _CreateModelPlayer);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// The getter and setter pair makes modelData readable and writable as a field from Lua.
		L.RegVar("modelData", get_modelData, set_modelData);
		L.RegVar("_loadCallback", get__loadCallback, set__loadCallback);
		// The setter is null, so scripts can read Avatar but have no registered way to assign it.
		L.RegVar("Avatar", get_Avatar, null);
		// Exposes the delegate type as a constructor, so Lua can build a LoadCallback from a
		// function before passing it to init or assigning _loadCallback.
		L.RegFunction("LoadCallback", ModelPlayer_LoadCallback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateModelPlayer(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values passed, which picks the constructor form.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Only the empty form is supported: ModelPlayer.New() builds an instance, and
			// ModelPlayer.New(x) with any argument raises a Lua error.
			if (count == 0)
			{
				var obj = new ModelPlayer();
				LuaInterface.ToLua.PushObject(L, obj);
				// The returned count tells Lua how many values were pushed, here the one new
				// object.
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ModelPlayer.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int addLuaLoadedCallBack(System.IntPtr L)
	{
		try
		{
			// The count includes the object, so obj:addLuaLoadedCallBack(tbl, fn) fills exactly
			// three slots.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 3);
			obj.addLuaLoadedCallBack(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int init(System.IntPtr L)
	{
		try
		{
			// Seven slots: the object plus six arguments, in the order ModelPlayer.init takes
			// them.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			// Slots 3 and 4 are read with ToVector3, not a Check call.
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			UnityEngine.Vector3 arg2 = LuaInterface.ToLua.ToVector3(L, 4);
			UsData arg3 = (UsData)LuaInterface.ToLua.CheckObject<UsData>(L, 5);
			// CheckDelegate accepts a Lua function or an existing LoadCallback and gives back a C#
			// delegate, so init can invoke Lua code.
			ModelPlayer.LoadCallback arg4 = (ModelPlayer.LoadCallback)LuaInterface.ToLua.CheckDelegate<ModelPlayer.LoadCallback>(L, 6);
			// The Lua number is narrowed to float, so values beyond float precision are rounded.
			System.Single arg5 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			obj.init(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setRotEnable(System.IntPtr L)
	{
		try
		{
			// The object plus a boolean, two floats and three integers make seven slots.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// The cast to int truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2, and the
			// same holds for every integer argument read this way.
			System.Int32 arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg4 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			obj.setRotEnable(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int dispose(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setRenderQueue(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.setRenderQueue(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setPosition(System.IntPtr L)
	{
		try
		{
			// obj:setPosition(x, y, z) puts the object and three coordinates on the stack, which
			// is four slots.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Single arg0 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (System.Single)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.setPosition(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getPosition(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			UnityEngine.Vector3 o = obj.getPosition();
			// The Vector3 struct is pushed by value, so changing it in Lua does not move the
			// model; setPosition must be called to apply a change.
			LuaInterface.ToLua.Push(L, o);
			// One value, the position, is returned to Lua.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setDir(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.setDir(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setAction(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.setAction(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int updateBody(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			UsData arg0 = (UsData)LuaInterface.ToLua.CheckObject<UsData>(L, 2);
			obj.updateBody(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setActive(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.setActive(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetRenderQueue(System.IntPtr L)
	{
		try
		{
			// This overload needs the object, a SimpleComponent and two integers.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			SimpleComponent arg0 = (SimpleComponent)LuaInterface.ToLua.CheckObject<SimpleComponent>(L, 2);
			System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			obj.SetRenderQueue(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setGray(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ModelPlayer obj = (ModelPlayer)LuaInterface.ToLua.CheckObject<ModelPlayer>(L, 1);
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.setGray(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_modelData(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read, possibly null, to
		// the error helper.
		object o = null;

		try
		{
			// ToObject does not check the type, so a wrong or nil self shows up as an exception on
			// the cast or field access in the next line and lands in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UsData ret = ((ModelPlayer)o).modelData;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// The message names the field, so a Lua error raised when the object is nil points at
			// modelData.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index modelData on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get__loadCallback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The stored delegate is pushed back as it is and can be null if none was set.
			ModelPlayer.LoadCallback ret = ((ModelPlayer)o)._loadCallback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _loadCallback on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Avatar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((ModelPlayer)o).Avatar;
			// PushSealed is used because GameObject is a sealed type.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Avatar on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_modelData(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ModelPlayer obj = (ModelPlayer)o;
			// CheckObject requires a UsData at slot 2 and raises a Lua error for any other type.
			UsData arg0 = (UsData)LuaInterface.ToLua.CheckObject<UsData>(L, 2);
			obj.modelData = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index modelData on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set__loadCallback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ModelPlayer obj = (ModelPlayer)o;
			// Assigning a Lua function here converts it to a LoadCallback, replacing any delegate
			// set earlier by init or by this setter.
			ModelPlayer.LoadCallback arg0 = (ModelPlayer.LoadCallback)LuaInterface.ToLua.CheckDelegate<ModelPlayer.LoadCallback>(L, 2);
			obj._loadCallback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index _loadCallback on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ModelPlayer_LoadCallback(System.IntPtr L)
	{
		try
		{
			// The count is taken before any check so the code can choose between the plain and the
			// table-bound form.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Slot 1 must always be a function, so calling with no arguments fails here before the
			// branch.
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			
			// With one argument the delegate wraps only the function, as in
			// ModelPlayer.LoadCallback(fn).
			if (count == 1)
			{
				System.Delegate ret = LuaInterface.DelegateTraits<ModelPlayer.LoadCallback>.Create(func);
				LuaInterface.ToLua.Push(L, ret);
			}
			else
			{
				// With two or more arguments slot 2 must be a table, which is bound into the
				// delegate with the function; any slots after 2 are ignored.
				LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable (L, 2);
				System.Delegate ret = LuaInterface.DelegateTraits<ModelPlayer.LoadCallback>.Create(func, self); 
				LuaInterface.ToLua.Push(L, ret);
			}
			
			// Both branches push exactly one delegate, so the function always reports one result.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

}
