/*
 * Binds MaskObj to Lua through ToLua. Register exposes it as a class derived from DisplayObject,
 * with New, SetDimensions, SetRenderQueue and dispose. Each static callback reads its arguments
 * from the Lua stack, calls the C# object and returns the number of values it pushed. Any
 * exception is turned into a Lua error by toluaL_exception.
 */
using System;
using LuaInterface;

public class MaskObjWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MaskObj), typeof(DisplayObject), null);
		L.RegFunction("SetDimensions", SetDimensions);
		L.RegFunction("SetRenderQueue", SetRenderQueue);
		L.RegFunction("dispose", dispose);
		L.RegFunction("New", _CreateMaskObj);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateMaskObj(IntPtr L)
	{
		try
		{
            int count = LuaDLL.lua_gettop(L);

            // New takes exactly a GameObject and a number, and any other argument count raises a
            // Lua error. The number is cast to int, so 3.7 becomes 3.
            if (count == 2)
            {
                UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                MaskObj obj = new MaskObj(arg0,arg1);
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MaskObj.New");
            }
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetDimensions(IntPtr L)
	{
		try
		{
            // Three stack slots: the MaskObj itself as argument 1, then the two sizes.
            ToLua.CheckArgsCount(L, 3);
            MaskObj obj = (MaskObj)ToLua.CheckObject<MaskObj>(L, 1);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            obj.SetDimensions(arg0,arg1);
            // Returns 0 because nothing is pushed back to Lua.
            return 0;
        }
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRenderQueue(IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 3);
            MaskObj obj = (MaskObj)ToLua.CheckObject<MaskObj>(L, 1);
            SimpleComponent arg0 = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 2);
            int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
            obj.SetRenderQueue(arg0,arg1);
            return 0;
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
            ToLua.CheckArgsCount(L, 1);
            MaskObj obj = (MaskObj)ToLua.CheckObject<MaskObj>(L, 1);
            obj.dispose();
            return 0;
        }
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
