// Stand-in for the ToLua runtime: attributes, EventObject, LuaField, LuaProperty, NullObject, LuaMethodCache, Lua_Debug.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LuaInterface
{
    /// <summary>Marks a member the wrap generator skipped.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute { }

    /// <summary>Marks a byte[] member that crosses to Lua as a string.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.ReturnValue | AttributeTargets.Parameter)]
    public sealed class LuaByteBufferAttribute : Attribute { }

    /// <summary>Marks a method called from native code (needed by AOT builds; nothing here).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    /// <summary>Result of "event + func" / "event - func" in Lua: the event's delegate type, the handler and the operation.</summary>
    public class EventObject
    {
        public EventOp op = EventOp.None;
        public Delegate func;
        public Type type;

        public EventObject(Type t) { type = t; }
    }

    /// <summary>Lua's "null" class marker.</summary>
    public class NullObject { }

    /// <summary>A C# field reached by reflection: Get(L) reads it from the object at slot 2 (nil for static), Set(L) writes slot 3.</summary>
    public class LuaField
    {
        readonly FieldInfo field;
        readonly Type kclass;

        public LuaField(FieldInfo field, Type t) { this.field = field; kclass = t; }

        public int Get(IntPtr L)
        {
            ToLua.Push(L, field.GetValue(field.IsStatic ? null : ToLua.CheckObject(L, 2, kclass)));
            return 1;
        }

        public int Set(IntPtr L)
        {
            object o = field.IsStatic ? null : ToLua.CheckObject(L, 2, kclass);
            field.SetValue(o, LuaMethodCache.Convert(ToLua.ToVarObject(L, 3), field.FieldType));
            return 0;
        }
    }

    /// <summary>A C# property reached by reflection, like LuaField.</summary>
    public class LuaProperty
    {
        readonly PropertyInfo property;
        readonly Type kclass;

        public LuaProperty(PropertyInfo prop, Type t) { property = prop; kclass = t; }

        bool IsStatic => (property.GetMethod ?? property.SetMethod).IsStatic;

        public int Get(IntPtr L)
        {
            ToLua.Push(L, property.GetValue(IsStatic ? null : ToLua.CheckObject(L, 2, kclass)));
            return 1;
        }

        public int Set(IntPtr L)
        {
            object o = IsStatic ? null : ToLua.CheckObject(L, 2, kclass);
            property.SetValue(o, LuaMethodCache.Convert(ToLua.ToVarObject(L, 3), property.PropertyType));
            return 0;
        }
    }

    /// <summary>Calls a method by name where the wrap cannot name the closed type (KeyValuePair getters).</summary>
    public static class LuaMethodCache
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static object CallSingleMethod(string name, object obj, params object[] args)
        {
            Type t = obj.GetType();
            var key = new KeyValuePair<Type, string>(t, name);
            MethodInfo m;
            if (!cache.TryGetValue(key, out m)) cache[key] = m = t.GetMethod(name);
            if (m == null) throw new LuaException("method " + name + " not found on " + t.Name);
            return m.Invoke(obj, args);
        }

        internal static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return Enum.ToObject(t, System.Convert.ToInt64(v));
            return System.Convert.ChangeType(v, t);
        }
    }

    /// <summary>Debug record of a Lua hook (declared for LuaHookFunc; no hook is set here).</summary>
    public struct Lua_Debug { }
}
