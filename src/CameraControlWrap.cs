/*
 * Exposes the CameraControl component to Lua through the ToLua binding layer. Register declares
 * the Lua class and binds each Lua-visible name to one of the static callbacks here. Every
 * callback reads its arguments off the Lua stack, with the CameraControl receiver at index 1 and
 * the other arguments from index 2 on. It then forwards them to the matching CameraControl member
 * and returns how many values it pushed back. A managed exception thrown during a call is caught
 * and turned into a Lua error by toluaL_exception instead of crossing the native boundary.
 */
using System;
using LuaInterface;

public class CameraControlWrap
{
	/// <summary>
	/// Must run against the LuaState before any script uses CameraControl. Every RegFunction and
	/// RegVar call sits between BeginClass and EndClass, so new bindings belong there too.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The second type is registered as the Lua base class of CameraControl.
		L.BeginClass(typeof(CameraControl), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("getOffsetVecY", getOffsetVecY);
		L.RegFunction("getCamAngleX", getCamAngleX);
		L.RegFunction("updateToDefault", updateToDefault);
		L.RegFunction("updateToValue", updateToValue);
		L.RegFunction("updateClipPlane", updateClipPlane);
		L.RegFunction("updateLimit", updateLimit);
		L.RegFunction("updateLimitDistance", updateLimitDistance);
		L.RegFunction("getLookAtOffset", getLookAtOffset);
		L.RegFunction("rotCamTo", rotCamTo);
		L.RegFunction("setAutoToBackData", setAutoToBackData);
		L.RegFunction("setCameraEnable", setCameraEnable);
		L.RegFunction("addPostProfile", addPostProfile);
		L.RegFunction("clearPostProfile", clearPostProfile);
		L.RegFunction("SetFollowTarget", SetFollowTarget);
		// Lua's __eq metamethod is routed to op_Equality, so == between two wrapped objects
		// compares the Unity objects rather than the userdata.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes Instance read-only from Lua; camState is registered the same way.
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("camState", get_camState, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, which ahead-of-time platforms
	/// such as IL2CPP need before Lua can call into managed code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getOffsetVecY(IntPtr L)
	{
		try
		{
			// Exactly one slot, the receiver, is expected, so Lua must use colon syntax
			// (cam:getOffsetVecY()). Any other count throws before the receiver is read.
			ToLua.CheckArgsCount(L, 1);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float o = obj.getOffsetVecY();
			// Returning 1 tells Lua that the single number pushed here is the call's result.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// The value from toluaL_exception becomes the callback's return, so the error surfaces
			// in Lua rather than unwinding through native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getCamAngleX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float o = obj.getCamAngleX();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateToDefault(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.updateToDefault(arg0);
			// Returns 0 because no value is pushed for Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateToValue(IntPtr L)
	{
		try
		{
			// Nine slots are expected: the receiver, seven numbers at indexes 2 through 8 and a
			// boolean at 9. For example, cam:updateToValue(1,2,3,4,5,6,7,true) fills arg0..arg6
			// with 1..7 and arg7 with true.
			ToLua.CheckArgsCount(L, 9);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			// Lua numbers arrive as doubles and are narrowed to float here, so extra precision is
			// rounded away before reaching CameraControl.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 6);
			float arg5 = (float)LuaDLL.luaL_checknumber(L, 7);
			float arg6 = (float)LuaDLL.luaL_checknumber(L, 8);
			bool arg7 = LuaDLL.luaL_checkboolean(L, 9);
			obj.updateToValue(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateClipPlane(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.updateClipPlane(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateLimit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			obj.updateLimit(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateLimitDistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.updateLimitDistance(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getLookAtOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			UnityEngine.Vector3 o = obj.getLookAtOffset();
			// The Vector3 result goes through ToLua.Push, which converts the struct into its Lua
			// form, rather than a raw lua_push call.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int rotCamTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.rotCamTo(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAutoToBackData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			obj.setAutoToBackData(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setCameraEnable(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setCameraEnable(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addPostProfile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			obj.addPostProfile(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clearPostProfile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
			obj.clearPostProfile();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFollowTarget(IntPtr L)
	{
		try
		{
			// SetFollowTarget has two overloads, so the stack size takes the place of
			// CheckArgsCount and picks the one to call.
			int count = LuaDLL.lua_gettop(L);

			// Two slots mean the receiver plus a Transform, e.g. cam:SetFollowTarget(tr).
			if (count == 2)
			{
				CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				obj.SetFollowTarget(arg0);
				return 0;
			}
			else if (count == 5)
			{
				// Five slots mean the receiver, three numbers and a boolean, e.g.
				// cam:SetFollowTarget(1, 2, 3, true).
				CameraControl obj = (CameraControl)ToLua.CheckObject<CameraControl>(L, 1);
				float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.SetFollowTarget(arg0, arg1, arg2, arg3);
				return 0;
			}
			// Any other count, such as 3 or 4, matches neither overload and raises a Lua error
			// with this message.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: CameraControl.SetFollowTarget");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does not type-check, so nil gives null. A value that is not a
			// UnityEngine.Object fails the cast and lands in the catch block.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are typed UnityEngine.Object, so C# picks that type's overloaded ==
			// operator rather than plain reference comparison.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			// Instance is static, so no receiver is read from the stack.
			ToLua.Push(L, CameraControl.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_camState(IntPtr L)
	{
		// o is declared outside the try so the catch block can pass whatever was read from slot 1
		// to the error report.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver leaves obj null, so reading camState throws and the catch reports the
			// nil-index message.
			CameraControl obj = (CameraControl)o;
			bool ret = obj.camState;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index camState on a nil value");
		}
	}
}
