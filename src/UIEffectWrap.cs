/*
 * Exposes UIEffect to Lua through ToLua. Register declares UIEffect as deriving from UIComponent,
 * binds each Lua-visible method name to a static callback, and adds two numeric constants and four
 * get/set properties. Each callback reads its arguments off the Lua stack, where slot 1 is the
 * UIEffect receiver. It then calls the matching UIEffect member and returns how many values it
 * pushed. Overloads are chosen by counting stack slots with lua_gettop. Exceptions are caught and
 * turned into Lua errors by toluaL_exception, so no C# exception crosses back into the Lua
 * runtime.
 */
using LuaInterface;
using System;

public class UIEffectWrap
{
	/// <summary>
	/// Every registration must sit between BeginClass and EndClass on the same LuaState. New lets
	/// Lua construct a UIEffect, and __tostring uses ToLua's generic conversion.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIEffect), typeof(UIComponent));
		L.RegFunction("setRotEnable", new LuaCSFunction(setRotEnable));
		L.RegFunction("setEffectShowState", new LuaCSFunction(setEffectShowState));
		L.RegFunction("addLuaLoadedCallBack", new LuaCSFunction(addLuaLoadedCallBack));
		L.RegFunction("setGray", new LuaCSFunction(setGray));
		L.RegFunction("setGrayShader", new LuaCSFunction(setGrayShader));
		L.RegFunction("setParticleState", new LuaCSFunction(setParticleState));
		L.RegFunction("setAutoDisposeTime", new LuaCSFunction(setAutoDisposeTime));
		L.RegFunction("setUrl", new LuaCSFunction(setUrl));
		L.RegFunction("setFullUrl", new LuaCSFunction(setFullUrl));
		L.RegFunction("setAction", new LuaCSFunction(setAction));
		L.RegFunction("setLoop", new LuaCSFunction(setLoop));
		L.RegFunction("SetRenderQueue", new LuaCSFunction(SetRenderQueue));
		L.RegFunction("setRot", new LuaCSFunction(setRot));
		L.RegFunction("New", new LuaCSFunction(_CreateUIEffect));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Constants are registered as doubles, Lua's number type; Lua reads them as 1 and 2.
		L.RegConstant("JustOne", 1.0);
		L.RegConstant("NormalSort", 2.0);
		// Each property pairs a getter and a setter callback, so Lua field reads and writes on a
		// UIEffect go through the get_ and set_ functions below.
		L.RegVar("checkAddEffect", new LuaCSFunction(get_checkAddEffect), new LuaCSFunction(set_checkAddEffect));
		L.RegVar("circulate", new LuaCSFunction(get_circulate), new LuaCSFunction(set_circulate));
		L.RegVar("hasSetRot", new LuaCSFunction(get_hasSetRot), new LuaCSFunction(set_hasSetRot));
		L.RegVar("showLayer", new LuaCSFunction(get_showLayer), new LuaCSFunction(set_showLayer));
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method so that it can be invoked from native code through a
	/// delegate, which ahead-of-time compiled platforms need.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUIEffect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only one argument, a GameObject, is accepted. Any other count raises the Lua error
			// below instead of calling a constructor.
			if (count == 1)
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UIEffect obj = new UIEffect(arg0);
				ToLua.PushObject(L, obj);
				// Returns 1 because one value, the wrapped new object, is left on the stack for
				// Lua.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UIEffect.New");
			}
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
			// The count includes the receiver in slot 1, so 7 means six real arguments.
			ToLua.CheckArgsCount(L, 7);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			// Lua numbers arrive as doubles, and the cast to int truncates toward zero; for
			// example, 2.9 becomes 2 and -2.9 becomes -2.
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			System.Int32 arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			obj.setRotEnable(arg0, arg1, arg2, arg3, arg4, arg5);
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setEffectShowState(IntPtr L)
	{
		try
		{
			// One boolean after the receiver; luaL_checkboolean raises a Lua error when slot 2 is
			// not a boolean.
			ToLua.CheckArgsCount(L, 2);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setEffectShowState(arg0);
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
			// Slot 2 must be a Lua table and slot 3 a Lua function. Both are passed on to
			// UIEffect.addLuaLoadedCallBack.
			ToLua.CheckArgsCount(L, 3);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			LuaFunction arg1 = ToLua.CheckLuaFunction(L, 3);
			obj.addLuaLoadedCallBack(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setGray(IntPtr L)
	{
		try
		{
			// Same shape as setEffectShowState: the receiver plus one boolean.
			ToLua.CheckArgsCount(L, 2);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setGray(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setGrayShader(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two slots select the one-string setGrayShader and three slots the two-string
			// overload; the receiver counts as a slot in both.
			if (count == 2)
			{
				UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				obj.setGrayShader(arg0);
				return 0;
			}
			else if (count == 3)
			{
				UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
				System.String arg0 = ToLua.CheckString(L, 2);
				System.String arg1 = ToLua.CheckString(L, 3);
				obj.setGrayShader(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIEffect.setGrayShader");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setParticleState(IntPtr L)
	{
		try
		{
			// Receiver plus one boolean, passed straight to setParticleState.
			ToLua.CheckArgsCount(L, 2);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setParticleState(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setAutoDisposeTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			// The Lua double is narrowed to a float before it is handed to setAutoDisposeTime.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.setAutoDisposeTime(arg0);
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
			// Receiver plus two strings, forwarded in stack order.
			ToLua.CheckArgsCount(L, 3);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.setUrl(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setFullUrl(IntPtr L)
	{
		try
		{
			// Same argument shape as setUrl, forwarded to setFullUrl.
			ToLua.CheckArgsCount(L, 3);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.setFullUrl(arg0, arg1);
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
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			// The action number is truncated to int, as in setRotEnable.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.setAction(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setLoop(IntPtr L)
	{
		try
		{
			// Receiver plus one boolean, forwarded to setLoop.
			ToLua.CheckArgsCount(L, 2);
			UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setLoop(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRenderQueue(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Four slots select the three-argument SetRenderQueue and five add a trailing boolean.
			// Slot 2 must hold a SimpleComponent.
			if (count == 4)
			{
				UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
				SimpleComponent arg0 = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				obj.SetRenderQueue(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
				SimpleComponent arg0 = (SimpleComponent)ToLua.CheckObject<SimpleComponent>(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Boolean arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.SetRenderQueue(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIEffect.SetRenderQueue");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setRot(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With four slots the receiver is cast to DisplayObject so the call binds to its
			// three-float setRot. Five slots call UIEffect's four-float overload directly.
			if (count == 4)
			{
				UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				((DisplayObject)obj).setRot(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				UIEffect obj = (UIEffect)ToLua.CheckObject<UIEffect>(L, 1);
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.setRot(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIEffect.setRot");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_checkAddEffect(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception.
		object o = null;

		try
		{
			// ToObject is unchecked, so a nil receiver leaves o null. Reading the field then
			// throws, and the catch reports it with the nil-index message.
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			System.Int32 ret = obj.checkAddEffect;
			LuaDLL.lua_pushinteger(L, ret);
			// Returns 1 for the single pushed value.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index checkAddEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_circulate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			System.Boolean ret = obj.circulate;
			// Pushed as a Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index circulate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hasSetRot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			System.Boolean ret = obj.hasSetRot;
			// Pushed as a Lua boolean, like circulate.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasSetRot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_showLayer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			System.Int32 ret = obj.showLayer;
			// Pushed as a Lua integer, like checkAddEffect.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showLayer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_checkAddEffect(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 is the receiver and slot 2 the new value. A nil receiver fails on the
			// assignment and is reported with the same message as the getter.
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			// The Lua number is truncated to int before it is stored.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.checkAddEffect = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index checkAddEffect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_circulate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			// A non-boolean value raises a Lua error before the field is touched.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.circulate = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index circulate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hasSetRot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			// The value is checked before the assignment, as in set_circulate.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.hasSetRot = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasSetRot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_showLayer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIEffect obj = (UIEffect)o;
			// The number is truncated to int, as in set_checkAddEffect.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.showLayer = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index showLayer on a nil value");
		}
	}
}
