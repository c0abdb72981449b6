/*
 * Exposes CreateRoleSceneController to Lua through ToLua. Register declares the class, its
 * functions and the static createRoleSceneName variable. Each callback checks the Lua arguments,
 * calls into the controller, pushes any result and returns how many values it pushed. Exceptions
 * are turned into Lua errors by toluaL_exception.
 */
using System;
using LuaInterface;

public class CreateRoleSceneControllerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CreateRoleSceneController), typeof(System.Object), null);
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("LoadScene", new LuaCSFunction(LoadScene));
		L.RegFunction("dispose", new LuaCSFunction(dispose));
		L.RegFunction("DestoryCreateRoleScene", new LuaCSFunction(DestoryCreateRoleScene));
		L.RegFunction("New", new LuaCSFunction(_CreateCreateRoleSceneController));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("createRoleSceneName", new LuaCSFunction(get_createRoleSceneName), new LuaCSFunction(set_createRoleSceneName));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCreateRoleSceneController(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts no arguments; any other argument count raises a Lua error instead of
			// constructing an object.
			if (count == 0)
			{
				CreateRoleSceneController obj = new CreateRoleSceneController();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CreateRoleSceneController.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// Static call, so exactly zero Lua arguments are allowed.
			ToLua.CheckArgsCount(L, 0);
			CreateRoleSceneController o = CreateRoleSceneController.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadScene(IntPtr L)
	{
		try
		{
			// Stack index 1 holds the controller instance, index 2 a Lua table and index 3 a
			// callback function. It returns 0 because nothing is pushed.
			ToLua.CheckArgsCount(L, 3);
			CreateRoleSceneController obj = (CreateRoleSceneController)ToLua.CheckObject<CreateRoleSceneController>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.LoadScene(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CreateRoleSceneController obj = (CreateRoleSceneController)ToLua.CheckObject<CreateRoleSceneController>(L, 1);
			obj.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestoryCreateRoleScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CreateRoleSceneController.DestoryCreateRoleScene();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_createRoleSceneName(IntPtr L)
	{
		try
		{
			// Reads the static field; nothing from the Lua stack is used.
			LuaDLL.lua_pushstring(L, CreateRoleSceneController.createRoleSceneName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_createRoleSceneName(IntPtr L)
	{
		try
		{
			// The new value is read from stack index 2, after the receiver at index 1; a
			// non-string value raises a Lua error.
			CreateRoleSceneController.createRoleSceneName = ToLua.CheckString(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
