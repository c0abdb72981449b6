using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using LuaInterface;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// A fresh copy of the game for each test that touches its state: the managers are process-wide singletons and the
/// engine stand-in is static, so the test body runs in an AssemblyLoadContext of its own holding fresh copies of
/// Game.dll, UnityEngine.dll and this assembly (typed code, nothing shared with other tests), with a folder of its
/// own. Below: the setup that several test files share.
/// </summary>
static class GameCopy
{
    sealed class Context : AssemblyLoadContext
    {
        public Context() : base("game copy") { }

        protected override Assembly Load(AssemblyName name) => name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "Game.Tests"
            ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    /// <summary>The running test's own folder, removed after it.</summary>
    public static string Dir { get; private set; }

    /// <summary>Runs body (a static method of a test class) in a fresh copy of the game; its exception is the test's.</summary>
    public static void Run(Action body)
    {
        MethodInfo m = body.Method;
        Assembly copy = new Context().LoadFromAssemblyPath(m.DeclaringType.Assembly.Location);
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"))).FullName;
        copy.GetType(nameof(GameCopy)).GetProperty(nameof(Dir)).SetValue(null, dir);
        try { copy.GetType(m.DeclaringType.FullName).GetMethod(m.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, Type.EmptyTypes).Invoke(null, null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        finally { try { Directory.Delete(dir, true); } catch (IOException) { } }
    }

    /// <summary>A new folder in the test's own.</summary>
    public static string NewDir() => Directory.CreateDirectory(Path.Combine(Dir, Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>The repo's data/, found above this source file (the build may be elsewhere).</summary>
    public static string RepoData([CallerFilePath] string source = "")
    {
        for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(source)); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "data", "assets", "sdkConfig.txt"))) return Path.Combine(d.FullName, "data");
        throw new DirectoryNotFoundException("data/ of the repo");
    }

    /// <summary>A copy of the repo's data/ in a new folder.</summary>
    public static string CopyData()
    {
        string repo = RepoData(), to = NewDir();
        foreach (string f in Directory.GetFiles(repo, "*", SearchOption.AllDirectories))
        {
            string t = Path.Combine(to, Path.GetRelativePath(repo, f));
            Directory.CreateDirectory(Path.GetDirectoryName(t));
            File.Copy(f, t);
        }
        return to;
    }

