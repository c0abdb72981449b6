using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// The loader queue, the resource update and the paths and URLs. Each test runs the game
/// in its own copy of its assemblies (GameCopy: fresh singletons, cached paths, engine clock and loader), on its own
/// data folder, save folder and resource server (127.0.0.1).
/// </summary>
public class LoaderUpdateTests
{
    /// <summary>The resource folder's name in this data: the loader's retry from the server cuts 12 characters.</summary>
    const string Res = "assetbundles";

    static string Data => Path.Combine(GameCopy.Dir, "data");
    static string Save => Path.Combine(GameCopy.Dir, "save");
    static string Web => Path.Combine(GameCopy.Dir, "web");

    /// <summary>The most requests of the watched paths the resource server answered at once.</summary>
    static int mostAtOnce;

    /// <summary>The resource server: the files of web/, each answered after delay ms; a path with "/hang/" is never
    /// answered.</summary>
    static GameCopy.Http Cdn(int delay = 0, string watch = "?")
    {
        int busy = 0;
        return new GameCopy.Http(path =>
        {
            if (path.Contains("/hang/")) return null;
            bool watched = path.Contains(watch);
            if (watched) lock (Web) mostAtOnce = Math.Max(mostAtOnce, ++busy);
            Thread.Sleep(delay);
            object file = GameCopy.Http.File(Web, path);
            if (watched) lock (Web) busy--;
            return file;
        });
    }

    /// <summary>Writes a file (text or bytes) under the test's folder; returns its full path.</summary>
    static string Put(string rel, object content)
    {
        string path = Path.Combine(GameCopy.Dir, rel.TrimStart('/'));
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if (content is byte[] b) File.WriteAllBytes(path, b); else File.WriteAllText(path, (string)content);
        return path;
    }

    static string Read(string rel) => File.ReadAllText(Path.Combine(GameCopy.Dir, rel.TrimStart('/')));

    /// <summary>The package's request fragments and resource folder name (Resources/anyfixKey.txt), in the program's own encoding.</summary>
    static void FixKey() => Put("data/Resources/anyfixKey.txt", string.Join("\n",
        new[] { "/s.php", "/l.php", "/c.php", "http://", "https://", Res }.Select(AESClass.randomKeyAndEncryContent)));

    /// <summary>Frames with the loader ticked (GameEnter's part, here without the boot) until done.</summary>
    static void Loading(Func<bool> done) => GameCopy.Until(done, () => LoadManager.getInstance().OnFrame(0f));

    // ---- Loader queue ----

    /// <summary>Loads with C# requesters: complete and error callbacks recording the request's url.</summary>
    sealed class Loads
    {
        public readonly LoadManager M = LoadManager.getInstance();
        public readonly List<string> Done = new List<string>(), Failed = new List<string>();
        public readonly DownCompleteDelegate Ok;
        public readonly ErrorDelegate Err;
        public Loads()
        {
            Ok = (r, o) => Done.Add(r.url);
            Err = r => Failed.Add(r.url);
        }
        public bool Load(int type, string url, bool isReal = true, float keepTime = 60f, int priority = 50, ProcessDelegate process = null)
            => M.Load(type, url, Ok, null, priority, Err, process, keepTime, isReal, false, 3, false);
        public string Text(string url) => Encoding.UTF8.GetString(((BinrayLoadParam)M.getResource(url, "t")).bytes);
    }

    static string Url(string rel) => "file://" + Path.Combine(GameCopy.Dir, rel);

    [Fact]
    public void EachFileTypeIsDecodedIntoItsParam() => GameCopy.Run(EachFileType);

