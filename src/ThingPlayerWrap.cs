/// <summary>
/// Exposes ThingPlayer to Lua through the ToLua binding layer: Register declares the class, its
/// methods and its fields on a Lua state, and every other member is a static callback that Lua
/// invokes through a native function pointer. Each method callback reads self and its arguments off
/// the Lua stack by position, checks their count and types, calls the matching ThingPlayer member,
/// pushes any result and returns how many values it pushed. Field getters and setters read self
/// without a type test and rely on the cast and member access to fail instead. C# exceptions are
/// caught in every callback and turned into Lua errors by toluaL_exception, so none unwinds through
/// Lua's native frames. Register must run on a state before scripts can call ThingPlayer.New or any
/// member listed here.
/// </summary>
public class ThingPlayerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class with System.Object as its base. Every RegFunction and RegVar after it
		// attaches to this class until EndClass, so all registrations must stay between these two
		// calls.
		L.BeginClass(typeof(ThingPlayer), typeof(System.Object));
		// Each RegFunction pairs a Lua-visible name with its callback. Scripts call the string,
		// not the C# method name, so renaming only one side breaks Lua callers.
		L.RegFunction("faceToCam", faceToCam);
		L.RegFunction("initBody", initBody);
		L.RegFunction("setPosPoint", setPosPoint);
		L.RegFunction("resetRoot", resetRoot);
		L.RegFunction("resetBodyUrl", resetBodyUrl);
		L.RegFunction("loadBody", loadBody);
		L.RegFunction("doLoadComplete", doLoadComplete);
		L.RegFunction("hideName", hideName);
		L.RegFunction("loadBodyComplete", loadBodyComplete);
		L.RegFunction("loadError", loadError);
		L.RegFunction("dispose", dispose);
		L.RegFunction("faceTarget", faceTarget);
		L.RegFunction("setAction", setAction);
		L.RegFunction("forceUpdate", forceUpdate);
		L.RegFunction("play", play);
		L.RegFunction("stop", stop);
		L.RegFunction("frameScript", frameScript);
		L.RegFunction("getRideState", getRideState);
		L.RegFunction("checkIsShield", checkIsShield);
		L.RegFunction("checkLoadRes", checkLoadRes);
		L.RegFunction("hideShield", hideShield);
		L.RegFunction("OnAttack", OnAttack);
		L.RegFunction("OnfukongAnimation", OnfukongAnimation);
		L.RegFunction("OnExitAnimation", OnExitAnimation);
		L.RegFunction("actionEnd", actionEnd);
		L.RegFunction("OnIntoAnimation", OnIntoAnimation);
		L.RegFunction("refreshName", refreshName);
		L.RegFunction("refreshLeagueName", refreshLeagueName);
		L.RegFunction("isMountLoaded", isMountLoaded);
		// New is the Lua-side constructor. __tostring hooks the metamethod to ToLua's generic
		// conversion, so tostring(player) in Lua goes through that helper.
		L.RegFunction("New", _CreateThingPlayer);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar takes a getter and then a setter. A null setter makes the field read-only from
		// Lua, as for avatar, root, curAction, currentPoint, viewState and others below.
		L.RegVar("loadBodyCompleteCallBack", get_loadBodyCompleteCallBack, set_loadBodyCompleteCallBack);
		L.RegVar("playerLuaTable", get_playerLuaTable, set_playerLuaTable);
		L.RegVar("IsUI", get_IsUI, set_IsUI);
		L.RegVar("avatar", get_avatar, null);
		L.RegVar("root", get_root, null);
		L.RegVar("curAction", get_curAction, null);
		L.RegVar("data", get_data, set_data);
		// parent is registered with a null getter, so from Lua it can only be assigned, never
		// read.
		L.RegVar("parent", null, set_parent);
		L.RegVar("currentPoint", get_currentPoint, null);
		L.RegVar("currentShowPoint", get_currentShowPoint, null);
		L.RegVar("isInSafeArea", get_isInSafeArea, set_isInSafeArea);
		L.RegVar("direction", get_direction, set_direction);
		L.RegVar("selected", get_selected, set_selected);
		L.RegVar("viewState", get_viewState, null);
		L.RegVar("animationControl", get_animationControl, null);
		L.RegVar("canBeSelected", get_canBeSelected, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code. AOT builds
	/// such as IL2CPP need this for any function handed to Lua as a pointer, and every callback in
	/// this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateThingPlayer(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack. New takes no self, so 0 means
			// New() and 1 means New(go).
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// With no arguments, the player is built with a null GameObject. What that means
				// is decided inside the ThingPlayer constructor.
				ThingPlayer obj = new ThingPlayer(null);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// A single argument is checked as a GameObject before construction. A value of
				// another type raises a Lua error here.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				ThingPlayer obj = new ThingPlayer(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Two or more arguments match no constructor, so New(go, 1) ends here with this
				// message raised as a Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ThingPlayer.New");
			}

		}
		catch (System.Exception e)
		{
			// Any C# exception, including one thrown by the ThingPlayer constructor, is converted
			// into a Lua error instead of crossing into native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}


	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int faceToCam(System.IntPtr L)
	{
		try
		{
			// The count includes self, so only player:faceToCam() with no extra arguments passes.
			// The colon call syntax is what puts self at index 1; a dot call without self fails
			// this check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Index 1 is self. CheckObject<ThingPlayer> raises a Lua error if it holds some other
			// type.
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.faceToCam();
			// Returning 0 tells Lua that the call leaves no results on the stack.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int initBody(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.initBody();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int setPosPoint(System.IntPtr L)
	{
		try
		{
			// Five slots are required: self, three numbers and a boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			// luaL_checknumber returns a double, which is narrowed here to float. For example, 0.1
			// is stored as the nearest float, about 0.100000001.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// luaL_checkboolean requires a real boolean at index 5. nil or a number raises a Lua
			// error rather than being read as false.
			bool arg3 = LuaInterface.LuaDLL.luaL_checkboolean(L, 5);
			obj.setPosPoint(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int resetRoot(System.IntPtr L)
	{
		try
		{
			// Six slots are required, in this order: self, a Transform, a Vector3, a Quaternion,
			// another Vector3 and a boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject<UnityEngine.Transform>(L, 2);
			// Converts the Lua vector value at index 3 into a UnityEngine.Vector3. Index 4 is read
			// the same way as a Quaternion, and index 5 as another Vector3.
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			UnityEngine.Quaternion arg2 = LuaInterface.ToLua.ToQuaternion(L, 4);
			UnityEngine.Vector3 arg3 = LuaInterface.ToLua.ToVector3(L, 5);
			bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
			obj.resetRoot(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int resetBodyUrl(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.resetBodyUrl();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int loadBody(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.loadBody();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int doLoadComplete(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.doLoadComplete();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int hideName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.hideName();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int loadBodyComplete(System.IntPtr L)
	{
		try
		{
			// Three slots are required: self, the LoadRequest and one extra value.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			LoadRequest arg0 = (LoadRequest)LuaInterface.ToLua.CheckObject<LoadRequest>(L, 2);
			// ToVarObject accepts any Lua value and converts it to a C# object, so this slot gets
			// no type check.
			System.Object arg1 = (System.Object)LuaInterface.ToLua.ToVarObject(L, 3);
			obj.loadBodyComplete(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int loadError(System.IntPtr L)
	{
		try
		{
			// Two slots are required: self and the LoadRequest passed on to loadError.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			LoadRequest arg0 = (LoadRequest)LuaInterface.ToLua.CheckObject<LoadRequest>(L, 2);
			obj.loadError(arg0);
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
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int faceTarget(System.IntPtr L)
	{
		try
		{
			// faceTarget has two C# overloads that both take three slots. The argument count alone
			// cannot pick one, so the types at indexes 2 and 3 decide.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// CheckTypes<ThingPlayer, Boolean>(L, 2) tests index 2 against ThingPlayer and index 3
			// against Boolean. This branch is tried first, so player:faceTarget(other, true)
			// reaches the ThingPlayer overload.
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes<ThingPlayer, System.Boolean>(L, 2))
			{
				ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
				// The types were already tested by CheckTypes, so plain ToObject and lua_toboolean
				// read the values without a second check.
				ThingPlayer arg0 = (ThingPlayer)LuaInterface.ToLua.ToObject(L, 2);
				bool arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				obj.faceTarget(arg0, arg1);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3, System.Boolean>(L, 2))
			{
				// This branch is reached only when index 2 is not a ThingPlayer but is a Vector3,
				// for example player:faceTarget(Vector3.New(1, 0, 2), false).
				ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
				bool arg1 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				obj.faceTarget(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other shape raises a Lua error naming faceTarget. Examples are a call with
				// two slots or a string at index 2.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: ThingPlayer.faceTarget");
			}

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
			// Six slots are required: self, a number, a string, two numbers and a string.
			LuaInterface.ToLua.CheckArgsCount(L, 6);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			// Each number is cast from double to int, which truncates toward zero: 2.9 becomes 2
			// and -2.9 becomes -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			string arg4 = LuaInterface.ToLua.CheckString(L, 6);
			obj.setAction(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int forceUpdate(System.IntPtr L)
	{
		try
		{
			// Eight slots are required: self plus seven arguments. A missing argument fails this
			// count check before any argument is read.
			LuaInterface.ToLua.CheckArgsCount(L, 8);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			bool arg4 = LuaInterface.LuaDLL.luaL_checkboolean(L, 6);
			// The last two numbers are converted differently. Index 7 is truncated to int, while
			// index 8 keeps its fraction as a float, so 1.5 arrives as 1 and as 1.5.
			int arg5 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
			float arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
			obj.forceUpdate(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int play(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.play();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int stop(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.stop();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int frameScript(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			// The single number is narrowed to float, so 0.25 passes through exactly while 0.1
			// becomes its nearest float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.frameScript(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int getRideState(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			// The int result is pushed as a Lua integer. Returning 1 tells Lua that one result is
			// on the stack.
			int o = obj.getRideState();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int checkIsShield(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			// Boolean results are pushed with lua_pushboolean, so Lua sees true or false rather
			// than 1 or 0. isMountLoaded returns its result the same way.
			bool o = obj.checkIsShield();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int checkLoadRes(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.checkLoadRes();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int hideShield(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.hideShield();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnAttack(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.OnAttack();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnfukongAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.OnfukongAnimation();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnExitAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.OnExitAnimation();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int actionEnd(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.actionEnd();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnIntoAnimation(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.OnIntoAnimation();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int refreshName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.refreshName();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int refreshLeagueName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			obj.refreshLeagueName();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int isMountLoaded(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ThingPlayer obj = (ThingPlayer)LuaInterface.ToLua.CheckObject<ThingPlayer>(L, 1);
			bool o = obj.isMountLoaded();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_loadBodyCompleteCallBack(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from index 1 to
		// toluaL_exception, along with the message for a nil self.
		object o = null;

		try
		{
			// Getters read self with ToObject, which does no type test. A wrong type fails at the
			// cast below, a nil self fails at member access, and both end in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			VoidCallback ret = obj.loadBodyCompleteCallBack;
			// The cast to System.Delegate picks the delegate overload of Push for the
			// VoidCallback.
			LuaInterface.ToLua.Push(L, (System.Delegate)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index loadBodyCompleteCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_playerLuaTable(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			LuaInterface.LuaTable ret = obj.playerLuaTable;
			// The cast to LuaBaseRef picks the Push overload for Lua references.
			LuaInterface.ToLua.Push(L, (LuaInterface.LuaBaseRef)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index playerLuaTable on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsUI(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			bool ret = obj.IsUI;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsUI on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_avatar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			UnityEngine.GameObject ret = obj.avatar;
			// avatar and root are GameObjects, and both are pushed with PushSealed because
			// GameObject is a sealed type.
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index avatar on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_root(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			UnityEngine.GameObject ret = obj.root;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index root on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_curAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			int ret = obj.curAction;
			// curAction is an int pushed as a Lua integer. No setter is registered for it, so Lua
			// cannot change it.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index curAction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_data(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			ThingData ret = obj.data;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index data on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_currentPoint(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			UnityEngine.Vector3 ret = obj.currentPoint;
			// Uses the Vector3 overload of Push, the same form that ToVector3 reads back in
			// resetRoot and faceTarget. get_currentShowPoint below pushes its value the same way.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index currentPoint on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_currentShowPoint(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			UnityEngine.Vector3 ret = obj.currentShowPoint;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index currentShowPoint on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isInSafeArea(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// isInSafeArea is an int, not a bool, so Lua receives a number. set_isInSafeArea
			// truncates any fraction on the way in.
			int ret = obj.isInSafeArea;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isInSafeArea on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_direction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// direction round-trips through float. A Lua value of 0.1 assigned via set_direction
			// comes back as about 0.100000001.
			float ret = obj.direction;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index direction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_selected(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			bool ret = obj.selected;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index selected on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_viewState(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// viewState, like canBeSelected below, is exposed only for reading because no setter
			// is registered.
			bool ret = obj.viewState;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index viewState on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_animationControl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			AnimatorControl ret = obj.animationControl;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index animationControl on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_canBeSelected(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			bool ret = obj.canBeSelected;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index canBeSelected on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_loadBodyCompleteCallBack(System.IntPtr L)
	{
		// Setters follow the getter pattern: self at index 1 is read unchecked, and the new value
		// at index 2 is checked against its field type.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// CheckDelegate<VoidCallback> wraps the Lua function at index 2 into a VoidCallback
			// that C# code can invoke later.
			VoidCallback arg0 = (VoidCallback)LuaInterface.ToLua.CheckDelegate<VoidCallback>(L, 2);
			obj.loadBodyCompleteCallBack = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index loadBodyCompleteCallBack on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_playerLuaTable(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// CheckLuaTable requires a table at index 2 and returns a LuaTable reference, which is
			// stored on the player.
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			obj.playerLuaTable = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index playerLuaTable on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsUI(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.IsUI = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsUI on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_data(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// Index 2 must hold a ThingData. The wrapper only assigns it; any reaction to the new
			// data is up to ThingPlayer's data member.
			ThingData arg0 = (ThingData)LuaInterface.ToLua.CheckObject<ThingData>(L, 2);
			obj.data = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index data on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_parent(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// parent uses the non-generic CheckObject with an explicit GameObject type, the same
			// form the New constructor uses.
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.parent = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index parent on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isInSafeArea(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// Fractions are truncated toward zero before storing, so assigning 1.7 stores 1 and
			// -0.5 stores 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.isInSafeArea = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isInSafeArea on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_direction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// The value is stored as float, so a double with more precision than a float can hold
			// is rounded in the narrowing.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.direction = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index direction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_selected(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			ThingPlayer obj = (ThingPlayer)o;
			// A real boolean is required. Assigning nil or 0 raises a Lua error rather than
			// storing false.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.selected = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index selected on a nil value");
		}
	}
}
