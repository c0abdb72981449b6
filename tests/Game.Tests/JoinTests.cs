using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using LuaInterface;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// Parts joined where their jobs hand on: the world on entering the game, the chat broadcasts, load
/// cancelling, screen resize. The world and loader tests run the game in its own copy of the assemblies
/// (fresh singletons, engine loop and loader), since both leave process-wide state behind.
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

        public void Frame() => S("UnityEngine.Engine", "RunFrame");
    }

    // LuaConfigUtil's look-ups over a table `cfg`: the arguments are the keys into it, in order.
    const string ConfigLua = "local function val(...) local v = cfg for _, k in ipairs({...}) do if type(v) ~= 'table' then return nil end v = v[k] end return v end"
        + " function getConfigInLua(...) return val(...) end function getConfigInLuaInt(...) return val(...) or 0 end"
        + " function getConfigInLuaLen(...) return #(val(...) or {}) end function getConfigInLuaContain(...) return val(...) ~= nil end ";

    // The boot's scene, default font (boot step 6) and WindowMananger (GameEnter.Start inits it once per process).
    static WindowMananger Windows()
    {
        BuildSceneUtil.buildScene();
        MyUISettings.instance.dispose(new List<string> { MyUISettings.defaultFontName });
        MyUISettings.instance.setFontStyle(MyUISettings.defaultFontName, new GameObject("font").AddComponent<UIFont>());
        WindowMananger wm = WindowMananger.getInstance();
        if (!wm.moduleDic.ContainsKey(WindowDefine.LoadTipsWindow)) wm.init();
        return wm;
    }

    // A server packet as Connection.handler hands it on: event named by the id, the ByteCode as parameter.
    static void Dispatch(int id, ProtoMessage msg)
    {
        byte[] head = new byte[8];
        BitConverter.GetBytes(id).CopyTo(head, 0);
        ByteCode bc = new ByteCode(0);
        bc.setHead(head);
        bc.setBody(ProtobufNet.Serialize(msg));
        MsgUtil.callFunc(id.ToString(), bc);
    }

    static bool LabelShows(string text) =>
        GameObject.Find("uiContainer").GetComponentsInChildren<UILabel>(true).Any(l => l.text != null && l.text.Contains(text));

    static void Close<T>() where T : Component
    {
        IWindow win = GameObject.Find("uiContainer").GetComponentInChildren<T>(true) as IWindow;
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam(win.winName, WinParam.ACTION_CLOSE));
        UnityEngine.Engine.RunFrame();
    }

    [Fact]
    public void EnteringTheGameMakesTheWorldWhichTakesConfigLoaded()
    {
        Fresh g = new Fresh();
        g.S("BuildSceneUtil", "buildScene");
        dynamic lua = Activator.CreateInstance(g.T("LuaInterface.LuaState"));
        lua.DoString("cfg = {} function LuaGC() end " + ConfigLua);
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
        WindowMananger wm = Windows();
        ProxyManager.getInstance().initProxy();

        Proto80200002 horn = new Proto80200002();
        horn.content.Add(new ProtoLabaContent { content = "horn join test" });
        Dispatch(80200002, horn);
        Assert.True(wm.isWindowShowing(WindowDefine.LaBaWindow));
        UnityEngine.Engine.RunFrame();
        Assert.True(LabelShows("horn join test"));
        Close<LaBaWindow>();

        Dispatch(80200007, new Proto80200007 { content = "system join test" });
        Assert.True(wm.isWindowShowing(WindowDefine.BulletinBoardWindow));
        UnityEngine.Engine.RunFrame();
        Assert.True(LabelShows("system join test"));
        Close<BulletinBoardWindow>();
        Assert.False(wm.isWindowShowing(WindowDefine.BulletinBoardWindow));

        // A shout reads its bulletin config from Lua, and is also put in each configured chat channel.
        LuaState lua = new LuaState();
        lua.DoString("cfg = { brocast = { [990001] = { notice = 1, priority = 3, times = 1, content = 'shout join test', type = { 4 } } } } "
            + ConfigLua + " function c_showInChat(ch, s) shown = ch .. ':' .. s end");
        LuaManager.getInstance().lua = lua;
        try
        {
            Dispatch(80200006, new Proto80200006 { shout_id = 990001 });
            Assert.Equal("4:shout join test", lua.DoString<string>("return shown"));
            Assert.True(wm.isWindowShowing(WindowDefine.BulletinBoardWindow));
            UnityEngine.Engine.RunFrame();
            Assert.True(LabelShows("shout join test"));
            Close<BulletinBoardWindow>();
        }
        finally
        {
            LuaManager.getInstance().lua = null;
            lua.Dispose();
        }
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
            dynamic parent = Activator.CreateInstance(g.T("UnityEngine.GameObject"), "images");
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
        WindowMananger wm = Windows();
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam(WindowDefine.LoginBgWindow, WinParam.ACTION_OPEN));
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam(WindowDefine.LoadingScreenWindow, WinParam.ACTION_OPEN));
        UnityEngine.Engine.RunFrame();
        try
        {
            UITexture[] bgs = { Bg(WindowDefine.LoginBgWindow), Bg(WindowDefine.LoadingScreenWindow) };
            foreach (UITexture bg in bgs) bg.SetDimensions(640, 720);
            wm.updateScreen();
            // Each handler scales its background by the smaller ratio to the 1280x720 background size: 0.5 here.
            foreach (UITexture bg in bgs)
            {
                Assert.Equal(320, bg.width);
                Assert.Equal(360, bg.height);
            }
        }
        finally
        {
            Close<LoginBgWindow>();
            Close<LoadingScreenWindow>();
        }
        Assert.False(wm.isWindowShowing(WindowDefine.LoginBgWindow));
    }

    static UITexture Bg(string win) => GameObject.Find("uiContainer").transform.Find(win)
        .GetComponentsInChildren<UITexture>(true).First(t => t.gameObject.name == "imgBg");
}
