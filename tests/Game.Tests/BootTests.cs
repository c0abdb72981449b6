using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The start on the shipped data/ and LuaManager's loading of the main Lua module. Each test
/// runs the game in its own copy of the game's assemblies (GameCopy: fresh singletons, engine loop and Lua state),
/// so no other test's state reaches it and it reaches no other test.
/// </summary>
public class BootTests
{
    [Fact]
    public void StartBootsToTheStartWindow() => GameCopy.Run(Boot);

    static void Boot()
    {
        // data/ copied, with sdkConfig's centre and CDN addresses on this test's own resource server.
        string data = GameCopy.CopyData();
        using GameCopy.Http cdn = new GameCopy.Http(data);
        string sdk = Path.Combine(data, "assets", "sdkConfig.txt");
        File.WriteAllText(sdk, Regex.Replace(File.ReadAllText(sdk), @"127\.0\.0\.1:\d+", cdn.Host));
        // The package's game info (step 0) names a pack in the package to unpack into the local resources.
        File.WriteAllText(Path.Combine(data, "assets", "gameInfo.os"), "{\"unP\":{\"/configs/packed.txt\":\"pack.zip\"}}");
        File.WriteAllBytes(Path.Combine(data, "assets", "pack.zip"), GameCopy.Zip("packed.txt", "unpacked"));
        GameCopy.Host(data);
        new GameObject("CodeUpdate").AddComponent<CodeUpdate>();
        LuaManager lua = LuaManager.getInstance();
        GameCopy.Until(() => lua.isBind && lua.lua.DoString<bool>("return Lua_StartWindow ~= nil and Lua_StartWindow.opened"));

        Assert.Equal(cdn.Host, ServerConfig.cdn_server);
        Assert.Equal(1, AutoUpdateManager.getInstance().isUpdateEnd);
        Assert.Equal(1, ConfigManager.getInstance().firstConfigLoaded);
        Assert.True(WindowMananger.getInstance().isWindowShowing("Lua_StartWindow"));
        Assert.Equal("unpacked", File.ReadAllText(Path.Combine(GameCopy.Dir, "save", "assetbundles", "configs", "packed.txt")));

        // The window's table went through setWinTable: its panel and the Lua side took the window's depth.
        LuaWindow win = (LuaWindow)WindowMananger.getInstance().moduleDic["Lua_StartWindow"];
        Assert.Equal((win.windowDepth, win.windowDepth), (((UIPanel)win.getWinTable()["contentPanel"]).depth, lua.lua.DoString<int>("return Lua_StartWindow.depth")));
        // Hidden through WIN_SHOW_HIDE: its Lua close runs and its objects go; opened again with a panel inside
        // its content, that panel is one offsetDepth deeper.
        GameObject shown = (GameObject)win.getWinTable()["windowObj"];
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_StartWindow", WinParam.ACTION_CLOSE));
        Engine.RunFrame();
        Assert.True(shown == null && !lua.lua.DoString<bool>("return Lua_StartWindow.opened"));
        lua.lua.DoString("local open = Lua_StartWindow.open function Lua_StartWindow:open(p, d) open(self, p, d) INNER = UICreate.createGameObject(self.content, 0, 0, 0):AddComponent(typeof(UIPanel)) end");
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_StartWindow", WinParam.ACTION_OPEN));
        Assert.Equal(win.windowDepth + 10, lua.lua.DoString<UIPanel>("return INNER").depth);
    }

    [Fact]
    public void LuaManagerLoadsMainFromAFilePackBindsAndRegistersItsWindows() => GameCopy.Run(MainFromAPack);

    static void MainFromAPack()
    {
        GameCopy.Host(GameCopy.RepoData());
        BuildSceneUtil.buildScene();
        UrlManager.initFixKeyStr();
        AutoUpdateManager.getInstance().init();
        // Resources from the resource folder on disk: file://<data>/assetbundles/lua/main.data, a zip Lua pack.
        SceneData.isMiniPackage = true;
        SceneData.isLuaUnPack = true;
        NoServerUtil.isLocalRes = true;
        SceneData.cdn_server = "file://" + GameCopy.RepoData();
        LuaManager lua = LuaManager.getInstance();
        lua.loadLuaScript();
        // GameEnter's part of the loop: the loader each frame, the timers ("lua collect" → onLuaUpdate) each tick.
        GameCopy.Until(() => lua.isBind, () => { LoadManager.getInstance().OnFrame(0f); FrameTimerManager.getInstance().frameHandle(); });

        Assert.IsType<LuaWindow>(WindowMananger.getInstance().moduleDic["Lua_StartWindow"]);
        // A delegate that DelegateFactory made from a Lua function, called from C#.
        ModelPlayer model = lua.lua.DoString<ModelPlayer>("called = 0 local m = ModelPlayer.New() m._loadCallback = function() called = called + 1 end return m");
        model._loadCallback();
        Assert.Equal(1, lua.lua.DoString<int>("return called"));
    }
}