    static void EachFileType()
    {
        var files = new (int type, string name, object content)[]
        {
            (12, "list.data", "/a.ab,m1,10,2,1\r\n/b.ab,m2\n"),
            (1, "img.png", GameCopy.Png(8, 4)),
            (9, "raw.bin", new byte[] { 1, 2, 3 }),
            (17, "pack.zip", GameCopy.Zip("x.txt", "zipped")),
            (4, "code.data", GameCopy.Zip("main.lua", "return 1")),
            (4, "code.lua", "return 2"),
            (13, "cfg.web", GameCopy.Zip("cfg.txt", "a=1")),
            (8, "font.ab", GameCopy.Zip("myfont.prefab", "UIFont")),
            (6, "atlas.ab", GameCopy.Zip("ui.prefab", "UIAtlas")),
            (15, "shader.ab", GameCopy.Zip("notes.txt", "shader notes")),
            (16, "mat.ab", GameCopy.Zip("readme.txt", "-")),
            (7, "snd.ab", GameCopy.Zip("hit.wav", GameCopy.Wav(4))),
            (14, "map.mpt", GameCopy.Mpt(new[] { 0, 0, 100, 0 })),
            (2, "model.ab", GameCopy.Zip("hero.prefab", "UnityEngine.Animator")),
        };
        foreach (var f in files) Put("l/" + f.name, f.content);
        GameCopy.Host(Data);
        Loads l = new Loads();
        foreach (var f in files) Assert.True(l.Load(f.type, Url("l/" + f.name)));
        Loading(() => l.Done.Count + l.Failed.Count == files.Length);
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
        Assert.NotNull(MyUISettings.instance.getFontByName("myfont"));
        Assert.Equal("ui", (string)R("atlas.ab").uiatlas.gameObject.name);
        Assert.Equal("shader notes", (string)R("shader.ab").getObject("notes").text);
        Assert.Equal(4, (int)R("snd.ab").audioClip.samples);
        Assert.Equal(2, (int)R("map.mpt").mapData.cellList.Count);   // one square: two triangles
        dynamic hero = R("model.ab").getGameObject("hero");
        Assert.NotNull(hero.GetComponent(typeof(Animator)));
    }

    [Fact]
    public void ResourceStaysWhileChargedAndGoesWhenReleasedOrItsKeepTimeIsOver() => GameCopy.Run(Charges);

    static void Charges()
    {
        Put("data/assets/" + Res + "/r/lua.bin", "from lua");
        Put("r/a.bin", "a");
        Put("r/b.bin", "b");
        Put("r/c.bin", "c");
        FixKey();
        GameCopy.Host(Data);
        UrlManager.initFixKeyStr();
        Loads l = new Loads();
        // From Lua through the wrap: a file of the package, a table requester with its complete function.
        LuaState lua = GameCopy.Lua(bind: false);
        lua.BeginModule(null);
        LoadManagerWrap.Register(lua);
        lua.EndModule();
        lua.DoString("got = nil local t = {} LoadManager.getInstance():Load(9, '/r/lua.bin', t, function(self, url) got = self == t and url end, nil)");
        l.Load(9, Url("r/a.bin"));
        l.Load(9, Url("r/b.bin"), keepTime: 1f);
        l.Load(9, Url("r/c.bin"), keepTime: -1f);
        Loading(() => l.Done.Count == 3 && lua.DoString<bool>("return got ~= nil"));
        Assert.Equal("/r/lua.bin", lua.DoString<string>("return got"));
        Assert.Equal("from lua", l.Text("/r/lua.bin"));

        // Charges are counted per key; only the last return, asked to remove now, releases it.
        string a = Url("r/a.bin");
        l.M.getResource(a, "x"); l.M.getResource(a, "x"); l.M.getResource(a, "y");
        l.M.returnResource(a, "never taken", true);
        l.M.returnResource(a, "x", true);
        l.M.returnResource(a, "y", true);
        Assert.True(l.M.hasResource(a));
        l.M.returnResource(a, "x", true);
        Assert.False(l.M.hasResource(a));

        // A cached load answers at once and may only lengthen the keep time; after its last return it is kept
        // that long, then the loader's check (about once a second) releases it. keepTime -1 is kept for good.
        string b = Url("r/b.bin");
        l.M.returnResource(l.M.getResource(b, "k"), "k");
        int done = l.Done.Count;
        Assert.False(l.Load(9, b, keepTime: 0.5f));
        Assert.Equal(b, l.Done.Skip(done).Single());
        Assert.Equal(1f, l.M.getResource(b, "peek").keepTime);
        l.M.returnResource(b, "peek");
        Assert.Equal(0, l.M.onCheckDispose(false, null, false));
        float from = Time.realtimeSinceStartup;
        Loading(() => !l.M.hasResource(b));
        Assert.True(Time.realtimeSinceStartup - from >= 1f);
        Assert.Equal(0, l.M.onCheckDispose(true, null, false));
        Assert.True(l.M.hasResource(Url("r/c.bin")));
    }

    [Fact]
    public void PreloadKeepTimeHoldsWithinItsLevelRange() => GameCopy.Run(PreloadKeepTime);

