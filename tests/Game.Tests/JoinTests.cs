using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Proto;
using Xunit;

/// <summary>
/// Parts joined where their jobs hand on: the world on entering the game, the chat broadcasts, load
/// cancelling (also a closed video's), screen resize. Each test runs the game in its own copy of the assemblies (fresh singletons,
/// event bus, engine loop and loader), since proxies, worlds, windows and loads stay registered process-wide.
/// </summary>
public class JoinTests
{
    sealed class Fresh : AssemblyLoadContext
    {
        public Fresh() : base("join") { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name != "Game.Tests" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }

        public Type T(string name) => LoadFromAssemblyName(new AssemblyName("Game")).GetType(name)
            ?? LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType(name, true);

        /// <summary>A static field, property, or the static method of that name taking args.</summary>
        public dynamic S(string type, string member, params object[] args)
        {
            Type t = T(type);
            if (args.Length == 0 && t.GetField(member) is FieldInfo f) return f.GetValue(null);
            if (args.Length == 0 && t.GetProperty(member) is PropertyInfo p) return p.GetValue(null);
            return t.GetMethods().First(m => m.Name == member && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        public dynamic New(string type, params object[] args) => Activator.CreateInstance(T(type), args);

        public void Frame() => S("UnityEngine.Engine", "RunFrame");

        /// <summary>The boot's scene, default font (boot step 6) and WindowMananger (GameEnter.Start).</summary>
        public dynamic Windows()
        {
            S("BuildSceneUtil", "buildScene");
            S("MyUISettings", "instance").setFontStyle("heiti_font", New("UnityEngine.GameObject", "font").AddComponent(T("UIFont")));
            dynamic wm = S("WindowMananger", "getInstance");
            wm.init();
            return wm;
        }

        public void Win(string name, int action) => S("MsgUtil", "callFunc", "WIN_SHOW_HIDE", S("WinParam", "getWinParam", name, action, null));

        /// <summary>A server packet as Connection.handler hands it on: event named by the id, the ByteCode as parameter.</summary>
        public void Dispatch(int id, ProtoMessage msg)
        {
            dynamic bc = New("ByteCode", 0);
            bc.setHead(BitConverter.GetBytes((long)(uint)id));
            bc.setBody(ProtobufNet.Serialize(msg));
            S("MsgUtil", "callFunc", id.ToString(), bc);
        }

        public dynamic UI => S("UnityEngine.GameObject", "Find", "uiContainer");

        public bool Shows(string text) => ((object[])UI.GetComponentsInChildren(T("UILabel"), true)).Any(l => ((string)((dynamic)l).text ?? "").Contains(text));
    }

    // LuaConfigUtil's look-ups over a table `cfg`: the arguments are the keys into it, in order.
    const string ConfigLua = "local function val(...) local v = cfg for _, k in ipairs({...}) do if type(v) ~= 'table' then return nil end v = v[k] end return v end"
        + " function getConfigInLua(...) return val(...) end function getConfigInLuaInt(...) return val(...) or 0 end"
        + " function getConfigInLuaLen(...) return #(val(...) or {}) end function getConfigInLuaContain(...) return val(...) ~= nil end"
        + " function LuaGC() end ";

    [Fact]
    public void EnteringTheGameMakesTheWorldWhichTakesConfigLoaded()
    {
        Fresh g = new Fresh();
        g.S("BuildSceneUtil", "buildScene");
        dynamic lua = g.New("LuaInterface.LuaState");
        lua.DoString("cfg = {} " + ConfigLua);
        g.S("LuaManager", "getInstance").lua = lua;
        dynamic configs = g.S("ConfigManager", "getInstance");
        configs.hasLoaded = true;            // the configs are in, so CONFIG_LOADED goes out at once
        Assert.Null(g.S("GlobalVar", "gameWorld"));

        configs.loadOtherConfig();           // what Lua calls on entering the game
        dynamic world = g.S("GlobalVar", "gameWorld");
        Assert.NotNull(world);
        Assert.Same(g.S("UnityEngine.Camera", "main"), world.main_camera);
        Assert.Equal(1, (int)g.S("GlobalVar", "isInGame"));      // the world's onEnterGame ran

        // Entering again (after a relogin) keeps the one world and its listeners.
        configs.loadOtherConfig();
        Assert.Same(world, g.S("GlobalVar", "gameWorld"));
    }

    [Fact]
    public void HornAndBulletinPacketsOpenTheirWindows()
    {
        Fresh g = new Fresh();
        dynamic wm = g.Windows();
        g.S("ProxyManager", "getInstance").initProxy();

        Proto80200002 horn = new Proto80200002();
        horn.content.Add(new ProtoLabaContent { content = "horn join test" });
        g.Dispatch(80200002, horn);
        Assert.True(wm.isWindowShowing("LaBaWindow"));
        g.Frame();
        Assert.True(g.Shows("horn join test"));
        g.Win("LaBaWindow", 2);

        g.Dispatch(80200007, new Proto80200007 { content = "system join test" });
        Assert.True(wm.isWindowShowing("BulletinBoardWindow"));
        g.Frame();
        Assert.True(g.Shows("system join test"));
        g.Win("BulletinBoardWindow", 2);
        Assert.False(wm.isWindowShowing("BulletinBoardWindow"));

        // A shout reads its bulletin config from Lua, and is also put in each configured chat channel.
        dynamic lua = g.New("LuaInterface.LuaState");
        lua.DoString("cfg = { brocast = { [7] = { notice = 1, priority = 3, times = 1, content = 'shout join test', type = { 4 } } } } "
            + ConfigLua + " function c_showInChat(ch, s) shown = ch .. ':' .. s end");
        g.S("LuaManager", "getInstance").lua = lua;
        g.Dispatch(80200006, new Proto80200006 { shout_id = 7 });
        Assert.Equal("4:shout join test", (string)lua.DoString<string>("return shown"));
        Assert.True(wm.isWindowShowing("BulletinBoardWindow"));
        g.Frame();
        Assert.True(g.Shows("shout join test"));
    }

    [Fact]
    public void DroppedLoadCallbacksAreNotCalled()
    {
        // PNG headers (the size only): a.png shared by two images, b.png for one that drops it before it starts.
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "join-" + Guid.NewGuid().ToString("N"))).FullName;
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 8, 0, 0, 0, 4 };
        File.WriteAllBytes(Path.Combine(dir, "a.png"), png);
        File.WriteAllBytes(Path.Combine(dir, "b.png"), png);
        string urlA = "file://" + Path.Combine(dir, "a.png"), urlB = "file://" + Path.Combine(dir, "b.png");
        try
        {
            Fresh g = new Fresh();
            dynamic parent = g.New("UnityEngine.GameObject", "images");
            dynamic imgA = g.S("UICreate", "createImage", parent, null, 0, 0, 0, 0);
            dynamic imgB = g.S("UICreate", "createImage", parent, null, 0, 0, 0, 0);
            dynamic imgC = g.S("UICreate", "createImage", parent, null, 0, 0, 0, 0);
            dynamic loads = g.S("LoadManager", "getInstance");
            imgA.setUrl(urlA, 98, true);
            imgB.setUrl(urlA, 98, true);
            imgC.setUrl(urlB, 98, true);
            imgC.setUrl(null);                   // still waiting: its request goes with its only callback
            loads.OnFrame(0f);                   // urlA starts loading
            imgA.setUrl(null);                   // in flight: only A's callback goes, B's stays
            for (int i = 0; i < 500 && imgB.width == 0; i++)
            {
                g.Frame();
                loads.OnFrame(0f);
                Thread.Sleep(2);
            }
            // A size of 0 asks for the texture's own size once its load completes (Image.onImageLoaded).
            Assert.Equal(8, (int)imgB.width);
            Assert.Equal(0, (int)imgA.width);
            Assert.Equal(0, (int)imgC.width);
            Assert.True(loads.hasResource(urlA));
            Assert.False(loads.hasResource(urlB));
        }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void ScreenResizeReachesTheFullSizeWindows()
    {
        Fresh g = new Fresh();
        dynamic wm = g.Windows();
        string[] wins = { "LoginBgWindow", "LoadingScreenWindow" };
        foreach (string w in wins) g.Win(w, 1);
        g.Frame();
        dynamic[] bgs = wins.Select(w => ((object[])g.UI.transform.Find(w).GetComponentsInChildren(g.T("UITexture"), true))
            .Cast<dynamic>().First(t => t.gameObject.name == "imgBg")).ToArray();
        foreach (dynamic bg in bgs) bg.SetDimensions(640, 720);
        wm.updateScreen();
        // Each handler scales its background by the smaller ratio to the 1280x720 background size: 0.5 here.
        foreach (dynamic bg in bgs)
        {
            Assert.Equal(320, (int)bg.width);
            Assert.Equal(360, (int)bg.height);
        }
        // Closed, the login background no longer hears it, and its video's pending load is dropped (VideoImage.dispose).
        dynamic loads = g.S("LoadManager", "getInstance");
        MethodInfo loading = loads.GetType().GetMethod("isLoading", new[] { typeof(string), g.T("LuaInterface.LuaTable") });
        Assert.True((bool)loading.Invoke(loads, new object[] { "/video/bgVideo.mp4", null }));
        g.Win("LoginBgWindow", 2);
        Assert.False((bool)loading.Invoke(loads, new object[] { "/video/bgVideo.mp4", null }));
        bgs[0].SetDimensions(640, 720);
        wm.updateScreen();
        Assert.Equal(640, (int)bgs[0].width);
    }
}
