using System.IO;
using System.Linq;
using LuaInterface;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// Parts joined where their jobs hand on: the world on entering the game, the chat broadcasts, load
/// cancelling (also a closed video's), screen resize. Each test runs the game in its own copy of the assemblies (fresh singletons,
/// event bus, engine loop and loader), since proxies, worlds, windows and loads stay registered process-wide.
/// </summary>
public class JoinTests
{
    /// <summary>The boot's scene, default font (boot step 6) and WindowMananger (GameEnter.Start).</summary>
    static WindowMananger Windows()
    {
        BuildSceneUtil.buildScene();
        MyUISettings.instance.setFontStyle(MyUISettings.defaultFontName, new GameObject("font").AddComponent<UIFont>());
        WindowMananger wm = WindowMananger.getInstance();
        wm.init();
        return wm;
    }

    static void Win(string name, int action) => MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam(name, action, null));

    static Transform UI => GameObject.Find("uiContainer").transform;

    static bool Shows(string text) => UI.GetComponentsInChildren<UILabel>(true).Any(l => (l.text ?? "").Contains(text));

    [Fact]
    public void EnteringTheGameMakesTheWorldWhichTakesConfigLoaded() => GameCopy.Run(EnterGame);

    static void EnterGame()
    {
        BuildSceneUtil.buildScene();
        GameCopy.Lua("CFG = {} function LuaGC() end" + GameCopy.Lookups, bind: false);
        ConfigManager configs = ConfigManager.getInstance();
        configs.hasLoaded = true;            // the configs are in, so CONFIG_LOADED goes out at once
        Assert.Null(GlobalVar.gameWorld);

        configs.loadOtherConfig();           // what Lua calls on entering the game
        GameWorld world = GlobalVar.gameWorld;
        Assert.NotNull(world);
        Assert.Same(Camera.main, world.main_camera);
        Assert.Equal(1, GlobalVar.isInGame);      // the world's onEnterGame ran

        // Entering again (after a relogin) keeps the one world and its listeners.
        configs.loadOtherConfig();
        Assert.Same(world, GlobalVar.gameWorld);
    }

    [Fact]
    public void HornAndBulletinPacketsOpenTheirWindows() => GameCopy.Run(HornAndBulletin);

    static void HornAndBulletin()
    {
        WindowMananger wm = Windows();
        ProxyManager.getInstance().initProxy();

        Proto80200002 horn = new Proto80200002();
        horn.content.Add(new ProtoLabaContent { content = "horn join test" });
        GameCopy.Packet(80200002, horn);
        Assert.True(wm.isWindowShowing("LaBaWindow"));
        Engine.RunFrame();
        Assert.True(Shows("horn join test"));
        Win("LaBaWindow", 2);

        GameCopy.Packet(80200007, new Proto80200007 { content = "system join test" });
        Assert.True(wm.isWindowShowing("BulletinBoardWindow"));
        Engine.RunFrame();
        Assert.True(Shows("system join test"));
        Win("BulletinBoardWindow", 2);
        Assert.False(wm.isWindowShowing("BulletinBoardWindow"));

        // A shout reads its bulletin config from Lua, and is also put in each configured chat channel.
        LuaState lua = GameCopy.Lua("CFG = { brocast = { [7] = { notice = 1, priority = 3, times = 1, content = 'shout join test', type = { 4 } } } } "
            + "function LuaGC() end function c_showInChat(ch, s) shown = ch .. ':' .. s end" + GameCopy.Lookups, bind: false);
        GameCopy.Packet(80200006, new Proto80200006 { shout_id = 7 });
        Assert.Equal("4:shout join test", lua.DoString<string>("return shown"));
        Assert.True(wm.isWindowShowing("BulletinBoardWindow"));
        Engine.RunFrame();
        Assert.True(Shows("shout join test"));
    }

    [Fact]
    public void DroppedLoadCallbacksAreNotCalled() => GameCopy.Run(DroppedCallbacks);

    static void DroppedCallbacks()
    {
        // PNG headers (the size only): a.png shared by two images, b.png for one that drops it before it starts.
        GameCopy.Put(GameCopy.Dir, ("a.png", GameCopy.Png(8, 4)), ("b.png", GameCopy.Png(8, 4)));
        string urlA = "file://" + Path.Combine(GameCopy.Dir, "a.png"), urlB = "file://" + Path.Combine(GameCopy.Dir, "b.png");
        GameObject parent = new GameObject("images");
        Image imgA = UICreate.createImage(parent, null), imgB = UICreate.createImage(parent, null), imgC = UICreate.createImage(parent, null);
        LoadManager loads = LoadManager.getInstance();
        imgA.setUrl(urlA, 98, true);
        imgB.setUrl(urlA, 98, true);
        imgC.setUrl(urlB, 98, true);
        imgC.setUrl(null);                   // still waiting: its request goes with its only callback
        loads.OnFrame(0f);                   // urlA starts loading
        imgA.setUrl(null);                   // in flight: only A's callback goes, B's stays
        for (int i = 0; i < 500 && imgB.width == 0; i++)
        {
            Engine.RunFrame();
            loads.OnFrame(0f);
            System.Threading.Thread.Sleep(2);
        }
        // A size of 0 asks for the texture's own size once its load completes (Image.onImageLoaded).
        Assert.Equal(8, imgB.width);
        Assert.Equal(0, imgA.width);
        Assert.Equal(0, imgC.width);
        Assert.True(loads.hasResource(urlA));
        Assert.False(loads.hasResource(urlB));
    }

    [Fact]
    public void ScreenResizeReachesTheFullSizeWindows() => GameCopy.Run(ScreenResize);

    static void ScreenResize()
    {
        WindowMananger wm = Windows();
        string[] wins = { "LoginBgWindow", "LoadingScreenWindow" };
        foreach (string w in wins) Win(w, 1);
        Engine.RunFrame();
        UITexture[] bgs = wins.Select(w => UI.Find(w).GetComponentsInChildren<UITexture>(true).First(t => t.gameObject.name == "imgBg")).ToArray();
        foreach (UITexture bg in bgs) bg.SetDimensions(640, 720);
        wm.updateScreen();
        // Each handler scales its background by the smaller ratio to the 1280x720 background size: 0.5 here.
        foreach (UITexture bg in bgs)
        {
            Assert.Equal(320, bg.width);
            Assert.Equal(360, bg.height);
        }
        // Closed, the login background no longer hears it, and its video's pending load is dropped (VideoImage.dispose).
        LoadManager loads = LoadManager.getInstance();
        Assert.True(loads.isLoading("/video/bgVideo.mp4", (LuaTable)null));
        Win("LoginBgWindow", 2);
        Assert.False(loads.isLoading("/video/bgVideo.mp4", (LuaTable)null));
        bgs[0].SetDimensions(640, 720);
        wm.updateScreen();
        Assert.Equal(640, bgs[0].width);
    }
}
