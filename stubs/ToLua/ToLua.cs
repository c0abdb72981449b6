// Stand-in for the ToLua runtime: ToLua (the Push/Check/To helpers that move values between C# and the Lua stack).
using System;
using System.Collections;
using UnityEngine;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// Conversions the wraps use. Numbers, strings, booleans and nil are Lua values; long/ulong are Lua
    /// integers; Vector2/3/4, Quaternion and Color are tables {x=,y=,z=,w=} / {r=,g=,b=,a=} whose
    /// metatable is the global Lua class of that name when the scripts define one (else an internal
    /// one); LuaTable and LuaFunction are the Lua values they refer to; every other object (enums,
    /// arrays, delegates, lists, structs via PushValue) is userdata (see LuaState.PushUserData).
    /// A failed check throws LuaException, which the wrap turns into a Lua error.
    /// </summary>
    public static class ToLua
    {
        static Lua Of(IntPtr L) => Lua.FromIntPtr(L);

        static LuaException TypeError(Lua l, int pos, string expected) => LuaDLL.ArgError(pos, expected, TypeName(l, pos));

        static string TypeName(Lua l, int pos)
        {
            object o = l.Type(pos) == LuaType.UserData ? LuaState.Get(l.Handle).GetObject(l, pos) : null;
            return o != null ? o.GetType().Name : l.TypeName(pos);
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Of(L).GetTop();
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        // ---- reading ----

        public static object ToObject(IntPtr L, int pos)
        {
            Lua l = Of(L);
            return l.Type(pos) == LuaType.UserData ? LuaState.Get(L).GetObject(l, pos) : null;
        }

        /// <summary>Any Lua value as a C# object: numbers as double (integers beyond 2^53 as long), tables as LuaTable or a vector.</summary>
        public static object ToVarObject(IntPtr L, int pos)
        {
            Lua l = Of(L);
            switch (l.Type(pos))
            {
                case LuaType.Boolean: return l.ToBoolean(pos);
                case LuaType.Number:
                    if (l.IsInteger(pos))
                    {
                        long v = l.ToInteger(pos);
                        return Math.Abs(v) < (1L << 53) ? (object)(double)v : v;
                    }
                    return l.ToNumber(pos);
                case LuaType.String: return l.ToString(pos, false);
                case LuaType.Function: return ToLuaFunction(L, pos);
                case LuaType.UserData: return ToObject(L, pos);
                case LuaType.Table:
                    switch (VecKind(l, pos))
                    {
                        case "Vector2": return ToVector2(L, pos);
                        case "Vector3": return ToVector3(L, pos);
                        case "Vector4": return ToVector4(L, pos);
                        case "Quaternion": return ToQuaternion(L, pos);
                        case "Color": return ToColor(L, pos);
                    }
                    return ToLuaTable(L, pos);
            }
            return null;
        }

        public static string ToString(IntPtr L, int pos)
        {
            Lua l = Of(L);
            LuaType t = l.Type(pos);
            if (t == LuaType.String) return l.ToString(pos, false);
            if (t != LuaType.Number) return null;
            l.PushCopy(pos);
            string s = l.ToString(-1, false);
            l.Pop(1);
            return s;
        }

        public static string CheckString(IntPtr L, int pos)
        {
            Lua l = Of(L);
            LuaType t = l.Type(pos);
            if (t == LuaType.Nil || t == LuaType.String || t == LuaType.Number) return ToString(L, pos);
            throw TypeError(l, pos, "string");
        }

        public static object CheckObject(IntPtr L, int pos, Type type)
        {
            Lua l = Of(L);
            if (l.IsNoneOrNil(pos))
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null) throw TypeError(l, pos, type.Name);
                return null;
            }
            object o = ToObject(L, pos);
            if (o != null && type.IsInstanceOfType(o)) return o;
            if (type.IsEnum && l.Type(pos) == LuaType.Number) return Enum.ToObject(type, (long)l.ToNumber(pos));
            throw TypeError(l, pos, type.Name);
        }

        public static T CheckObject<T>(IntPtr L, int pos)
        {
            object o = CheckObject(L, pos, typeof(T));
            return o == null ? default(T) : (T)o;
        }

        /// <summary>nil as null, else the value (vectors and colours also from plain tables).</summary>
        public static T? CheckNullable<T>(IntPtr L, int pos) where T : struct
        {
            if (Of(L).IsNoneOrNil(pos)) return null;
            Type t = typeof(T);
            object v = Of(L).Type(pos) != LuaType.Table ? null : t == typeof(Vector2) ? ToVector2(L, pos) : t == typeof(Vector3) ? ToVector3(L, pos)
                : t == typeof(Vector4) ? ToVector4(L, pos) : t == typeof(Quaternion) ? ToQuaternion(L, pos) : t == typeof(Color) ? (object)ToColor(L, pos) : null;
            if (v != null) return (T)v;
            return CheckValue<T>(L, pos);
        }

        public static IEnumerator CheckIter(IntPtr L, int pos) => (IEnumerator)CheckObject(L, pos, typeof(IEnumerator));

        public static LuaTable ToLuaTable(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.Type(pos) != LuaType.Table) return null;
            l.PushCopy(pos);
            return new LuaTable(l.Ref(LuaRegistry.Index), LuaState.Get(L));
        }

        /// <summary>One LuaFunction per Lua function while a holder keeps it (each call adds a holder).</summary>
        public static LuaFunction ToLuaFunction(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.Type(pos) != LuaType.Function) return null;
            LuaState s = LuaState.Get(L);
            IntPtr p = l.ToPointer(pos);
            WeakReference<LuaFunction> w;
            LuaFunction f;
            if (s.funcs.TryGetValue(p, out w) && w.TryGetTarget(out f) && f.AddRef()) return f;
            l.PushCopy(pos);
            f = new LuaFunction(l.Ref(LuaRegistry.Index), s);
            s.funcs[p] = new WeakReference<LuaFunction>(f);
            return f;
        }

        public static LuaTable CheckLuaTable(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.IsNoneOrNil(pos)) return null;
            if (l.Type(pos) != LuaType.Table) throw TypeError(l, pos, "table");
            return ToLuaTable(L, pos);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.IsNoneOrNil(pos)) return null;
            if (l.Type(pos) != LuaType.Function) throw TypeError(l, pos, "function");
            return ToLuaFunction(L, pos);
        }

        /// <summary>A Lua function becomes a delegate through DelegateTraits (filled by DelegateFactory.Init).</summary>
        public static Delegate CheckDelegate<T>(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.Type(pos) == LuaType.Function) return (Delegate)(object)DelegateTraits<T>.Create(ToLuaFunction(L, pos));
            return (Delegate)CheckObject(L, pos, typeof(T));
        }

        public static Delegate CheckDelegate(Type t, IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.Type(pos) == LuaType.Function) return DelegateTraits.Create(t, ToLuaFunction(L, pos), null);
            return (Delegate)CheckObject(L, pos, t);
        }

        /// <summary>A Lua string's bytes, or a byte[] userdata.</summary>
        public static byte[] CheckByteBuffer(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.Type(pos) == LuaType.String) return l.ToBuffer(pos, false);
            return (byte[])CheckObject(L, pos, typeof(byte[]));
        }

        public static string[] CheckStringArray(IntPtr L, int pos)
        {
            Lua l = Of(L);
            if (l.Type(pos) != LuaType.Table) return (string[])CheckObject(L, pos, typeof(string[]));
            int abs = l.AbsIndex(pos);
            string[] a = new string[l.RawLen(abs)];
            for (int i = 0; i < a.Length; i++)
            {
                l.RawGetInteger(abs, i + 1);
                a[i] = CheckString(L, -1);
                l.Pop(1);
            }
            return a;
        }

        public static string[] ToParamsString(IntPtr L, int start, int count)
        {
            string[] a = new string[Math.Max(count, 0)];
            for (int i = 0; i < a.Length; i++) a[i] = CheckString(L, start + i);
            return a;
        }

        public static object[] ToParamsObject(IntPtr L, int start, int count)
        {
            object[] a = new object[Math.Max(count, 0)];
            for (int i = 0; i < a.Length; i++) a[i] = ToVarObject(L, start + i);
            return a;
        }

        // ---- vectors and colours as tables ----

        static readonly string[] XYZW = { "x", "y", "z", "w" }, RGBA = { "r", "g", "b", "a" };

        internal static string VecKind(Lua l, int pos)
        {
            if (!l.GetMetaTable(pos)) return null;
            string kind = LuaState.RawGetField(l, -1, ".vtype") == LuaType.String ? l.ToString(-1, false) : null;
            l.Pop(2);
            return kind;
        }

        static float Field(Lua l, int abs, string name, float def)
        {
            l.PushString(name);
            l.RawGet(abs);
            double? d = l.ToNumberX(-1);
            l.Pop(1);
            return d.HasValue ? (float)d.Value : def;
        }

        /// <summary>A table's named fields (missing ones 0, a fourth one `last`) made into T, else a T userdata, else default.</summary>
        static T ToVec<T>(IntPtr L, int pos, string[] names, int n, float last, Func<float[], T> make)
        {
            Lua l = Of(L);
            if (l.Type(pos) != LuaType.Table) return ToObject(L, pos) is T o ? o : default(T);
            int abs = l.AbsIndex(pos);
            float[] v = new float[n];
            for (int i = 0; i < n; i++) v[i] = Field(l, abs, names[i], i == 3 ? last : 0);
            return make(v);
        }

        public static Vector2 ToVector2(IntPtr L, int pos) => ToVec(L, pos, XYZW, 2, 0, v => new Vector2(v[0], v[1]));
        public static Vector3 ToVector3(IntPtr L, int pos) => ToVec(L, pos, XYZW, 3, 0, v => new Vector3(v[0], v[1], v[2]));
        public static Vector4 ToVector4(IntPtr L, int pos) => ToVec(L, pos, XYZW, 4, 0, v => new Vector4(v[0], v[1], v[2], v[3]));
        public static Quaternion ToQuaternion(IntPtr L, int pos) => ToVec(L, pos, XYZW, 4, 1, v => new Quaternion(v[0], v[1], v[2], v[3]));
        public static Color ToColor(IntPtr L, int pos) => ToVec(L, pos, RGBA, 4, 1, v => new Color(v[0], v[1], v[2], v[3]));

        static void PushVec(IntPtr L, string kind, string[] names, float a, float b, float c = 0, float d = 0, int n = 2)
        {
            Lua l = Of(L);
            l.CreateTable(0, n);
            float[] v = { a, b, c, d };
            for (int i = 0; i < n; i++) { LuaDLL.lua_pushnumber(L, v[i]); LuaState.RawSetField(l, -2, names[i]); }
            l.PushGlobalTable();
            if (LuaState.RawGetField(l, -1, kind) == LuaType.Table)
            {
                if (LuaState.RawGetField(l, -1, ".vtype") == LuaType.Nil) { l.PushString(kind); LuaState.RawSetField(l, -3, ".vtype"); }
                l.Pop(1);
            }
            else
            {
                l.Pop(1);
                LuaState.Get(L).PushVecMeta(l, kind);
            }
            l.Remove(-2);
            l.SetMetaTable(-2);
        }

        public static void Push(IntPtr L, Vector2 v) => PushVec(L, "Vector2", XYZW, v.x, v.y);
        public static void Push(IntPtr L, Vector3 v) => PushVec(L, "Vector3", XYZW, v.x, v.y, v.z, 0, 3);
        public static void Push(IntPtr L, Vector4 v) => PushVec(L, "Vector4", XYZW, v.x, v.y, v.z, v.w, 4);
        public static void Push(IntPtr L, Quaternion q) => PushVec(L, "Quaternion", XYZW, q.x, q.y, q.z, q.w, 4);
        public static void Push(IntPtr L, Color c) => PushVec(L, "Color", RGBA, c.r, c.g, c.b, c.a, 4);

        // ---- pushing ----

        public static void Push(IntPtr L, object o)
        {
            switch (o)
            {
                case null: Of(L).PushNil(); return;
                case string s: Of(L).PushString(s); return;
                case bool b: Of(L).PushBoolean(b); return;
                case int _: case short _: case byte _: case sbyte _: case ushort _: case uint _: case char _:
                    Of(L).PushInteger(Convert.ToInt64(o)); return;
                // A long goes to Lua as a plain Lua integer here, unlike ToLua, which pushes it as
                // its own int64 userdata.
                case long n: Of(L).PushInteger(n); return;
                // A ulong is cast to a Lua integer here, so values above long.MaxValue wrap to
                // negatives; for example, 2^63 arrives as -2^63 and ulong.MaxValue as -1. ToLua
                // instead pushes a ulong as its uint64 userdata.
                case ulong u: Of(L).PushInteger((long)u); return;
                case float _: case double _: case decimal _: LuaDLL.lua_pushnumber(L, Convert.ToDouble(o)); return;
                case Vector2 v2: Push(L, v2); return;
                case Vector3 v3: Push(L, v3); return;
                case Vector4 v4: Push(L, v4); return;
                case Quaternion q: Push(L, q); return;
                case Color c: Push(L, c); return;
                case LuaBaseRef r: Push(L, r); return;
            }
            PushObject(L, o);
        }

        public static void Push(IntPtr L, Enum e) => PushObject(L, e);
        public static void Push(IntPtr L, UnityEngine.Object o) => PushObject(L, o);
        public static void Push(IntPtr L, Delegate d) => PushObject(L, d);
        public static void Push(IntPtr L, Array a) => PushObject(L, a);

        public static void Push(IntPtr L, LuaBaseRef r)
        {
            if (r == null) Of(L).PushNil(); else r.PushSelf(L);
        }

        /// <summary>Userdata for any object; null (or a destroyed engine object) is nil.</summary>
        public static void PushObject(IntPtr L, object o)
        {
            if (o == null || (o is UnityEngine.Object u && u == null)) Of(L).PushNil();
            else LuaState.Get(L).PushUserData(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o) => PushObject(L, o);
        public static void PushValue<T>(IntPtr L, T v) where T : struct => PushObject(L, v);

        /// <summary>__tostring of every class: the C# object's ToString().</summary>
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            Of(L).PushString(o != null ? o.ToString() : "null");
            return 1;
        }

        /// <summary>Lua value at pos as T (results of LuaFunction calls, DoString&lt;T&gt;, items Lua adds to a list).</summary>
        internal static T CheckValue<T>(IntPtr L, int pos)
        {
            object o = CheckValue(L, pos, typeof(T));
            return o == null ? default(T) : (T)o;
        }

        internal static object CheckValue(IntPtr L, int pos, Type t)
        {
            Lua l = Of(L);
            object o;
            if (t == typeof(object)) o = ToVarObject(L, pos);
            else if (t == typeof(string)) o = CheckString(L, pos);
            else if (t == typeof(bool)) o = l.ToBoolean(pos);
            else if (t == typeof(long) && l.IsInteger(pos)) o = l.ToInteger(pos);
            else if (t.IsPrimitive || t == typeof(decimal))
            {
                double d = LuaDLL.luaL_checknumber(L, pos);
                o = Convert.ChangeType(t == typeof(float) || t == typeof(double) || t == typeof(decimal) ? d : Math.Truncate(d), t);
            }
            else if (t.IsEnum && l.Type(pos) == LuaType.Number) o = Enum.ToObject(t, (long)l.ToNumber(pos));
            else
            {
                o = ToVarObject(L, pos);
                if (o != null && !t.IsInstanceOfType(o)) throw TypeError(l, pos, t.Name);
            }
            return o;
        }
    }
}
