using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using LuaInterface;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

/// <summary>
/// The world and its camera: entering the game, loading a map through the loader,
/// map clicks, paths across areas and scenes; the camera rig, its orbit, post-processing and shadows.
/// Each test body runs in its own copy of the game's assemblies (GameCopy.Run), since the world, the
/// camera and their listeners stay registered process-wide.
/// </summary>
public class WorldTests
{
    // ---- the host, the data and the frame loop ----

    /// <summary>
    /// The host's part as the start does it (Android paths in the test's folder, the boot scene) and the Lua side the
    /// code calls: config look-ups over CFG and the tables the actors read.
    /// </summary>
    static LuaState Start(string config)
    {
        Directory.CreateDirectory(Path.Combine(GameCopy.Dir, "Resources"));
        File.Copy(Path.Combine(GameCopy.RepoData(), "Resources", "anyfixKey.txt"), Path.Combine(GameCopy.Dir, "Resources", "anyfixKey.txt"));
        GameCopy.Host(GameCopy.Dir, GameCopy.Dir);
        UrlManager.initFixKeyStr();
        BuildSceneUtil.buildScene();
        LuaState lua = GameCopy.Lua("CFG = { scene = {}, playerHanger = {}, common = { default_mode_path = { arr = { [9] = '1001' } } } } DataCenter = {} " + config
            + GameCopy.Lookups + "function c_isTargetSuit() return true end function LuaGC() end");
        LuaManager.getInstance().isBind = true;  // bound at the start, before entering the game
        return lua;
    }

    /// <summary>A resource file where the loader looks for it (the app's own files on Android).</summary>
    static void Res(string url, byte[] bytes) => GameCopy.Put(GameCopy.Dir + "/assets/" + UrlManager.resName, (url, bytes));

    /// <summary>A map: its navigation file (.mpt) and its scene bundle (any bytes load as a bundle).</summary>
    static void Map(int id, byte[] mpt)
    {
        Res("/maps/s" + id + "/s" + id + ".mpt", mpt);
        Res("/maps/s" + id + "/s" + id + ".ab", new byte[] { 1 });
    }