    static void PreloadKeepTime()
    {
        PreLoadManager p = PreLoadManager.getInstance();
        p.setUrlKeepTime("/m/a.ab", 4, 30f, 10, 20);
        PlayerData.getInstance().data.lvl = 15;
        Assert.Equal(30f, p.getUrlKeepTime("/m/a.ab", 4));
        PlayerData.getInstance().data.lvl = 21;
        Assert.Equal(-1f, p.getUrlKeepTime("/m/a.ab", 4));
    }

    [Fact]
    public void FailedLoadIsRetriedFromTheServerElseReportedAndRefusedAfterThreeFailures() => GameCopy.Run(Failures);

    static void Failures()
    {
        using GameCopy.Http cdn = Cdn();
        FixKey();
        Put("web/" + Res + "/cfg/x.bin", "from server");
        GameCopy.Host(Data);
        UrlManager.initFixKeyStr();
        AutoUpdateManager.getInstance().init();
        ServerConfig.cdn_server = cdn.Host;
        Loads l = new Loads();

        // Not in the package: the same path is taken from the resource server.
        l.Load(9, "/cfg/x.bin", isReal: false);
        Loading(() => l.Done.Count + l.Failed.Count > 0);
        Assert.Equal("/cfg/x.bin", l.Done.Single());
        Assert.Contains("/" + Res + "/cfg/x.bin", cdn.Got.Select(g => g.path));
        Assert.Equal("from server", l.Text("/cfg/x.bin"));

        // Nowhere: the error callback, once per attempt; a fourth attempt is refused until the errors are cleared.
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(l.Load(9, "/cfg/none.bin", isReal: false));
            Loading(() => l.Failed.Count == i);
        }
        Assert.False(l.Load(9, "/cfg/none.bin", isReal: false));
        l.M.clearError();
        Assert.True(l.Load(9, "/cfg/none.bin", isReal: false));

        // A server that never answers: after TIME_OUT the request fails, marked as timed out.
        LoadRequest.TIME_OUT = 1f;
        bool timedOut = false;
        l.M.Load(9, cdn.Url + "hang/y.bin", l.Ok, null, 50, r => timedOut = r.isTimeOut, null, 0f, true, false, 3, false);
        float from = Time.realtimeSinceStartup;
        Loading(() => timedOut);
        Assert.True(Time.realtimeSinceStartup - from > 1f);

