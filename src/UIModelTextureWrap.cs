/*
 * Exposes UIModelTexture to Lua through ToLua so scripts can create one, call its methods and read
 * its uiEffect and root properties. Register builds the Lua class table, and each private static
 * callback follows the same pattern. It reads arguments from the Lua stack by position, with slot
 * 1 holding the instance when Lua uses colon syntax. It converts them to C# types, forwards them
 * to the matching UIModelTexture method and returns how many values it pushed back. Every callback
 * catches exceptions and hands them to toluaL_exception, so failures reach the script as Lua
 * errors.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIModelTextureWrap
{
	/// <summary>
	/// The sequence matters: BeginClass opens the class table, the RegFunction and RegVar calls add
	/// to it, and EndClass closes it. The string names are what Lua code calls, so renaming one
	/// here breaks every script that uses it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIModelTexture), typeof(object));
		L.RegFunction("setShader", setShader);
		L.RegFunction("setCamColor", setCamColor);
		L.RegFunction("init", init);
		L.RegFunction("resetRenderTextureSize", resetRenderTextureSize);
		L.RegFunction("setRotEnable", setRotEnable);
		L.RegFunction("setCamView", setCamView);
		L.RegFunction("setCamPos", setCamPos);
		L.RegFunction("setImgDepth", setImgDepth);
		L.RegFunction("setImgSize", setImgSize);
		L.RegFunction("setImgPos", setImgPos);
		L.RegFunction("setModelAngle", setModelAngle);
		L.RegFunction("setModelOffset", setModelOffset);
		L.RegFunction("setEffectPos", setEffectPos);
		L.RegFunction("setUrl", setUrl);
		L.RegFunction("addLuaLoadedCallBack", addLuaLoadedCallBack);
		L.RegFunction("dispose", dispose);
		L.RegFunction("setEffectActive", setEffectActive);
		L.RegFunction("setAction", setAction);
		// Lua constructs instances through "New", and __tostring uses ToLua's generic
		// object-to-string conversion.
		L.RegFunction("New", _CreateUIModelTexture);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Passing null as the setter makes both properties read-only from Lua.
		L.RegVar("uiEffect", get_uiEffect, null);
		L.RegVar("root", get_root, null);
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the method as callable from native code, which ahead-of-time compiled
	/// platforms need for delegates handed to the native Lua runtime.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIModelTexture(IntPtr L)
	{
		try
		{
			// Only a call with no arguments builds an object; any argument raises a Lua error
			// instead. The return value 1 means one value, the new object, was pushed.
			if (LuaDLL.lua_gettop(L) == 0)
			{
				UIModelTexture o = new UIModelTexture();
				ToLua.PushObject(L, o);
				return 1;
			}
			// luaL_throw raises a Lua error, and its return value only satisfies the callback
			// signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UIModelTexture.New");
		}
		catch (Exception e)
		{
			// Turning the exception into a Lua error keeps a managed exception from unwinding
			// through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setShader(IntPtr L)
	{
		try
		{
			// The count includes the instance in slot 1, so obj:setShader(s) passes 2; any other
			// count raises a Lua error before the method runs.
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			string shaderStr = ToLua.CheckString(L, 2);
			uIModelTexture.setShader(shaderStr);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setCamColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			string clearColor = ToLua.CheckString(L, 2);
			uIModelTexture.setCamColor(clearColor);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int init(IntPtr L)
	{
		try
		{
			// The argument count chooses the overload: 5 slots (instance plus four) calls the
			// short init, and 8 slots also passes angle, offset and scale. Any other count, for
			// example 6 or 7, raises an error.
			int num = LuaDLL.lua_gettop(L);
			if (num == 5)
			{
				UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
				GameObject obj = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				Vector2 resolution = ToLua.ToVector2(L, 3);
				Vector2 viewRect = ToLua.ToVector2(L, 4);
				// Lua numbers are doubles, so the cast truncates toward zero, for example 1.9
				// becomes 1.
				int enableTouch = (int)LuaDLL.luaL_checknumber(L, 5);
				uIModelTexture.init(obj, resolution, viewRect, enableTouch);
				return 0;
			}
			if (num == 8)
			{
				UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
				GameObject obj2 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				Vector2 resolution2 = ToLua.ToVector2(L, 3);
				Vector2 viewRect2 = ToLua.ToVector2(L, 4);
				int enableTouch2 = (int)LuaDLL.luaL_checknumber(L, 5);
				Vector3 localAngle = ToLua.ToVector3(L, 6);
				Vector2 offset = ToLua.ToVector2(L, 7);
				float scale = (float)LuaDLL.luaL_checknumber(L, 8);
				uIModelTexture.init(obj2, resolution2, viewRect2, enableTouch2, localAngle, offset, scale);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UIModelTexture.init");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int resetRenderTextureSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			Vector2 resolution = ToLua.ToVector2(L, 2);
			uIModelTexture.resetRenderTextureSize(resolution);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setRotEnable(IntPtr L)
	{
		try
		{
			// The 7 slots are the instance, the flag, two speeds and three angles. The angles are
			// truncated by the int cast, for example -10.5 becomes -10.
			ToLua.CheckArgsCount(L, 7);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			bool g = LuaDLL.luaL_checkboolean(L, 2);
			float speedz = (float)LuaDLL.luaL_checknumber(L, 3);
			float speedx = (float)LuaDLL.luaL_checknumber(L, 4);
			int angleMin = (int)LuaDLL.luaL_checknumber(L, 5);
			int angleMax = (int)LuaDLL.luaL_checknumber(L, 6);
			int offestAngle = (int)LuaDLL.luaL_checknumber(L, 7);
			uIModelTexture.setRotEnable(g, speedz, speedx, angleMin, angleMax, offestAngle);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setCamView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			float fOV = (float)LuaDLL.luaL_checknumber(L, 2);
			uIModelTexture.setCamView(fOV);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setCamPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaDLL.luaL_checknumber(L, 4);
			uIModelTexture.setCamPos(x, y, z);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setImgDepth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			int imgDepth = (int)LuaDLL.luaL_checknumber(L, 2);
			uIModelTexture.setImgDepth(imgDepth);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setImgSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			int width = (int)LuaDLL.luaL_checknumber(L, 2);
			int height = (int)LuaDLL.luaL_checknumber(L, 3);
			uIModelTexture.setImgSize(width, height);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setImgPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			// Both coordinates are read as doubles and narrowed to float only at the call.
			double x = LuaDLL.luaL_checknumber(L, 2);
			double y = LuaDLL.luaL_checknumber(L, 3);
			uIModelTexture.setImgPos((float)x, (float)y);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setModelAngle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaDLL.luaL_checknumber(L, 4);
			uIModelTexture.setModelAngle(x, y, z);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setModelOffset(IntPtr L)
	{
		try
		{
			// Here too the count selects the overload: 3 slots passes a two-value offset, and 4
			// slots passes a three-value offset.
			int num = LuaDLL.lua_gettop(L);
			if (num == 3)
			{
				UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
				double x = LuaDLL.luaL_checknumber(L, 2);
				double dy = LuaDLL.luaL_checknumber(L, 3);
				uIModelTexture.setModelOffset((float)x, (float)dy);
				return 0;
			}
			if (num == 4)
			{
				UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
				float x = (float)LuaDLL.luaL_checknumber(L, 2);
				float y = (float)LuaDLL.luaL_checknumber(L, 3);
				float z = (float)LuaDLL.luaL_checknumber(L, 4);
				uIModelTexture.setModelOffset(x, y, z);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UIModelTexture.setModelOffset");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setEffectPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			float y = (float)LuaDLL.luaL_checknumber(L, 3);
			float z = (float)LuaDLL.luaL_checknumber(L, 4);
			uIModelTexture.setEffectPos(x, y, z);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setUrl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			string bundleName = ToLua.CheckString(L, 2);
			string abName = ToLua.CheckString(L, 3);
			uIModelTexture.setUrl(bundleName, abName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addLuaLoadedCallBack(IntPtr L)
	{
		try
		{
			// CheckLuaTable and CheckLuaFunction raise a Lua error if slot 2 is not a table or
			// slot 3 is not a function. Both references are then handed to the UIModelTexture.
			ToLua.CheckArgsCount(L, 3);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			LuaTable lt = ToLua.CheckLuaTable(L, 2);
			LuaFunction lf = ToLua.CheckLuaFunction(L, 3);
			uIModelTexture.addLuaLoadedCallBack(lt, lf);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int dispose(IntPtr L)
	{
		try
		{
			// Only the instance is accepted; an extra argument is an error.
			ToLua.CheckArgsCount(L, 1);
			((UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1)).dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setEffectActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			bool active = LuaDLL.luaL_checkboolean(L, 2);
			uIModelTexture.setEffectActive(active);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIModelTexture uIModelTexture = (UIModelTexture)ToLua.CheckObject<UIModelTexture>(L, 1);
			// The action number is truncated to int, like the other integer parameters.
			int action = (int)LuaDLL.luaL_checknumber(L, 2);
			uIModelTexture.setAction(action);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_uiEffect(IntPtr L)
	{
		// The variable is declared outside the try so the catch can pass it to toluaL_exception.
		// That lets it report the nil-index message when slot 1 did not hold an object.
		object result = null;
		try
		{
			result = ToLua.ToObject(L, 1);
			UIEffect o = ((UIModelTexture)result).uiEffect;
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, result, "attempt to index uiEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_root(IntPtr L)
	{
		object result = null;
		try
		{
			result = ToLua.ToObject(L, 1);
			GameObject go = ((UIModelTexture)result).root;
			// GameObject is a sealed type, so PushSealed is used for it, while uiEffect goes
			// through PushObject.
			ToLua.PushSealed(L, go);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, result, "attempt to index root on a nil value");
		}
	}
}
