/*
 * Exposes the static members of AESClass to Lua through ToLua. Register declares the class and
 * binds each Lua-visible name to a wrapper in this class. Every wrapper reads its arguments from
 * the Lua stack, calls the matching AESClass static method, pushes one result and returns 1, which
 * is the count of Lua return values. Bad arguments are raised through luaL_throw or the ToLua
 * Check helpers. Any exception thrown during the call is turned into a Lua error by
 * toluaL_exception instead of escaping into native code. Register must run before Lua code can
 * reach AESClass.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using System.Security.Cryptography;

public class AESClassWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered between BeginClass and EndClass becomes a member of the AESClass
		// table in Lua, and System.Object is given as its base type.
		L.BeginClass(typeof(AESClass), typeof(System.Object));
		L.RegFunction("randomKeyAndEncryContent", randomKeyAndEncryContent);
		L.RegFunction("getDecryptPhpContent", getDecryptPhpContent);
		L.RegFunction("decodeSdkStrToJson", decodeSdkStrToJson);
		L.RegFunction("getRandomChats", getRandomChats);
		L.RegFunction("AesEncrypt", AesEncrypt);
		L.RegFunction("AesDecrypt", AesDecrypt);
		// Lua builds instances with AESClass.New(), which maps to _CreateAESClass; that call
		// accepts only zero arguments.
		L.RegFunction("New", _CreateAESClass);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as a native callback so it can be handed to Lua as a
	/// LuaCSFunction.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateAESClass(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				AESClass obj = new AESClass();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AESClass.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int randomKeyAndEncryContent(IntPtr L)
	{
		try
		{
			// CheckArgsCount rejects any call that does not have exactly one argument, before the
			// string is read.
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string o = AESClass.randomKeyAndEncryContent(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getDecryptPhpContent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string o = AESClass.getDecryptPhpContent(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int decodeSdkStrToJson(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is picked by the runtime type of the single argument. A Lua string goes
			// to the string overload, a wrapped Dictionary<string, string> goes to the dictionary
			// overload, and anything else raises an error.
			if (count == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				string o = AESClass.decodeSdkStrToJson(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<Dictionary<string, string>>(L, 1))
			{
				Dictionary<string, string> arg0 = (Dictionary<string, string>)ToLua.ToObject(L, 1);
				string o = AESClass.decodeSdkStrToJson(arg0);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AESClass.decodeSdkStrToJson");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getRandomChats(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The Lua number is read as a double, and the cast truncates toward zero, so 3.7
			// arrives as 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			string o = AESClass.getRandomChats(arg0, arg1);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AesEncrypt(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads take four arguments and differ only in the first. A string selects
			// the version that returns a string. A byte array selects the version that returns a
			// byte array, which is pushed back with ToLua.Push. The third and fourth arguments
			// must be CipherMode and PaddingMode enum values.
			if (count == 4 && TypeChecker.CheckTypes<string, string, CipherMode, PaddingMode>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				CipherMode arg2 = (CipherMode)ToLua.ToObject(L, 3);
				PaddingMode arg3 = (PaddingMode)ToLua.ToObject(L, 4);
				string o = AESClass.AesEncrypt(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<byte[], string, CipherMode, PaddingMode>(L, 1))
			{
				byte[] arg0 = ToLua.CheckByteBuffer(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				CipherMode arg2 = (CipherMode)ToLua.ToObject(L, 3);
				PaddingMode arg3 = (PaddingMode)ToLua.ToObject(L, 4);
				byte[] o = AESClass.AesEncrypt(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AESClass.AesEncrypt");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AesDecrypt(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Dispatches on the first argument's type the same way as AesEncrypt: a string in
			// gives a string out, and a byte array in gives a byte array out.
			if (count == 4 && TypeChecker.CheckTypes<string, string, CipherMode, PaddingMode>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				CipherMode arg2 = (CipherMode)ToLua.ToObject(L, 3);
				PaddingMode arg3 = (PaddingMode)ToLua.ToObject(L, 4);
				string o = AESClass.AesDecrypt(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<byte[], string, CipherMode, PaddingMode>(L, 1))
			{
				byte[] arg0 = ToLua.CheckByteBuffer(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				CipherMode arg2 = (CipherMode)ToLua.ToObject(L, 3);
				PaddingMode arg3 = (PaddingMode)ToLua.ToObject(L, 4);
				byte[] o = AESClass.AesDecrypt(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: AESClass.AesDecrypt");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