        // The pack list (on Windows from the resources root) that can't be loaded still lets the boot go on.
        Application.platform = RuntimePlatform.WindowsPlayer;
        List<object> packs = GameCopy.Listen("FILE_PACK_INIT");
        PackFileManager.getInstance().initPackConfig();
        Loading(() => packs.Count > 0);
    }

    [Fact]
    public void QueueStartsTheHighestPrioritiesUpToEachKindsLimit() => GameCopy.Run(Queue);

    static void Queue()
    {
        using GameCopy.Http cdn = Cdn();
        Put("q/t.json", "{}");
        GameCopy.Host(Data);
        Loads l = new Loads();
        HashSet<string> inFlight = new HashSet<string>();
        ProcessDelegate process = (r, p) => inFlight.Add(r.url);
        string Hang(string name) => cdn.Url + "hang/" + name;
        void Frames()
        {
            for (int i = 0; i < 3; i++)
            {
                Engine.RunFrame();
                inFlight.Clear();
                l.M.OnFrame(0f);
            }
        }
        // Images: two at a time; the background kind: six while the update runs.
        foreach (int p in new[] { 10, 40, 30, 20 }) l.Load(1, Hang("i" + p + ".png"), priority: p, process: process);
        for (int i = 0; i < 7; i++) l.Load(9, Hang("b" + i + ".bin"), priority: 0, process: process);
        l.Load(5, Url("q/t.json"), priority: 0);
        Loading(() => l.Done.Count > 0);
        Frames();
        Assert.Equal(new[] { Hang("i30.png"), Hang("i40.png") }, inFlight.Where(u => u.EndsWith(".png")).OrderBy(u => u));
        Assert.Equal(6, inFlight.Count(u => u.EndsWith(".bin")));
        Assert.Equal(Url("q/t.json"), l.Done.Single());
        // Dropping a running image's only requester frees its place for the next in priority.
        l.M.removeLoad(Hang("i40.png"), l.Ok);
        Frames();
        Assert.Equal(new[] { Hang("i20.png"), Hang("i30.png") }, inFlight.Where(u => u.EndsWith(".png")).OrderBy(u => u));
    }

    // ---- Resource update ----

    /// <summary>
    /// A full package (not mini, so the boot runs the update) at version 1 with its inlay file list and font, a
    /// server whose res_path.txt names this channel's folder v2 holding version 3 and the given file list, then
    /// the boot started (CodeUpdate) and run until UPDATE_END; `each` runs after every frame.
    /// </summary>
    static void BootToUpdateEnd(GameCopy.Http cdn, string serverList, Action each = null)
    {
        FixKey();
        Put("data/assets/sdkConfig.txt", "false nosdk local 1 1.0.0 false false false true true " + cdn.Host + " " + cdn.Host);
        Put("data/assets/ver/unPackageVersion.txt", "{\"res\":\"1\",\"dll\":\"1\"}");
        Put("data/assets/update.data", "/configs/same.txt,s1\n/configs/old.txt,o1\n/configs/packed.txt,p1\n");
        Put("data/assets/" + Res + "/uiatlas/heiti_font.ab", GameCopy.Zip("heiti_font.prefab", "UIFont"));
        Put("web/" + Res + "/res_path.txt", "9,v9\n1,v2\n");
        Put("web/v2/" + Res + "/version_android.txt", "{\"res\":\"3\",\"dll\":\"1\"}");
        Put("web/v2/" + Res + "/all_android.data", serverList);
        // The package's game info, read by GameEnter's step 0: another path for the inlay version file, and a zip
        // to unpack.
        Put("data/assets/gameInfo.os", "{\"noChange\":{\"/unPackageVersion.txt\":\"ver/unPackageVersion.txt\"},\"unP\":{\"/configs/packed.txt\":\"pack.zip\"}}");
        Put("data/assets/pack.zip", GameCopy.Zip("packed.txt", "unpacked", "other.txt", "not listed"));

        GameCopy.Host(Data);
        List<object> ended = GameCopy.Listen("UPDATE_END");
        new GameObject("CodeUpdate").AddComponent<CodeUpdate>();
        GameCopy.Until(() => ended.Count > 0, each);
        Assert.Equal(1, AutoUpdateManager.getInstance().isUpdateEnd);
    }

    [Fact]
    public void UpdateDownloadsChangedFilesSavesTheLocalListAndEnds() => GameCopy.Run(Update);

    static void Update()
    {
        using GameCopy.Http cdn = Cdn(delay: 30, watch: "/configs/");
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
        Put(srv + "/video/intro.mp4", "video");
        BootToUpdateEnd(cdn, "/configs/same.txt,s1,4,2,0\n/configs/packed.txt,p1,4,2,0\n/configs/keep.txt,k1,4,2,0\n"
            + "/../escape.txt,e1,4,2,0\n/video/intro.mp4,v1,4,0,0\n/images/gone.png,g1,4,0,0\n/images/bg.png,b1,4,0,0\n" + string.Concat(now.Select(n => "/configs/" + n + ".txt," + n + "9,4,2,0\n")));

        Assert.Equal("/v2", SceneData.serverRootPath);
        string root = "save/" + Res;
        foreach (string n in now) Assert.Equal("server " + n, Read(root + "/configs/" + n + ".txt"));
        Assert.Equal(4, mostAtOnce);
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
        Func<string, string> at = f => UrlManager.GetRealResourcesRootPath(f, false).rsUrl;
        Assert.Equal("file://" + Save + "/" + Res + "/configs/old.txt", at("/configs/old.txt"));
        Assert.Equal("jar:file://" + Data + "!/assets/" + Res + "/configs/same.txt", at("/configs/same.txt"));
        Assert.Equal(cdn.Url + "v2/" + Res + "/images/bg.png", at("/images/bg.png"));

        // Entering the game starts the background download of the rest (GameWorld: initDefaultState, on Wi-Fi).
        // A video the game shows meanwhile asked first for the first of them: both wait on one request, and
        // VideoImage hands the file back at once (released now), so the background finds no resource; it goes on. A
        // file the server lacks is skipped: the files after it still come before the end.
        List<bool> shown = new List<bool>();
        UICreate.createVideoImage(new GameObject("page"), "/video/intro.mp4").addLoadEndCSharpFun(shown.Add);
        List<object> bgEnded = GameCopy.Listen("BACKGROUND_DOWNLOAD_END");
        UpdateResourceBackground.getInstance().initDefaultState();
        GameCopy.Until(() => bgEnded.Count > 0);
        Assert.True(shown.Single());
        Assert.Equal("background", Read(root + "/images/bg.png"));
        Assert.Contains("/images/bg.png,b1,", Read(root + "/update.data"));
        Assert.Equal("3", Read(root + "/resVersion.txt").Trim());
    }

    [Fact]
    public void FailedUpdateDownloadAsksAndIsRetriedOnConfirm() => GameCopy.Run(UpdateRetry);

    static void UpdateRetry()
    {
        using GameCopy.Http cdn = Cdn();
        Put("web/v2/" + Res + "/configs/a.txt", "server a");
        string missing = "web/v2/" + Res + "/configs/b.txt";
        int asked = 0;
        BootToUpdateEnd(cdn, "/configs/a.txt,a9,4,2,0\n/configs/b.txt,b9,4,2,0\n", () =>
        {
            if (!WindowMananger.getInstance().isWindowShowing("LoadTipsWindow")) return;
            // The download of b failed: LoadTipsWindow asks (again if a retry started before the file came);
            // the file is put on the server, then confirmed.
            if (asked++ == 0) Assert.False(File.Exists(Path.Combine(Save, Res, "configs", "b.txt")));
            Put(missing, "server b");
            Assert.True(UICamera.Click(GameObject.Find("subBtn").GetComponentInChildren<UIEventListener>().gameObject));
        });
        Assert.True(asked > 0);
        Assert.Equal("server a", Read("save/" + Res + "/configs/a.txt"));
        Assert.Equal("server b", Read("save/" + Res + "/configs/b.txt"));
        Assert.Contains("/configs/b.txt,b9,", Read("save/" + Res + "/update.data"));
    }

    // ---- Paths and URLs ----

    [Fact]
    public void UrlsFollowTheSdkConfigTheResPathAndThePlatform() => GameCopy.Run(Urls);

    static void Urls()
    {
        FixKey();
        GameCopy.Host(Data);
        UrlManager.initFixKeyStr();
        // The boot's order (CodeUpdate): the local test addresses, then the SDK config's, then the channel put in.
        SDKInterface.SdkConfig = "false nosdk ch 7 1.0.0 false false false true true http://127.0.0.1:1/c{1} 127.0.0.1:2/x{1}";
        ServerConfig.initLocalTest();
        SDKPlatform.Init();
        ServerConfig.resetServer();
        Assert.Equal("127.0.0.1:1/c7", ServerConfig.center_server);
        Assert.Equal("127.0.0.1:2/x7", ServerConfig.cdn_server);
        Assert.False(UrlManager.serverRes);

        // res_path.txt: this channel's line, not "0"; a version line only for this version; a line without
        // version only while no folder is set.
        UrlManager.initResPath("5,v5\n7,0\n7,v8,9.9.9\n7,v7\n7,v6\n");
        Assert.Equal("http://127.0.0.1:2/x7/v7/" + Res, UrlManager.getUrl());
        UrlManager.initResPath("7,v6\n7,vv,1.0.0\n");
        Assert.Equal("http://127.0.0.1:2/x7/vv/" + Res + "/a.txt", UrlManager.GetServerFilePath("/a.txt"));
        Assert.True(PlayerData.getInstance().phpData.bResPathInit);
        NoServerUtil.isLocalRes = true;
        Assert.Equal("127.0.0.1:2/x7/vv/" + Res, UrlManager.getUrl());

        // Per platform: bundle suffix, the package's files, the folder for downloaded files.
        (string, string, string) paths() => (UrlManager.fixFileSuffix("x"), UrlManager.GetInlayFilePath("a"), UrlManager.ResourcesRootPath());
        Assert.Equal(("x.ab", "jar:file://" + Data + "!/assets/a", Save + "/" + Res), paths());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal(("x.os", "file://" + Data + "/Raw/a", Save + "/" + Res), paths());
        Application.platform = RuntimePlatform.WindowsEditor;
        Assert.Equal(("x.web", "file://" + Data + "/StreamingAssets/a", Path.GetDirectoryName(GameCopy.Dir) + "/" + Res), paths());
        // The editor, and a mini package anywhere, load every file from the server.
        NoServerUtil.isLocalRes = false;
        Assert.Equal("http://127.0.0.1:2/x7/vv/" + Res + "/b.ab", UrlManager.getResByType("/b.ab", 0).rsUrl);
        Application.platform = RuntimePlatform.Android;
        SceneData.isMiniPackage = true;
        Assert.Equal(2, UrlManager.getResByType("/b.ab", 0).type);
    }
}