    /// <summary>Frames as the program runs them: the engine's, and GameEnter's frame work (timers, loader, sockets).</summary>
    static bool Pump(Func<bool> done, int frames = 500)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.RunFrame();
            FrameTimerManager.getInstance().frameHandle();
            LoadManager.getInstance().OnFrame(0);
            ConnectionManager.getInstace().onBagTimer();
            Thread.Sleep(1);
        }
        return done();
    }

    /// <summary>The ground of the loaded map (its terrain layer, 8), which ground clicks hit.</summary>
    static void Ground()
    {
        GameObject ground = new GameObject("terrain");
        ground.layer = 8;
        ground.AddComponent<BoxCollider>().size = new Vector3(1000, 0, 1000);
    }

    // ---- World and scene ----

    [Fact]
    public void EnteringTheGameLoadsTheMapPlacesTheRoleAndMapClicksMoveIt() => GameCopy.Run(EnterGame);

    static void EnterGame()
    {
        Start(@"
CFG.scene[9201] = { scene = 's9201', toward = { 200, 0, 2000 }, camera = { default_pan_angle = 30, default_tilt_angle = 40, default_distance = 20, min_distance = 10, max_distance = 25, nearClipPlane = 0.5, farClipPlane = 80 },
    npc = { { id = 7101, posX = 600, posY = 0, posZ = 600, dir = 90, name = 'smith' } },
    exits = { { id = 9202, posX = 900, posY = 0, posZ = 900, targetPosX = 100, targetPosY = 0, targetPosZ = 100 } },
    jump_point = { { r = 50, posX = 100, posY = 0, posZ = 100, targetX = 300, targetY = 0, targetZ = 100, mid_points = { { 200, 100, 100 } } } } }
CFG.scene[9202] = { scene = 's9202' }");
        Map(9201, GameCopy.Mpt(new[] { 0, 0, 1000, 1 }));
        Map(9202, GameCopy.Mpt(new[] { 0, 0, 1000, 1 }));
        Ground();
        using GameCopy.Server server = new GameCopy.Server();
        RoleData rd = PlayerData.getInstance().data;
        GlobalVar.roleId = rd.roleId = 920101;
        rd.scene_id = 9201;
        rd.px = 200; rd.pz = 500;
        rd.career = 9; rd.spd = 300; rd.hp = rd.maxHp = 100;
        rd.showShadow = false;

        ConfigManager.getInstance().hasLoaded = true;
        ConfigManager.getInstance().loadOtherConfig();   // what Lua calls on entering the game
        Assert.True(GlobalVar.isMapLoading);
        RolePlayer rp = null;
        Assert.True(Pump(() => (rp = ThingUtil.instance.getThingById(rd.roleId) as RolePlayer) != null), "the role is placed once the map has loaded");
        Assert.False(GlobalVar.isMapLoading);
        Assert.NotNull(Scene3DControl.getInstance().mptRes);
        Assert.Equal(new Vector3(200, 0, 500), rp.currentPoint);
        Assert.Equal(90f, rp.direction);                // facing the map's toward point, along +z
        Assert.Equal(0.5f, Camera.main.nearClipPlane);   // the map's camera
        Assert.NotNull(ThingUtil.instance.getThingById(7101) as NpcPlayer);
        Assert.NotNull(ThingUtil.instance.getThingById(50000) as ExitPlayer);
        Assert.NotNull(ThingUtil.instance.getThingById(80001) as JumpPlayer);   // a jump point, then its mid point
        Assert.Equal(200f, ThingUtil.instance.getThingById(80002).currentPoint.x);
        Pump(() => false, 2);
        Assert.Equal(rp.root.transform.position, ContainerUtil.getConainer("camRoot").transform.position);

        // A click on the ground: the role walks there, and the spot is marked.
        Vector3 spot = new Vector3(7, 0, 4);
        Input.mousePosition = Camera.main.WorldToScreenPoint(spot);
        Assert.True(UICamera.Click(GameObject.Find("mapClick")));
        Assert.NotEmpty(rp.walkingPath);
        Vector3 end = rp.walkingPath[rp.walkingPath.Count - 1];
        Assert.Equal(700f, end.x, 0);
        Assert.Equal(400f, end.z, 0);
        Assert.Equal(end.x, ThingUtil.instance.getThingById(MouseClickData.MOUSE_EFFECT_ID).currentPoint.x, 0);

        // Changing the scene drops the old map's things but keeps the role, and loads the new map.
        rd.scene_id = 9202;
        MsgUtil.callFunc("SCENE_CHANGE");
        Assert.Null(ThingUtil.instance.getThingById(7101));
        Assert.Same(rp, ThingUtil.instance.getThingById(rd.roleId));
        Assert.True(Pump(() => !GlobalVar.isMapLoading));
        Assert.Same(MapConfigData.getConfigData(9202), Scene3DControl.getInstance().MapConfig);
    }

    /// <summary>Opens a map as GameWorld does and runs frames until Scene3DControl reports; the error id, or null.</summary>
    static int? Open(int id)
    {
        int? result = null;
        Scene3DControl.getInstance().Open3DScene(id, e => result = e);
        Pump(() => result != null);
        GlobalVar.isMapLoading = false;   // as the world's callback does
        return result;
    }

    [Fact]
    public void MapLoadingReportsProgressOnceAndItsErrors() => GameCopy.Run(MapLoading);

    static void MapLoading()
    {
        Start("CFG.scene[9211] = { scene = 's9211' } CFG.scene[9212] = { scene = 's9212' } CFG.scene[9213] = {}");
        Map(9211, GameCopy.Mpt(new[] { 0, 0, 1000, 1 }));
        Res("/maps/s9212/s9212.mpt", GameCopy.Mpt(new[] { 0, 0, 1000, 1 }));   // no scene bundle
        List<int> bar = new List<int>();
        MsgUtil.addEventListener("WIN_SHOW_HIDE", o => { WinParam p = (WinParam)o; if (p.action == 1) bar.Add(((LoadingScreenData)p.data).curValue); });

        // The loading bar only goes forward, to 98, and the scene is reported after at least a second.
        List<int> calls = new List<int>();
        Scene3DControl.getInstance().Open3DScene(9211, calls.Add);
        Assert.True(Pump(() => calls.Count > 0));
        Assert.True(Time.realtimeSinceStartup >= 1f);
        Assert.Equal(new[] { 0 }, calls);
        Assert.Equal(98, bar[bar.Count - 1]);
        for (int i = 1; i < bar.Count; i++) Assert.True(bar[i] >= bar[i - 1], string.Join(",", bar));
        Assert.Equal(1, Scene3DControl.getInstance().isMapLoading());
        Assert.NotNull(Scene3DControl.getInstance().findPath(new Vector3(100, 0, 100), new Vector3(900, 0, 800)));

        // The same map again is reported at once, without a load.
        Scene3DControl.getInstance().Open3DScene(9211, calls.Add);
        Assert.Equal(new[] { 0, 0 }, calls);

        // A map without a scene, and one whose scene bundle is missing, give error 111500.
        Assert.Equal(111500, Open(9213));
        Assert.Equal(111500, Open(9212));

        // A map dropped while it loads reports nothing: the loads lose their callbacks.
        Scene3DControl.getInstance().Open3DScene(9211, calls.Add);
        Scene3DControl.getInstance().DestoryCurrScene();
        Assert.Equal(-1, Scene3DControl.getInstance().isMapLoading());
        Pump(() => false, 100);
        Assert.Equal(2, calls.Count);
        Assert.Null(Scene3DControl.getInstance().mptRes);
    }

    [Fact]
    public void PathsCrossAreasByJumpsAndTeleports() => GameCopy.Run(AreaPaths);

    static void AreaPaths()
    {
        // Three walkable areas apart: a jump and a teleport lead from 1 to 2, a jump over a mid point from 2 to 3.
        LuaState lua = Start(@"CFG.scene[9221] = { scene = 's9221',
    jump_point = { { r = 50, posX = 900, posY = 0, posZ = 500, targetX = 2100, targetY = 0, targetZ = 500 },
                   { r = 50, posX = 2900, posY = 0, posZ = 500, targetX = 4100, targetY = 0, targetZ = 500, mid_points = { { 3500, 300, 500 } } } },
    teleport_point = { { r = 50, posX = 100, posY = 0, posZ = 900, targetX = 2500, targetY = 0, targetZ = 900, name = 'gate' } } }");
        Map(9221, GameCopy.Mpt(new[] { 0, 0, 1000, 1 }, new[] { 2000, 0, 1000, 2 }, new[] { 4000, 0, 1000, 3 }));
        PlayerData.getInstance().data.scene_id = 9221;
        Assert.Equal(0, Open(9221));

        // The fewest hops, a teleport before a jump of the same length; none within one area or to nowhere.
        List<LinkStruct> route = MapDivider.instance.findPath(1, 3);
        Assert.Equal(new[] { 2, 3 }, route.ConvertAll(l => l.curData));
        Assert.Equal(new[] { 2, 1 }, route.ConvertAll(l => l.type));
        Assert.Null(MapDivider.instance.findPath(1, 1));
        Assert.Null(MapDivider.instance.findPath(3, 1));

        // From Lua: a path from area 2 to area 3 walks to the jump point, over its mid point, then from its landing on.
        lua.DoString(@"path = WorldMapUtil.genPath(2200, 0, 200, 4800, 0, 800)
            ground = WorldMapUtil.getYByXZ(4500, 500).y offMesh = WorldMapUtil.getYByXZ(3500, 500).y");
        List<Vector3> path = lua.DoString<List<Vector3>>("return path");
        Assert.Equal(new Vector3(2200, 0, 200), path[0]);
        int jump = path.IndexOf(new Vector3(2900, 0, 500));
        Assert.True(jump > 0);
        Assert.Equal(new Vector3(3500, 300, 500), path[jump + 1]);
        Assert.Equal(new Vector3(4100, 0, 500), path[jump + 2]);
        Assert.Equal(new Vector3(4800, 0, 800), path[path.Count - 1]);
        Assert.Equal(0f, lua.DoString<float>("return ground"));
        Assert.Equal(-100000f, lua.DoString<float>("return offMesh"));
    }

    [Fact]
    public void MovingToAnotherSceneChainsTheExitsOnTheWay() => GameCopy.Run(SceneRoute);

    static void SceneRoute()
    {
        // 9231 -> 9232 -> 9233, and 9234 reached from nowhere.
        LuaState lua = Start(@"CFG.scene[9231] = { scene = 's9231', exits = { { id = 9232, posX = 900, posY = 0, posZ = 900 } } }
CFG.scene[9232] = { scene = 's9232', exits = { { id = 9231, posX = 100, posY = 0, posZ = 100 }, { id = 9233, posX = 800, posY = 0, posZ = 200 } } }
CFG.scene[9233] = { scene = 's9233', exits = { { id = 9232, posX = 500, posY = 0, posZ = 500 } } }
CFG.scene[9234] = { scene = 's9234' }");
        Map(9231, GameCopy.Mpt(new[] { 0, 0, 1000, 1 }));
        RoleData rd = PlayerData.getInstance().data;
        GlobalVar.roleId = rd.roleId = 923101;
        rd.scene_id = 9231; rd.career = 9; rd.spd = 300; rd.hp = rd.maxHp = 100; rd.showShadow = false;
        Assert.Equal(0, Open(9231));
        RolePlayer rp = new RolePlayer(null);
        rp.data = rd;
        ThingUtil.instance.add(rp);
        rp.setPosPoint(200, 0, 200);

        Assert.Equal(new[] { 9232, 9233 }, WorldMapUtil.findMapPath(9231, 9233));
        Assert.False(WorldMapUtil.canGotoTargetScene(9234));

        // From Lua: walk to the exit to 9232, wait for it, walk to its exit to 9233, wait, walk to the point,
        // then run the given action (built from a Lua table).
        lua.DoString("WorldMapUtil.moveTo(9233, 300, 0, 400, 0, 0, WorldMapUtil.genArriveActionVo({ type = 1, npcId = 7 }), 0)");
        Vector3 end = rp.walkingPath[rp.walkingPath.Count - 1];
        Assert.Equal(new Vector3(900, 0, 900), end);
        List<string> chain = new List<string>();
        for (ArriveActionVo a = rp.actionVo; a != null; a = a.next) chain.Add(a.GetType().Name);
        Assert.Equal(new[] { "WaitArriveAction", "MoveArriveAction", "WaitArriveAction", "MoveArriveAction", "TalkArriveAction" }, chain);
        Func<ArriveActionVo, object> x = a => a.GetType().GetField("posX").GetValue(a);   // the actions are internal
        Assert.Equal(800f, x(rp.actionVo.next));
        Assert.Equal(300f, x(rp.actionVo.next.next.next));
    }

    // ---- Camera ----

    /// <summary>The main camera's place relative to the point it looks at.</summary>
    static Vector3 View() => Camera.main.transform.position - Camera.main.transform.parent.position - Vector3.up;

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void CameraFollowsTheRoleAndTurnsAndZoomsWithinItsLimits() => GameCopy.Run(CameraFollow);

    static void CameraFollow()
    {
        LuaState lua = Start("");
        GlobalVar.initGameWord();
        GameObject hero = new GameObject("hero");
        hero.transform.position = new Vector3(10, 0, 20);
        CameraControl.Instance.SetFollowTarget(hero.transform);
        Assert.Equal(hero.transform.position, ContainerUtil.getConainer("camRoot").transform.position);

        // From Lua: pan 90, tilt 30, 20 away (limits 10 to 25), at once.
        lua.DoString("CameraControl.Instance:updateToValue(0.3, 60, 90, 30, 20, 10, 25, true)");
        Near(new Vector3(-20 * Mathf.Cos(30 * Mathf.Deg2Rad), 20 * Mathf.Sin(30 * Mathf.Deg2Rad), 0), View());

        // The rig follows the role, raised by the offset the game sets.
        MsgUtil.callFunc("CAM_MOVE_Y", "2");
        hero.transform.position = new Vector3(15, 0, 20);
        Pump(() => false, 2);
        Assert.Equal(new Vector3(15, 2, 20), ContainerUtil.getConainer("camRoot").transform.position);

        // Turning and zooming ease over the frames; the tilt (20 to 60) and the distance are kept in their limits,
        // and 9999 leaves the pan as it is.
        lua.DoString("CameraControl.Instance:rotCamTo(9999, 75, 40)");
        Pump(() => false, 1);
        Assert.True(View().y < 24 * Mathf.Sin(60 * Mathf.Deg2Rad));
        Pump(() => false, 200);
        Near(new Vector3(-25 * Mathf.Cos(60 * Mathf.Deg2Rad), 25 * Mathf.Sin(60 * Mathf.Deg2Rad), 0), View());

        // A wall between the role and the camera: the camera comes in front of it (or turns to a clear side).
        GameObject wall = new GameObject("wall");
        wall.layer = 8;
        wall.AddComponent<BoxCollider>().size = new Vector3(1, 40, 40);
        wall.transform.position = new Vector3(5, 10, 20);
        Pump(() => false, 100);
        Vector3 lookAt = Camera.main.transform.parent.position + Vector3.up;
        Assert.False(Physics.Raycast(lookAt, View(), View().magnitude, 256));
        Assert.True(View().magnitude < 25 || Mathf.Abs(View().z) > 1);

        // Not following: the rig stays.
        CameraControl.Instance.SetFollowTarget(null);
        hero.transform.position = new Vector3(30, 0, 20);
        Pump(() => false, 2);
        Assert.Equal(new Vector3(15, 2, 20), ContainerUtil.getConainer("camRoot").transform.position);
    }

    [Fact]
    public void DraggingTurnsTheCameraAndPinchingZoomsIt() => GameCopy.Run(CameraTouch);

    static void CameraTouch()
    {
        Start("");
        GlobalVar.initGameWord();
        CameraControl.Instance.SetFollowTarget(new GameObject("hero").transform);
        CameraControl.Instance.updateToValue(0.3f, 60, 90, 30, 20, 10, 25, true);
        CameraViewHandle view = CameraControl.Instance.cameraViewHandle;
        Action<Touch[]> touch = t => { Input.touches = t; Pump(() => false, 1); };
        Func<int, float, TouchPhase, Touch> finger = (id, x, phase) => new Touch { fingerId = id, position = new Vector2(x, 300), phase = phase };

        // One finger 50 pixels right: 5 pixels a degree.
        touch(new[] { finger(1, 600, TouchPhase.Began) });
        touch(new[] { finger(1, 650, TouchPhase.Moved) });
        touch(new[] { finger(1, 650, TouchPhase.Ended) });
        Assert.Equal(100f, view.panAngle, 3);

        // Two fingers 60 pixels further apart than when they started moving: 30 pixels a unit closer.
        touch(new[] { finger(1, 500, TouchPhase.Began), finger(2, 700, TouchPhase.Began) });
        touch(new[] { finger(1, 470, TouchPhase.Moved), finger(2, 730, TouchPhase.Moved) });
        touch(new[] { finger(1, 440, TouchPhase.Moved), finger(2, 760, TouchPhase.Moved) });
        Assert.Equal(18f, view.distance, 3);
        Input.touches = new Touch[0];
    }

    [Fact]
    public void BloomProfileIsLoadedOnAndItsChargeGivenBackOff() => GameCopy.Run(CameraProfile);

    static void CameraProfile()
    {
        Start("");
        Res("/shader/bloomfx.ab", new byte[] { 1 });
        GlobalVar.initGameWord();
        MsgUtil.callFunc("BLOOM_ON", "bloomfx");
        PostProcessingBehaviour post = null;
        Assert.True(Pump(() => (post = Camera.main.GetComponent<PostProcessingBehaviour>()) != null && post.profile != null));
        Assert.True(post.enabled);
        Assert.Equal("bloomfx", post.profile.name);

        MsgUtil.callFunc("BLOOM_OFF");
        Assert.False(post.enabled);
        Assert.Null(post.profile);
        // The shader bundle stays loaded, but the camera's charge on it is given back (it has no public count).
        LoadParam res = LoadManager.getInstance().getResource("/shader/bloomfx.ab", "probe");
        LoadManager.getInstance().returnResource(res, "probe");
        Assert.Empty((Dictionary<string, int>)typeof(LoadParam).GetField("reference", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(res));
    }

    [Fact]
    public void ShadowsFollowTheRigOnlyWhileOn() => GameCopy.Run(Shadows);

    static void Shadows()
    {
        Start("CFG.common.shadow_cam_pos = { arr = { 0, 10, -10 } }");
        GlobalVar.initGameWord();   // shadows start on
        Camera shadowCam = ContainerUtil.getConainer("camRoot").transform.Find("shadowCam").GetComponent<Camera>();
        Assert.True(shadowCam.enabled);
        Assert.Same(ShadowMananger.instance.rTexture, shadowCam.targetTexture);
        Assert.Equal(ShadowMananger.instance.shadowLayer, shadowCam.cullingMask);

        // The shadow projection moves with the rig.
        CameraControl.Instance.SetFollowTarget(5, 0, 0, true);
        Matrix4x4 at5 = ShadowMananger.instance.matVP;
        CameraControl.Instance.SetFollowTarget(15, 0, 0, true);
        Assert.NotEqual(at5, ShadowMananger.instance.matVP);
        Near(at5.MultiplyPoint(new Vector3(5, 0, 0)), ShadowMananger.instance.matVP.MultiplyPoint(new Vector3(15, 0, 0)));

        // Off: the camera stops, and neither moving nor the shadow-camera tuning reaches it.
        MsgUtil.callFunc("SHADOW_OFF");
        Assert.False(shadowCam.enabled);
        Matrix4x4 off = ShadowMananger.instance.matVP;
        Vector3 place = shadowCam.transform.localPosition;
        CameraControl.Instance.SetFollowTarget(25, 0, 0, true);
        MsgUtil.callFunc("SHADOW_CAM_X", "7");
        Assert.Equal(off, ShadowMananger.instance.matVP);
        Assert.Equal(place, shadowCam.transform.localPosition);

        // On again: the same camera, tuned by the game.
        MsgUtil.callFunc("SHADOW_ON");
        MsgUtil.callFunc("SHADOW_CAM_X", "7");
        Assert.True(shadowCam.enabled);
        Assert.Equal(7f, shadowCam.transform.localPosition.x);
        Assert.Single(ContainerUtil.getConainer("camRoot").GetComponentsInChildren<Camera>(true), c => c.name == "shadowCam");
    }

    [Fact]
    public void PostEffectsSwitchOnAndOffOnTheInterfaceCamera() => GameCopy.Run(PostEffects);

    static void PostEffects()
    {
        Start("");
        PostEffectManager.getInstance().init();   // as the start does after the update
        GameObject cam = ContainerUtil.getConainer("Camera");
        MsgUtil.callFunc("ADD_POST_EFFECT", (int)Enum_Post_Effect_Type.Bloom);
        BloomEffect bloom = cam.GetComponent<BloomEffect>();
        Assert.True(bloom.enabled);
        MsgUtil.callFunc("REMOVE_POST_EFFECT", (int)Enum_Post_Effect_Type.Bloom);
        Assert.False(bloom.enabled);
        MsgUtil.callFunc("ADD_POST_EFFECT", 1);
        Assert.Same(bloom, cam.GetComponent<BloomEffect>());   // the same effect again
        Assert.True(bloom.enabled);
        Assert.Null(cam.GetComponent<WaterWaveEffect>());

        MsgUtil.callFunc("ADD_POST_EFFECT", (int)Enum_Post_Effect_Type.WaterWave);
        Assert.True(cam.GetComponent<WaterWaveEffect>().enabled);
        MsgUtil.callFunc("REMOVE_POST_EFFECT", 2);
        Assert.False(cam.GetComponent<WaterWaveEffect>().enabled);
        Assert.True(bloom.enabled);
    }
}
