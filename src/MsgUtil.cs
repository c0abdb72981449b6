using System;
using System.Collections.Generic;

/// <summary>
/// Event bus keyed by name. Server messages arrive under their message id as a string ("50400701")
/// with the ByteCode as parameter; the other events are named in EventsDefine. Every listener gets
/// a key, counted from 1, that removes it again. A listener removed while its event is being called
/// is not called any more; one added meanwhile is called from the next callFunc on.
/// </summary>
public class MsgUtil
{
    public delegate void funcDelegate(object o);

    private class Listener
    {
        public int key;
        public string name;
        public funcDelegate fun;
    }

    private static Dictionary<string, List<Listener>> nameDic = new Dictionary<string, List<Listener>>();
    private static Dictionary<int, Listener> keyDic = new Dictionary<int, Listener>();
    private static int lastKey = 0;

    /// <summary>
    /// Adding the same function twice under one name keeps one listener and returns its key.
    /// </summary>
    public static int addEventListener(string name, funcDelegate fun)
    {
        List<Listener> list;
        if (!nameDic.TryGetValue(name, out list))
        {
            list = new List<Listener>();
            nameDic[name] = list;
        }
        Listener l = find(list, fun);
        if (l == null)
        {
            l = new Listener();
            l.key = ++lastKey;
            l.name = name;
            l.fun = fun;
            list.Add(l);
            keyDic[l.key] = l;
        }
        return l.key;
    }

    public static void removeEventListener(string name, funcDelegate fun)
    {
        List<Listener> list;
        if (nameDic.TryGetValue(name, out list))
        {
            remove(find(list, fun));
        }
    }

    public static void removeEventListener(string name, int key)
    {
        Listener l;
        if (keyDic.TryGetValue(key, out l) && l.name == name)
        {
            remove(l);
        }
    }

    /// <summary>
    /// Calls the listeners in the order they were added. One that throws is logged and the others
    /// still run.
    /// </summary>
    public static void callFunc(string name, object param = null)
    {
        List<Listener> list;
        if (!nameDic.TryGetValue(name, out list) || list.Count == 0)
        {
            return;
        }
        Listener[] calls = list.ToArray();
        for (int i = 0; i < calls.Length; i++)
        {
            if (calls[i].fun == null)
            {
                continue;
            }
            try
            {
                calls[i].fun(param);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(name + " listener exception: " + e);
            }
        }
    }

    /// <summary>
    /// Called about once a second by LoadManager: drops the listeners whose owner, a Unity object,
    /// has been destroyed without removing them.
    /// </summary>
    public static void checkDispose()
    {
        List<Listener> dead = null;
        foreach (Listener l in keyDic.Values)
        {
            UnityEngine.Object owner = l.fun.Target as UnityEngine.Object;
            if (!ReferenceEquals(owner, null) && owner == null)
            {
                if (dead == null)
                {
                    dead = new List<Listener>();
                }
                dead.Add(l);
            }
        }
        if (dead != null)
        {
            dead.ForEach(remove);
        }
    }

    /// <summary>
    /// Decodes a message body, as the proxies do with ByteCode.getBody().
    /// </summary>
    [LuaInterface.NoToLua]
    public static object unSerialize(byte[] data, Type type)
    {
        return ProtobufNet.unSerialize(data, type);
    }

    private static Listener find(List<Listener> list, funcDelegate fun)
    {
        return list.Find(l => l.fun.Equals(fun));
    }

    private static void remove(Listener l)
    {
        if (l == null)
        {
            return;
        }
        nameDic[l.name].Remove(l);
        keyDic.Remove(l.key);
        l.fun = null;
    }
}
