/*
 * Lets callers register a sample name once and get back an integer id. That id then opens a Unity
 * profiler sample, which EndSample closes in matching order.
 */
using System.Collections.Generic;
using UnityEngine.Profiling;

public static class LuaProfiler
{
    public static List<string> list = new List<string>();

    public static void Clear()
    {
        LuaProfiler.list.Clear();
    }

    public static int GetID(string name)
    {
        // The id is the name's index in the list, so a call to Clear makes every id handed out
        // before it stale.
        int result = LuaProfiler.list.Count;
        LuaProfiler.list.Add(name);
        return result;
    }

    public static void BeginSample(int id)
    {
        Profiler.BeginSample(LuaProfiler.list[id]);
    }

    public static void EndSample()
    {
        Profiler.EndSample();
    }
}