    /// <summary>Files (path under root, bytes) written under root; answers root.</summary>
    public static string Put(string root, params (string path, byte[] bytes)[] files)
    {
        foreach (var f in files)
        {
            string to = Path.Combine(root, f.path.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllBytes(to, f.bytes);
        }
        return root;
    }

    /// <summary>The host's part, as stubs/Player does it: the data and save folders (default: save/ in the test's
    /// folder), the platform, the screen.</summary>
    public static void Host(string data, string save = null)
    {
        Application.dataPath = data;
        Application.persistentDataPath = save ?? Path.Combine(Dir, "save");
        Application.platform = RuntimePlatform.Android;
        Screen.width = 1280;
        Screen.height = 720;
    }

    /// <summary>Runs the engine's frames (and each after every frame) until done answers true, for at most a minute.</summary>
    public static void Until(Func<bool> done, Action each = null)
    {
        for (Stopwatch clock = Stopwatch.StartNew(); !done(); Thread.Sleep(1))
        {
            Assert.True(clock.Elapsed < TimeSpan.FromMinutes(1), "timed out");
            Engine.RunFrame();
            each?.Invoke();
        }
    }

    /// <summary>The parameters of each call of a MsgUtil event.</summary>
    public static List<object> Listen(string name)
    {
        List<object> got = new List<object>();
        MsgUtil.addEventListener(name, got.Add);
        return got;
    }

    /// <summary>The Lua state as LuaManager.buildLua makes it (its libraries, started; bound: every wrap registered by
    /// LuaBinder), made LuaManager's; then script run in it.</summary>
    public static LuaState Lua(string script = null, bool bind = true)
    {
        LuaState lua = new LuaState();
        lua.OpenLibs(LuaDLL.luaopen_pb);
        lua.OpenLibs(LuaDLL.luaopen_struct);
        lua.OpenLibs(LuaDLL.luaopen_lpeg);
        lua.LuaGetField(LuaIndexes.LUA_REGISTRYINDEX, "_LOADED");
        lua.OpenLibs(LuaDLL.luaopen_cjson);
        lua.LuaSetField(-2, "cjson");
        lua.OpenLibs(LuaDLL.luaopen_cjson_safe);
        lua.LuaSetField(-2, "cjson.safe");
        lua.LuaSetTop(0);
        lua.Start();
        if (bind)
        {
            LuaBinder.Bind(lua);
            DelegateFactory.Init();
            while (!LuaBinder.firstBind(lua)) { }
        }
        LuaManager.getInstance().lua = lua;
        if (script != null) lua.DoString(script);
        return lua;
    }

    /// <summary>The Lua side the code calls for configs, as main.lua gives it: LuaConfigUtil's look-ups walking the
    /// table CFG by their arguments (the int one gives a number or 0, as its name says), and the thing table generator.</summary>
    public const string Lookups = @"
local function walk(...) local t = CFG for i = 1, select('#', ...) do if type(t) ~= 'table' then return nil end t = t[(select(i, ...))] end return t end
function getConfigInLua(...) return walk(...) end
function getConfigInLuaInt(...) return tonumber(walk(...)) or 0 end
function getConfigInLuaLen(...) local t = walk(...) return type(t) == 'table' and #t or 0 end
function getConfigInLuaContain(...) return walk(...) ~= nil end
Lua_ThingTableGen = { genPlayerTable = function(name) return { setPlayer = function(t, p) t.player = p end } end }
";

    /// <summary>A server frame: len (bytes after itself) + serial + id + error code + body.</summary>
    public static byte[] Frame(int id, byte[] body, int error = 0)
    {
        byte[] f = new byte[16 + body.Length];
        BitConverter.GetBytes(12 + body.Length).CopyTo(f, 0);
        BitConverter.GetBytes(id).CopyTo(f, 8);
        BitConverter.GetBytes(error).CopyTo(f, 12);
        body.CopyTo(f, 16);
        return f;
    }

    /// <summary>A server packet as Connection.handler hands it on: the event named by the id, a ByteCode.</summary>
    public static void Packet(int id, ProtoMessage msg, int error = 0)
    {
        ByteCode bc = new ByteCode(0);
        bc.setHead(BitConverter.GetBytes(id).Concat(BitConverter.GetBytes(error)).ToArray());
        bc.setBody(msg == null ? new byte[0] : ProtobufNet.Serialize(msg));
        MsgUtil.callFunc(id.ToString(), bc);
    }

    /// <summary>The game server's end of a client socket on this machine (by default the game's connection): reads
    /// what the client sends, sends it packets.</summary>
    public sealed class Server : IDisposable
    {
        readonly TcpClient client;
        readonly NetworkStream stream;

        public Server(Action<int> connect = null)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            if (connect != null) connect(port);
            else ConnectionManager.getInstace().connectionSocket(ConnType.GAME, "127.0.0.1", port, false, true);
            client = l.AcceptTcpClient();
            stream = client.GetStream();
            stream.ReadTimeout = 10000;
            l.Stop();
        }

        public void Send(int id, ProtoMessage msg) { byte[] f = Frame(id, ProtobufNet.Serialize(msg)); stream.Write(f, 0, f.Length); }

        /// <summary>The next packet of that id the client sent (others before it are skipped).</summary>
        public T Next<T>(int id) where T : ProtoMessage
        {
            while (true)
            {
                byte[] rest = Read(BitConverter.ToInt32(Read(4), 0));
                if (BitConverter.ToInt32(rest, 4) == id) return (T)ProtobufNet.unSerialize(rest[12..], typeof(T));
            }
        }

        /// <summary>The last packet of that id the client has sent by now.</summary>
        public T Last<T>(int id) where T : ProtoMessage
        {
            T last = null;
            for (int i = 0; i < 20 && (last == null || stream.DataAvailable); i++)
            {
                if (!stream.DataAvailable) { Thread.Sleep(10); continue; }
                byte[] rest = Read(BitConverter.ToInt32(Read(4), 0));
                if (BitConverter.ToInt32(rest, 4) == id) last = (T)ProtobufNet.unSerialize(rest[12..], typeof(T));
            }
            return last;
        }

        byte[] Read(int n)
        {
            byte[] b = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = stream.Read(b, got, n - got)) <= 0) throw new IOException("closed");
            return b;
        }

