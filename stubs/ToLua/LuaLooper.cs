// Stand-in for the ToLua runtime: LuaLooper, the component that drives the Lua state each frame.
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Each frame calls the Lua globals Update(deltaTime, unscaledDeltaTime), LateUpdate() and
    /// FixedUpdate(fixedDeltaTime) when the scripts define them, then releases dropped references.
    /// A Lua error is logged and the loop goes on.
    /// </summary>
    public class LuaLooper : MonoBehaviour
    {
        public LuaState luaState;
        LuaFunction update, lateUpdate, fixedUpdate;

        LuaFunction Find(ref LuaFunction f, string name)
        {
            if (f == null && luaState != null) f = luaState.GetFunction(name, false);
            return f;
        }

        void Run(LuaFunction f, params object[] args)
        {
            if (f == null) return;
            try
            {
                f.Run(args);
                f.EndPCall();
            }
            catch (LuaException e) { Debug.LogError(e.Message); }
        }

        void Update()
        {
            Run(Find(ref update, "Update"), Time.deltaTime, Time.unscaledDeltaTime);
            luaState?.Collect();
        }

        void LateUpdate() => Run(Find(ref lateUpdate, "LateUpdate"));

        void FixedUpdate() => Run(Find(ref fixedUpdate, "FixedUpdate"), Time.fixedDeltaTime);

        void OnDestroy()
        {
            foreach (LuaFunction f in new[] { update, lateUpdate, fixedUpdate }) f?.Dispose();
            update = lateUpdate = fixedUpdate = null;
        }
    }
}
