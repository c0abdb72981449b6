// Stand-in for the ToLua runtime: LuaDLL (the lua_*/luaL_*/tolua_* calls of the wraps, on KeraLua), LuaIndexes, LuaException.
using System;
using System.Globalization;
using KeraLua;

namespace LuaInterface
{
    public static class LuaIndexes
    {
        public const int LUA_REGISTRYINDEX = -1001000;
    }

    /// <summary>A Lua error seen from C#, or an argument error raised by a check in a wrap.</summary>
    public class LuaException : Exception
    {
        /// <summary>True when the message is a Lua error message (it already says where it happened).</summary>
        public bool FromLua;

        public LuaException(string msg, Exception inner = null) : base(msg, inner) { }
    }

    /// <summary>
    /// The C API as the wraps call it. Checks that fail throw LuaException (the wrap's catch turns it
    /// into a Lua error); luaL_throw and toluaL_exception record the message and return the error
    /// sentinel (-1) that the wrap returns to the guard in LuaState.
    /// </summary>
    public static class LuaDLL
    {
        internal static Lua Of(IntPtr L) => Lua.FromIntPtr(L);

        public static int lua_gettop(IntPtr L) => Of(L).GetTop();
        public static void lua_pushboolean(IntPtr L, bool b) => Of(L).PushBoolean(b);
        public static void lua_pushinteger(IntPtr L, long n) => Of(L).PushInteger(n);

        /// <summary>A whole number is pushed as a Lua integer so that it prints as LuaJIT printed it ("5", not "5.0").</summary>
        public static void lua_pushnumber(IntPtr L, double n)
        {
            Lua l = Of(L);
            if (n == Math.Floor(n) && Math.Abs(n) < 9007199254740992.0 && !(n == 0 && double.IsNegative(n))) l.PushInteger((long)n);
            else l.PushNumber(n);
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) Of(L).PushNil(); else Of(L).PushString(s);
        }

        public static void tolua_pushint64(IntPtr L, long n) => Of(L).PushInteger(n);

        public static void tolua_pushlstring(IntPtr L, byte[] b, int len)
        {
            if (b == null) { Of(L).PushNil(); return; }
            if (len != b.Length) Array.Resize(ref b, len);
            Of(L).PushBuffer(b);
        }

        public static double lua_tonumber(IntPtr L, int idx) => Of(L).ToNumber(idx);
        public static bool lua_toboolean(IntPtr L, int idx) => Of(L).ToBoolean(idx);

        internal static LuaException ArgError(int idx, string expected, string got) =>
            new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", idx, expected, got));

        public static double luaL_checknumber(IntPtr L, int idx)
        {
            Lua l = Of(L);
            double? d = l.ToNumberX(idx);
            if (d == null) throw ArgError(idx, "number", l.TypeName(idx));
            return d.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            Lua l = Of(L);
            if (l.Type(idx) != LuaType.Boolean) throw ArgError(idx, "boolean", l.TypeName(idx));
            return l.ToBoolean(idx);
        }

        public static long tolua_checkint64(IntPtr L, int idx)
        {
            Lua l = Of(L);
            if (l.IsInteger(idx)) return l.ToInteger(idx);
            long v;
            if (l.Type(idx) == LuaType.String && long.TryParse(l.ToString(idx, false), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return v;
            double? d = l.ToNumberX(idx);
            if (d == null) throw ArgError(idx, "int64", l.TypeName(idx));
            return (long)d.Value;
        }

        public static ulong tolua_checkuint64(IntPtr L, int idx)
        {
            Lua l = Of(L);
            ulong v;
            if (l.Type(idx) == LuaType.String && ulong.TryParse(l.ToString(idx, false), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) return v;
            return (ulong)tolua_checkint64(L, idx);
        }

        /// <summary>Raises msg as a Lua error once the wrap returns this value.</summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            LuaState.pendingError = msg;
            LuaState.pendingHasWhere = false;
            return -1;
        }

        /// <summary>
        /// Raises the exception as a Lua error once the wrap returns this value. When the indexed
        /// object o is nil and msg is given (getters and setters), msg is the error instead.
        /// </summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            bool useMsg = o == null && msg != null;
            LuaState.pendingError = useMsg ? msg : e.Message;
            LuaState.pendingHasWhere = !useMsg && e is LuaException le && le.FromLua;
            return -1;
        }

        // Native modules that LuaManager opens. Nothing in the project calls their functions, so each
        // is an empty table, also stored in package.loaded under its require name.
        static int Module(IntPtr L, string name)
        {
            Lua l = Of(L);
            l.NewTable();
            LuaState.RawGetField(l, LuaIndexes.LUA_REGISTRYINDEX, "_LOADED");
            l.PushCopy(-2);
            LuaState.RawSetField(l, -2, name);
            l.Pop(1);
            return 1;
        }

        public static int luaopen_pb(IntPtr L) => Module(L, "pb");
        public static int luaopen_struct(IntPtr L) => Module(L, "struct");
        public static int luaopen_lpeg(IntPtr L) => Module(L, "lpeg");
        public static int luaopen_cjson(IntPtr L) => Module(L, "cjson");
        public static int luaopen_cjson_safe(IntPtr L) => Module(L, "cjson.safe");
        public static int luaopen_socket_core(IntPtr L) => Module(L, "socket.core");
        public static int luaopen_mime_core(IntPtr L) => Module(L, "mime.core");
    }
}
