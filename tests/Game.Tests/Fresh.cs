using System.Reflection;

/// <summary>
/// A fresh world for a test: the engine stand-in reset, and every singleton of the game (a static field of a class
/// that holds an instance of that class) dropped, so that the next getInstance() builds it anew.
/// </summary>
static class Fresh
{
    public static void World()
    {
        UnityEngine.Engine.Reset();
        foreach (System.Type t in typeof(LoadManager).Assembly.GetTypes())
        {
            if (t.IsValueType || t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
            }
        }
    }
}
