// Stand-in for the ToLua runtime: TypeChecker and the generic traits (TypeTraits, StackTraits, DelegateTraits).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// Overload tests of the wraps. object takes any value; string a string (or nil); bool a boolean;
    /// numeric types a number; LuaTable a table, LuaFunction and delegates a function; vectors and
    /// colours a table with numeric fields; T? as T; other types userdata holding an instance. Reference types
    /// also take nil. byte[] takes only byte[] userdata, not a Lua string.
    /// </summary>
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0);
        public static bool CheckTypes<T1, T2>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1);
        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2);
        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3);
        public static bool CheckTypes<T1, T2, T3, T4, T5>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5) && TypeTraits<T7>.Check(L, pos + 6);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5) && TypeTraits<T7>.Check(L, pos + 6) && TypeTraits<T8>.Check(L, pos + 7);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8, T9>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5) && TypeTraits<T7>.Check(L, pos + 6) && TypeTraits<T8>.Check(L, pos + 7) && TypeTraits<T9>.Check(L, pos + 8);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5) && TypeTraits<T7>.Check(L, pos + 6) && TypeTraits<T8>.Check(L, pos + 7) && TypeTraits<T9>.Check(L, pos + 8) && TypeTraits<T10>.Check(L, pos + 9);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5) && TypeTraits<T7>.Check(L, pos + 6) && TypeTraits<T8>.Check(L, pos + 7) && TypeTraits<T9>.Check(L, pos + 8) && TypeTraits<T10>.Check(L, pos + 9) && TypeTraits<T11>.Check(L, pos + 10);
        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos + 0) && TypeTraits<T2>.Check(L, pos + 1) && TypeTraits<T3>.Check(L, pos + 2) && TypeTraits<T4>.Check(L, pos + 3) && TypeTraits<T5>.Check(L, pos + 4) && TypeTraits<T6>.Check(L, pos + 5) && TypeTraits<T7>.Check(L, pos + 6) && TypeTraits<T8>.Check(L, pos + 7) && TypeTraits<T9>.Check(L, pos + 8) && TypeTraits<T10>.Check(L, pos + 9) && TypeTraits<T11>.Check(L, pos + 10) && TypeTraits<T12>.Check(L, pos + 11);

        public static bool CheckParamsType<T>(IntPtr L, int begin, int count)
        {
            for (int i = 0; i < count; i++) if (!TypeTraits<T>.Check(L, begin + i)) return false;
            return true;
        }

        public static bool CheckEnumType(Type t, IntPtr L, int pos)
        {
            object o = ToLua.ToObject(L, pos);
            return o != null && o.GetType() == t;
        }

        static readonly string[] XY = { "x", "y" }, XYZ = { "x", "y", "z" }, RGB = { "r", "g", "b" };

        public static bool CheckType(Type t, IntPtr L, int pos)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType lt = l.Type(pos);
            if (t == typeof(object)) return lt != LuaType.None;
            if (lt == LuaType.Nil) return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(string)) return lt == LuaType.String;
            if (t == typeof(bool)) return lt == LuaType.Boolean;
            if (t.IsPrimitive || t == typeof(decimal)) return lt == LuaType.Number;
            if (t == typeof(LuaTable)) return lt == LuaType.Table;
            if (t == typeof(LuaFunction) || (typeof(Delegate).IsAssignableFrom(t) && lt == LuaType.Function)) return lt == LuaType.Function;
            if (lt == LuaType.Table)
            {
                string[] f = t == typeof(Color) ? RGB : t == typeof(Vector2) ? XY
                    : t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) ? XYZ : null;
                if (f == null) return false;
                int abs = l.AbsIndex(pos);
                foreach (string k in f)
                {
                    l.PushString(k);
                    bool num = l.RawGet(abs) == LuaType.Number;
                    l.Pop(1);
                    if (!num) return false;
                }
                return true;
            }
            object o = ToLua.ToObject(L, pos);
            return o != null && t.IsInstanceOfType(o);
        }
    }

    /// <summary>Type test for T; enum wraps replace it with their own.</summary>
    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check = (L, pos) => TypeChecker.CheckType(typeof(T), L, pos);
    }

    /// <summary>Push and check of a T value; enum wraps replace Push.</summary>
    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push = (L, v) => ToLua.Push(L, (object)v);
        public static Func<IntPtr, int, T> Check = (L, pos) => ToLua.CheckObject<T>(L, pos);
    }

    /// <summary>
    /// Builds delegates of type T from Lua functions. The project's DelegateFactory.Init registers one
    /// creator per delegate type: DelegateTraits&lt;T&gt;.Init((func, self, flag) =&gt; ...), where self is the
    /// table to pass as the first argument (null for none) and flag is self != null.
    /// </summary>
    public static class DelegateTraits<T>
    {
        public static void Init(Func<LuaFunction, LuaTable, bool, T> creator)
        {
            DelegateTraits.creators[typeof(T)] = (f, s, b) => (Delegate)(object)creator(f, s, b);
        }

        public static T Create(LuaFunction func) => Create(func, null);

        public static T Create(LuaFunction func, LuaTable self) => (T)(object)DelegateTraits.Create(typeof(T), func, self);
    }

    /// <summary>
    /// Delegate creators by runtime type (for ToLua.CheckDelegate(Type, ...)). A Lua function (with the same self)
    /// gives one delegate of a type, so that the delegates made of it are equal.
    /// </summary>
    public static class DelegateTraits
    {
        internal static readonly Dictionary<Type, Func<LuaFunction, LuaTable, bool, Delegate>> creators = new Dictionary<Type, Func<LuaFunction, LuaTable, bool, Delegate>>();
        static readonly ConditionalWeakTable<LuaFunction, Dictionary<(Type, LuaTable), Delegate>> made = new ConditionalWeakTable<LuaFunction, Dictionary<(Type, LuaTable), Delegate>>();

        public static Delegate Create(Type t, LuaFunction func, LuaTable self)
        {
            Func<LuaFunction, LuaTable, bool, Delegate> c;
            if (func == null) return null;
            if (!creators.TryGetValue(t, out c)) throw new LuaException("delegate " + t.FullName + " not registered (DelegateFactory.Init)");
            Dictionary<(Type, LuaTable), Delegate> mine = made.GetOrCreateValue(func);
            Delegate d;
            if (!mine.TryGetValue((t, self), out d)) mine[(t, self)] = d = c(func, self, self != null);
            return d;
        }
    }
}
