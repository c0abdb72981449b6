/*
 * Callback signatures shared by loading, UI, Lua binding and path search code; each type only
 * fixes parameter and return types.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Takes a name, a LuaCSFunction, the lua_State pointer function type from LuaInterface, and a
/// Type.
/// </summary>
public delegate void AddPreLoadFun(string str, LuaCSFunction func, Type type);

public delegate void AssetLoadAsyncCallBack(GameObject obj, object param);

public delegate bool BeginModuleFun(string name);

public delegate void CheckBoxChange(bool val);

public delegate void ConfigLoadedCallBack(string name);

public delegate void DownCompleteDelegate(LoadRequest param, object paramObj);

public delegate void ErrorDelegate(LoadRequest request);

/// <summary>
/// Has the shape of NavMesh.compare, which is passed to the Heap constructor as the ordering of two
/// cells.
/// </summary>
public delegate int HeapCompareFun(Assets.scripts.dalvanex.Cell a, Assets.scripts.dalvanex.Cell b);

public delegate void ImageCallback(Image img);

public delegate void LuaBindDelegate(LuaState L);

public delegate void LuaLoadedCallBack(string name, string winName, object param);

public delegate void PhpPostCompleteCallBack(string text, object paramObj);

public delegate void PhpPostErrorCallBack(string text, object paramObj);

public delegate void ProcessDelegate(LoadRequest request, float processValue);

public delegate void ProcessSliderDelegate(float processValue);

/// <summary>
/// Same as AddPreLoadFun without the Type argument.
/// </summary>
public delegate void RegFunction(string str, LuaCSFunction func);

public delegate void ShaderCallback(Material m);

public delegate void TextFieldUrlClickFun(string url);

public delegate void UIEffectCallback(UIEffect effect);

public delegate void VideoCallback(bool val);

public delegate void VoidCallback();

public delegate void zipOutDelegate(string name, byte[] data);
