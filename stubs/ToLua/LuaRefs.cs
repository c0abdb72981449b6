// Stand-in for the ToLua runtime: LuaBaseRef, LuaFunction and LuaTable (C# handles on Lua values held in the registry).
using System;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// A registry reference to a Lua value. Two handles are == when they refer to the same Lua value.
    /// Dispose releases the reference once every holder (AddRef) has disposed it; a handle left to the GC
    /// is released by LuaState.Collect.
    /// </summary>
    public class LuaBaseRef : IDisposable
    {
        protected int reference;
        protected LuaState luaState;
        readonly IntPtr ptr;
        bool disposed;
        int count = 1;

        public LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
            state.PushRef(reference);
            ptr = state.lua.ToPointer(-1);
            state.lua.Pop(1);
        }

        ~LuaBaseRef()
        {
            if (!disposed && luaState.lua != null) luaState.deadRefs.Enqueue(reference);
        }

        public bool IsAlive => !disposed && luaState.lua != null;

        /// <summary>One more holder of a live handle; false when it is no longer alive.</summary>
        internal bool AddRef()
        {
            if (!IsAlive) return false;
            count++;
            return true;
        }

        public virtual void Dispose()
        {
            if (disposed || --count > 0) return;
            disposed = true;
            if (luaState.lua != null) luaState.lua.Unref(LuaRegistry.Index, reference);
            GC.SuppressFinalize(this);
        }

        internal void PushSelf(IntPtr L)
        {
            if (!IsAlive) throw new LuaException(GetType().Name + " is disposed");
            Lua.FromIntPtr(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        internal Lua Main => luaState.lua;

        public override bool Equals(object o) => o is LuaBaseRef r && r.ptr == ptr && r.luaState == luaState;
        public override int GetHashCode() => ptr.GetHashCode();

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(LuaBaseRef a, LuaBaseRef b) => !(a == b);
    }

    /// <summary>
    /// A Lua function. Calls are protected: a Lua error becomes a LuaException with the Lua message.
    /// Call and Invoke run it (Run) and end the call (EndPCall).
    /// </summary>
    public class LuaFunction : LuaBaseRef
    {
        int oldTop = -1;

        public LuaFunction(int reference, LuaState state) : base(reference, state) { }

        /// <summary>Calls the function; its results stay on the stack until EndPCall. A Lua error ends the call and is thrown.</summary>
        internal void Run(params object[] args)
        {
            oldTop = Main.GetTop();
            PushSelf(luaState.L);
            foreach (object o in args) ToLua.Push(luaState.L, o);
            LuaStatus st = Main.PCall(args.Length, -1, 0);
            try { luaState.Check(st); }
            catch (LuaException) { EndPCall(); throw; }
        }

        /// <summary>Drops the call's results; does nothing when no call is open.</summary>
        public void EndPCall()
        {
            if (oldTop < 0) return;
            if (luaState.lua != null) Main.SetTop(oldTop);
            oldTop = -1;
        }

        public override void Dispose()
        {
            EndPCall();
            base.Dispose();
        }

        R Result<R>()
        {
            try { return ToLua.CheckValue<R>(luaState.L, oldTop + 1); }
            finally { EndPCall(); }
        }

        public void Call() { Run(); EndPCall(); }
        public void Call<T1>(T1 a1) { Run(a1); EndPCall(); }
        public void Call<T1, T2>(T1 a1, T2 a2) { Run(a1, a2); EndPCall(); }
        public void Call<T1, T2, T3>(T1 a1, T2 a2, T3 a3) { Run(a1, a2, a3); EndPCall(); }
        public void Call<T1, T2, T3, T4>(T1 a1, T2 a2, T3 a3, T4 a4) { Run(a1, a2, a3, a4); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5) { Run(a1, a2, a3, a4, a5); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5, T6>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6) { Run(a1, a2, a3, a4, a5, a6); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5, T6, T7>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7) { Run(a1, a2, a3, a4, a5, a6, a7); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5, T6, T7, T8>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8) { Run(a1, a2, a3, a4, a5, a6, a7, a8); EndPCall(); }
        public void Call<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9) { Run(a1, a2, a3, a4, a5, a6, a7, a8, a9); EndPCall(); }

        public R Invoke<R>() { Run(); return Result<R>(); }
        public R Invoke<T1, R>(T1 a1) { Run(a1); return Result<R>(); }
        public R Invoke<T1, T2, R>(T1 a1, T2 a2) { Run(a1, a2); return Result<R>(); }
        public R Invoke<T1, T2, T3, R>(T1 a1, T2 a2, T3 a3) { Run(a1, a2, a3); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, R>(T1 a1, T2 a2, T3 a3, T4 a4) { Run(a1, a2, a3, a4); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, T5, R>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5) { Run(a1, a2, a3, a4, a5); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, T5, T6, R>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6) { Run(a1, a2, a3, a4, a5, a6); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, T5, T6, T7, R>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7) { Run(a1, a2, a3, a4, a5, a6, a7); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, T5, T6, T7, T8, R>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8) { Run(a1, a2, a3, a4, a5, a6, a7, a8); return Result<R>(); }
        public R Invoke<T1, T2, T3, T4, T5, T6, T7, T8, T9, R>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9) { Run(a1, a2, a3, a4, a5, a6, a7, a8, a9); return Result<R>(); }
    }

    /// <summary>A Lua table. Indexers go through Lua (metatables apply) and return values as ToLua.ToVarObject does.</summary>
    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state) { }

        object Get(object key)
        {
            Lua l = Main;
            int top = l.GetTop();
            luaState.PushRef(luaState.getRef);
            PushSelf(luaState.L);
            ToLua.Push(luaState.L, key);
            try
            {
                luaState.Check(l.PCall(2, 1, 0));
                return ToLua.ToVarObject(luaState.L, -1);
            }
            finally { l.SetTop(top); }
        }

        void Set(object key, object value)
        {
            Lua l = Main;
            int top = l.GetTop();
            luaState.PushRef(luaState.setRef);
            PushSelf(luaState.L);
            ToLua.Push(luaState.L, key);
            ToLua.Push(luaState.L, value);
            try { luaState.Check(l.PCall(3, 0, 0)); }
            finally { l.SetTop(top); }
        }

        public object this[string key] { get => Get(key); set => Set(key, value); }
        public object this[int key] { get => Get(key); set => Set(key, value); }

        public LuaFunction GetLuaFunction(string key)
        {
            object o = Get(key);
            if (o is LuaFunction f) return f;
            (o as LuaBaseRef)?.Dispose();
            return null;
        }

        /// <summary>The raw length (#t without __len).</summary>
        public int Length
        {
            get
            {
                PushSelf(luaState.L);
                int n = (int)Main.RawLen(-1);
                Main.Pop(1);
                return n;
            }
        }

        /// <summary>Values 1..Length, converted as by the indexers.</summary>
        public object[] ToArray()
        {
            Lua l = Main;
            PushSelf(luaState.L);
            object[] a = new object[l.RawLen(-1)];
            for (int i = 0; i < a.Length; i++)
            {
                l.RawGetInteger(-1, i + 1);
                a[i] = ToLua.ToVarObject(luaState.L, -1);
                l.Pop(1);
            }
            l.Pop(1);
            return a;
        }

        public override string ToString() => "table:" + reference;
    }
}
