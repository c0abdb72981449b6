// Stand-in for the Unity engine: scenes (UnityEngine.SceneManagement), animation, particles, post-processing, profiler, Android bridge.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        /// <summary>
        /// Returns every parentless object the engine holds, whatever scene it was made in; Unity
        /// returns only the root objects of this scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Engine.objects.FindAll(g => g.transform.parent == null).ToArray();
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    // Scenes hold no content here: loading one registers it by name (finishing on a later frame); a Single load
    // destroys the root objects not kept with DontDestroyOnLoad.
    public static class SceneManager
    {
        static readonly List<Scene> scenes = new List<Scene> { new Scene { handle = 1, name = "Boot" } };
        static int next = 2, active = 0;
        public static bool SetActiveScene(Scene scene) { int i = scenes.FindIndex(s => s.handle == scene.handle); if (i < 0) return false; active = i; return true; }
        public static Scene GetSceneByName(string name) => scenes.Find(s => s.name == name);
        static Scene Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in Engine.objects.ToArray()) if (go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
                scenes.Clear(); active = 0;
            }
            var sc = new Scene { handle = next++, name = name };
            scenes.Add(sc); return sc;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            op.onFinish = () => Load(sceneName, mode);
            return op.Begin();
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            // Unloading here only drops the scene's entry by name and leaves its objects in place,
            // unlike Unity, which destroys the objects of the unloaded scene.
            op.onFinish = () => { int i = scenes.FindIndex(s => s.name == sceneName); if (i >= 0) { scenes.RemoveAt(i); if (active >= scenes.Count) active = 0; } };
            return op.Begin();
        }
    }
}

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    // Plays nothing: keeps parameters and the state last asked for; its normalized time runs with the game time (one second per loop).
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state; float stateStart, startNorm;
        public AnimatorCullingMode cullingMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public float speed { get; set; } = 1;
        static int Hash(string name) { unchecked { int h = (int)2166136261; foreach (char c in name ?? "") h = (h ^ c) * 16777619; return h; } }
        public void SetInteger(string name, int value) => parameters[Hash(name)] = value;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(Hash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        { state = stateNameHash; stateStart = Time.time; startNorm = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime; }
        public void Update(float deltaTime) { stateStart -= deltaTime * speed; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { fullPathHash = state, normalizedTime = startNorm + (Time.time - stateStart) * speed };
    }
    // Plays nothing.
    public sealed class Animation : Behaviour { }
    public class TrackedReference { }

    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
    // Emits nothing: holds its settings.
    public sealed class ParticleSystem : Component
    {
        bool loop;
        public ParticleSystemScalingMode scalingMode { get; set; } = ParticleSystemScalingMode.Local;
        // A view onto the system's own settings, as the engine's module struct is.
        public MainModule main => new MainModule { ps = this };
        public struct MainModule
        {
            internal ParticleSystem ps;
            public bool loop { get => ps.loop; set => ps.loop = value; }
        }
    }

    // There is no Android here: the bridge calls nothing and answers default values.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }
    // Applies nothing: holds the profile it is given.
    public sealed class PostProcessingBehaviour : MonoBehaviour { public PostProcessingProfile profile; }
}

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t) => (ScriptableObject)Activator.CreateInstance(t, true);
    }
}
