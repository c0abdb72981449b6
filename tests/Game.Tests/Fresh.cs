using System.Reflection;

/// <summary>
/// A fresh world for a test: the engine stand-in reset, and every singleton of the game (a static field of a class
/// that holds an instance of that class) dropped, so that the next getInstance() builds it anew.
/// </summary>
static class Fresh
{
    static readonly string save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));

    public static void World()
    {
        UnityEngine.Engine.Reset();
        // As the start sets it: on Android the game's writable files go under persistentDataPath.
        UnityEngine.Application.platform = UnityEngine.RuntimePlatform.Android;
        UnityEngine.Application.persistentDataPath = save;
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
