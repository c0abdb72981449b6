using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The loader queue (job 2), the resource update (job 3) and the paths and URLs (job 4). Each test runs the game
/// in its own copy of its assemblies (fresh singletons, cached paths, engine clock and loader), on its own data
/// folder, save folder and resource server (127.0.0.1).
/// </summary>
public class LoaderUpdateTests : IDisposable
{
    /// <summary>The resource folder's name in this data: the loader's retry from the server cuts 12 characters.</summary>
    const string Res = "assetbundles";

    /// <summary>Game.dll and UnityEngine.dll loaded afresh; members reached by name.</summary>
    sealed class Game : AssemblyLoadContext
    {
        public Game() : base("loader-update") { }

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
            if (args.Length == 0 && t.GetProperty(member) is PropertyInfo p) return p.GetValue(null);
            if (args.Length == 0 && t.GetField(member) is FieldInfo f) return f.GetValue(null);
            return t.GetMethods().First(m => m.Name == member && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        public void Set(string type, string member, object value)
        {
            Type t = T(type);
            if (t.GetProperty(member) is PropertyInfo p) p.SetValue(null, value is string s && p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, s) : value);
            else t.GetField(member).SetValue(null, value);
        }

        public dynamic I(string type) => S(type, "getInstance");

        /// <summary>A delegate of the game's type over a test lambda (its parameters as object).</summary>
        public Delegate D(string type, Delegate f) => Delegate.CreateDelegate(T(type), f.Target, f.Method);

        /// <summary>The host's part, as stubs/Player does it.</summary>
        public Game(string data, string save, string platform = "Android") : this()
        {
            Set("Application", "dataPath", data);
            Set("Application", "persistentDataPath", save);
            Set("Application", "platform", platform);
            Set("Screen", "width", 1280);
            Set("Screen", "height", 720);
        }