        public void Dispose() => client.Dispose();
    }

    /// <summary>An HTTP server on 127.0.0.1 at a free port. Each request is kept (path, body as Latin-1 text) and answered
    /// on a thread of its own by answer(path): a status code, a text, bytes, or null for never.</summary>
    public sealed class Http : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        readonly List<(string path, string body)> got = new List<(string, string)>();
        public readonly string Url;

        /// <summary>The files of the folder root (404 for the others).</summary>
        public Http(string root) : this(path => File(root, path)) { }

        public Http(Func<string, object> answer)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            http.Prefixes.Add(Url);
            http.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    try { c = http.GetContext(); } catch (Exception) { return; }
                    new Thread(() =>
                    {
                        string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
                        MemoryStream body = new MemoryStream();
                        c.Request.InputStream.CopyTo(body);
                        lock (got) got.Add((path, Encoding.Latin1.GetString(body.ToArray())));
                        object a = answer(path);
                        if (a == null) return;
                        try
                        {
                            if (a is int code) c.Response.StatusCode = code;
                            else c.Response.OutputStream.Write(a as byte[] ?? Encoding.UTF8.GetBytes((string)a));
                            c.Response.Close();
                        }
                        catch (Exception) { }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>host:port, as the game's server addresses are written.</summary>
        public string Host => new Uri(Url).Authority;

        public (string path, string body)[] Got { get { lock (got) return got.ToArray(); } }

        /// <summary>The answer with the file at path under root: its bytes, or 404.</summary>
        public static object File(string root, string path)
        {
            string f = Path.Combine(root, path.TrimStart('/'));
            return System.IO.File.Exists(f) ? System.IO.File.ReadAllBytes(f) : 404;
        }

        public void Dispose() => http.Close();
    }

    /// <summary>
    /// The .mpt layout MapData.read decodes, for squares {x, z, size, area} on the ground: each square two clockwise
    /// triangles, as the map exporter writes them, linked where they share an edge; one BSP leaf holding every cell.
    /// </summary>
    public static byte[] Mpt(params int[][] squares)
    {
        List<Vector3> verts = new List<Vector3>();
        List<int[]> tris = new List<int[]>();
        int v(int x, int z)
        {
            int i = verts.IndexOf(new Vector3(x, 0, z));
            if (i < 0) { verts.Add(new Vector3(x, 0, z)); i = verts.Count - 1; }
            return i;
        }
        foreach (int[] s in squares)
        {
            int a = v(s[0], s[1]), b = v(s[0] + s[2], s[1]), c = v(s[0] + s[2], s[1] + s[2]), d = v(s[0], s[1] + s[2]);
            tris.Add(new[] { a, d, c, s[3] });
            tris.Add(new[] { a, c, b, s[3] });
        }
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write((byte)1);
        w.Write(verts.Count);
        foreach (Vector3 p in verts) { w.Write((int)p.x); w.Write((int)p.y); w.Write((int)p.z); }
        w.Write(tris.Count);
        for (int c = 0; c < tris.Count; c++)
        {
            int[] t = tris[c];
            w.Write((short)t[3]);
            for (int k = 0; k < 3; k++) w.Write((short)t[k]);
            for (int k = 0; k < 3; k++)
                w.Write((short)tris.FindIndex(o => o != t && Array.IndexOf(o, t[k], 0, 3) >= 0 && Array.IndexOf(o, t[(k + 1) % 3], 0, 3) >= 0));
            for (int k = 0; k < 4; k++) w.Write(0f);
            for (int k = 0; k < 3; k++)
                w.Write((short)Vector3.Distance((verts[t[k]] + verts[t[(k + 1) % 3]]) / 2f, (verts[t[(k + 1) % 3]] + verts[t[(k + 2) % 3]]) / 2f));
        }
        w.Write((short)0); w.Write((byte)0); w.Write((byte)tris.Count);
        for (int c = 0; c < tris.Count; c++) w.Write((short)c);
        w.Write((byte)0); w.Write((byte)0);
        return ms.ToArray();
    }

    /// <summary>The 300x300 floor of 100-unit squares with the middle one missing (a hole); with areas, each
    /// 100-wide column is an area of its own (1, 2, 3), else all are area 0.</summary>
    public static int[][] Floor(bool areas = false)
    {
        List<int[]> squares = new List<int[]>();
        for (int j = 0; j < 3; j++)
            for (int i = 0; i < 3; i++)
                if (i != 1 || j != 1) squares.Add(new[] { i * 100, j * 100, 100, areas ? i + 1 : 0 });
        return squares.ToArray();
    }

    /// <summary>A zip; also the engine stand-in's bundle format (entries: text assets; ".prefab" entries list components).</summary>
    public static byte[] Zip(params object[] nameThenContent)
    {
        MemoryStream ms = new MemoryStream();
        using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            for (int i = 0; i < nameThenContent.Length; i += 2)
                using (Stream s = zip.CreateEntry((string)nameThenContent[i]).Open())
                    s.Write(nameThenContent[i + 1] as byte[] ?? Encoding.UTF8.GetBytes((string)nameThenContent[i + 1]));
        return ms.ToArray();
    }

    /// <summary>A PNG's header: all the size the engine reads.</summary>
    public static byte[] Png(int w, int h) => new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 }
        .Concat(BitConverter.GetBytes(w).Reverse()).Concat(BitConverter.GetBytes(h).Reverse()).ToArray();

    /// <summary>A PCM .wav, 16-bit mono, of silence.</summary>
    public static byte[] Wav(int samples, int rate = 8000)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + samples * 2); w.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16);
        w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
        w.Write(Encoding.ASCII.GetBytes("data")); w.Write(samples * 2); w.Write(new byte[samples * 2]);
        return ms.ToArray();
    }
}
