/*
 * Drives the game's UI windows and widgets end to end and checks what ends up on screen and in
 * Lua. Every test body first calls Windows, which boots the data folder, resource URL, scene, font
 * and window manager. It then opens and closes windows by posting WIN_SHOW_HIDE events through
 * Win, and advances time with Frames, which steps the engine together with the game's tween,
 * frame-timer and loader loops. Until keeps stepping for work that finishes later, such as file
 * loads. Widgets are reached through their NGUI components and, via PoolConnect, the pooled
 * objects behind them; Lua-side state goes through the LuaState from GameCopy.Lua.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Windows and widgets. Each test body runs in its own copy of the game's assemblies (GameCopy: a fresh
/// AssemblyLoadContext, this assembly included), so WindowMananger, PoolManager, the event bus and the engine
/// loop start empty and nothing is left to other tests.
/// </summary>
public class UiTests
{
    /// <summary>The host's part and GameEnter's first steps: data folder, URL keys, resources from the folder res
    /// (default: the repo's data/, which holds assetbundles/), the boot's scene, the default font and WindowMananger.init.</summary>
    static WindowMananger Windows(string res = null)
    {
        GameCopy.Host(GameCopy.RepoData());   // Android: the data's bundle suffixes (.ab)
        UrlManager.initFixKeyStr();
        SceneData.isMiniPackage = true;
        NoServerUtil.isLocalRes = true;
        SceneData.cdn_server = "file://" + (res ?? GameCopy.RepoData());
        BuildSceneUtil.buildScene();
        MyUISettings.instance.setFontStyle(MyUISettings.defaultFontName, new GameObject("font").AddComponent<UIFont>());
        // The returned manager lets tests ask isWindowShowing directly instead of searching the
        // scene.
        WindowMananger wm = WindowMananger.getInstance();
        wm.init();
        return wm;
    }

    /// <summary>
    /// A close shows in isWindowShowing as soon as this returns (the close loop in CSharpWindows
    /// checks with no frame between), and an open window takes new data at once; tests still step a
    /// frame before looking at a newly opened window's objects.
    /// </summary>
    static void Win(string name, int action, object data = null) => MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam(name, action, data));

    /// <summary>Frames as GameEnter runs them: the engine's, then tweens, frame timers and the loader.</summary>
    static void Frames(int n)
    {
        // One iteration is one game frame. The tests count time at 0.02 s a frame: 400 frames make
        // 8 s in the alert test, and 50 frames make one second.
        for (int i = 0; i < n; i++)
        {
            Engine.RunFrame();
            TweenUtil.getInstance().onEnterFrame(0);
            FrameTimerManager.getInstance().frameHandle();
            LoadManager.getInstance().OnFrame(0);
        }
    }

    /// <summary>
    /// Looks only at direct children of uiContainer, so it needs the scene built by Windows. It
    /// gives null for a window that is not on the container.
    /// </summary>
    static GameObject Shown(string window) => GameObject.Find("uiContainer").transform.Find(window)?.gameObject;

    /// <summary>
    /// Labels under inactive objects are fetched too, but the activeInHierarchy filter drops them,
    /// so hidden buttons' texts do not count.
    /// </summary>
    static string[] Texts(GameObject go) => go.GetComponentsInChildren<UILabel>(true).Where(l => l.gameObject.activeInHierarchy).Select(l => l.text).ToArray();

    /// <summary>The object under root named name that takes taps.</summary>
    static GameObject Tap(GameObject root, string name) => root.GetComponentsInChildren<UIEventListener>(true).First(l => l.name == name).gameObject;

    /// <summary>A resource folder of its own, with the files given (path under the resource root, bytes).</summary>
    static string Res(params (string path, byte[] bytes)[] files)
    {
        // A fresh directory on each call, so files from one test cannot satisfy another test's
        // loads. Files go under assetbundles, the folder the resource URL points into.
        string root = GameCopy.NewDir();
        GameCopy.Put(Path.Combine(root, "assetbundles"), files);
        return root;
    }

    /// <summary>The widget object (AtlasImage, TextField ...) behind a GameObject.</summary>
    static T Widget<T>(GameObject go) where T : class => go.GetComponent<PoolConnect>()?.poolTarget as T;

    /// <summary>
    /// Steps up to frames frames (600 by default, 12 s of game time) with a 1 ms sleep each, and
    /// stops as soon as done is true. done is asked once more after the loop, so the "timed out"
    /// failure appears only when it never became true.
    /// </summary>
    static void Until(Func<bool> done, int frames = 600)
    {
        for (int i = 0; i < frames && !done(); i++) { Frames(1); System.Threading.Thread.Sleep(1); }
        Assert.True(done(), "timed out");
    }

    // ---- Windows ----

    [Fact]
    public void CSharpWindowsOpenWithTheirContentAndHide() => GameCopy.Run(CSharpWindows);

    static void CSharpWindows()
    {
        WindowMananger wm = Windows();

        // type 2 is the confirm-only layout checked below; both des and subName show up as label
        // texts.
        Win("TipsWindow", WinParam.ACTION_OPEN, new TipsData { des = "delete it?", type = 2, subName = "yes" });
        // 30 done out of 120, formatted with "{1}%", shows 25%.
        Win("LoadingScreenWindow", WinParam.ACTION_OPEN, LoadingScreenData.getData(120, 30, "{1}%", 1));
        Win("LoginBgWindow", WinParam.ACTION_OPEN);
        Win("DebugWindow", WinParam.ACTION_OPEN);
        // One frame so each opened window has built its objects under uiContainer.
        Frames(1);

        GameObject tips = Shown("TipsWindow");
        Assert.Contains("delete it?", Texts(tips));
        Assert.Contains("yes", Texts(tips));
        Assert.True(Tap(tips, "subBtn").activeInHierarchy);
        Assert.False(Tap(tips, "cancelBtn").activeInHierarchy);   // type 2: confirm only

        GameObject loading = Shown("LoadingScreenWindow");
        Assert.Contains("25%", Texts(loading));
        // 37 of 120 is 30.83%: the label shows 30%, while the filled sprite below keeps the exact
        // 0.30833.
        Win("LoadingScreenWindow", WinParam.ACTION_OPEN, LoadingScreenData.getData(120, 37, "{1}%", 1));
        Assert.Contains("30%", Texts(loading));                    // the open window takes the new data
        Assert.Equal(0.30833f, loading.GetComponentsInChildren<UISprite>(true).First(s => s.type == UIBasicSprite.Type.Filled).fillAmount, 4);

        GameObject login = Shown("LoginBgWindow");
        Assert.NotNull(login.GetComponentInChildren<UnityEngine.Video.VideoPlayer>());   // GlobalVar.loginVideoUrl is set
        // The loading background stays off while the login background window is open; it comes
        // back after the closes below.
        Assert.False(GlobalVar.loadingShowBg);

        GameObject debug = Shown("DebugWindow");
        // Every visible label in the debug window reads "btn".
        Assert.Equal("btn", Texts(debug).Distinct().Single());
        LuaState lua = GameCopy.Lua();
        // Defines a global LuaGC that counts its calls, so the button's effect can be read back
        // from Lua.
        lua.DoString("gc = 0 function LuaGC() gc = gc + 1 end");
        // The debug window's Button is the pooled widget behind one of its PoolConnects, and its
        // first event listener is what a tap reaches.
        Assert.True(UICamera.Click(debug.GetComponentsInChildren<PoolConnect>().First(p => p.poolTarget is Button).GetComponentInChildren<UIEventListener>().gameObject));
        Assert.Equal(1, lua.DoString<int>("return gc"));             // its button collects Lua's garbage

        foreach (string w in new[] { "TipsWindow", "LoadingScreenWindow", "LoginBgWindow", "DebugWindow" })
        {
            Win(w, WinParam.ACTION_CLOSE);
            Assert.False(wm.isWindowShowing(w));
        }
        // One frame lets the closed windows leave uiContainer and restores loadingShowBg.
        Frames(1);
        Assert.True(GlobalVar.loadingShowBg);
        Assert.Equal(0, GameObject.Find("uiContainer").transform.childCount);
    }

    [Fact]
    public void TipsWindowButtonsCloseItAndCallBack() => GameCopy.Run(TipsButtons);

    static void TipsButtons()
    {
        WindowMananger wm = Windows();
        var got = new List<string>();
        // Unlike type 2 above, this layout has a cancel button to tap.
        TipsData data = new TipsData { des = "sure?", type = 1 };
        // Both callbacks receive the TipsData back, which is how des reaches the recorded strings.
        data.onSubClick = o => got.Add("sub:" + ((TipsData)o).des);
        data.onCancelClick = o => got.Add("cancel:" + ((TipsData)o).des);

        // Confirm, cancel, and the window's close button (which cancels too); each closes the window.
        foreach (Func<GameObject, GameObject> button in new Func<GameObject, GameObject>[] {
            w => Tap(w, "subBtn"), w => Tap(w, "cancelBtn"),
            w => w.GetComponentsInChildren<UISprite>().Single(s => s.width == 28 && s.height == 31).gameObject })
        {
            // The close button has no name to find it by, so its lambda picks the single active
            // 28x31 sprite; Single fails if the window shows none or several.
            Win("TipsWindow", WinParam.ACTION_OPEN, data);
            Frames(1);
            Assert.True(UICamera.Click(button(Shown("TipsWindow"))));
            Assert.False(wm.isWindowShowing("TipsWindow"));
            // A frame between rounds lets the closed window go before the same data opens it
            // again.
            Frames(1);
        }
        // Three rounds give three callbacks, and the close button reports through onCancelClick.
        Assert.Equal(new[] { "sub:sure?", "cancel:sure?", "cancel:sure?" }, got);
    }

    [Fact]
    public void LoginBackgroundLoadsItsImageAndSwapsItOnLoginBgChange() => GameCopy.Run(LoginBackground);

    static void LoginBackground()
    {
        // An 8x4 login image and a square 4x4 replacement, in a folder of their own.
        Windows(Res(("images/loading/login_bg.jpg", GameCopy.Png(8, 4)), ("images/loading/other.png", GameCopy.Png(4, 4))));
        GlobalVar.loginVideoUrl = null;      // no video: the image from phpData.sdk_login_bg
        Win("LoginBgWindow", WinParam.ACTION_OPEN);
        Frames(1);
        UITexture bg = Shown("LoginBgWindow").GetComponentsInChildren<UITexture>().Single(t => t.name == "imgBg");
        // A full-size background takes the virtual height and the width of the image's aspect.
        Until(() => bg.mainTexture != null && bg.width == 1440);
        // 8x4 is 2:1, so a height of 720 gives a width of 1440; the square other.png later gives
        // 720.
        Assert.Equal(720, bg.height);

        // The event carries a path under the resource root, and the Image widget behind imgBg then
        // loads it.
        MsgUtil.callFunc("LOGIN_BG_CHANGE", "/images/loading/other.png");
        Until(() => bg.mainTexture != null && bg.width == 720);
        Assert.EndsWith("other.png", Widget<Image>(bg.gameObject).url);
    }

    [Fact]
    public void AlertsArePacedQueuedAtTenAndTheirItemsReused() => GameCopy.Run(Alerts);

    static void Alerts()
    {
        Windows();
        OperateAlert.show("first");
        Frames(1);                            // the window starts; "first" waits its turn
        // Twelve more arrive while "first" is still waiting: thirteen in all, three over the ten
        // that are kept.
        for (int i = 1; i <= 12; i++) OperateAlert.show("m" + i);
        GameObject win = Shown("OperateAlertWindow");
        var seen = new List<string>();
        int most = 0;
        for (int f = 0; f < 400; f++)        // 8 s
        {
            Frames(1);
            // Records each message once, in the order it first shows. The text "label" is not a
            // message and is skipped.
            foreach (string t in Texts(win)) if (t != "label" && !seen.Contains(t)) seen.Add(t);
            // Counts hidden labels too, to bound how many items the window ever holds at once.
            // Five at most for thirteen messages means items are reused rather than one being made
            // per message.
            most = Math.Max(most, win.GetComponentsInChildren<UILabel>(true).Length);
            if (f == 50) Assert.Equal(2, seen.Count);   // one message per 0.4 s
        }
        // Only the last ten waiting messages stay ("first", m1, m2 dropped); each item goes back to the window's pool when it ends.
        Assert.Equal(Enumerable.Range(3, 10).Select(i => "m" + i), seen);
        Assert.InRange(most, 1, 5);
        // By 8 s every shown message has ended, and no message text is left visible.
        Assert.Empty(Texts(win).Where(t => t != "label"));
    }

    [Fact]
    public void FightChangeShowsTheDifferenceThenHidesItself() => GameCopy.Run(FightChange);

    static void FightChange()
    {
        WindowMananger wm = Windows();
        // A rise from 100 to 1234, so the difference 1134 is drawn with g_ digit sprites.
        Win("FightChangeWindow", WinParam.ACTION_OPEN, new Dictionary<string, int> { { "oldFight", 100 }, { "curFight", 1234 } });
        Frames(1);
        GameObject win = Shown("FightChangeWindow");
        // Reads the AtlasImages behind the window's PoolConnects afresh on each call, hidden ones
        // included.
        AtlasImage[] images() => win.GetComponentsInChildren<PoolConnect>(true).Select(p => p.poolTarget as AtlasImage).Where(a => a != null).ToArray();
        AtlasImage arrow = images().Single(a => a.name == "upIcon");
        Assert.False(arrow.isActive);
        // The difference shows after 0.6 s + 0.2 s a digit (1.4 s), the window hides 1.5 s later.
        Frames(65);
        // 65 frames is 1.3 s, just before the 1.4 s mark; ten more frames reach 1.5 s, just after
        // it.
        Assert.False(arrow.isActive);
        Frames(10);
        Assert.True(arrow.isActive);
        Assert.Equal("ui_common_tishengjiantou", arrow.spiteName);
        // 1234 - 100 = 1134: one sprite per digit, with the g_ prefix of a rise.
        Assert.Equal(new[] { "g_1", "g_1", "g_3", "g_4" }, images().Where(a => a.spiteName.StartsWith("g_")).Select(a => a.spiteName));
        Frames(70);
        // At 145 frames (2.9 s) the window is still showing; at 155 frames (3.1 s), past 1.4 s +
        // 1.5 s, it has hidden itself.
        Assert.True(wm.isWindowShowing("FightChangeWindow"));
        Frames(10);
        Assert.False(wm.isWindowShowing("FightChangeWindow"));

        // A fall shows the other prefix and arrow.
        Win("FightChangeWindow", WinParam.ACTION_OPEN, new Dictionary<string, int> { { "oldFight", 500 }, { "curFight", 480 } });
        // 80 frames (1.6 s) leaves time for both digits of the 20 to show.
        Frames(80);
        // Looked up again because the window was hidden and then reopened.
        win = Shown("FightChangeWindow");
        // 500 to 480 is a drop of 20, drawn as h_2 and h_0 with the h_ prefix of a fall.
        Assert.Equal(new[] { "h_2", "h_0" }, images().Where(a => a.spiteName.StartsWith("h_")).Select(a => a.spiteName));
        // The falling arrow's sprite name is the rising one with a trailing 1.
        Assert.Equal("ui_common_tishengjiantou1", images().Single(a => a.name == "upIcon").spiteName);
    }

    [Fact]
    public void HornScrollsEachRoundThenClosesItself() => GameCopy.Run(Horn);

    static void Horn()
    {
        WindowMananger wm = Windows();
        // circle 2 asks for two rounds, so the strip should restart exactly once before the window
        // closes.
        Win("LaBaWindow", WinParam.ACTION_OPEN, new BulletinVo { content = "horn", circle = 2, priority = 1 });
        Frames(1);
        // The strip that moves is the parent of the label holding the text.
        Transform strip = Shown("LaBaWindow").GetComponentsInChildren<UILabel>().Single(l => l.text.Contains("horn")).transform.parent;
        // It starts at the right edge, x 425.
        Assert.Equal(425, strip.localPosition.x);
        Frames(10);                           // 4 to the left every 0.02 s
        // 10 frames at 4 a frame is 40 to the left, so x is 385; the range leaves room for a late
        // start.
        Assert.InRange(strip.localPosition.x, 385, 421);
        // "horn" is 48 wide: a round runs 425 + 48 + 425 to the left, then the next starts at the right edge.
        float least = strip.localPosition.x;
        int restarts = 0;
        // Up to 1500 frames (30 s). A round of 898 units at 4 a frame takes about 225 frames, so
        // two rounds fit well inside.
        for (int f = 0; f < 1500 && wm.isWindowShowing("LaBaWindow"); f++)
        {
            Frames(1);
            // x only grows when a round ends and the strip jumps back to the right, so each rise
            // counts one restart.
            if (strip != null && strip.localPosition.x > least) restarts++;
            if (strip != null) least = strip.localPosition.x;
        }
        Assert.Equal(1, restarts);
        Assert.False(wm.isWindowShowing("LaBaWindow"));
    }

    [Fact]
    public void LayersStackWindowsAndTheTopModalOneHasTheMask() => GameCopy.Run(Layers);

    static void Layers()
    {
        WindowMananger wm = Windows();
        AutoUpdateManager.getInstance().isUpdateEnd = 1;   // modal windows get their black mask after the update
        foreach (string w in new[] { "TipsWindow", "LoadingScreenWindow", "OperateAlertWindow", "LoadTipsWindow" })
        {
            // EndsWith matches both TipsWindow and LoadTipsWindow, so those two get a TipsData and
            // the other two get none.
            Win(w, WinParam.ACTION_OPEN, w.EndsWith("TipsWindow") ? new TipsData() : null);
            Frames(5);
        }
        int depth(string w) => Shown(w).GetComponentInChildren<UIPanel>().depth;
        // The black mask is the single sprite 4000 wide; Single fails if a window has none or more
        // than one.
        bool mask(string w) => Shown(w).GetComponentsInChildren<UISprite>(true).Single(s => s.width == 4000).gameObject.activeInHierarchy;
        // Layer base plus 50 for each window before it on the layer; z steps back 500 a window in that order.
        Assert.Equal(new[] { 4500, 6500, 6550, 7000 }, new[] { "TipsWindow", "LoadingScreenWindow", "OperateAlertWindow", "LoadTipsWindow" }.Select(depth));
        // In opening order, Tips, LoadingScreen, OperateAlert and LoadTips sit at z -200, -700,
        // -1200 and -1700.
        Assert.Equal(-1700, Shown("LoadTipsWindow").transform.localPosition.z);
        Assert.Equal(-200, Shown("TipsWindow").transform.localPosition.z);
        // Only the topmost modal window has its mask on; LoadingScreen and Tips below it do not.
        Assert.True(mask("LoadTipsWindow"));
        Assert.False(mask("LoadingScreenWindow"));
        Assert.False(mask("TipsWindow"));

        // Closed, the next modal window down takes the mask; reopened, a window goes above those of its layer.
        Win("LoadTipsWindow", WinParam.ACTION_CLOSE);
        // AUTO twice: the first call closes the open window and the second opens it again, so it
        // goes above OperateAlert on layer 6500.
        Win("LoadingScreenWindow", WinParam.ACTION_AUTO);
        Win("LoadingScreenWindow", WinParam.ACTION_AUTO);
        Frames(5);
        // With LoadTips gone, LoadingScreen is the top modal window and takes the mask, while
        // OperateAlert falls back to the layer base of 6500.
        Assert.True(mask("LoadingScreenWindow"));
        Assert.False(mask("TipsWindow"));
        Assert.Equal(6500, depth("OperateAlertWindow"));
        Assert.Equal(6550, depth("LoadingScreenWindow"));
    }

    [Fact]
    public void ScreenChangeRescalesTheRootAndPlacesTheNotchMask() => GameCopy.Run(ScreenChange);

    static void ScreenChange()
    {
        WindowMananger wm = Windows();
        UIRoot root = GameObject.Find("UI Root").GetComponent<UIRoot>();
        Assert.Equal(720, root.manualHeight);          // 1280x720: wide enough to keep the design height
        Assert.Equal(1f, GlobalVar.scaleRatio);
        Win("LiuHaiMaskWindow", WinParam.ACTION_OPEN);
        Frames(1);
        // The notch bar is the single sprite 1000 high.
        UISprite bar = Shown("LiuHaiMaskWindow").GetComponentsInChildren<UISprite>(true).Single(s => s.height == 1000);

        // A 4:3 screen with a 60 px notch: the design width fits the width left beside the notch.
        Screen.width = 1024;
        Screen.height = 768;
        // A safe area 60 short of the 768 height marks the notch, and that 60 is the offset
        // checked below.
        Screen.safeArea = new Rect(0, 0, 1024, 708);
        Frames(30);                                      // the check runs every 0.5 s
        Assert.Equal(60, GlobalVar.screenOffset);
        // 1024 - 60 = 964 usable width, and 964 / 1280 = 0.753125 is the scale ratio.
        Assert.Equal(964f / 1280, GlobalVar.scaleRatio, 5);
        // 768 / 0.753125 = 1019.75, kept as 1019.
        Assert.Equal(1019, root.manualHeight);
        Assert.Equal(1280, MainWinDefine.V_width);
        Transform cam = GameObject.Find("UI Root").transform.Find("Camera");
        // The camera shifts by half the notch, 30, in design units; the sign follows the side the
        // notch is on.
        Assert.Equal(-30 / GlobalVar.scaleRatio, cam.localPosition.x, 3);
        Assert.Equal(160, bar.width);                   // the bar covers the notch and past the edge
        Assert.Equal(UIWidget.Pivot.Right, bar.pivot);
        // -640 is half of the 1280 design width, so the bar is anchored at the left design edge.
        Assert.Equal(-640, bar.transform.localPosition.x);

        // Turning the screen moves the notch to the other side, so the camera offset, the pivot
        // and the bar's position all flip.
        Screen.orientation = ScreenOrientation.LandscapeRight;
        // Another 30 frames so the 0.5 s check sees the new orientation.
        Frames(30);
        Assert.Equal(30 / GlobalVar.scaleRatio, cam.localPosition.x, 3);
        Assert.Equal(UIWidget.Pivot.Left, bar.pivot);
        Assert.Equal(640, bar.transform.localPosition.x);

        // Removing every window brings the notch mask back while there is a notch.
        Win("DebugWindow", WinParam.ACTION_OPEN);
        // This removes the debug window as well; the notch mask window is shown again because the
        // offset is still 60.
        wm.removeAllWindow();
        Assert.False(wm.isWindowShowing("DebugWindow"));
        Assert.True(wm.isWindowShowing("LiuHaiMaskWindow"));
    }

    [Fact]
    public void BackKeyClosesTheTopClosableWindow() => GameCopy.Run(BackKey);

    static void BackKey()
    {
        WindowMananger wm = Windows();
        GameCopy.Lua().DoString("function getConfigInLuaContain() return false end");   // no window lists configured: the built-in ones
        SDKInterface.Create();
        // One frame with Escape down and one with it up, so each call is a single press and
        // release.
        void back() { Input.SetKey(KeyCode.Escape, true); Frames(1); Input.SetKey(KeyCode.Escape, false); Frames(1); }
        Win("LoginBgWindow", WinParam.ACTION_OPEN);
        Win("DebugWindow", WinParam.ACTION_OPEN);
        // Opened after LoginBg and Debug, it is the first closable window the back key finds;
        // OperateAlert, opened after it, is on the skip list.
        Win("BulletinBoardWindow", WinParam.ACTION_OPEN, new BulletinVo { content = "news", circle = 50 });
        Win("OperateAlertWindow", WinParam.ACTION_OPEN);
        Frames(1);

        back();                                   // nothing closes before the first configs are in
        Assert.True(wm.isWindowShowing("BulletinBoardWindow"));
        // Once the first configs count as loaded, ten frames pass before the next press.
        ConfigManager.getInstance().firstConfigLoaded = 1;
        Frames(10);
        back();                                   // the top one, passing over the alerts (skip list)
        Assert.False(wm.isWindowShowing("BulletinBoardWindow"));
        Assert.True(wm.isWindowShowing("OperateAlertWindow"));
        back();                                   // a second press within ten fixed steps is ignored
        Assert.True(wm.isWindowShowing("DebugWindow"));
        // Ten frames later a press counts again and closes DebugWindow, the next one down.
        Frames(10);
        back();
        Assert.False(wm.isWindowShowing("DebugWindow"));
        // Twelve frames on, the press reaches LoginBgWindow, which stays open.
        Frames(12);
        back();                                   // the login background is never closed
        Assert.True(wm.isWindowShowing("LoginBgWindow"));
    }

    [Fact]
    public void LuaWindowOpensThroughItsModuleOnceItsPreloadsAreIn() => GameCopy.Run(LuaWindowPreload);

    static void LuaWindowPreload()
    {
        Windows();
        WriteByteArray w = new WriteByteArray();   // moduleRe: the window in the module "main"
        w.writeString(""); w.writeInt32(1); w.writeString("main"); w.writeInt16(1); w.writeString("Lua_BagWindow");
        ModuleReData modules = new ModuleReData();
        // Decoded from the bytes just written, exactly as a loaded moduleRe config would be.
        modules.decodeFromByteArray(new ByteArray(w.getBytes()));
        // ConfigManager keeps its configs in a private field, so reflection puts the entry in
        // directly; if no such field exists, GetField returns null and GetValue throws.
        var configs = (Dictionary<string, IConfigDataBase>)typeof(ConfigManager).GetField("configs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ConfigManager.getInstance());
        configs["moduleRe"] = modules;
        // main.lua's window functions, and a window whose one preload is not an atlas (nothing to load).
        LuaState lua = GameCopy.Lua(@"
            function setWindowTable(n) WindowMananger.getInstance():setWinTable(n, _G[n]) end
            function openWin(n, t, p) t:open(p) end
            function closeWin(t) end
            Lua_BagWindow = { layer = 3500, offsetDepth = 10, isModel = false, showBlackMask = false, setHasBlackMask = false }
            function Lua_BagWindow:getPreLoadList() return { { type = 1, resName = 'x' } } end
            function Lua_BagWindow:open(p) self.windowObj = UICreate.createGameObject(p, 0, 0, 0) self.content = self.windowObj end
            function Lua_BagWindow:setDepth(d) end");
        // Its single preload needs no load, so five frames are enough for the open to go through
        // the Lua functions above.
        Win("Lua_BagWindow", WinParam.ACTION_OPEN);
        Frames(5);
        // open(p) parents the object it creates to p, so a parent of uiContainer shows the manager
        // passed the container in.
        Assert.Same(GameObject.Find("uiContainer"), lua.DoString<GameObject>("return Lua_BagWindow.windowObj")?.transform.parent.gameObject);   // opened
    }

    // ---- Widgets ----

    [Fact]
    public void CheckBoxTogglesOnTapsAndCallsLuaBack() => GameCopy.Run(CheckBoxTaps);

    static void CheckBoxTaps()
    {
        Windows();
        LuaState lua = GameCopy.Lua();
        // onChange is a method on T: the box calls back with T as self and the new state as v,
        // which tostring turns into "true" or "false".
        lua.DoString(@"T = { got = {} }
            function T:onChange(v) table.insert(self.got, tostring(v)) end
            function make(p) C = UICreate.createCheckBox(p, 'remember me', 0, 0, 120, 40) C:addBoxChange(T, T.onChange) end");
        // Called from C#, so Lua creates the check box with a real parent object; the function is
        // disposed after its one use.
        LuaFunction make = lua.GetFunction("make");
        make.Call(new GameObject("checks"));
        make.Dispose();
        CheckBox box = lua.DoString<CheckBox>("return C");
        GameObject[] taps = box.mainContent.GetComponentsInChildren<UIEventListener>().Select(l => l.gameObject).ToArray();
        // The two tap targets are the mark (a UISprite) and the label; Single fails if either is
        // missing or doubled.
        AtlasImage mark = Widget<AtlasImage>(taps.Single(t => t.GetComponent<UISprite>() != null));
        GameObject label = taps.Single(t => t.GetComponent<UILabel>() != null);
        // gouxuan2 is the unticked mark.
        Assert.Equal("ui_common_widget_gouxuan2", mark.spiteName);

        // The box and its label both toggle; the new state goes to Lua, the mark follows it.
        Assert.True(UICamera.Click(mark.mainContent));
        Assert.True(box.seleted);
        Assert.Equal("ui_common_widget_gouxuan", mark.spiteName);
        Assert.True(UICamera.Click(label));
        Assert.False(box.seleted);
        // After setBoxEnable(false) a tap no longer reaches the box, so no third state is
        // recorded.
        lua.DoString("C:setBoxEnable(false)");
        Assert.False(UICamera.Click(mark.mainContent));
        Assert.Equal("true|false", lua.DoString<string>("return table.concat(T.got, '|')"));
    }

    [Fact]
    public void TextInputKeepsOnlyWhatItsRulesAllow() => GameCopy.Run(TextInputRules);

    static void TextInputRules()
    {
        Windows();
        LuaState lua = GameCopy.Lua();
        lua.DoString("function make(p) I = UICreate.createInput(p, 'your name', 0, 0, 200, 30, 20) end");
        LuaFunction make = lua.GetFunction("make");
        make.Call(new GameObject("inputs"));
        make.Dispose();
        TextInput input = lua.DoString<TextInput>("return I");
        UILabel shown = input.mainContent.GetComponentInChildren<UILabel>();
        // Clears the text, sends the string as an NGUI OnInput notification, and returns what the
        // input kept.
        string type(string text) { input.text = ""; UICamera.Notify(input.mainContent, "OnInput", text); return input.text; }

        Assert.Equal("your name", shown.text);             // empty: the default text
        lua.DoString("I.validation = 'int'");
        // Under int only a leading minus and the digits stay: both the "a" and the second "-" are
        // dropped.
        Assert.Equal("-123", type("-12a-3"));
        Assert.Equal("-123", shown.text);
        lua.DoString("I.validation = nil I:setByteLenLimit(5)");
        // With a limit of 5 bytes, a, b and 中 make 4; 文 would make 6 and is dropped, and x brings
        // the total to 5.
        Assert.Equal("ab\u4e2dx", type("ab\u4e2d\u6587x"));          // a wide character counts two bytes
        // true counts bytes (5) and false counts characters (4) of "ab中x".
        Assert.Equal(5, lua.DoString<int>("return I:getInputLenth(true)"));
        Assert.Equal(4, lua.DoString<int>("return I:getInputLenth(false)"));
        lua.DoString("I:setByteLenLimit(0) I.characterLimit = 3");
        // characterLimit cuts by characters: "abcdef" keeps its first three.
        Assert.Equal("abc", type("abcdef"));
        lua.DoString("I.inputMouseEnable = false");
        // With input switched off, nothing typed is kept.
        Assert.Equal("", type("abc"));
    }

    [Fact]
    public void JoystickDragGivesACameraRelativeDirection() => GameCopy.Run(JoystickDrag);

    static void JoystickDrag()
    {
        Windows();
        Camera ui = UICamera.mainCamera;
        ui.orthographic = true;                          // as NGUI's camera: one unit a screen pixel
        // Half the screen height, so the orthographic view spans the screen one unit per pixel.
        ui.orthographicSize = Screen.height / 2;
        var moves = new List<Vector3>();
        int stops = 0, clicks = 0;
        MsgUtil.addEventListener("JOYSTICK_MOVE", o => moves.Add(((JoystickData)o).pos));
        MsgUtil.addEventListener("JOYSTICK_STOP_MOVE", o => stops++);
        MsgUtil.addEventListener("JOYSTICK_CLICK", o => clicks++);
        // Built under uiContainer; its single event listener is the touch pad.
        Joystick stick = new Joystick(GameObject.Find("uiContainer"));
        GameObject pad = stick.mainContent.GetComponentInChildren<UIEventListener>().gameObject;
        // The screen centre for the 1280x720 default.
        Vector3 centre = new Vector3(640, 360);

        // The touch goes down 200 left of and 100 below the centre.
        Input.mousePosition = centre + new Vector3(-200, -100);
        Assert.True(UICamera.Press(pad, true));
        Frames(1);                                       // the stick centres where the touch went down
        Assert.Empty(moves);
        Assert.Equal(1, clicks);
        // A move of (30, 40) from the press point is 50 long, inside a ring of radius 95, which
        // gives (30/95, 40/95).
        Input.mousePosition = centre + new Vector3(-170, -60);
        Frames(1);
        Assert.Equal(new Vector3(30f / 95, 40f / 95, 0), moves.Last());
        // (300, 400) from the press point is 500 long, past the ring, so the direction is
        // normalized to (0.6, 0.8).
        Input.mousePosition = centre + new Vector3(100, 300);
        Frames(1);                                       // far out: the knob stays on its ring
        Assert.Equal(0.6f, moves.Last().x, 4);
        Assert.Equal(0.8f, moves.Last().y, 4);
        // A yaw of 90 degrees turns (0.6, 0.8) into (0.8, -0.6).
        Camera.main.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Frames(1);                                       // turned with the camera's yaw
        Assert.Equal(0.8f, moves.Last().x, 4);
        Assert.Equal(-0.6f, moves.Last().y, 4);

        int count = moves.Count;
        // Release: no further moves in the next frames, and at least one stop event.
        UICamera.Press(pad, false);
        Frames(3);
        Assert.Equal(count, moves.Count);
        Assert.True(stops >= 1);

        // Disposed while pressed: no more moves.
        UICamera.Press(pad, true);
        // Pressed again and left moving for two frames before dispose.
        Frames(2);
        stick.dispose();
        count = moves.Count;
        Frames(3);
        Assert.Equal(count, moves.Count);
    }

    [Fact]
    public void PoolTakesBackUpToItsSizeAndHandsWidgetsOutClean() => GameCopy.Run(PoolReuse);

    static void PoolReuse()
    {
        Windows();                                       // registers the pools: 5 check boxes
        GameObject page = new GameObject("page");
        // Six boxes on one page, while the pool Windows registered holds five.
        CheckBox[] first = Enumerable.Range(0, 6).Select(i => UICreate.createCheckBox(page, "c" + i)).ToArray();
        bool called = false;
        // One box gets a callback and is ticked, so reuse can be checked for leftover state.
        first[0].addBoxChange(v => called = true);
        first[0].callUIItemClick();                      // ticked
        Assert.True(called);
        called = false;
        WindowMananger.getInstance().returnToPool(page.transform);   // as a closing window does
        Assert.Equal(5, first.Count(c => !c.isPoolDispose));          // the sixth did not fit: disposed

        // Six more boxes: five come from the pool and one is new.
        CheckBox[] again = Enumerable.Range(0, 6).Select(i => UICreate.createCheckBox(page, "d" + i)).ToArray();
        Assert.Equal(5, again.Intersect(first).Count());
        Assert.DoesNotContain(first[5], again);
        CheckBox reused = again.Single(c => c == first[0]);
        Assert.False(reused.seleted);                    // handed out clean: unticked, no old callback
        reused.callUIItemClick();
        Assert.False(called);
        Assert.Same(page.transform, reused.mainContent.transform.parent);
        // The text is set anew, so each reused box shows its new "d" label.
        Assert.Equal("d" + Array.IndexOf(again, reused), reused.txt.text);
    }

    [Fact]
    public void TabsSelectTheTappedOne() => GameCopy.Run(Tabs);

    static void Tabs()
    {
        Windows();
        var picked = new List<int>();
        ButtonList tabs = new ButtonList(new GameObject("tabs"), new List<string> { "bag", "skills", "quests" });
        tabs.onListClick = i => picked.Add(i);
        // Each tab's background AtlasImage is the widget behind its event listener.
        AtlasImage[] bgs = tabs.mainContent.GetComponentsInChildren<UIEventListener>().Select(l => Widget<AtlasImage>(l.gameObject)).ToArray();
        // Three tabs stacked downward, 80 apart.
        Assert.Equal(new[] { 0f, -80f, -160f }, bgs.Select(b => b.mainContent.transform.parent.localPosition.y));

        Assert.True(UICamera.Click(bgs[1].mainContent));
        Assert.True(UICamera.Click(bgs[2].mainContent));
        Assert.Equal(new[] { 1, 2 }, picked);
        // The last tapped tab shows qieye_04 and the others qieye_03.
        Assert.Equal(new[] { "qieye_03", "qieye_03", "qieye_04" }, bgs.Select(b => b.spiteName));
        Assert.Equal(-1f, bgs[0].mainContent.transform.localScale.x);   // left-side tabs are mirrored
    }

    [Fact]
    public void MaskShowsOnceItsShaderLoadsAndDrawsAfterItsWidget() => GameCopy.Run(MaskShader);

    static void MaskShader()
    {
        Windows();
        GameObject panel = new GameObject("panel");
        // The panel gives the label a draw call, whose render queue the mask follows.
        panel.AddComponent<UIPanel>();
        TextField label = UICreate.createLabel(panel, "under the mask");
        // Placed at 10,20 and sized 200x100; the plane carries that size in its x and z scale.
        MaskObj mask = UICreate.createMask(panel, 10, 20, 200, 100);
        MeshRenderer plane = mask.mainContent.GetComponentInChildren<MeshRenderer>(true);
        Assert.False(plane.gameObject.activeInHierarchy);   // until its material is in
        Assert.Equal(new Vector3(200, 0, 100), plane.transform.localScale);
        // The mask draws at an offset of 2 after the label's draw call.
        mask.SetRenderQueue(label, 2);

        Until(() => plane.gameObject.activeInHierarchy);
        Frames(1);
        Assert.Equal("mask", plane.sharedMaterial.name);
        // 3000 (the panel's default start) plus the offset 2.
        Assert.Equal(3002, plane.sharedMaterial.renderQueue);
        panel.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
        panel.GetComponent<UIPanel>().startingRenderQueue = 4000;
        Frames(1);                                          // follows the widget's draw call
        // The panel's start of 4000 plus the offset 2.
        Assert.Equal(4002, plane.sharedMaterial.renderQueue);
    }

    [Fact]
    public void NumberSpriteLaysOutDigitsAndReusesThemFromThePool() => GameCopy.Run(NumberSpriteDigits);

    static void NumberSpriteDigits()
    {
        Windows();                                          // registers the FlyNumSprite pool
        GameObject head = new GameObject("head");
        NumberSprite num = new NumberSprite(head);
        // 305 drawn with the h_ set; the 2 used later draws the c_ set.
        num.addNum(1, 1, 305);
        num.buildNums();
        AtlasImage[] digits() => head.GetComponentsInChildren<PoolConnect>().Select(p => (AtlasImage)p.poolTarget).ToArray();
        AtlasImage[] first = digits();
        Assert.Equal(new[] { "h_3", "h_0", "h_5" }, first.Select(d => d.spiteName));
        Assert.Equal(new[] { -24f, 0f, 24f }, first.Select(d => d.mainContent.transform.localPosition.x));   // centred, 24 apart

        // Disposing hands the three digit images back to the FlyNumSprite pool.
        num.dispose();
        NumberSprite crit = new NumberSprite(head);
        crit.addNum(1, 2, 42);
        crit.buildNums();
        AtlasImage[] second = digits();
        Assert.Equal(new[] { "c_4", "c_2" }, second.Select(d => d.spiteName));
        // Two of the three earlier images serve the two new digits.
        Assert.Equal(2, second.Intersect(first).Count());
    }

    [Fact]
    public void UIEffectLoadsItsModelDrawsAfterItsWidgetExpiresOnceAndSwitchesItsParts() => GameCopy.Run(UIEffectModel);

    static void UIEffectModel()
    {
        // An effects bundle whose prefab holds an Animator, and a shader bundle holding one text
        // file.
        Windows(Res(("effects/fx_star.ab", GameCopy.Zip("fx_star.prefab", "UnityEngine.Animator")), ("shader/shader.ab", GameCopy.Zip("x.txt", "-"))));
        LuaState lua = GameCopy.Lua();
        GameObject panel = new GameObject("panel");
        panel.AddComponent<UIPanel>();
        TextField label = UICreate.createLabel(panel, "behind the effect");
        lua.DoString(@"function getConfigInLuaContain() return false end   -- no hanger config: no attached effects
            T = { loaded = 0 } function T:onLoaded() self.loaded = self.loaded + 1 end
            function make(p) E = UICreate.createUIEffect(p, '/effects/fx_star', 'fx_star', 0, 0) E:addLuaLoadedCallBack(T, T.onLoaded) end");
        LuaFunction make = lua.GetFunction("make");
        make.Call(panel);
        UIEffect effect = lua.DoString<UIEffect>("return E");

        // Waits for the model to load and be placed under the effect.
        Until(() => effect.mainContent.GetComponentInChildren<Animator>() != null);
        GameObject model = effect.mainContent.GetComponentInChildren<Animator>().gameObject;
        Assert.Equal(5, model.layer);                        // the UI layer
        // The Lua load callback has fired once.
        Assert.Equal(1, lua.DoString<int>("return T.loaded"));
        Material back = new Material(Shader.Find("fx")) { renderQueue = 3100 }, front = new Material(Shader.Find("fx")) { renderQueue = 3200 };
        // The materials are listed front first; their queues of 3100 and 3200 set the order the
        // re-sort keeps.
        model.AddComponent<MeshRenderer>().materials = new[] { front, back };   // what the model draws with
        // SetRenderQueue with offset 1 and NormalSort, then a 2 s lifetime.
        LuaFunction timed = lua.DoString<LuaFunction>("return function(L) E:SetRenderQueue(L, 1, UIEffect.NormalSort) E:setAutoDisposeTime(2) end");
        timed.Call(label);
        timed.Dispose();
        // Queues from the widget's draw call on, in their old order.
        Assert.Equal(3001, back.renderQueue);
        Assert.Equal(3002, front.renderQueue);
        lua.DoString("E:setGray(true)");                    // the shader bundle loaded: the removal's ungrey redraws
        Until(() => back.shader.name == "Transparent_Gray");
        // Up to 200 frames (4 s) for the 2 s lifetime to run out.
        Until(() => effect.mainContent == null, 200);       // gone after its time, once
        // Still 1: the load callback does not run again as the effect goes.
        Assert.Equal(1, lua.DoString<int>("return T.loaded"));

        // Another, its parts switched and greyed from Lua: the body, a wing, sparks under the wing.
        make.Call(panel);
        make.Dispose();
        effect = lua.DoString<UIEffect>("return E");
        Until(() => effect.mainContent.GetComponentInChildren<Animator>() != null);
        model = effect.mainContent.GetComponentInChildren<Animator>().gameObject;
        GameObject wing = new GameObject("wing"), sparks = new GameObject("sparks");
        wing.transform.parent = model.transform;
        sparks.transform.parent = wing.transform;
        // The body and the wing each get their own shader, and sparks gets a ParticleSystem.
        Material body = model.AddComponent<MeshRenderer>().material = new Material(Shader.Find("fx"));
        Material feathers = wing.AddComponent<MeshRenderer>().material = new Material(Shader.Find("wing"));
        sparks.AddComponent<ParticleSystem>();
        // setParticleState switches the particle object off and back on.
        lua.DoString("E:setParticleState(false)");
        Assert.False(sparks.activeInHierarchy);
        lua.DoString("E:setParticleState(true)");
        Assert.True(sparks.activeInHierarchy);
        lua.DoString("E:setGray(true)");
        Until(() => body.shader.name == "Transparent_Gray");
        lua.DoString("E:setGray(false)");                   // each part gets its own shader again
        Assert.Equal(("fx", "wing", true), (body.shader.name, feathers.shader.name, sparks.activeInHierarchy));
    }

    [Fact]
    public void UIModelTextureShowsItsCameraAndTurnsTheModelOnDrag() => GameCopy.Run(UIModelTextureDrag);

    static void UIModelTextureDrag()
    {
        Windows();
        GameObject page = new GameObject("page");
        UIModelTexture view = new UIModelTexture();
        // Layer 5 and a 200x300 render texture for the model camera.
        view.init(page, new Vector2(0, 0), new Vector2(200, 300), 5, Vector3.zero, Vector2.zero);
        Camera cam = page.GetComponentInChildren<Camera>();
        Assert.Same(cam.targetTexture, page.GetComponentsInChildren<UITexture>().Single(t => t.name == "effectImage").mainTexture);
        // The camera draws only layer 5, the layer the model sits on.
        Assert.Equal(1 << 5, cam.cullingMask);
        // Rotation is enabled over a 200x300 pad named rotBg.
        view.setRotEnable(true, 0, 0, 200, 300, 6);
        GameObject pad = page.GetComponentsInChildren<UIEventListener>().Single(l => l.name == "rotBg").gameObject;
        float yaw() => Mathf.Round(view.root.transform.localEulerAngles.y);

        Input.mousePosition = new Vector3(100, 0);
        UICamera.Press(pad, true);
        Input.mousePosition = new Vector3(130, 0);
        Frames(1);
        Assert.Equal(330, yaw());                            // one degree a pixel, against the drag
        UICamera.Press(pad, false);
        Input.mousePosition = new Vector3(300, 0);
        Frames(1);
        // Moves made while released do not turn the model.
        Assert.Equal(330, yaw());
        UICamera.Press(pad, true);                           // a new drag goes on from there
        Input.mousePosition = new Vector3(290, 0);
        Frames(1);
        // From 300 to 290 is 10 pixels back: 330 + 10 = 340.
        Assert.Equal(340, yaw());

        // A new texture size keeps the model root and its effect; the camera draws into the new texture.
        view.resetRenderTextureSize(new Vector2(100, 150));
        Frames(1);
        Assert.True(view.root != null && view.uiEffect.mainContent != null);
        // The camera's new texture is 100 wide, and the UITexture shows that same texture.
        Assert.Equal(100, view.root.transform.parent.GetComponent<Camera>().targetTexture.width);
        Assert.Same(view.root.transform.parent.GetComponent<Camera>().targetTexture, page.GetComponentsInChildren<UITexture>().Single(t => t.name == "effectImage").mainTexture);
    }

    [Fact]
    public void VideoImageTellsWhetherItsVideoLoaded() => GameCopy.Run(VideoLoads);

    static void VideoLoads()
    {
        Windows();
        GameObject page = new GameObject("page");
        var got = new List<string>();
        VideoImage video = UICreate.createVideoImage(page, "/video/bgVideo.mp4", 0, 0, 320, 180);
        int once = 0;
        VideoCallback self = null;
        // Counts its runs and removes itself from the list while being called.
        self = ok => { once++; video.removeLoadEndCSharpFun(self); };
        video.addLoadEndCSharpFun(self);                    // removes itself as it runs; the next one is still called
        video.addLoadEndCSharpFun(ok => got.Add("video " + ok));
        VideoImage missing = UICreate.createVideoImage(page, "/video/none.mp4");
        missing.addLoadEndCSharpFun(ok => got.Add("missing " + ok));
        // Both the existing video and the missing one report back; their order is not fixed, so
        // the check sorts them.
        Until(() => got.Count == 2);
        Assert.Equal(new[] { "missing False", "video True" }, got.OrderBy(g => g));
        Assert.Equal(1, once);
        UnityEngine.Video.VideoPlayer player = video.mainContent.GetComponent<UnityEngine.Video.VideoPlayer>();
        Assert.Equal(Path.Combine(GameCopy.RepoData(), "assetbundles", "video", "bgVideo.mp4"), player.url);   // a plain path
        Assert.Same(player.targetTexture, page.GetComponentsInChildren<UITexture>().First().mainTexture);
        // Resizing replaces the target texture at the new width.
        video.SetDimensions(640, 360);
        Assert.Equal(640, player.targetTexture.width);
    }

    [Fact]
    public void AtlasImageFallsBackToItsDefaultOnce() => GameCopy.Run(AtlasDefault);

    static void AtlasDefault()
    {
        Windows();
        AtlasImage img = UICreate.createUIAtlasImage(new GameObject("page"), null, null);
        img.setDefault("autoUpdate_atlas", "ui_default");
        // The atlas load succeeds but the sprite name is not in it, so the default named above is
        // used instead.
        img.setAltas("autoUpdate_atlas", "ui_missing");      // the atlas loads, the sprite isn't in it
        Until(() => img.spiteName == "ui_default");
        Frames(30);                                         // the default is missing too: it stays, no retry
        Assert.Equal("ui_default", img.spiteName);
        // After both names fail, the sprite is left without an atlas.
        Assert.Null(img.mainContent.GetComponent<UISprite>().atlas);
    }

    [Fact]
    public void ModelPlayerShowsTheRoleModelAndCallsLuaBackOnce() => GameCopy.Run(ModelPlayerLoads);

    static void ModelPlayerLoads()
    {
        Windows(Res(("model/1001.ab", GameCopy.Zip("1001.prefab", "UnityEngine.Animator"))));   // the role's default model
        var configs = (Dictionary<string, IConfigDataBase>)typeof(ConfigManager).GetField("configs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ConfigManager.getInstance());
        configs["bodily"] = new BodilyConfigData { configs = new Dictionary<string, BodilyConfigStruct>() };   // first configs: model sizes (none)
        GlobalVar.roleId = 77;                          // logged in, in the world: other models wait their turn on DelayManager
        // Started so that model loads queued on it are processed.
        DelayManager.getInstance().start();
        // CFG names 1001 as the default model path and id, matching the bundle in the test folder;
        // GameCopy.Lookups is appended after the script.
        LuaState lua = GameCopy.Lua(@"
            CFG = { common = { default_mode_path = { arr = { '1001' } }, default_mode_id = { arr = { '1001' } } } }
            loaded = 0
            function show(p)
                local d = UsData.New() d.career = 1 d.hp = 100 d.IsUI = true
                M = ModelPlayer.New()
                M:init(p, { x = 0, y = -100, z = 0 }, { x = 0, y = 180, z = 0 }, d, ModelPlayer.LoadCallback(function() loaded = loaded + 1 end), 2)
            end" + GameCopy.Lookups);
        UIModelTexture view = new UIModelTexture();
        view.init(new GameObject("page"), Vector2.zero, new Vector2(200, 300), 5, Vector3.zero, Vector2.zero);
        LuaFunction show = lua.GetFunction("show");
        // The model is built under the render texture's root.
        show.Call(view.root);
        show.Dispose();

        Until(() => lua.DoString<int>("return loaded") > 0);
        // 30 more frames, then a count still at 1, shows the callback ran only once.
        Frames(30);
        Assert.Equal(1, lua.DoString<int>("return loaded"));
        GameObject model = lua.DoString<GameObject>("return M.Avatar");
        // Under the render texture's root, placed as init asked, on the UI layer its camera draws.
        Assert.Same(view.root.transform, model.transform.parent);
        // init's position (0, -100, 0), its scale argument of 2, and a yaw of 180.
        Assert.Equal((new Vector3(0, -100, 0), Vector3.one * 2, 180f), (model.transform.localPosition, model.transform.localScale, Mathf.Round(model.transform.localEulerAngles.y)));
        Assert.NotNull(model.GetComponentInChildren<Animator>());   // the body
        Assert.Equal(5, model.layer);
        Assert.Equal(1 << 5, view.root.transform.parent.GetComponentInChildren<Camera>().cullingMask);
    }
}
