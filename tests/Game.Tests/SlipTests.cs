/*
 * Regression tests across the game's subsystems, each run in its own GameCopy. Start builds the
 * boot scene and a Lua state with config stubs, and the tests read those values back through the
 * C# code. Role and Monster register actors with ThingUtil, and DataFile puts placeholder bundles
 * where the stubbed configs point. Pump drives LoadManager and the engine frame by frame until a
 * condition holds. Each test then calls one piece of code directly and asserts on the resulting
 * state.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>Tests of slips mended in the code, grouped by the part they sit in. Each runs in its own copy of the
/// game (GameCopy).</summary>
public class SlipTests
{
    /// <summary>The boot scene, the resource folder's name the start sets, and the Lua side the code calls: config
    /// look-ups over CFG and the thing table generator, as LuaManager's state.</summary>
    static LuaState Start()
    {
        BuildSceneUtil.buildScene();
        UrlManager.resName = "slips-resource";
        // The jump_acts array is empty with an __index metamethod, so every read misses and is
        // recorded: reading arr[2] sets JUMP_ASKED[2] and yields 102. scene[9131] feeds the
        // map-config test, slipfx the stretched-effect test, and the playerHanger entries point
        // model files at SLIP_DIR.
        return GameCopy.Lua("SLIP_DIR = '" + GameCopy.Dir + "'" + @"
CFG = { common = {}, scene = {}, effect = {}, playerHanger = {} }
CFG.common.default_mode_path = { arr = { [9] = '913101' } }
CFG.common.jump_act_len = { value = 2 }
JUMP_ASKED = {}
CFG.common.jump_acts = { arr = setmetatable({}, { __index = function(t, k) JUMP_ASKED[k] = true return 100 + k end }) }
CFG.loadingTips = { tips = { 'the only tip' } }
CFG.scene[9131] = { tempWall = { { id = 5, type = 1, minH = 0, maxH = 100, leftX = 0, leftY = 0, rightX = 100, rightY = 0, effect = 'fire_wall' } },
    jump_point = { { r = 10, posX = 0, posY = 0, posZ = 0, targetX = 100, targetY = 0, targetZ = 0, hideEffect = 'start|end' } } }
CFG.effect.slipfx = { type = 2, inLua = 0, base_len = 100, path = 'slipfx', floder = SLIP_DIR, limit_num = 5, time = 90 } -- stretched from caster to target
CFG.playerHanger[913101] = { floder = SLIP_DIR } -- the role's model
CFG.playerHanger[913170] = { floder = SLIP_DIR, fileName = '913170', modelName = '913170' } -- a pet
CFG.playerHanger[913180] = { floder = SLIP_DIR, fileName = '913180', modelName = '913180' } -- a wing
function c_isTargetSuit(id, isAuto) return true end
" + GameCopy.Lookups, bind: false);
    }

    /// <summary>Windows: labels need the default font.</summary>
    static void Ui() => MyUISettings.instance.setFontStyle(MyUISettings.defaultFontName, new GameObject("font").AddComponent<UIFont>());

    static RolePlayer Role(long id)
    {
        RolePlayer rp = new RolePlayer(null);
        RoleData rd = new RoleData();
        rd.roleId = id;
        // Career 9 matches the key 9 in CFG.common.default_mode_path, whose '913101' has a
        // playerHanger entry in SLIP_DIR.
        rd.career = 9;
        rd.spd = 300;
        rd.hp = 100;
        rd.showShadow = false; // the shadow's atlas would be loaded from the resource server
        rp.data = rd;
        // The role is registered with ThingUtil so that code looking things up by id can reach it.
        ThingUtil.instance.add(rp);
        return rp;
    }

    static AnimalPlayer Monster(long id, float x, float y, float z)
    {
        MonsterData d = new MonsterData(id, 9130);
        d.roleId = id;
        d.kind = AnKind.MONSTER;
        d.hp = 100;
        d.showShadow = false;
        // py is the height: a monster made at (0, 300, 0) stands 300 above the origin.
        d.px = x; d.py = y; d.pz = z;
        return ThingUtil.instance.addAnimal(d);
    }

    /// <summary>A file for the loader (any bytes load as a placeholder bundle).</summary>
    static string DataFile(string name) => GameCopy.Put(GameCopy.Dir, (name, new byte[] { 1 })) + "/" + name;

    /// <summary>Runs the loader and the engine's frames until done (a file load finishes on another thread).</summary>
    static bool Pump(System.Func<bool> done)
    {
        // Each pass runs one loader frame and one engine frame and then sleeps 2 ms, for at most
        // 500 passes; the final done() lets callers assert that the condition was met rather than
        // timed out.
        for (int i = 0; i < 500 && !done(); i++)
        {
            LoadManager.getInstance().OnFrame();
            Engine.RunFrame();
            System.Threading.Thread.Sleep(2);
        }
        return done();
    }

    // ---- Loader queue ----

    [Fact]
    public void ConfigNotDecodedFromBytesLoadsAsABundle() => GameCopy.Run(ConfigAsBundle);

    static void ConfigAsBundle()
    {
        Start();
        ConfigLoadParam p = new ConfigLoadParam();
        p.url = "/configs/loadingTips.web";
        p.initByBytes(new byte[] { 1, 2, 3 });
        // The request is for a config file whose bytes are a single placeholder byte.
        LoadRequest lr = new LoadRequest(DataFile("loadingTips.web"), GlobalVar.FILE_CONFIG, 0, true, false);
        lr.startLoad();
        // A www object after startLoad shows the file went through the bundle load.
        Assert.NotNull(lr.wwwObj);
    }

    // ---- Configs ----

    [Fact]
    public void MapConfigReadsStringFieldsAsStrings() => GameCopy.Run(MapConfigStrings);

    static void MapConfigStrings()
    {
        Start();
        // 9131 is the CFG.scene key set in Start; the wall's effect must come back as the string
        // 'fire_wall'.
        MapConfigData map = MapConfigData.getConfigData(9131);
        Assert.Equal("fire_wall", map.wallList[0].effect);
        // hideEffect 'start|end' sets the start and end flags and leaves the middle one off.
        Assert.True(map.jumpList[0].hideStart);
        Assert.True(map.jumpList[0].hideEnd);
        Assert.False(map.jumpList[0].hideMid);
    }

    // ---- Lua runtime ----

    [Fact]
    public void LuaSetPlayerStateKeepsNoMoveSpeedApartFromJoyMove() => GameCopy.Run(LuaPlayerState);

    static void LuaPlayerState()
    {
        LuaState lua = Start();
        RolePlayer rp = Role(9130002);
        // setPlayerState is expected to act on the role whose id is GlobalVar.roleId, which is why
        // that role is set first.
        GlobalVar.roleId = rp.data.roleId;
        // With every can-flag true and noMoveSpeed false, MOVE is expected to be open and
        // CHANGE_POS to stay locked.
        LuaUtil.setPlayerState(lua.DoString<LuaTable>("return { isOn = true, state = 2, canMove = true, canFight = true, canRush = true, canJump = true, canChangeAction = true, canJoyMove = true, noMoveSpeed = false, lastTime = -1 }"));
        Assert.True(rp.ac.getCanDoAction(ActionLockConfig.MOVE));
        Assert.False(rp.ac.getCanDoAction(ActionLockConfig.CHANGE_POS));
    }

    // ---- Events and timers ----

    [Fact]
    public void DelayManagerSkipsARemovedCallback() => GameCopy.Run(DelayRemoved);

    static void DelayRemoved()
    {
        Start();
        List<string> calls = new List<string>();
        VoidCallback a = () => calls.Add("a");
        VoidCallback b = () => calls.Add("b");
        // Both callbacks are added with the same delay of 1; the removal names a as well as the
        // delay, so b must stay.
        DelayManager.getInstance().addDelayCall(1, a);
        DelayManager.getInstance().addDelayCall(1, b);
        DelayManager.getInstance().removeDelayCall(1, a);
        // Up to 5 rounds of an engine frame followed by frameHandle, stopping once b has run;
        // calls must then hold b alone.
        for (int i = 0; i < 5 && !calls.Contains("b"); i++) { Engine.RunFrame(); FrameTimerManager.getInstance().frameHandle(); }
        Assert.Equal(new[] { "b" }, calls);
    }

    // ---- Windows ----

    [Fact]
    public void LaBaWindowKeepsItsName() => GameCopy.Run(LaBaName);

    static void LaBaName()
    {
        Start();
        Ui();
        LaBaWindow w = new GameObject("LaBaWindow").AddComponent<LaBaWindow>();
        // One engine frame runs before winName is read.
        Engine.RunFrame();
        Assert.Equal("LaBaWindow", w.winName);
    }

    [Fact]
    public void LoadingScreenShowsATipFromTheOneBasedList() => GameCopy.Run(LoadingTip);

    static void LoadingTip()
    {
        Start();
        Ui();
        GameObject go = new GameObject("LoadingScreenWindow");
        LoadingScreenWindow w = go.AddComponent<LoadingScreenWindow>();
        Engine.RunFrame();
        // The only tip in CFG.loadingTips sits at Lua index 1; one of the labels must show it.
        w.setShowData(LoadingScreenData.getData(100, 30, "{0}%", LoadingScreenData.LOADING_NOR));
        Assert.Contains(go.GetComponentsInChildren<UILabel>(true), l => l.text == "the only tip");
    }

    // ---- Server message handlers ----

    [Fact]
    public void PetWingChangeDressesThePet() => GameCopy.Run(PetWing);

    static void PetWing()
    {
        Start();
        DataFile("913170.web");
        // The pet's and the wing's model files are placed in SLIP_DIR, named after their
        // playerHanger ids.
        string wingUrl = DataFile("913180.web");
        UsData ud = new UsData();
        // pet_id on the owner and master_id on the pet link the two things together.
        ud.roleId = 9130030; ud.career = 9; ud.hp = 100; ud.showShadow = false; ud.pet_id = 9130031;
        ThingUtil.instance.addUser(ud);
        PetData pd = new PetData(1);
        pd.roleId = 9130031; pd.master_id = ud.roleId; pd.beast_id = 913170; pd.hp = 100;
        pd.showShadow = false; pd.mustShow = true; pd.noDelay = true;
        AnimalPlayer pet = ThingUtil.instance.addPet(pd);
        // One frame step with 0.02 s, then pumping until the pet's avatar has loaded, so the wing
        // change applies to a pet that is already dressed.
        pet.frameScript(0.02f);
        Assert.True(Pump(() => pet.avatar != null));
        // The server's message as the connection hands it on, to ThingProxy's handler.
        ProxyManager.getInstance().initProxy();
        // ser_wing 913180 is the playerHanger key of the wing, whose file DataFile placed as
        // 913180.web.
        GameCopy.Packet(80400208, new Proto.Proto80400208 { role_id = ud.roleId, update_type = 26, ser_wing = 913180 });
        Assert.True(Pump(() => LoadManager.getInstance().hasResource(wingUrl)), "the pet's wing model is loaded");
    }

    // ---- World and scene ----

    [Fact]
    public void ClickMarkerIsMadeOnceAndReused() => GameCopy.Run(ClickMarker);

    static void ClickMarker()
    {
        Start();
        // The ground click that leads here needs a terrain collider under the mouse and a navmesh path, so the
        // marker step is called by itself.
        System.Reflection.MethodInfo show = typeof(GameWorld).GetMethod("showMouseClickEffect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        GameWorld world = new GameWorld();
        show.Invoke(world, new object[] { 100f, 0f, 100f });
        ThingPlayer first = ThingUtil.instance.getThingById(MouseClickData.MOUSE_EFFECT_ID);
        show.Invoke(world, new object[] { 300f, 0f, 300f });
        ThingPlayer second = ThingUtil.instance.getThingById(MouseClickData.MOUSE_EFFECT_ID);
        Assert.NotNull(first);
        // The second click at (300, 0, 300) must reuse the marker made by the first and move it
        // there, not create another under MOUSE_EFFECT_ID.
        Assert.Same(first, second);
        Assert.Equal(300f, second.currentPoint.x);
    }

    // ---- Actors ----

    [Fact]
    public void RoleStopsMoveNearTheLastSentPointWithoutRecursing() => GameCopy.Run(RoleStops);

    static void RoleStops()
    {
        Start();
        RolePlayer rp = Role(9130001);
        // A short step toward a point 3 away: the point is sent to the server and stays within 5 of the role.
        rp.walking(new List<Vector3> { new Vector3(3, 0, 0) });
        // The role is put in the FIND_PATH action state before the frames run.
        rp.ac.setActionState(ActionLockConfig.FIND_PATH, true, true, true, true, true, true, false);
        RolePlayer.SEND_PATH_LEN = rp.SEND_PATH_INTERVAL = 0.15f; // the path sent each 0.15 s
        while (Time.realtimeSinceStartup < 0.2f) Engine.RunFrame();
        // The frames ran until more than 0.2 s of real time had passed, longer than one 0.15 s
        // send interval, so this step has a path point to send.
        rp.frameScript(0.001f);
        MsgUtil.callFunc("PLAYER_STOP_WALK");
        // PLAYER_STOP_WALK must empty walkingPath and return.
        Assert.Empty(rp.walkingPath);
    }

    [Fact]
    public void JumpToATransformVariesTheJumpAnimation() => GameCopy.Run(JumpAnimations);

    static void JumpAnimations()
    {
        LuaState lua = Start();
        RolePlayer rp = Role(9130003);
        GameObject pad = new GameObject("jump pad");
        // The jump is cancelled between the two jumps so that the second can start.
        rp.jumpTo(pad.transform, 0);
        rp.cancelJumpAndRushActions();
        rp.jumpTo(pad.transform, 0);
        // Two jumps in a row take both animation sets, as the Vector3 overload does.
        Assert.True(lua.DoString<bool>("return JUMP_ASKED[1] and JUMP_ASKED[2]"));
    }

    // ---- Combat ----

    [Fact]
    public void AttackAreasMeasureOnTheGroundPlane() => GameCopy.Run(AttackAreas);

    static void AttackAreas()
    {
        Start();
        RolePlayer rp = Role(9130004);
        rp.direction = 90; // facing +z
        Monster(9130010, 0, 0, 300); Monster(9130011, 0, 300, 0); // far, above
        Monster(9130012, 0, 0, -80); Monster(9130013, 0, 0, 60);  // behind, ahead
        List<int> kinds = new List<int> { AnKind.MONSTER };
        // Range centred on the role at (0, 0): the monster 300 straight up is measured on x and z
        // and is found at distance 0, while the one 300 along z is out.
        List<long> range = rp.fightControl.getAttacksByRange(new Vector2(0, 0), 100, 10, false, kinds);
        List<long> fan = rp.fightControl.getAttacksByFan(new Vector2(0, 0), 90, 100, 45, 10, false, kinds);
        List<long> line = rp.fightControl.getAttacksByLine(rp, 100, 500, 10, false, kinds);
        Assert.Contains(9130011L, range);
        Assert.DoesNotContain(9130010L, range);
        Assert.Contains(9130013L, fan);
        // The fan is aimed along the role's facing: the monster 60 ahead is in it and the one 80
        // behind is not.
        Assert.DoesNotContain(9130012L, fan);
        Assert.Contains(9130013L, line);
        // The line starts at the role and takes the monster 60 ahead while leaving out the one 300
        // ahead.
        Assert.DoesNotContain(9130010L, line);
    }

    [Fact]
    public void StretchedEffectSpansTheGroundDistance() => GameCopy.Run(StretchedEffect);

    static void StretchedEffect()
    {
        Start();
        DataFile("slipfx.web");
        // Caster at the origin and target 400 along z, the same ground distance the effect must
        // span.
        AnimalPlayer self = Monster(9130020, 0, 0, 0), target = Monster(9130021, 0, 0, 400);
        EffectManager.getInstance().playActionEffect(self, "slipfx", 0, 0, 0, target);
        // frameStartTime is set to the current real time before the collected effects are played.
        GlobalVar.frameStartTime = Time.realtimeSinceStartup;
        EffectManager.getInstance().playCollectedEffect();
        Transform fx = null;
        // The effect appears under the Thing container once its bundle has loaded and it is
        // active.
        Assert.True(Pump(() => (fx = ContainerUtil.getConainer("Thing").transform.Find("slipfx")) != null && fx.gameObject.activeInHierarchy));
        // 400 apart on the ground with a base length of 100.
        Assert.Equal(4f, fx.localScale.z, 3);
    }
}
