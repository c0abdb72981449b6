/*
 * Records a module path plus either a bind delegate or a registration function with its name and C
 * function, to be run later. exec opens the root module and then each path name in order. It runs
 * whichever callbacks are set, then closes one module for each one it opened.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class LuaBindFun{
	private LuaBindDelegate _lbd;
	private LuaState _L;
	private RegFunction _rf;
	private string _str;
	private LuaCSFunction _luaFunc;
	
	private List<string> mList;
	
	public LuaBindFun(LuaBindDelegate lbd,LuaState L,params string[] arr)
	{
		_lbd = lbd;
		_L = L;
		mList = new List<string>();
		for(int i=0;i<arr.Length;i++)
		{
			mList.Add(arr[i]);
		}
	}

	public LuaBindFun(RegFunction rf,string str,LuaCSFunction luaFunc, params string[] arr)
	{
		_rf = rf;
		_str = str;
		_luaFunc = luaFunc;

		mList = new List<string>();
		for(int i=0;i<arr.Length;i++)
		{
			mList.Add(arr[i]);
		}
	}
	
	public void exec(LuaState luaState)
	{
		luaState.BeginModule(null);
		int i;
		for(i=0;i<mList.Count;i++)
		{
			luaState.BeginModule(mList[i]);
		}
		if(_lbd != null)
		{
			_lbd(luaState);
		}
		if(_rf != null)
		{
			_rf(_str,_luaFunc);
		}
		luaState.EndModule();
		for(i=0;i<mList.Count;i++)
		{
			luaState.EndModule();
		}
	}
}
