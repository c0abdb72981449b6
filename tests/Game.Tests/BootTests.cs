using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// The start on the shipped data/ (issue 14) and LuaManager's loading of the main Lua module (issue 9). Each test
/// runs the game in its own copy of the game's assemblies (a fresh AssemblyLoadContext: fresh singletons, engine
/// loop and Lua state), so no other test's state reaches it and it reaches no other test.
/// </summary>
public class BootTests
{
    /// <summary>Game.dll, UnityEngine.dll and their packages, loaded afresh; members reached by name.</summary>
    sealed class Game : AssemblyLoadContext
    {
        public Game() : base("game") { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name != "Game.Tests" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }

        public Type T(string name) => LoadFromAssemblyName(new AssemblyName("Game")).GetType(name)
            ?? LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine." + name, true);

        /// <summary>A static property or field, or the static method of that name taking args.</summary>
        public dynamic S(string type, string member, params object[] args)
        {
            Type t = T(type);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            if (args.Length == 0 && t.GetProperty(member, flags) is PropertyInfo p) return p.GetValue(null);
            if (args.Length == 0 && t.GetField(member, flags) is FieldInfo f) return f.GetValue(null);
            return t.GetMethods(flags).First(m => m.Name == member && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        public void Set(string type, string member, object value)
        {
            Type t = T(type);
            if (t.GetProperty(member) is PropertyInfo p) p.SetValue(null, value is string s && p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, s) : value);
            else t.GetField(member).SetValue(null, value);
        }

        /// <summary>The host's part, as stubs/Player does it: paths, platform, screen.</summary>
        public void Host(string data, string save)
        {
            Set("Application", "dataPath", data);
            Set("Application", "persistentDataPath", save);
            Set("Application", "platform", "Android");
            Set("Screen", "width", 1280);
            Set("Screen", "height", 720);
        }

        /// <summary>Runs frames (and `each` after each) until done answers true, for at most a minute.</summary>
        public void Run(Func<bool> done, Action each = null)
        {
            MethodInfo frame = T("Engine").GetMethod("RunFrame");
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromMinutes(1), "timed out");
                frame.Invoke(null, null);
                each?.Invoke();
                Thread.Sleep(2);
            }
        }
    }

    /// <summary>The resource server: a static HTTP server on 127.0.0.1 over a folder.</summary>
    sealed class Cdn : IDisposable
    {
        readonly HttpListener http = new HttpListener();

        public Cdn(string root, int port)
        {
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    try { c = http.GetContext(); } catch (Exception) { return; }
                    string file = Path.Combine(root, Uri.UnescapeDataString(c.Request.Url.AbsolutePath).TrimStart('/'));
                    if (File.Exists(file)) c.Response.OutputStream.Write(File.ReadAllBytes(file));
                    else c.Response.StatusCode = 404;
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() => http.Close();
    }

    /// <summary>The repo's data/, found above this source file (the build may be elsewhere).</summary>
    static string RepoData([CallerFilePath] string source = "")
    {
        for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(source)); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "data", "assets", "sdkConfig.txt"))) return Path.Combine(d.FullName, "data");
        throw new DirectoryNotFoundException("data/ of the repo");
    }

    static string Temp() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "boottest-" + Guid.NewGuid().ToString("N"))).FullName;

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    [Fact]
    public void StartBootsToTheStartWindow()
    {
        // data/ copied, with sdkConfig's centre and CDN addresses on this test's own port.
        string tmp = Temp(), data = Path.Combine(tmp, "data"), repo = RepoData();
        foreach (string f in Directory.GetFiles(repo, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(data, Path.GetRelativePath(repo, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        int port = FreePort();
        string sdk = Path.Combine(data, "assets", "sdkConfig.txt");
        File.WriteAllText(sdk, Regex.Replace(File.ReadAllText(sdk), @"127\.0\.0\.1:\d+", "127.0.0.1:" + port));
        try
        {
            using (new Cdn(data, port))
            {
                Game g = new Game();
                g.Host(data, Path.Combine(tmp, "save"));
                dynamic boot = Activator.CreateInstance(g.T("GameObject"), "CodeUpdate");
                boot.AddComponent(g.T("CodeUpdate"));
                dynamic lua = g.S("LuaManager", "getInstance");
                g.Run(() => lua.isBind && lua.lua.DoString<bool>("return Lua_StartWindow ~= nil and Lua_StartWindow.opened"));

                Assert.Equal("127.0.0.1:" + port, (string)g.S("ServerConfig", "cdn_server"));
                Assert.Equal(1, (int)g.S("AutoUpdateManager", "getInstance").isUpdateEnd);
                Assert.Equal(1, (int)g.S("ConfigManager", "getInstance").firstConfigLoaded);
                Assert.True((bool)g.S("WindowMananger", "getInstance").isWindowShowing("Lua_StartWindow"));
            }
        }
        finally { Directory.Delete(tmp, true); }
    }

    [Fact]
    public void LuaManagerLoadsMainFromAFilePackBindsAndRegistersItsWindows()
    {
        string save = Temp(), data = RepoData();
        try
        {
            Game g = new Game();
            g.Host(data, save);
            g.S("BuildSceneUtil", "buildScene");
            g.S("UrlManager", "initFixKeyStr");
            g.S("AutoUpdateManager", "getInstance").init();
            // Resources from the resource folder on disk: file://<data>/res/lua/main.data, a zip Lua pack.
            g.Set("SceneData", "isMiniPackage", true);
            g.Set("SceneData", "isLuaUnPack", true);
            g.Set("NoServerUtil", "isLocalRes", true);
            g.Set("SceneData", "cdn_server", "file://" + data);
            dynamic lua = g.S("LuaManager", "getInstance"), loads = g.S("LoadManager", "getInstance"), timers = g.S("FrameTimerManager", "getInstance");
            lua.loadLuaScript();
            // GameEnter's part of the loop: the loader each frame, the timers ("lua collect" → onLuaUpdate) each tick.
            g.Run(() => lua.isBind, () => { loads.OnFrame(0f); timers.frameHandle(); });

            object win = g.S("WindowMananger", "getInstance").moduleDic["Lua_StartWindow"];
            Assert.Equal("LuaWindow", win.GetType().Name);
            // A delegate that DelegateFactory made from a Lua function, called from C#.
            dynamic model = lua.lua.DoString<object>("called = 0 local m = ModelPlayer.New() m._loadCallback = function() called = called + 1 end return m");
            ((Delegate)model._loadCallback).DynamicInvoke();
            Assert.Equal(1, (int)lua.lua.DoString<int>("return called"));
        }
        finally { Directory.Delete(save, true); }
    }
}
