// Stand-in for the Unity engine: Resources (a Resources folder under Application.dataPath), TextAsset, AssetBundle and the load requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; _bytes = bytes ?? new byte[0]; }
        public byte[] bytes => _bytes;
        public string text => Utf8(_bytes);
        // UTF-8 text without a leading byte-order mark (also read by DownloadHandler.text).
        internal static string Utf8(byte[] b) { int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0; return Encoding.UTF8.GetString(b, skip, b.Length - skip); }
        public override string ToString() => text;
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }
    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets { get; internal set; } = new Object[0];
    }

    internal static class Placeholder
    {
        // A stand-in asset of the asked type under the asked name (a prefab for GameObject, Object or a component type).
        internal static Object Make(Type type, string name)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return GameObject.Asset(name);
            if (typeof(Component).IsAssignableFrom(type)) { var go = GameObject.Asset(name); return type == typeof(Transform) ? go.transform : go.AddComponent(type); }
            if (type == typeof(TextAsset)) return new TextAsset(name, new byte[0]);
            if (type == typeof(Shader)) return Shader.Find(name);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var o = (Object)Activator.CreateInstance(type, true); o.name = name; return o;
        }
    }

    public static class Resources
    {
        // The Resources folder under the data folder (Application.dataPath + "/Resources").
        static string Find(string path)
        {
            var full = Path.Combine(Application.dataPath, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            foreach (var f in Directory.GetFiles(dir)) if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name) return f;
            return null;
        }
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            var f = Find(path); if (f == null) return null;
            var name = Path.GetFileNameWithoutExtension(f);
            if (type == typeof(TextAsset) || (type == typeof(Object) && !f.EndsWith(".prefab"))) return new TextAsset(name, File.ReadAllBytes(f));
            return Placeholder.Make(type, name);
        }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation().Begin();
    }

    // A bundle read from bytes or a file. The stand-in's own bundle format is a zip archive: each entry becomes a
    // TextAsset named after the entry's file name without extension (a ".prefab" entry: a prefab, see Prefab; a ".wav"
    // entry: an AudioClip, see Wav). Any other name asked for is answered with a placeholder asset of the asked type.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        readonly List<Object> handedOut = new List<Object>();

        AssetBundle(byte[] data)
        {
            try
            {
                using var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
                foreach (var e in zip.Entries)
                {
                    if (e.FullName.EndsWith("/")) continue;
                    using var s = e.Open(); var ms = new MemoryStream(); s.CopyTo(ms);
                    var n = Path.GetFileNameWithoutExtension(e.Name);
                    assets[n] = e.Name.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase) ? Prefab(n, ms.ToArray())
                        : e.Name.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) ? Wav(n, ms.ToArray()) : new TextAsset(n, ms.ToArray());
                }
            }
            catch (InvalidDataException) { }
        }
        // The stand-in's sound entry: a PCM .wav (44-byte header), a clip of its format and length that plays nothing.
        static AudioClip Wav(string name, byte[] b)
        {
            if (b.Length < 44) return AudioClip.Create(name, 0, 1, 44100, false);
            int ch = Math.Max(1, (int)BitConverter.ToInt16(b, 22)), bytes = Math.Max(1, BitConverter.ToInt16(b, 34) / 8);
            return AudioClip.Create(name, (b.Length - 44) / (ch * bytes), ch, BitConverter.ToInt32(b, 24), false);
        }
        // The stand-in's prefab entry: a text listing the type names of its components, one a line; a line
        // "child/path: Type Type" gives the prefab a child at that path (made as needed) with those components.
        static GameObject Prefab(string name, byte[] text)
        {
            var go = GameObject.Asset(name);
            var near = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(GameObject).Assembly).Assemblies; // component types are looked up among the assemblies loaded beside the engine
            foreach (var line in Encoding.UTF8.GetString(text).Split('\n'))
            {
                var on = go; var tns = line.Trim(); int colon = tns.IndexOf(':');
                if (colon >= 0)
                {
                    foreach (var part in tns.Substring(0, colon).Trim().Split('/', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var ch = on.transform.Find(part);
                        if (ch == null) { ch = GameObject.Asset(part).transform; ch.SetParent(on.transform, false); }
                        on = ch.gameObject;
                    }
                    tns = tns.Substring(colon + 1);
                }
                foreach (var tn in tns.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    Type t = null;
                    foreach (var asm in near) if ((t = asm.GetType(tn)) != null) break;
                    if (t != null && typeof(Component).IsAssignableFrom(t)) on.AddComponent(t); else Debug.LogWarning("Prefab " + name + ": no component type " + tn);
                }
            }
            return go;
        }
        public static AssetBundle LoadFromMemory(byte[] binary) => binary == null ? null : new AssetBundle(binary);
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) => LoadFromMemory(binary);
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { var r = new AssetBundleCreateRequest { assetBundle = LoadFromMemory(binary) }; r.Begin(); return r; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) => LoadFromMemoryAsync(binary);

        public bool Contains(string name) => assets.ContainsKey(Path.GetFileNameWithoutExtension(name ?? ""));
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name, Type type)
        {
            if (destroyed || name == null) return null;
            if (assets.TryGetValue(Path.GetFileNameWithoutExtension(name), out var a) && type.IsInstanceOfType(a)) return a;
            var p = Placeholder.Make(type, Path.GetFileNameWithoutExtension(name));
            if (p != null) handedOut.Add(p);
            return p;
        }
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var a = LoadAsset(name, type); var r = new AssetBundleRequest { asset = a, allAssets = a == null ? new Object[0] : new[] { a } }; r.Begin(); return r;
        }
        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public T[] LoadAllAssets<T>() where T : Object => Array.ConvertAll(LoadAllAssets(typeof(T)), o => (T)o);
        public Object[] LoadAllAssets(Type type) { var r = new List<Object>(); foreach (var a in assets.Values) if (type.IsInstanceOfType(a)) r.Add(a); return r.ToArray(); }
        public AssetBundleRequest LoadAllAssetsAsync() => LoadAllAssetsAsync(typeof(Object));
        public AssetBundleRequest LoadAllAssetsAsync(Type type)
        {
            var all = LoadAllAssets(type); var r = new AssetBundleRequest { allAssets = all, asset = all.Length > 0 ? all[0] : null }; r.Begin(); return r;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) { foreach (var a in assets.Values) a.destroyed = true; foreach (var a in handedOut) DestroyImmediate(a); }
            handedOut.Clear(); destroyed = true;
        }
    }
}
