// Stand-in for the ToLua runtime: LuaState (the Lua VM on KeraLua, module/class registration, object userdata, module loading).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// One Lua VM. C# functions registered here run inside a guard: an exception, or a wrap returning
    /// the value of LuaDLL.toluaL_exception / luaL_throw, makes the guard return an error sentinel that a
    /// Lua-side trampoline turns into error(); lua_error (a longjmp) never crosses .NET frames.
    /// Objects cross as 8-byte userdata (magic, id) whose metatable is the class table of the nearest
    /// registered type; class tables keep functions raw, getters in ".get", setters in ".set", and the
    /// base class table in ".base".
    /// </summary>
    public class LuaState : IDisposable
    {
        /// <summary>
        /// Module loader hook: gets a path like "ui/login.lua" (module dots turned into '/', ".lua" added,
        /// as ToLua's file loader did) and returns the file's bytes, or null when it has none.
        /// require and Start use it before the search paths on disk.
        /// </summary>
        public static Func<string, byte[]> FileLoader;

        public IntPtr L;
        internal Lua lua;
        internal const int Magic = 0x756C6F74;

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        [ThreadStatic] internal static string pendingError;
        [ThreadStatic] internal static bool pendingHasWhere;

        readonly List<KeraLua.LuaFunction> keepAlive = new List<KeraLua.LuaFunction>();
        readonly Dictionary<LuaCSFunction, int> wrapped = new Dictionary<LuaCSFunction, int>();
        internal readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        internal readonly Dictionary<object, int> objIds = new Dictionary<object, int>(new ObjComparer());
        int nextId;
        readonly Dictionary<Type, int> typeRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        readonly List<KeyValuePair<int, Type>> pendingBase = new List<KeyValuePair<int, Type>>();
        readonly Stack<int> scope = new Stack<int>();
        readonly Dictionary<string, int> vecMeta = new Dictionary<string, int>();
        readonly List<string> searchPaths = new List<string>();
        internal readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();
        internal readonly Dictionary<IntPtr, WeakReference<LuaFunction>> funcs = new Dictionary<IntPtr, WeakReference<LuaFunction>>();
        int sentRef, uboxRef, wrapRef, newClassRef, objectMetaRef;
        internal int getRef, setRef;
        readonly KeraLua.LuaFunction gcFn, searcherFn;

        const string Boot = @"
local SENT = ...
local rawget, rawset, type, error, select, tostring, getmetatable, setmetatable = rawget, rawset, type, error, select, tostring, getmetatable, setmetatable
local function chk(...)
  if ... == SENT then local _, msg, level = ... error(msg, level) end
  return ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
local function lookup(c, k, self)
  repeat
    local v = rawget(c, k)
    if v ~= nil then return v end
    local g = rawget(c, '.get')
    if g then local f = rawget(g, k) if f then return f(self) end end
    c = rawget(c, '.base')
  until c == nil
end
local function find(c, k, field)
  repeat
    local s = rawget(c, field)
    if s then local f = rawget(s, k) if f then return f end end
    c = rawget(c, '.base')
  until c == nil
end
local function index(o, k)
  local c = getmetatable(o)
  local v = lookup(c, k, o)
  if v == nil then local item = lookup(c, '.item') if item then return item(o, k) end end
  return v
end
local function newindex(o, k, v)
  local f = find(getmetatable(o), k, '.set')
  if f == nil then error('field or property ' .. tostring(k) .. ' does not exist', 2) end
  f(o, v)
end
local static_mt = {
  __index = function(t, k) return lookup(t, k, t) end,
  __newindex = function(t, k, v)
    local f = find(t, k, '.set')
    if f then return f(t, v) end
    if find(t, k, '.get') then error('property ' .. tostring(k) .. ' is read-only', 2) end
    rawset(t, k, v)
  end }
local function newclass(m, name, gc, tostr)
  local c = m and rawget(m, name)
  if type(c) ~= 'table' then c = {} if m then rawset(m, name, c) end end
  if not rawget(c, '.get') then rawset(c, '.get', {}) rawset(c, '.set', {}) end
  rawset(c, '__index', index) rawset(c, '__newindex', newindex)
  rawset(c, '__gc', gc) rawset(c, '__tostring', tostr)
  return setmetatable(c, static_mt)
end
local function get(t, k) return t[k] end
local function set(t, k, v) t[k] = v end
return wrap, newclass, get, set
";

        public LuaState()
        {
            lua = new Lua(true);
            lua.Encoding = Encoding.UTF8;
            L = lua.Handle;
            lock (states) states[L] = this;
            lua.NewTable(); sentRef = lua.Ref(LuaRegistry.Index);
            lua.NewTable(); lua.NewTable(); lua.PushString("v"); lua.SetField(-2, "__mode"); lua.SetMetaTable(-2);
            uboxRef = lua.Ref(LuaRegistry.Index);
            if (lua.LoadString(Boot, "=tolua") != LuaStatus.OK) throw new LuaException(lua.ToString(-1));
            PushRef(sentRef);
            Check(lua.PCall(1, 4, 0));
            setRef = lua.Ref(LuaRegistry.Index); getRef = lua.Ref(LuaRegistry.Index);
            newClassRef = lua.Ref(LuaRegistry.Index); wrapRef = lua.Ref(LuaRegistry.Index);
            gcFn = Guard(Collected);
            searcherFn = Guard(Searcher);
            objectMetaRef = NewClass(false, "object");
            lua.GetGlobal("package"); lua.GetField(-1, "searchers");
            PushFunction(searcherFn);
            lua.RawSetInteger(-2, lua.RawLen(-2) + 1);
            lua.Pop(2);
            PushFunction(Guard(Print)); lua.SetGlobal("print");
            OpenBaseLibs();
        }

        /// <summary>
        /// ToLua's base classes of the containers that cross to Lua: arrays (System.Array: Length), lists
        /// (System.Collections.Generic.List: Count, New(typeof(item type)), Add) and dictionaries (.Dictionary: Count).
        /// A key that is no member reads an item: arr[i] and list[i] by C#'s 0-based index, dict[key] by key (nil when missing).
        /// </summary>
        void OpenBaseLibs()
        {
            BeginModule(null);
            RegFunction("typeof", TypeOf);
            BeginModule("System");
            BeginClass(typeof(Array), null);
            RegVar("Length", p => { Of(p).PushInteger(((Array)ToLua.ToObject(p, 1)).Length); return 1; }, null);
            RegFunction(".item", Item);
            EndClass();
            BeginModule("Collections");
            BeginModule("Generic");
            BeginClass(typeof(List<>), null);
            RegFunction("New", p => { ToLua.PushObject(p, Activator.CreateInstance(typeof(List<>).MakeGenericType((Type)ToLua.CheckObject(p, 1, typeof(Type))))); return 1; });
            RegFunction("Add", p =>
            {
                IList list = (IList)ToLua.ToObject(p, 1);
                list.Add(ToLua.CheckValue(p, 2, list.GetType().GetGenericArguments()[0]));
                return 0;
            });
            RegVar("Count", Count, null);
            RegFunction(".item", Item);
            EndClass();
            BeginClass(typeof(Dictionary<,>), null);
            RegVar("Count", Count, null);
            RegFunction(".item", Item);
            EndClass();
            EndModule(); EndModule(); EndModule(); EndModule();
        }

        /// <summary>typeof(class table) or typeof("Full.Type.Name"): the System.Type, or nil.</summary>
        int TypeOf(IntPtr p)
        {
            Lua l = Of(p);
            Type found = null;
            if (l.Type(1) == LuaType.String)
                found = Type.GetType(l.ToString(1, false)) ?? typeof(UnityEngine.Object).Assembly.GetType(l.ToString(1, false));
            else
                foreach (var t in typeRefs)
                {
                    l.RawGetInteger(LuaRegistry.Index, t.Value);
                    bool same = l.RawEqual(1, -1);
                    l.Pop(1);
                    if (same) { found = t.Key; break; }
                }
            ToLua.PushObject(p, found);
            return 1;
        }

        static int Count(IntPtr p)
        {
            Of(p).PushInteger(((ICollection)ToLua.ToObject(p, 1)).Count);
            return 1;
        }

        static int Item(IntPtr p)
        {
            object o = ToLua.ToObject(p, 1);
            if (o is IDictionary d) ToLua.Push(p, d[ToLua.CheckValue(p, 2, d.GetType().GetGenericArguments()[0])]);
            else if (Of(p).Type(2) == LuaType.Number) ToLua.Push(p, ((IList)o)[(int)Of(p).ToNumber(2)]);
            else Of(p).PushNil();
            return 1;
        }

        /// <summary>ToLua's print: the arguments through tostring, tab-separated, to the engine's log.</summary>
        static int Print(IntPtr p)
        {
            Lua l = Of(p);
            var sb = new StringBuilder();
            for (int i = 1, n = l.GetTop(); i <= n; i++) sb.Append(i > 1 ? "\t" : "").Append(l.ToString(i, true));
            UnityEngine.Debug.Log(sb.ToString());
            return 0;
        }

        public static LuaState Get(IntPtr ptr)
        {
            lock (states)
            {
                LuaState s;
                if (states.TryGetValue(ptr, out s)) return s;
                if (states.Count == 1) foreach (var v in states.Values) return v;
                Lua l = Lua.FromIntPtr(ptr);
                return l != null && states.TryGetValue(l.MainThread.Handle, out s) ? s : null;
            }
        }

        internal static Lua Of(IntPtr ptr) => KeraLua.Lua.FromIntPtr(ptr);

        /// <summary>Runs a Lua-side C function guard: exceptions and error returns become the sentinel pair.</summary>
        KeraLua.LuaFunction Guard(LuaCSFunction fn)
        {
            KeraLua.LuaFunction kf = p =>
            {
                int n;
                try { n = fn(p); }
                catch (Exception e) { n = LuaDLL.toluaL_exception(p, e); }
                if (n >= 0) return n;
                Lua l = Of(p);
                l.SetTop(0);
                l.RawGetInteger(LuaRegistry.Index, sentRef);
                l.PushString(pendingError ?? "error in C# function");
                l.PushInteger(pendingHasWhere ? 0 : 2);
                pendingError = null;
                pendingHasWhere = false;
                return 3;
            };
            keepAlive.Add(kf);
            return kf;
        }

        /// <summary>Pushes the Lua trampoline for a C# function (one per function and state).</summary>
        internal void PushFunction(IntPtr p, LuaCSFunction fn)
        {
            int r;
            if (!wrapped.TryGetValue(fn, out r))
            {
                PushFunction(Guard(fn));
                r = lua.Ref(LuaRegistry.Index);
                wrapped[fn] = r;
            }
            Of(p).RawGetInteger(LuaRegistry.Index, r);
        }

        void PushFunction(KeraLua.LuaFunction kf)
        {
            PushRef(wrapRef);
            lua.PushCFunction(kf);
            Check(lua.PCall(1, 1, 0));
        }

        internal static LuaType RawGetField(Lua l, int idx, string k)
        {
            idx = l.AbsIndex(idx); l.PushString(k); return l.RawGet(idx);
        }

        /// <summary>t[k] = top of stack, raw; pops the value.</summary>
        internal static void RawSetField(Lua l, int idx, string k)
        {
            idx = l.AbsIndex(idx); l.PushString(k); l.Insert(-2); l.RawSet(idx);
        }

        internal void PushRef(int r) => lua.RawGetInteger(LuaRegistry.Index, r);

        internal void Check(LuaStatus st)
        {
            if (st == LuaStatus.OK) return;
            string msg = lua.Type(-1) == LuaType.String ? lua.ToString(-1, false) : "(error object is a " + lua.TypeName(-1) + " value)";
            lua.Pop(1);
            throw new LuaException(msg) { FromLua = true };
        }

        // ---- libraries and stack helpers used by LuaManager ----

        /// <summary>Calls a library opener; its module is left on the stack top.</summary>
        public void OpenLibs(LuaCSFunction open)
        {
            PushFunction(L, open);
            Check(lua.PCall(0, 1, 0));
        }

        /// <summary>Runs the "tolua" script when the loader has one; nothing else is needed to start.</summary>
        public void Start()
        {
            byte[] b = ReadFile("tolua");
            if (b != null) DoBuffer(b, "tolua");
        }

        public void LuaSetTop(int top) => lua.SetTop(top);
        public void LuaGetField(int idx, string key) => lua.GetField(idx, key);
        public void LuaSetField(int idx, string key) => lua.SetField(idx, key);

        public int LuaGC(LuaGCOptions what, int data = 0) => lua.GarbageCollector((KeraLua.LuaGC)(int)what, data);

        /// <summary>Releases references dropped by finalizers (LuaLooper calls it each frame).</summary>
        public void Collect()
        {
            int r;
            while (deadRefs.TryDequeue(out r)) lua.Unref(LuaRegistry.Index, r);
        }

        public void AddSearchPath(string path)
        {
            if (!searchPaths.Contains(path)) searchPaths.Add(path);
        }

        // ---- running code ----

        public void DoString(string chunk, string chunkName = "LuaState.DoString")
        {
            DoBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);
        }

        public T DoString<T>(string chunk, string chunkName = "LuaState.DoString")
        {
            int top = lua.GetTop();
            LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);
            try
            {
                Check(lua.PCall(0, 1, 0));
                return ToLua.CheckValue<T>(L, -1);
            }
            finally { lua.SetTop(top); }
        }

        public void Require(string name)
        {
            int top = lua.GetTop();
            lua.GetGlobal("require");
            lua.PushString(name);
            try { Check(lua.PCall(1, 1, 0)); }
            finally { lua.SetTop(top); }
        }

        void DoBuffer(byte[] b, string name)
        {
            int top = lua.GetTop();
            LoadBuffer(b, name);
            try { Check(lua.PCall(0, 0, 0)); }
            finally { lua.SetTop(top); }
        }

        void LoadBuffer(byte[] b, string name)
        {
            if (lua.LoadBuffer(b, "@" + name) != LuaStatus.OK) Check(LuaStatus.ErrSyntax);
        }

        /// <summary>Bytes of a module or file: FileLoader first, then the search paths on disk.</summary>
        byte[] ReadFile(string name)
        {
            if (name.EndsWith(".lua")) name = name.Substring(0, name.Length - 4);
            name = name.Replace('.', '/');
            string file = name + ".lua";
            byte[] b = FileLoader?.Invoke(file);
            if (b != null) return b;
            foreach (string dir in searchPaths)
            {
                string path = dir.Contains("?") ? dir.Replace("?", name) : Path.Combine(dir, file);
                if (File.Exists(path)) return File.ReadAllBytes(path);
            }
            return null;
        }

        /// <summary>package.searchers entry: returns the loaded chunk, or a "not found" note.</summary>
        int Searcher(IntPtr p)
        {
            Lua l = Of(p);
            string name = l.ToString(1, false);
            byte[] b = ReadFile(name);
            if (b == null) { l.PushString("\n\tno file '" + name + "' in LuaState.FileLoader or search paths"); return 1; }
            if (l.LoadBuffer(b, "@" + name) != LuaStatus.OK) { pendingError = l.ToString(-1, false); pendingHasWhere = true; return -1; }
            l.PushString(name);
            return 2;
        }

        // ---- getting globals ----

        /// <summary>Pushes the value at a dotted path of globals ("a.b.c"); nil when a step is missing.</summary>
        void PushPath(string path)
        {
            lua.PushGlobalTable();
            foreach (string part in path.Split('.'))
            {
                if (lua.Type(-1) != LuaType.Table) { lua.Pop(1); lua.PushNil(); return; }
                PushRef(getRef); lua.Insert(-2); lua.PushString(part);
                if (lua.PCall(2, 1, 0) != LuaStatus.OK) { lua.Pop(1); lua.PushNil(); return; }
            }
        }

        /// <summary>
        /// Each call makes a new LuaFunction handle in this stub, while ToLua keeps handles by name
        /// and hands back a live one with AddRef.
        /// </summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            PushPath(name);
            if (lua.Type(-1) == LuaType.Function) return new LuaFunction(lua.Ref(LuaRegistry.Index), this);
            lua.Pop(1);
            if (beLogMiss) UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
            return null;
        }

        public LuaTable GetTable(string name, bool beLogMiss = true)
        {
            PushPath(name);
            if (lua.Type(-1) == LuaType.Table) return new LuaTable(lua.Ref(LuaRegistry.Index), this);
            lua.Pop(1);
            if (beLogMiss) UnityEngine.Debug.LogWarning("Lua table " + name + " not exists");
            return null;
        }


        // ---- registration (LuaBinder and the wraps) ----

        int Current => scope.Peek();

        public bool BeginModule(string name)
        {
            if (name == null) lua.PushGlobalTable();
            else
            {
                PushRef(Current);
                if (RawGetField(lua, -1, name) != LuaType.Table)
                {
                    lua.Pop(1); lua.NewTable(); lua.PushCopy(-1); RawSetField(lua, -3, name);
                }
                lua.Remove(-2);
            }
            scope.Push(lua.Ref(LuaRegistry.Index));
            return true;
        }

        public void EndModule() => lua.Unref(LuaRegistry.Index, scope.Pop());

        int NewClass(bool inModule, string name)
        {
            PushRef(newClassRef);
            if (inModule) PushRef(Current); else lua.PushNil();
            lua.PushString(name);
            PushFunction(gcFn);
            PushFunction(L, ToLua.op_ToString);
            Check(lua.PCall(4, 1, 0));
            return lua.Ref(LuaRegistry.Index);
        }

        static string ClassName(Type t)
        {
            string n = t.Name;
            int i = n.IndexOf('`');
            return i < 0 ? n : n.Substring(0, i);
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            int r = NewClass(true, name ?? ClassName(t));
            typeRefs[t] = r;
            metaCache.Clear();
            if (baseType != null) pendingBase.Add(new KeyValuePair<int, Type>(r, baseType));
            scope.Push(r);
            return r;
        }

        public void EndClass()
        {
            scope.Pop();
            LinkBases();
        }

        public int BeginEnum(Type t) => BeginClass(t, null);
        public void EndEnum() => EndClass();

        public void BeginStaticLibs(string name) => scope.Push(NewClass(true, name));
        public void EndStaticLibs() => scope.Pop();

        /// <summary>Inside BeginPreLoad/EndPreLoad, RegFunction and AddPreLoad fill package.preload.</summary>
        public void BeginPreLoad()
        {
            lua.GetGlobal("package"); lua.GetField(-1, "preload"); lua.Remove(-2);
            scope.Push(lua.Ref(LuaRegistry.Index));
        }

        /// <summary>
        /// The type argument is ignored in this stub, while ToLua also records the type against the
        /// module name in its preload map.
        /// </summary>
        public void AddPreLoad(string name, LuaCSFunction func, Type type) => RegFunction(name, func);
        public void EndPreLoad() => EndModule();

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushRef(Current);
            PushFunction(L, func);
            RawSetField(lua, -2, name);
            lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushRef(Current);
            if (get != null) { RawGetField(lua, -1, ".get"); PushFunction(L, get); RawSetField(lua, -2, name); lua.Pop(1); }
            if (set != null) { RawGetField(lua, -1, ".set"); PushFunction(L, set); RawSetField(lua, -2, name); lua.Pop(1); }
            lua.Pop(1);
        }

        public void RegConstant(string name, double d)
        {
            PushRef(Current);
            LuaDLL.lua_pushnumber(L, d);
            RawSetField(lua, -2, name);
            lua.Pop(1);
        }

        /// <summary>Sets ".base" of each class to the class of its nearest registered ancestor.</summary>
        void LinkBases()
        {
            for (int i = pendingBase.Count - 1; i >= 0; i--)
            {
                Type b = pendingBase[i].Value;
                int baseRef = 0;
                for (Type t = b; t != null && baseRef == 0; t = t.BaseType) typeRefs.TryGetValue(Key(t), out baseRef);
                if (baseRef == 0) continue;
                PushRef(pendingBase[i].Key); PushRef(baseRef); RawSetField(lua, -2, ".base"); lua.Pop(1);
                if (typeRefs.ContainsKey(Key(b))) pendingBase.RemoveAt(i);
            }
        }

        static Type Key(Type t) => t.IsGenericType && !t.IsGenericTypeDefinition ? t.GetGenericTypeDefinition() : t;

        /// <summary>Registry reference of the metatable for objects of type t.</summary>
        internal int MetaRef(Type t)
        {
            int r;
            if (metaCache.TryGetValue(t, out r)) return r;
            for (Type b = t; b != null && r == 0; b = b.BaseType) typeRefs.TryGetValue(Key(b), out r);
            if (r == 0) foreach (Type i in t.GetInterfaces()) if (typeRefs.TryGetValue(Key(i), out r)) break;
            if (r == 0) r = objectMetaRef;
            metaCache[t] = r;
            return r;
        }

        /// <summary>Pushes the internal metatable of a vector kind (used while the scripts define no class of that name).</summary>
        internal void PushVecMeta(Lua l, string kind)
        {
            int r;
            if (!vecMeta.TryGetValue(kind, out r))
            {
                lua.NewTable(); lua.PushString(kind); RawSetField(lua, -2, ".vtype");
                vecMeta[kind] = r = lua.Ref(LuaRegistry.Index);
            }
            l.RawGetInteger(LuaRegistry.Index, r);
        }

        // ---- objects as userdata ----

        /// <summary>Pushes o as userdata; the same object (a value type: an equal value) gets the same userdata while it lives.</summary>
        internal void PushUserData(IntPtr p, object o)
        {
            Lua l = Of(p);
            int id;
            if (objIds.TryGetValue(o, out id))
            {
                l.RawGetInteger(LuaRegistry.Index, uboxRef);
                if (l.RawGetInteger(-1, id) == LuaType.UserData) { l.Remove(-2); return; }
                l.Pop(2);
            }
            id = ++nextId;
            objects[id] = o;
            objIds[o] = id;
            IntPtr block = l.NewUserData(8);
            Marshal.WriteInt32(block, Magic);
            Marshal.WriteInt32(block, 4, id);
            l.RawGetInteger(LuaRegistry.Index, MetaRef(o.GetType()));
            l.SetMetaTable(-2);
            l.RawGetInteger(LuaRegistry.Index, uboxRef);
            l.PushCopy(-2);
            l.RawSetInteger(-2, id);
            l.Pop(1);
        }

        /// <summary>Id of our userdata at idx, or 0 for any other value.</summary>
        internal static int UserDataId(Lua l, int idx)
        {
            if (l.Type(idx) != LuaType.UserData || l.RawLen(idx) != 8) return 0;
            IntPtr block = l.ToUserData(idx);
            return Marshal.ReadInt32(block) == Magic ? Marshal.ReadInt32(block, 4) : 0;
        }

        internal object GetObject(Lua l, int idx)
        {
            object o;
            int id = UserDataId(l, idx);
            return id != 0 && objects.TryGetValue(id, out o) ? o : null;
        }

        int Collected(IntPtr p)
        {
            Lua l = Of(p);
            int id = UserDataId(l, 1);
            object o;
            if (id != 0 && objects.TryGetValue(id, out o))
            {
                objects.Remove(id);
                int cur;
                if (objIds.TryGetValue(o, out cur) && cur == id) objIds.Remove(o);
            }
            return 0;
        }

        public void Dispose()
        {
            if (lua == null) return;
            lock (states) states.Remove(L);
            lua.Close();
            lua = null;
            L = IntPtr.Zero;
            objects.Clear(); objIds.Clear(); keepAlive.Clear();
        }

        /// <summary>Reference identity for objects, value equality for boxed value types (enums).</summary>
        sealed class ObjComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => ReferenceEquals(a, b) || (a.GetType().IsValueType && a.Equals(b));
            public int GetHashCode(object o) => o.GetType().IsValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
        }
    }
}