        /// <summary>Frames (and the loader, unless the boot's GameEnter ticks it) until done, for at most a minute.</summary>
        public void Run(Func<bool> done, bool loader = false, Action each = null)
        {
            MethodInfo frame = T("Engine").GetMethod("RunFrame");
            dynamic loads = I("LoadManager");
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromMinutes(1), "timed out");
                frame.Invoke(null, null);
                if (loader) loads.OnFrame(0f);
                each?.Invoke();
                Thread.Sleep(1);
            }
        }
    }

    /// <summary>
    /// The resource server: static files of a folder on 127.0.0.1, each answered after Delay ms on its own thread;
    /// a path with "/hang/" is never answered. MostAtOnce: the most requests of paths with Watch answered at once.
    /// </summary>
    sealed class Cdn : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly List<HttpListenerContext> held = new List<HttpListenerContext>();
        public readonly int Port = FreePort();
        public readonly List<string> Asked = new List<string>();
        public int Delay, MostAtOnce;
        public string Watch = "?";
        int busy;

        public Cdn(string root)
        {
            http.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            http.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    try { c = http.GetContext(); } catch (Exception) { return; }
                    new Thread(() => Answer(root, c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Answer(string root, HttpListenerContext c)
        {
            string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
            bool watched = path.Contains(Watch);
            lock (Asked)
            {
                Asked.Add(path);
                if (path.Contains("/hang/")) { held.Add(c); return; }
                if (watched) MostAtOnce = Math.Max(MostAtOnce, ++busy);
            }
            Thread.Sleep(Delay);
            string file = Path.Combine(root, path.TrimStart('/'));
            try
            {
                if (File.Exists(file)) c.Response.OutputStream.Write(File.ReadAllBytes(file));
                else c.Response.StatusCode = 404;
                c.Response.Close();
            }
            catch (Exception) { }
            if (watched) lock (Asked) busy--;
        }

        public void Dispose() => http.Close();

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    readonly string tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lu-" + Guid.NewGuid().ToString("N"))).FullName;
    string Data => Path.Combine(tmp, "data");
    string Save => Path.Combine(tmp, "save");
    string Web => Path.Combine(tmp, "web");

    public void Dispose() => Directory.Delete(tmp, true);

    /// <summary>Writes a file (text or bytes) under the test's folder; returns its full path.</summary>
    string Put(string rel, object content)
    {
        string path = Path.Combine(tmp, rel.TrimStart('/'));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if (content is byte[] b) File.WriteAllBytes(path, b); else File.WriteAllText(path, (string)content);
        return path;
    }

    string Read(string rel) => File.ReadAllText(Path.Combine(tmp, rel.TrimStart('/')));

    /// <summary>A zip; also the engine stand-in's bundle format (entries: text assets; ".prefab" entries list components).</summary>
    static byte[] Zip(params object[] nameThenContent)
    {
        MemoryStream ms = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            for (int i = 0; i < nameThenContent.Length; i += 2)
                using (Stream s = zip.CreateEntry((string)nameThenContent[i]).Open())
                    s.Write(nameThenContent[i + 1] as byte[] ?? Encoding.UTF8.GetBytes((string)nameThenContent[i + 1]));
        return ms.ToArray();
    }

    /// <summary>The package's request fragments and resource folder name (Resources/anyfixKey.txt), in the program's own encoding.</summary>
    void FixKey() => Put("data/Resources/anyfixKey.txt", string.Join("\n",
        new[] { "/s.php", "/l.php", "/c.php", "http://", "https://", Res }.Select(AESClass.randomKeyAndEncryContent)));

    // ---- 2. Loader queue ----

    /// <summary>Loads with C# requesters: complete and error callbacks recording the request's url.</summary>
    sealed class Loads
    {
        public readonly dynamic M;
        public readonly List<string> Done = new List<string>(), Failed = new List<string>();
        public readonly Delegate Ok, Err;
        public Loads(Game g)
        {
            M = g.I("LoadManager");
            Ok = g.D("DownCompleteDelegate", (Action<object, object>)((r, o) => Done.Add(((dynamic)r).url)));
            Err = g.D("ErrorDelegate", (Action<object>)(r => Failed.Add(((dynamic)r).url)));
        }
        public bool Load(int type, string url, bool isReal = true, float keepTime = 60f, int priority = 50, Delegate process = null)
            => M.Load(type, url, (dynamic)Ok, null, priority, (dynamic)Err, (dynamic)process, keepTime, isReal, false, 3, false);
    }

    string Url(string rel) => "file://" + Path.Combine(tmp, rel);

    static readonly byte[] Png8x4 = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 8, 0, 0, 0, 4 };

    /// <summary>The .mpt layout MapData.read decodes: one triangle, one BSP leaf holding it.</summary>
    static byte[] OneCellMap()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write((byte)1);
        w.Write(3);
        foreach (int c in new[] { 0, 0, 0, 100, 0, 0, 0, 0, 100 }) w.Write(c);
        w.Write(1);
        foreach (short c in new short[] { 0, 0, 1, 2, -1, -1, -1 }) w.Write(c);
        for (int k = 0; k < 4; k++) w.Write(0f);
        foreach (short c in new short[] { 50, 50, 50, 0 }) w.Write(c);
        foreach (byte c in new byte[] { 0, 1, 0, 0, 0, 0 }) w.Write(c);
        return ms.ToArray();
    }

    /// <summary>A PCM .wav: 16-bit mono at 8000 Hz, four samples.</summary>
    static byte[] Wav()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(44); w.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16);
        w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
        w.Write(Encoding.ASCII.GetBytes("data")); w.Write(8); w.Write(new byte[8]);
        return ms.ToArray();
    }

    [Fact]
    public void EachFileTypeIsDecodedIntoItsParam()
    {
        var files = new (int type, string name, object content)[]
        {
            (12, "list.data", "/a.ab,m1,10,2,1\r\n/b.ab,m2\n"),
            (1, "img.png", Png8x4),
            (9, "raw.bin", new byte[] { 1, 2, 3 }),
            (17, "pack.zip", Zip("x.txt", "zipped")),
            (4, "code.data", Zip("main.lua", "return 1")),
            (4, "code.lua", "return 2"),
            (13, "cfg.web", Zip("cfg.txt", "a=1")),
            (8, "font.ab", Zip("myfont.prefab", "UIFont")),
            (6, "atlas.ab", Zip("ui.prefab", "UIAtlas")),
            (15, "shader.ab", Zip("notes.txt", "shader notes")),
            (16, "mat.ab", Zip("readme.txt", "-")),
            (7, "snd.ab", Zip("hit.wav", Wav())),
            (14, "map.mpt", OneCellMap()),
            (2, "model.ab", Zip("hero.prefab", "UnityEngine.Animator")),
        };
        foreach (var f in files) Put("l/" + f.name, f.content);
        Game g = new Game(Data, Save);
        Loads l = new Loads(g);
        foreach (var f in files) Assert.True(l.Load(f.type, Url("l/" + f.name)));
        g.Run(() => l.Done.Count + l.Failed.Count == files.Length, loader: true);
        Assert.Empty(l.Failed);
        dynamic R(string name) => l.M.getResource(Url("l/" + name), "test");

        dynamic list = R("list.data").list;
        Assert.Equal(10, (int)list["/a.ab"].size);
        Assert.Equal(2, (int)list["/a.ab"].isModel);
        Assert.Equal("m2", (string)list["/b.ab"].md5);
        Assert.Equal(8, (int)R("img.png").texture2d.width);
        Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])R("raw.bin").bytes);
        Assert.Equal("zipped", Encoding.UTF8.GetString(R("pack.zip").getZipByte("any/dir/x.txt")));
        Assert.Equal("return 1", Encoding.UTF8.GetString(R("code.data").zipDic["main.lua"]));
        Assert.Equal("return 2", Encoding.UTF8.GetString(R("code.lua").bytes));
        Assert.Equal("a=1", (string)R("cfg.web").getStr());
        Assert.True((bool)R("font.ab").checkRes());
        Assert.NotNull(g.S("MyUISettings", "instance").getFontByName("myfont"));
        Assert.Equal("ui", (string)R("atlas.ab").uiatlas.gameObject.name);
        Assert.Equal("shader notes", (string)R("shader.ab").getObject("notes").text);
        Assert.NotNull(R("mat.ab").getMaterial("body"));
        Assert.Equal(4, (int)R("snd.ab").audioClip.samples);
        Assert.Equal(1, (int)R("map.mpt").mapData.cellList.Count);
        dynamic hero = R("model.ab").getGameObject("hero");
        Assert.NotNull(hero.GetComponent(g.T("Animator")));
    }

    [Fact]
    public void ResourceStaysWhileChargedAndGoesWhenReleasedOrItsKeepTimeIsOver()
    {
        Put("data/assets/" + Res + "/r/lua.bin", "from lua");
        Put("r/a.bin", "a");
        Put("r/b.bin", "b");
        Put("r/c.bin", "c");
        FixKey();
        Game g = new Game(Data, Save);
        g.S("UrlManager", "initFixKeyStr");
        Loads l = new Loads(g);
        // From Lua through the wrap: a file of the package, a table requester with its complete function.
        dynamic lua = Activator.CreateInstance(g.T("LuaInterface.LuaState"));
        lua.Start();
        lua.BeginModule(null);
        g.S("LoadManagerWrap", "Register", lua);
        lua.EndModule();
        lua.DoString("got = nil local t = {} LoadManager.getInstance():Load(9, '/r/lua.bin', t, function(self, url) got = self == t and url end, nil)");
        l.Load(9, Url("r/a.bin"));
        l.Load(9, Url("r/b.bin"), keepTime: 1f);
        l.Load(9, Url("r/c.bin"), keepTime: -1f);
        g.Run(() => l.Done.Count == 3 && (bool)lua.DoString<bool>("return got ~= nil"), loader: true);
        Assert.Equal("/r/lua.bin", (string)lua.DoString<string>("return got"));
        Assert.Equal("from lua", Encoding.UTF8.GetString(l.M.getResource("/r/lua.bin", "t").bytes));

        // Charges are counted per key; only the last return, asked to remove now, releases it.
        string a = Url("r/a.bin");
        l.M.getResource(a, "x"); l.M.getResource(a, "x"); l.M.getResource(a, "y");
        l.M.returnResource(a, "never taken", true);
        l.M.returnResource(a, "x", true);
        l.M.returnResource(a, "y", true);
        Assert.True((bool)l.M.hasResource(a));
        l.M.returnResource(a, "x", true);
        Assert.False((bool)l.M.hasResource(a));

        // A cached load answers at once and may only lengthen the keep time; after its last return it is kept
        // that long, then the loader's check (about once a second) releases it. keepTime -1 is kept for good.
        string b = Url("r/b.bin");
        l.M.returnResource(l.M.getResource(b, "k"), "k");
        int done = l.Done.Count;
        Assert.False(l.Load(9, b, keepTime: 0.5f));
        Assert.Equal(b, l.Done.Skip(done).Single());
        Assert.Equal(1f, (float)l.M.getResource(b, "peek").keepTime);
        l.M.returnResource(b, "peek");
        Assert.Equal(0, (int)l.M.onCheckDispose(false, null, false));
        float from = (float)g.S("Time", "realtimeSinceStartup");
        g.Run(() => !(bool)l.M.hasResource(b), loader: true);
        Assert.True((float)g.S("Time", "realtimeSinceStartup") - from >= 1f);
        Assert.Equal(0, (int)l.M.onCheckDispose(true, null, false));
        Assert.True((bool)l.M.hasResource(Url("r/c.bin")));
    }

    [Fact]
    public void FailedLoadIsRetriedFromTheServerElseReportedAndRefusedAfterThreeFailures()
    {
        using Cdn cdn = new Cdn(Web);
        FixKey();
        Put("web/" + Res + "/cfg/x.bin", "from server");
        Game g = new Game(Data, Save);
        g.S("UrlManager", "initFixKeyStr");
        g.I("AutoUpdateManager").init();
        g.Set("ServerConfig", "cdn_server", "127.0.0.1:" + cdn.Port);
        Loads l = new Loads(g);

        // Not in the package: the same path is taken from the resource server.
        l.Load(9, "/cfg/x.bin", isReal: false);
        g.Run(() => l.Done.Count + l.Failed.Count > 0, loader: true);
        Assert.Equal("/cfg/x.bin", l.Done.Single());
        Assert.Contains("/" + Res + "/cfg/x.bin", cdn.Asked);
        Assert.Equal("from server", Encoding.UTF8.GetString(l.M.getResource("/cfg/x.bin", "t").bytes));

        // Nowhere: the error callback, once per attempt; a fourth attempt is refused until the errors are cleared.
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(l.Load(9, "/cfg/none.bin", isReal: false));
            g.Run(() => l.Failed.Count == i, loader: true);
        }
        Assert.False(l.Load(9, "/cfg/none.bin", isReal: false));
        l.M.clearError();
        Assert.True(l.Load(9, "/cfg/none.bin", isReal: false));

        // A server that never answers: after TIME_OUT the request fails, marked as timed out.
        g.Set("LoadRequest", "TIME_OUT", 1f);
        bool timedOut = false;
        l.M.Load(9, "http://127.0.0.1:" + cdn.Port + "/hang/y.bin", (dynamic)l.Ok, null, 50,
            (dynamic)g.D("ErrorDelegate", (Action<object>)(r => timedOut = ((dynamic)r).isTimeOut)), null, 0f, true, false, 3, false);
        float from = (float)g.S("Time", "realtimeSinceStartup");
        g.Run(() => timedOut, loader: true);
        Assert.True((float)g.S("Time", "realtimeSinceStartup") - from > 1f);
    }

    [Fact]
    public void QueueStartsTheHighestPrioritiesUpToEachKindsLimit()
    {
        using Cdn cdn = new Cdn(Web);
        Put("q/t.json", "{}");
        Game g = new Game(Data, Save);
        Loads l = new Loads(g);
        HashSet<string> inFlight = new HashSet<string>();
        Delegate process = g.D("ProcessDelegate", (Action<object, float>)((r, p) => inFlight.Add(((dynamic)r).url)));
        string Hang(string name) => "http://127.0.0.1:" + cdn.Port + "/hang/" + name;
        void Frames()
        {
            for (int i = 0; i < 3; i++)
            {
                g.S("Engine", "RunFrame");
                inFlight.Clear();
                l.M.OnFrame(0f);
            }
        }
        // Images: two at a time; the background kind: six while the update runs.
        foreach (int p in new[] { 10, 40, 30, 20 }) l.Load(1, Hang("i" + p + ".png"), priority: p, process: process);
        for (int i = 0; i < 7; i++) l.Load(9, Hang("b" + i + ".bin"), priority: 0, process: process);
        l.Load(5, Url("q/t.json"), priority: 0);
        g.Run(() => l.Done.Count > 0, loader: true);
        Frames();
        Assert.Equal(new[] { Hang("i30.png"), Hang("i40.png") }, inFlight.Where(u => u.EndsWith(".png")).OrderBy(u => u));
        Assert.Equal(6, inFlight.Count(u => u.EndsWith(".bin")));
        Assert.Equal(Url("q/t.json"), l.Done.Single());
        // Dropping a running image's only requester frees its place for the next in priority.
        l.M.removeLoad(Hang("i40.png"), (dynamic)l.Ok);
        Frames();
        Assert.Equal(new[] { Hang("i20.png"), Hang("i30.png") }, inFlight.Where(u => u.EndsWith(".png")).OrderBy(u => u));
    }

    // ---- 3. Resource update ----

    /// <summary>
    /// A full package (not mini, so the boot runs the update) at version 1 with its inlay file list and font, a
    /// server whose res_path.txt names this channel's folder v2 holding version 3 and the given file list, then
    /// the boot started (CodeUpdate) and run until UPDATE_END; `each` runs after every frame.
    /// </summary>
    Game BootToUpdateEnd(Cdn cdn, string serverList, Action<Game> each = null)
    {
        FixKey();
        Put("data/assets/sdkConfig.txt", "false nosdk local 1 1.0.0 false false false true true 127.0.0.1:" + cdn.Port + " 127.0.0.1:" + cdn.Port);
        Put("data/assets/ver/unPackageVersion.txt", "{\"res\":\"1\",\"dll\":\"1\"}");
        Put("data/assets/update.data", "/configs/same.txt,s1\n/configs/old.txt,o1\n/configs/packed.txt,p1\n");
        Put("data/assets/" + Res + "/uiatlas/heiti_font.ab", Zip("heiti_font.prefab", "UIFont"));
        Put("web/" + Res + "/res_path.txt", "9,v9\n1,v2\n");
        Put("web/v2/" + Res + "/version_android.txt", "{\"res\":\"3\",\"dll\":\"1\"}");
        Put("web/v2/" + Res + "/all_android.data", serverList);
        // What GameEnter's step 0 (onGameInfoLoaded; the boot starts at step 1) hands UnpackFileManager from the
        // package's game info: another path for the inlay version file, and a zip to unpack. It is handed on once
        // GameEnter.Start has written the unpack state, as step 0 would.
        Put("data/assets/pack.zip", Zip("packed.txt", "unpacked", "other.txt", "not listed"));
        string unpackState = Path.Combine(Save, Res, "unpackFile.txt");
        bool unp = false;

        Game g = new Game(Data, Save);
        int ended = 0;
        g.S("MsgUtil", "addEventListener", "UPDATE_END", g.D("MsgUtil+funcDelegate", (Action<object>)(o => ended++)));
        dynamic boot = Activator.CreateInstance(g.T("GameObject"), "CodeUpdate");
        boot.AddComponent(g.T("CodeUpdate"));
        g.Run(() => ended > 0, each: () =>
        {
            if (!unp && File.Exists(unpackState) && (unp = true))
                g.I("UnpackFileManager").initUnPInfo("{\"noChange\":{\"/unPackageVersion.txt\":\"ver/unPackageVersion.txt\"},\"unP\":{\"/configs/packed.txt\":\"pack.zip\"}}");
            each?.Invoke(g);
        });
        Assert.Equal(1, (int)g.I("AutoUpdateManager").isUpdateEnd);
        return g;
    }

    [Fact]
    public void UpdateDownloadsChangedFilesSavesTheLocalListAndEnds()
    {
        using Cdn cdn = new Cdn(Web) { Delay = 30, Watch = "/configs/" };
        Put("data/assets/" + Res + "/configs/same.txt", "inlay same");
        // A former run: local version 2 with two files.
        Put("save/" + Res + "/resVersion.txt", "2");
        Put("save/" + Res + "/update.data", "/configs/loc.txt,l1,\n/configs/keep.txt,k1,\n");
        Put("save/" + Res + "/configs/loc.txt", "local old");
        Put("save/" + Res + "/configs/keep.txt", "local keep");
        // Changed from the inlay copy (old), from the local copy (loc), new ones; unchanged ones; one outside the
        // resource folder; one that is not needed at the start (isModel 0: in the background).
        string[] now = { "old", "new", "loc", "n2", "n3", "n4" };
        string srv = "web/v2/" + Res;
        foreach (string n in now) Put(srv + "/configs/" + n + ".txt", "server " + n);
        Put("web/v2/escape.txt", "outside");
        Put(srv + "/images/bg.png", "background");
        Game g = BootToUpdateEnd(cdn, "/configs/same.txt,s1,4,2,0\n/configs/packed.txt,p1,4,2,0\n/configs/keep.txt,k1,4,2,0\n"
            + "/../escape.txt,e1,4,2,0\n/images/bg.png,b1,4,0,0\n" + string.Concat(now.Select(n => "/configs/" + n + ".txt," + n + "9,4,2,0\n")));

        Assert.Equal("/v2", (string)g.S("SceneData", "serverRootPath"));
        string root = "save/" + Res;
        foreach (string n in now) Assert.Equal("server " + n, Read(root + "/configs/" + n + ".txt"));
        Assert.Equal(4, cdn.MostAtOnce);
        Assert.Equal("local keep", Read(root + "/configs/keep.txt"));
        Assert.False(File.Exists(Path.Combine(Save, Res, "configs", "same.txt")));
        Assert.False(File.Exists(Path.Combine(Save, "escape.txt")));
        Assert.Equal("unpacked", Read(root + "/configs/packed.txt"));
        Assert.False(File.Exists(Path.Combine(Save, Res, "configs", "other.txt")));
        Assert.Equal("1", Read(root + "/unpackFile.txt").Trim());
        string list = Read(root + "/update.data");
        foreach (string n in now) Assert.Contains("/configs/" + n + ".txt," + n + "9,", list);
        Assert.Contains("/configs/keep.txt,k1,", list);
        Assert.Contains("/configs/packed.txt,p1,", list);
        Assert.DoesNotContain("bg.png", list);
        // The loader now takes each file from its newest copy: downloaded, in the package, on the server.
        Func<string, string> at = f => (string)g.S("UrlManager", "GetRealResourcesRootPath", f, false).rsUrl;
        Assert.Equal("file://" + Save + "/" + Res + "/configs/old.txt", at("/configs/old.txt"));
        Assert.Equal("jar:file://" + Data + "!/assets/" + Res + "/configs/same.txt", at("/configs/same.txt"));
        Assert.Equal("http://127.0.0.1:" + cdn.Port + "/v2/" + Res + "/images/bg.png", at("/images/bg.png"));

        // Entering the game starts the background download of the rest (GameWorld: initDefaultState, on Wi-Fi).
        int bgEnded = 0;
        g.S("MsgUtil", "addEventListener", "BACKGROUND_DOWNLOAD_END", g.D("MsgUtil+funcDelegate", (Action<object>)(o => bgEnded++)));
        g.I("UpdateResourceBackground").initDefaultState();
        g.Run(() => bgEnded > 0);
        Assert.Equal("background", Read(root + "/images/bg.png"));
        Assert.Contains("/images/bg.png,b1,", Read(root + "/update.data"));
        Assert.Equal("3", Read(root + "/resVersion.txt").Trim());
    }

    [Fact]
    public void FailedUpdateDownloadAsksAndIsRetriedOnConfirm()
    {
        using Cdn cdn = new Cdn(Web);
        Put("web/v2/" + Res + "/configs/a.txt", "server a");
        string missing = "web/v2/" + Res + "/configs/b.txt";
        int asked = 0;
        BootToUpdateEnd(cdn, "/configs/a.txt,a9,4,2,0\n/configs/b.txt,b9,4,2,0\n", each: game =>
        {
            if (!(bool)game.I("WindowMananger").isWindowShowing("LoadTipsWindow")) return;
            // The download of b failed: LoadTipsWindow asks (again if a retry started before the file came);
            // the file is put on the server, then confirmed.
            if (asked++ == 0) Assert.False(File.Exists(Path.Combine(Save, Res, "configs", "b.txt")));
            Put(missing, "server b");
            dynamic subBtn = game.S("GameObject", "Find", "subBtn");
            Assert.True((bool)game.S("UICamera", "Click", subBtn.GetComponentInChildren(game.T("UIEventListener")).gameObject));
        });
        Assert.True(asked > 0);
        Assert.Equal("server a", Read("save/" + Res + "/configs/a.txt"));
        Assert.Equal("server b", Read("save/" + Res + "/configs/b.txt"));
        Assert.Contains("/configs/b.txt,b9,", Read("save/" + Res + "/update.data"));
    }

    // ---- 4. Paths and URLs ----

    [Fact]
    public void UrlsFollowTheSdkConfigTheResPathAndThePlatform()
    {
        FixKey();
        Game g = new Game(Data, Save);
        g.S("UrlManager", "initFixKeyStr");
        // The boot's order (CodeUpdate): the local test addresses, then the SDK config's, then the channel put in.
        g.Set("SDKInterface", "SdkConfig", "false nosdk ch 7 1.0.0 false false false true true http://127.0.0.1:1/c{1} 127.0.0.1:2/x{1}");
        g.S("ServerConfig", "initLocalTest");
        g.S("SDKPlatform", "Init");
        g.S("ServerConfig", "resetServer");
        Assert.Equal("127.0.0.1:1/c7", (string)g.S("ServerConfig", "center_server"));
        Assert.Equal("127.0.0.1:2/x7", (string)g.S("ServerConfig", "cdn_server"));
        Assert.False((bool)g.S("UrlManager", "serverRes"));

        // res_path.txt: this channel's line, not "0"; a version line only for this version; a line without
        // version only while no folder is set.
        g.S("UrlManager", "initResPath", "5,v5\n7,0\n7,v8,9.9.9\n7,v7\n7,v6\n");
        Assert.Equal("http://127.0.0.1:2/x7/v7/" + Res, (string)g.S("UrlManager", "getUrl"));
        g.S("UrlManager", "initResPath", "7,v6\n7,vv,1.0.0\n");
        Assert.Equal("http://127.0.0.1:2/x7/vv/" + Res + "/a.txt", (string)g.S("UrlManager", "GetServerFilePath", "/a.txt"));
        Assert.True((bool)g.I("PlayerData").phpData.bResPathInit);
        g.Set("NoServerUtil", "isLocalRes", true);
        Assert.Equal("127.0.0.1:2/x7/vv/" + Res, (string)g.S("UrlManager", "getUrl"));

        // Per platform: bundle suffix, the package's files, the folder for downloaded files.
        string Suffix() => (string)g.S("UrlManager", "fixFileSuffix", "x");
        string Inlay() => (string)g.S("UrlManager", "GetInlayFilePath", "a");
        string Root() => (string)g.S("UrlManager", "ResourcesRootPath");
        Assert.Equal(("x.ab", "jar:file://" + Data + "!/assets/a", Save + "/" + Res), (Suffix(), Inlay(), Root()));
        g.Set("Application", "platform", "IPhonePlayer");
        Assert.Equal(("x.os", "file://" + Data + "/Raw/a", Save + "/" + Res), (Suffix(), Inlay(), Root()));
        g.Set("Application", "platform", "WindowsEditor");
        Assert.Equal(("x.web", "file://" + Data + "/StreamingAssets/a", Path.GetDirectoryName(tmp) + "/" + Res), (Suffix(), Inlay(), Root()));
        // The editor, and a mini package anywhere, load every file from the server.
        g.Set("NoServerUtil", "isLocalRes", false);
        Assert.Equal("http://127.0.0.1:2/x7/vv/" + Res + "/b.ab", (string)g.S("UrlManager", "getResByType", "/b.ab", 0).rsUrl);
        g.Set("Application", "platform", "Android");
        g.Set("SceneData", "isMiniPackage", true);
        Assert.Equal(2, (int)g.S("UrlManager", "getResByType", "/b.ab", 0).type);
    }
}
