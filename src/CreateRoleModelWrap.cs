/*
 * Exposes CreateRoleModel to Lua through ToLua. Register declares the class, binds each
 * Lua-visible name to a static callback and adds a read-only modellocalEulerAngles property. Every
 * callback checks the Lua stack arguments, forwards them to the C# object or static method, pushes
 * any result and returns the count of values pushed. Exceptions are turned into Lua errors by
 * toluaL_exception.
 */
using System;
using LuaInterface;

public class CreateRoleModelWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CreateRoleModel), typeof(System.Object));
		L.RegFunction("getInstance", getInstance);
		L.RegFunction("loadModel", loadModel);
		L.RegFunction("setModel", setModel);
		L.RegFunction("setVisible", setVisible);
		L.RegFunction("rotationModel", rotationModel);
		L.RegFunction("dispose", dispose);
		L.RegFunction("DestoryCreateRoleModel", DestoryCreateRoleModel);
		L.RegFunction("New", _CreateCreateRoleModel);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// The null setter makes modellocalEulerAngles read-only from Lua.
		L.RegVar("modellocalEulerAngles", get_modellocalEulerAngles, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCreateRoleModel(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the no-argument form is accepted; any argument makes New raise a Lua error
			// instead of constructing.
			if (count == 0)
			{
				CreateRoleModel obj = new CreateRoleModel();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CreateRoleModel.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// getInstance takes no arguments and pushes whatever the static
			// CreateRoleModel.getInstance returns.
			ToLua.CheckArgsCount(L, 0);
			CreateRoleModel o = CreateRoleModel.getInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int loadModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			// Stack slot 1 holds the instance for method-style calls, so the real arguments begin
			// at slot 2: a number truncated to Int32, a Lua table and a Lua function.
			CreateRoleModel obj = (CreateRoleModel)ToLua.CheckObject<CreateRoleModel>(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			LuaTable arg1 = ToLua.CheckLuaTable(L, 3);
			LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.loadModel(arg0,arg1,arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CreateRoleModel obj = (CreateRoleModel)ToLua.CheckObject<CreateRoleModel>(L, 1);
			// luaL_checknumber returns a Lua number, which is cast to Int32 here and to Single in
			// rotationModel.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.setModel(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CreateRoleModel obj = (CreateRoleModel)ToLua.CheckObject<CreateRoleModel>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setVisible(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int rotationModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CreateRoleModel obj = (CreateRoleModel)ToLua.CheckObject<CreateRoleModel>(L, 1);
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			obj.rotationModel(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CreateRoleModel obj = (CreateRoleModel)ToLua.CheckObject<CreateRoleModel>(L, 1);
			obj.dispose();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DestoryCreateRoleModel(IntPtr L)
	{
		try
		{
			// This is a static call, so no instance is expected on the stack.
			ToLua.CheckArgsCount(L, 0);
			CreateRoleModel.DestoryCreateRoleModel();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_modellocalEulerAngles(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does not check the type, so a nil or wrong value fails at the cast or the
			// read, and the catch passes o along with a nil-index message.
			o = ToLua.ToObject(L, 1);
			CreateRoleModel obj = (CreateRoleModel)o;
			float ret = obj.modellocalEulerAngles;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modellocalEulerAngles on a nil value");
		}
	}
}
