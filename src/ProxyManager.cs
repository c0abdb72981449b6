/*
 * A lazy singleton: initProxy creates one instance of each of the five listed proxy types, calls
 * init and stores it under its name. getProxy returns null for unknown names; disposeProxy
 * disposes every proxy and clears the registry.
 */
using System;

using System.Collections.Generic;

using UnityEngine;


public class ProxyManager
{
	private static ProxyManager _instance;
	
	private Dictionary<String, BaseProxy> proxyDic;
	
	private List<Type> _proxyTypeList;
	
	public static ProxyManager getInstance()
	{
		if(_instance == null)
		{
			_instance = new ProxyManager();
		}
		return _instance;
	}
	
	private List<Type> proxyTypeList
	{
		get
		{
			if(_proxyTypeList == null)
			{
				_proxyTypeList = new List<Type>();
				_proxyTypeList.Add(typeof(ThingProxy));
                _proxyTypeList.Add(typeof(PlayerProxy));
                _proxyTypeList.Add(typeof(SkillProxy));
                _proxyTypeList.Add(typeof(ChatProxy));
                _proxyTypeList.Add(typeof(SettingProxy));
            }
			return _proxyTypeList;
		}
	}
	
	public void initProxy()
	{
		// Repeated calls do nothing until disposeProxy resets the dictionary.
		if(proxyDic == null)
		{
			proxyDic = new Dictionary<String, BaseProxy>();
			for(int i=0;i<proxyTypeList.Count;i++)
			{
				BaseProxy proxy = Activator.CreateInstance(_proxyTypeList[i]) as BaseProxy;
				proxy.init();
				// Dictionary.Add throws if two proxies report the same name.
				proxyDic.Add(proxy.name, proxy);
			}
		}
	}


	public void disposeProxy()
	{
		foreach(KeyValuePair<string,BaseProxy> item in proxyDic)
		{
		    item.Value.dispose();			
		}
		proxyDic =null;
	}

	public BaseProxy getProxy(string name)
	{
		if(proxyDic.ContainsKey(name))
		{
			return proxyDic[name];
		}
		return null;
	}
}
