using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LuaInterface;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// The server message handlers (ProxyManager's proxies) and the scene's actors, on a navmesh scene, driven by
/// the frame loop. Each case runs in its own copy of the game's assemblies (this one included), so the
/// singletons, the event bus, the engine loop and the config caches start empty for it.
/// </summary>
public class ActorTests
{
    /// <summary>Runs the body in a fresh copy of the game. MsgUtil logs an exception in a listener and goes on, so the
    /// log is read too: such an exception fails the case.</summary>
    static void Isolated(Action body)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { GameCopy.Run(body); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("listener exception", log.ToString());
    }

    const long ME = 1001;
    const int SCENE = 10102, AREAS = 10105;

    /// <summary>The Lua side the actors call: config look-ups over CFG (ints give a number or 0), the thing
    /// table generator, DataCenter, and the few c_* functions these paths call.</summary>
    const string Lua = @"
CFG = { common = {}, buff = {}, monster = {}, item = {}, comount_config = {} }
local model = { floder = DIR, fileName = '5001', modelName = '5001', hang = 'seat', hang1 = 'seat1', hang2 = 'seat2' }
CFG.playerHanger = { [1001] = { floder = DIR }, [5001] = model, [7001] = model, [7002] = model }   -- role, monster, pet, mount
CFG.common.default_mode_path = { arr = { '1001' } }
CFG.common.default_mode_id = { arr = { '1001' } }
CFG.common.move_time = { value = 150 }
CFG.common.jump_act_len = { value = 2 }
CFG.common.map_jump_speed = { value = 600 }
CFG.common.map_jump_acc = { value = 700 }
CFG.common.pick_range = { value = 100 }
CFG.monster[5001] = { jid = '5001' }
CFG.monster[6001] = { jid = '5001' }
CFG.item[301] = { name = 'gem', type = 1, drop_model = '5001' }
CFG.comount_config[3] = model
CFG.buff[7] = { canMove = 0 }
-- 10102: a portal in the upper right corner
CFG.scene = { [10102] = { name = 'test map', teleport_point = { { r = 30, posX = 250, posY = 0, posZ = 250, targetX = 50, targetY = 0, targetZ = 150 } } },
    [10103] = { name = 'next map' }, [10106] = { name = 'high map', level = 99 } }
-- 10104: a wall across the lower corridor, a jump point at its end up to the upper corridor, two exits along it
-- (the first to a map above the role's level), an NPC, two scene effects and a safe area marked by two more
CFG.scene[10104] = { tempWall = { { id = 1, type = 0, minH = -100, maxH = 100, leftX = 150, leftY = 0, rightX = 150, rightY = 100 } },
    jump_point = { { r = 30, posX = 250, posY = 0, posZ = 50, targetX = 250, targetY = 0, targetZ = 250 } },
    exits = { { id = 10106, posX = 150, posY = 0, posZ = 290, targetPosX = 1, targetPosY = 0, targetPosZ = 1 },
              { id = 10103, posX = 20, posY = 0, posZ = 250, targetPosX = 10, targetPosY = 0, targetPosZ = 20 } },
    npc = { { id = 6001, posX = 60, posY = 0, posZ = 290, dir = 45 } },
    sceneEffect = { { posX = 10, effectFile = 'fog', effectName = 'fog' }, { posX = 20, effectFile = 'fog', effectName = 'fog' } },
    safe_area = { { center = { 150, 0, 150 }, r = 50, effectNum = 2 } } }
-- 10105 (one area per column): a jump from the left column to the middle one, a portal from there to the right one
CFG.scene[10105] = { jump_point = { { r = 30, posX = 50, posY = 0, posZ = 50, targetX = 150, targetY = 0, targetZ = 50 } },
    teleport_point = { { r = 30, posX = 150, posY = 0, posZ = 250, targetX = 250, targetY = 0, targetZ = 250 } } }
DataCenter = { moveTest = false }
function c_isTargetSuit(id, isAuto) return true end
function c_getFairyPickUpRage(t) return 0 end
function c_getBagEmptySize(b) return 10 end
function c_hookCurMonsterTarget(id, b) end
function setMyPos(x, y, z, dir) end
function c_clearExcutingTaskId() end
" + GameCopy.Lookups;

    /// <summary>The boot scene, the Lua side, a navmesh scene (a 300x300 floor of 100-unit squares with the
    /// middle one missing) and the own role as the login message and GameWorld.onSceneLoaded make it; with bind, every
    /// wrap is registered.</summary>
    static RolePlayer World(float x = 50, float z = 50, int scene = SCENE, bool bind = false)
    {
        BuildSceneUtil.buildScene();
        var configs = (Dictionary<string, IConfigDataBase>)typeof(ConfigManager).GetField("configs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ConfigManager.getInstance());
        configs["bodily"] = new BodilyConfigData { configs = new Dictionary<string, BodilyConfigStruct>() };   // first configs: model sizes,
        configs["sound"] = new SoundConfigData { configs = new Dictionary<string, SoundStruct>() };              // sounds (none here)
        GameCopy.Lua("DIR = '" + Models() + "'" + Lua, bind);
        Scene3DControl.getInstance().mptRes = new MptLoadParam();
        Scene3DControl.getInstance().mptRes.initByBytes(GameCopy.Mpt(GameCopy.Floor(scene == AREAS)));
        AudioManager.init();                      // as GameWorld.init does
        UrlManager.resName = "actor-tests-res";   // a resource name none of these loads holds: a failed load is not retried
        ProxyManager.getInstance().initProxy();
        // GameWorld.onEnterGame ranks the things by distance every 0.3 s: the nearest are shown.
        FrameTimerManager.getInstance().add("checkDis", 0.3f, v => PlayerData.getInstance().thingSortData.sortThing(), -1, null, 10);

        Proto80400101 login = new Proto80400101 { role_id = ME, name = "me", career = 1, scene_id = scene, speed = 300, blood = 100, max_blood = 100 };
        login.coord.pixel_x = (int)x;
        login.coord.pixel_z = (int)z;
        PlayerData.getInstance().initData(new MsgPacket { data = ProtobufNet.Serialize(login) });
        RoleData rd = PlayerData.getInstance().data;
        rd.showShadow = false;
        RolePlayer rp = new RolePlayer(null);
        rp.data = rd;
        ThingUtil.instance.add(rp);
        return rp;
    }

    /// <summary>The models' folder: any bytes load as a placeholder bundle.</summary>
    static string Models()
    {
        string dir = GameCopy.NewDir();
        foreach (string m in new[] { "1001", "5001" }) File.WriteAllBytes(Path.Combine(dir, m + ".web"), new byte[] { 1 });
        return dir;
    }

    /// <summary>Frames as the game runs them: the engine's loop, GameEnter.FixedUpdate's frame timers (which
    /// run every thing's frameScript) and GameEnter.Update's loader and sockets.</summary>
    static void Frames(int n, Func<bool> until = null)
    {
        for (int i = 0; i < n && (until == null || !until()); i++)
        {
            Engine.RunFrame();
            FrameTimerManager.getInstance().frameHandle();
            LoadManager.getInstance().OnFrame(0);
            ConnectionManager.getInstace().onBagTimer();
            System.Threading.Thread.Sleep(1);
        }
    }

    static ProtoCoord At(float x, float z) => new ProtoCoord { pixel_x = (int)x, pixel_z = (int)z };

    static float Ground(ThingPlayer a, ThingPlayer b) => Vector2.Distance(new Vector2(a.currentPoint.x, a.currentPoint.z), new Vector2(b.currentPoint.x, b.currentPoint.z));

    static Proto80400102 User(long id, float x, float z)
    {
        Proto80400102 u = new Proto80400102 { role_id = id, name = "u" + id, career = 1, speed = 300, blood = 100, max_blood = 100, scene_id = SCENE };
        u.coord = At(x, z);
        return u;
    }

    // ---- Server message handlers ----

    [Fact]
    public void ThingPacketsAddMoveAndRemoveThings() => Isolated(ThingPackets);

    static void ThingPackets()
    {
        RolePlayer rp = World();
        // From the server's socket, through Connection, to ThingProxy (the later packets go on as Connection hands them).
        GameCopy.Server server = new GameCopy.Server();
        Proto80400111 enter = new Proto80400111 { ai_id = 7001, ai_sort = 5001, speed = 200, max_blood = 50, ai_blood = 50, scene_id = SCENE };
        enter.coord = At(250, 50);
        server.Send(80400111, enter);
        Frames(1000, () => ThingUtil.instance.getThingById(7001) != null);
        AnimalPlayer m = ThingUtil.instance.getThingById(7001) as AnimalPlayer;
        Assert.Equal(AnKind.MONSTER, m.data.kind);
        Assert.Equal(new Vector3(250, 0, 50), m.currentPoint);
        enter.coord = At(0, 0);
        GameCopy.Packet(80400111, enter);                                  // already there: not placed again
        Assert.Same(m, ThingUtil.instance.getThingById(7001));
        Assert.Equal(250f, m.currentPoint.x);

        Proto80400105 move = new Proto80400105 { mover_id = 7001 };
        move.step_list.Add(At(250, 250));
        GameCopy.Packet(80400105, move);
        Frames(200, () => m.walkingPath.Count == 0);
        Assert.Equal(new Vector3(250, 0, 250), m.currentPoint);
        GameCopy.Packet(80400105, new Proto80400105 { mover_id = 7001, toward = 90 });   // no steps: a turn in place
        Assert.Equal(90f, m.direction);
        move.mover_id = ME;                                       // the own role's echo is not applied
        GameCopy.Packet(80400105, move);
        Assert.Empty(rp.walkingPath);

        // Another player and its pet: the pet is linked to its master, and leaves with it.
        GameCopy.Packet(80400102, User(8001, 50, 250));
        GameCopy.Packet(80400103, new Proto80400103 { beast_id = 8002, type = 0, master_id = 8001, beast_sort = 7001, beast_speed = 300, location = At(60, 250) });
        UserPlayer u = ThingUtil.instance.getThingById(8001) as UserPlayer;
        Assert.IsType<Pet>(ThingUtil.instance.getThingById(8002));
        Assert.Equal(8002, u.usData.pet_id);
        // A state message mounts it (the mount's model loads under it) and dismounts it.
        Frames(1000, () => u.avatar != null);
        GameCopy.Packet(80400208, new Proto80400208 { role_id = 8001, update_type = 1, value = 7002 });
        Frames(1000, () => u.isMountLoaded());
        Assert.Equal(MountPlayer.ACTION_ON_MOUNT, u.getRideState());
        Assert.True(u.isMountLoaded());
        GameCopy.Packet(80400208, new Proto80400208 { role_id = 8001, update_type = 1, value = 0 });
        Assert.Equal(MountPlayer.ACTION_ON_START, u.getRideState());
        GameCopy.Packet(80400104, new Proto80400104 { mover_id = 8001 });
        Assert.Null(ThingUtil.instance.getThingById(8001));
        Assert.Null(ThingUtil.instance.getThingById(8002));

        GameCopy.Packet(80400104, new Proto80400104 { mover_id = 7001 });
        Assert.Null(ThingUtil.instance.getThingById(7001));
        Assert.Null(m.root);
        GameCopy.Packet(80400104, new Proto80400104 { mover_id = ME });    // the own role never leaves this way
        Assert.Same(rp, ThingUtil.instance.getThingById(ME));
    }

    [Fact]
    public void PlayerPacketsUpdateTheRoleAndPlayerData() => Isolated(PlayerPackets);

    static void PlayerPackets()
    {
        RolePlayer rp = World(50, 50);
        RoleData rd = PlayerData.getInstance().data;
        GameCopy.Packet(50600106, new Proto50600106 { time = 123456 });
        Assert.Equal(123456, GlobalVar.cur_tick);
        GameCopy.Packet(81400105, new Proto81400105 { role_id = 42, role_name = "other" });
        GameCopy.Packet(81400105, new Proto81400105 { role_id = ME, role_name = "renamed" });
        Assert.Equal("renamed", rd.nickname);
        Proto50400701 skills = new Proto50400701();
        skills.skill_list.Add(new ProtoSkillInfo { skill_id = 11, skill_level = 3 });
        GameCopy.Packet(50400701, skills);
        Assert.Equal(3, PlayerData.getInstance().skillData.getSkillData(11).skillLvl);
        // The hang-up panel's auto-pick colour is kept from a good reply only.
        Proto51401001 hang = new Proto51401001();
        hang.hook_detail.auto_pick_color = 3;
        GameCopy.Packet(51401001, hang);
        hang.hook_detail.auto_pick_color = 5;
        GameCopy.Packet(51401001, hang, 1);
        Assert.Equal(3, PlayerData.getInstance().getSettingValue("PICK_ITEM"));

        // A move correction applies only with an error code, and only for the current scene.
        Proto50400109 fix = new Proto50400109 { scene_id = SCENE, coord = At(250, 250) };
        GameCopy.Packet(50400109, fix);
        Assert.Equal(50f, rp.currentPoint.x);
        fix.scene_id = 10103;
        GameCopy.Packet(50400109, fix, 1);
        Assert.Equal(50f, rp.currentPoint.x);
        fix.scene_id = SCENE;
        GameCopy.Packet(50400109, fix, 1);
        Assert.Equal(new Vector3(250, 0, 250), rp.currentPoint);

        // A revive lifts a dead role to 1 hp where the server puts it.
        rd.hp = 0;
        GameCopy.Packet(50400203, new Proto50400203 { scene_id = SCENE, coord = At(250, 50) });
        Assert.Equal(1, rd.hp);
        Assert.Equal(new Vector3(250, 0, 50), rp.currentPoint);

        // A scene change inside the map relocates the role and clears the others; to another map it
        // updates PlayerData and asks GameWorld to load it.
        Proto80400111 mob = new Proto80400111 { ai_id = 7001, ai_sort = 5001, speed = 200, ai_blood = 1, coord = At(250, 50) };
        GameCopy.Packet(80400111, mob);
        List<object> same = GameCopy.Listen("SCENE_CHANGE_IN_SAMEMAP"), other = GameCopy.Listen("SCENE_CHANGE");
        GameCopy.Packet(50400110, new Proto50400110 { scene_id = SCENE, pixel_x = 50, pixel_z = 250 });
        Assert.Single(same);
        Assert.Equal(new Vector3(50, 0, 250), rp.currentPoint);
        Assert.Null(ThingUtil.instance.getThingById(7001));
        Assert.Same(rp, ThingUtil.instance.getThingById(ME));
        GameCopy.Packet(50400110, new Proto50400110 { scene_id = 10103, pixel_x = 10, pixel_z = 20, space_id = 2 });
        Assert.Single(other);
        Assert.Equal(10103, rd.scene_id);
        Assert.Equal(SCENE, rd.last_scene);
        Assert.Equal(new Vector3(10, 0, 20), new Vector3(rd.px, rd.py, rd.pz));
    }

    [Fact]
    public void ChatProxyLogsInOnTheChatAndCrossServerSockets() => Isolated(ChatSockets);

    static void ChatSockets()
    {
        World();
        ServerConfig.userID = "account";
        ServerConfig.flag = "session";
        Func<int, int, LuaTable> ask = (type, port) => LuaManager.getInstance().lua.DoString<LuaTable>(
            "return { type = " + type + ", serverName = '127.0.0.1', port = " + port + ", session = 'cross session', account = 'cross account' }");
        // Lua asks for a socket; once it connects, the proxy logs in on it: the chat one with the game login,
        // the cross-server one with the account and session Lua gave.
        Proto10200001 chat = new GameCopy.Server(port => MsgUtil.callFunc("CONNECT_SOCKET", ask(2, port))).Next<Proto10200001>(10200001);
        Assert.Equal((ME, "account", "session"), (chat.role_id, chat.account, chat.session));
        Proto10200001 cross = new GameCopy.Server(port => MsgUtil.callFunc("CONNECT_SOCKET", ask(3, port))).Next<Proto10200001>(10200001);
        Assert.Equal((ME, "cross account", "cross session"), (cross.role_id, cross.account, cross.session));
        Assert.True(PlayerData.getInstance().isKuaFuOpen);
        MsgUtil.callFunc("CLOSE_ONE_SOCKET", LuaManager.getInstance().lua.DoString<LuaTable>("return { type = 3 }"));
        Assert.False(PlayerData.getInstance().isKuaFuOpen);
        Assert.False(ConnectionManager.getInstace().isConnection(3));
        Assert.True(ConnectionManager.getInstace().isConnection(2));
    }

    // ---- Actors ----

    [Fact]
    public void RoleWalksTheNavMeshAndSendsItsPath() => Isolated(RoleWalks);

    static void RoleWalks()
    {
        RolePlayer rp = World(40, 150);
        GameCopy.Server server = new GameCopy.Server();
        List<object> ends = GameCopy.Listen("MOVE_END");
        Assert.Equal(new Vector3(260, 0, 150), rp.moveTo(new Vector3(260, 0, 150)));
        bool inHole = false;
        Frames(300, () =>
        {
            Vector3 p = rp.currentPoint;
            inHole |= p.x > 101 && p.x < 199 && p.z > 101 && p.z < 199;
            return ends.Count > 0;
        });
        Assert.False(inHole, "the walk goes around the hole");
        Assert.Equal(new Vector3(260, 0, 150), rp.currentPoint);
        Assert.Equal(260f, PlayerData.getInstance().data.px);
        Proto10400109 sent = server.Next<Proto10400109>(10400109);
        Assert.Equal(SCENE, sent.scene_id);
        Assert.Equal(sent.step_list.Count, sent.step_cell.Count);
        Assert.NotEmpty(sent.step_list);

        // Stopped while walking, the role still goes to the last point the server was told of (on the ground plane).
        rp.moveTo(new Vector3(260, 0, 290));
        Frames(10);
        float toldZ = server.Last<Proto10400109>(10400109).step_list[^1].pixel_z;
        Assert.True(toldZ > rp.currentPoint.z + 10, "told of a point ahead");
        MsgUtil.callFunc("PLAYER_STOP_WALK");
        Frames(30);
        Assert.Equal(toldZ, rp.currentPoint.z, 0);

        // A target in the hole is replaced by the last walkable point on the way to it.
        Vector3 got = rp.moveTo(new Vector3(150, 0, 150));
        Assert.NotEqual(Vector3.zero, got);
        Assert.True(got.x > 199, "stopped at the hole's edge: " + got);
    }

    [Fact]
    public void AHeldJoystickSendsItsPathOnceAHalfMoveTime() => Isolated(HeldJoystick);

    static void HeldJoystick()
    {
        RolePlayer rp = World(50, 50);
        GameCopy.Server server = new GameCopy.Server();            // PlayerProxy sends each PLAYER_MOVE to it
        List<object> sent = GameCopy.Listen("PLAYER_MOVE");
        Frames(60);                                                // past the second after the scene change
        for (int i = 0; i < 20; i++)                               // 0.4 s held, a move event each frame
        {
            MsgUtil.callFunc("JOYSTICK_MOVE", new JoystickData { pos = new Vector3(0.6f, 0.8f, 0), deltaTime = 0.02f });
            Frames(1);
        }
        Assert.True(rp.currentPoint.z > 60, "moved: " + rp.currentPoint);
        Assert.InRange(sent.Count, 4, 6);                          // one each 0.075 s, half the move time
    }

    [Fact]
    public void ClickMoveChainsAJumpAndAPortalAcrossAreas() => Isolated(AcrossAreas);

    static void AcrossAreas()
    {
        RolePlayer rp = World(20, 20, AREAS);
        GameCopy.Server server = new GameCopy.Server();
        // From the left column to the right one: walk to the jump point, jump to the middle, walk to the portal.
        rp.moveTo(new Vector3(250, 0, 150));
        Frames(400, () => rp.ac.isDoingAction(AnConst.STATE_TELEPORT));
        Proto10400113 jump = server.Next<Proto10400113>(10400113);
        Assert.Equal(new[] { 1, 150, 50 }, new[] { jump.action_type, jump.pixel_x, jump.pixel_z });
        Proto10400111 tp = server.Next<Proto10400111>(10400111);
        Assert.Equal(new[] { 250, 250 }, new[] { tp.pixel_x, tp.pixel_z });
        Assert.True(Vector3.Distance(rp.currentPoint, new Vector3(150, 0, 250)) <= 30, "at the portal: " + rp.currentPoint);
    }

    [Fact]
    public void JumpRushAndTeleportMoveOverTheFrames() => Isolated(JumpRushTeleport);

    static void JumpRushTeleport()
    {
        RolePlayer rp = World(50, 50);
        GameCopy.Server server = new GameCopy.Server();
        // A jump (as the jump button raises it) flies over the frames and lands on the target.
        MsgUtil.callFunc("PLAYER_JUMP", new JumpVO { roleId = ME, targetPoint = new Vector3(250, 0, 50) });
        Assert.True(rp.ac.isDoingAction(ActionLockConfig.JUMP));
        float top = 0;
        Frames(300, () => { top = Math.Max(top, rp.currentPoint.y); return !rp.ac.isDoingAction(ActionLockConfig.JUMP); });
        Assert.True(top > 100, "in the air on the way: " + top);
        Assert.Equal(new Vector3(250, 0, 50), rp.currentPoint);
        // The server's reply to an attack ends a jump still in the air on its target.
        MsgUtil.callFunc("PLAYER_JUMP", new JumpVO { roleId = ME, targetPoint = new Vector3(250, 0, 250) });
        Frames(10);
        GameCopy.Packet(50400201, null);
        Assert.False(rp.ac.isDoingAction(ActionLockConfig.JUMP));
        Assert.Equal(new Vector3(250, 0, 250), rp.currentPoint);
        GameCopy.Packet(50400110, new Proto50400110 { scene_id = SCENE, pixel_x = 250, pixel_z = 50 });

        // Another player's jump is replayed from the server; other action types are not.
        GameCopy.Packet(80400102, User(8001, 50, 250));
        UserPlayer u = ThingUtil.instance.getThingById(8001) as UserPlayer;
        GameCopy.Packet(80400214, new Proto80400214 { mover_id = 8001, action_type = 2, pixel_x = 250, pixel_z = 250 });
        Assert.False(u.ac.isDoingAction(ActionLockConfig.JUMP));
        GameCopy.Packet(80400214, new Proto80400214 { mover_id = 8001, action_type = 3, pixel_x = 250, pixel_z = 250 });
        Frames(300, () => !u.ac.isDoingAction(ActionLockConfig.JUMP));
        Assert.Equal(new Vector3(250, 0, 250), u.currentPoint);

        // A knock-back rushes the monster to the point at the rush speed (1000 a second).
        GameCopy.Packet(80400111, new Proto80400111 { ai_id = 7001, ai_sort = 5001, speed = 200, ai_blood = 10, coord = At(50, 250) });
        AnimalPlayer m = ThingUtil.instance.getThingById(7001) as AnimalPlayer;
        GameCopy.Packet(80400225, new Proto80400225 { mover_id = 7001, attack_id = ME, pixel_x = 250, pixel_z = 250 });
        Frames(5);
        Assert.InRange(m.currentPoint.x, 120, 180);
        Frames(10);
        Assert.Equal(new Vector3(250, 0, 250), m.currentPoint);
        GameCopy.Packet(80400225, new Proto80400225 { mover_id = ME, attack_id = ME, pixel_x = 50, pixel_z = 50 });   // the own role's rush is its own
        Frames(5);
        Assert.Equal(new Vector3(250, 0, 50), rp.currentPoint);

        // The role's own rush (a skill's) is told to the server and run at once.
        rp.rushTo(new Vector3(150, 0, 50), 3);
        Proto10400117 rush = server.Next<Proto10400117>(10400117);
        Assert.Equal(new[] { 150, 50, 3 }, new[] { rush.pixel_x, rush.pixel_z, rush.index });
        Frames(15);
        Assert.Equal(new Vector3(150, 0, 50), rp.currentPoint);

        // Stepping into a portal asks the server to teleport, holds the role for 0.2 s, and the server's scene
        // change places it.
        ThingUtil.instance.initSceneConfigObject();
        List<object> ends = GameCopy.Listen("MOVE_END");
        rp.moveTo(new Vector3(250, 0, 250));
        Frames(100, () => rp.ac.isDoingAction(AnConst.STATE_TELEPORT));
        Proto10400111 asked = server.Next<Proto10400111>(10400111);
        Assert.Equal(new[] { SCENE, 50, 150, 1 }, new[] { asked.scene_id, asked.pixel_x, asked.pixel_z, asked.type });
        Assert.True(Vector3.Distance(rp.currentPoint, new Vector3(250, 0, 250)) <= 30);
        Assert.False(rp.ac.getCanDoAction(ActionLockConfig.JUMP));
        Frames(20, () => ends.Count > 0);
        Assert.Single(ends);
        Assert.True(rp.ac.getCanDoAction(ActionLockConfig.JUMP));
        GameCopy.Packet(50400110, new Proto50400110 { scene_id = SCENE, pixel_x = 50, pixel_z = 150 });
        Assert.Equal(new Vector3(50, 0, 150), rp.currentPoint);
    }

    [Fact]
    public void APortalTheRoleStartsInWaitsForItToStepOutAndBackIn() => Isolated(BornInPortal);

    static void BornInPortal()
    {
        RolePlayer rp = World(240, 240);
        GameCopy.Server server = new GameCopy.Server();
        ThingUtil.instance.initSceneConfigObject();               // as GameWorld.onSceneLoaded does
        // Steps within the portal's radius it was placed in do not teleport.
        rp.moveTo(new Vector3(255, 0, 255));
        Frames(100, () => rp.walkingPath.Count == 0 || rp.ac.isDoingAction(AnConst.STATE_TELEPORT));
        Assert.False(rp.ac.isDoingAction(AnConst.STATE_TELEPORT));
        // Out of it and back in, it does.
        rp.moveTo(new Vector3(250, 0, 150));
        Frames(100, () => rp.walkingPath.Count == 0);
        rp.moveTo(new Vector3(250, 0, 250));
        Frames(100, () => rp.ac.isDoingAction(AnConst.STATE_TELEPORT));
        Proto10400111 asked = server.Next<Proto10400111>(10400111);
        Assert.Equal(new[] { 50, 150 }, new[] { asked.pixel_x, asked.pixel_z });
    }

    [Fact]
    public void AHoldLuaSetsForATimeEndsWithIt() => Isolated(TimedHold);

    static void TimedHold()
    {
        World(bind: true);
        // Lua holds the role in the map change (11) for a second and reads the hold through the role's ac.
        LuaState lua = LuaManager.getInstance().lua;
        lua.DoString("LuaUtil.setPlayerState({ isOn = true, state = 11, canMove = false, canFight = false, canRush = false, canJump = false,"
            + " canChangeAction = false, canJoyMove = false, noMoveSpeed = false, lastTime = 1 }) ac = ThingUtil.instance:getThingById(" + ME + ").ac");
        Func<bool> held = () => lua.DoString<bool>("return ac:isDoingAction(11)");
        Assert.True(held());
        Frames(60);
        Assert.False(held());
    }

    [Fact]
    public void ScenePointsActWhenTheRoleStepsIn() => Isolated(ScenePoints);

    static void ScenePoints()
    {
        RolePlayer rp = World(50, 50, 10104);
        GameCopy.Server server = new GameCopy.Server();
        ThingUtil.instance.initSceneConfigObject();               // as GameWorld.onSceneLoaded does
        WallPlayer wall = ThingUtil.instance.getThingById(1) as WallPlayer;
        Assert.NotNull(wall);
        // The safe area's markers number on after the scene effects.
        Assert.Equal(new[] { "fog", "fog", "safe_area", "safe_area" },
            ThingUtil.instance.getAllThings().Values.OfType<SceneEffect>().OrderBy(e => e.data.roleId).Select(e => ((SceneEffectData)e.data).effectName));
        // The NPC's task marker stays over it when its model loads, and goes when cleared.
        NpcPlayer npc = ThingUtil.instance.getThingById(6001) as NpcPlayer;
        Assert.Equal(new Vector3(60, 0, 290), npc.currentPoint);
        npc.taskEffect = 31;
        Frames(1000, () => npc.avatar != null);
        Assert.NotNull(npc.avatar);
        Assert.True(npc.hasHangerEffect(NpcPlayer.TASK_EFFECT_TYPE));
        npc.taskEffect = 0;
        Assert.False(npc.hasHangerEffect(NpcPlayer.TASK_EFFECT_TYPE));

        // The wall stops the walk before it.
        rp.moveTo(new Vector3(250, 0, 50));
        Frames(100, () => rp.walkingPath.Count == 0);
        Assert.InRange(rp.currentPoint.x, 100, 150);
        // Cleared, it hides and lets the role through, up to the jump point, which throws it up to the target.
        MsgUtil.callFunc("ADD_CLEAR_WALL", 1);
        Assert.False(wall.root.activeInHierarchy);
        rp.moveTo(new Vector3(250, 0, 50));
        Frames(100, () => rp.ac.isDoingAction(ActionLockConfig.JUMP));
        Assert.Equal(1, server.Next<Proto10400113>(10400113).action_type);
        Frames(300, () => !rp.ac.isDoingAction(ActionLockConfig.JUMP));
        Assert.Equal(new Vector3(250, 0, 250), rp.currentPoint);

        // An exit (100 around it) to a map above the role's level lets it pass; the next one stops it and asks for its map.
        rp.moveTo(new Vector3(20, 0, 250));
        Frames(100, () => rp.walkingPath.Count == 0);
        Proto10400111 exit = server.Next<Proto10400111>(10400111);
        Assert.Equal(new[] { 10103, 10, 20 }, new[] { exit.scene_id, exit.pixel_x, exit.pixel_z });
        Assert.InRange(rp.currentPoint.x, 115, 125);
    }

    [Fact]
    public void FollowersKeepUpWithTheirMaster() => Isolated(Followers);

    static void Followers()
    {
        World(150, 50);
        GameCopy.Packet(80400102, User(8001, 50, 250));
        UserPlayer master = ThingUtil.instance.getThingById(8001) as UserPlayer;
        // A pet stays while within 370 of its master and runs when further, until within 250.
        GameCopy.Packet(80400103, new Proto80400103 { beast_id = 8002, type = 0, master_id = 8001, beast_sort = 7001, beast_speed = 300, location = At(10, 10) });
        GameCopy.Packet(80400103, new Proto80400103 { beast_id = 8003, type = 1, master_id = 8001, beast_sort = 7001, beast_speed = 300, location = At(10, 10) });
        Pet pet = ThingUtil.instance.getThingById(8002) as Pet;
        Car car = ThingUtil.instance.getThingById(8003) as Car;
        Assert.Equal(8003, master.usData.escort_id);
        Frames(20);
        Assert.Equal(new Vector3(10, 0, 10), pet.currentPoint);
        GameCopy.Packet(80400105, new Proto80400105 { mover_id = 8001, step_list = { At(290, 290) } });
        Frames(200);
        Assert.InRange(Ground(pet, master), 200, 260);
        // The escort car takes the navmesh path until within 220.
        Assert.True(Ground(car, master) < 220, "car at " + car.currentPoint);

        // A shared mount: its owner's moves move the mount, and the riders go with it.
        Proto80400102 rider = User(8005, 50, 250);
        rider.sun_bath_info = new ProtoSunBathInfo { value1 = 3, value2 = 8005 };
        GameCopy.Packet(80400102, rider);
        UserPlayer up = ThingUtil.instance.getThingById(8005) as UserPlayer;
        CooperateMount mount = ThingUtil.instance.getThingById(up.mpData.comountRoleId) as CooperateMount;
        Assert.NotNull(mount);
        GameCopy.Packet(80400105, new Proto80400105 { mover_id = 8005, step_list = { At(250, 250) } });
        Frames(200, () => mount.walkingPath.Count == 0);
        Assert.Equal(new Vector3(250, 0, 250), mount.currentPoint);
        Assert.Equal(250f, up.data.px);
        GameCopy.Packet(80400104, new Proto80400104 { mover_id = 8005 });
        Assert.Null(ThingUtil.instance.getThingById(mount.data.roleId));
    }

    [Fact]
    public void BuffsHoldTheRoleAndCollectRoundTrips() => Isolated(BuffsAndCollect);

    static void BuffsAndCollect()
    {
        RolePlayer rp = World(50, 50);
        GameCopy.Server server = new GameCopy.Server();
        // A buff that forbids moving stops the walk at once, and refuses new ones until it is removed.
        rp.moveTo(new Vector3(250, 0, 50));
        Frames(5);
        GameCopy.Packet(80400207, new Proto80400207 { fighter_id = ME, status_detial = new ProtoStatus { status = 7, attackor_id = 8001, left_sec = 5 } });
        float x = rp.currentPoint.x;
        Frames(10);
        Assert.Equal(x, rp.currentPoint.x);
        Assert.Equal(Vector3.zero, rp.moveTo(new Vector3(250, 0, 50)));
        GameCopy.Packet(80400207, new Proto80400207 { fighter_id = ME, status_detial = new ProtoStatus { status = 7, left_sec = 9 } });   // same buff: replaced
        Assert.Single(rp.anData.buffDataList);
        GameCopy.Packet(80400205, new Proto80400205 { fighter_id = ME, status = 7 });
        Assert.Equal(new Vector3(250, 0, 50), rp.moveTo(new Vector3(250, 0, 50)));
        Proto80400203 all = new Proto80400203 { fighter_id = ME };
        all.status_list.Add(new ProtoStatus { status = 9 });
        all.status_list.Add(new ProtoStatus { status = 7 });
        GameCopy.Packet(80400203, all);
        Assert.Equal(new[] { 7, 9 }, rp.anData.buffDataList.ConvertAll(b => b.buffId));
        Assert.False(rp.anData.getBuffCanDo(BuffVo.CANNOT_MOVE));

        // Collecting: asked of the server, refused (the id is freed), asked again and started, called off when the herb
        // leaves, then ended by the server.
        Proto80400111 herb = new Proto80400111 { ai_id = 7002, ai_sort = 5001, ai_blood = 1, coord = At(60, 60) };
        GameCopy.Packet(80400111, herb);
        List<object> windows = GameCopy.Listen("WIN_SHOW_HIDE");
        rp.startCollect(7002);
        Assert.Equal(7002, server.Next<Proto10400010>(10400010).id);
        GameCopy.Packet(50400010, new Proto50400010 { gather_good_id = 7002 }, 5);
        Assert.Equal(0, PlayerData.getInstance().collectId);
        rp.startCollect(7002);
        GameCopy.Packet(50400010, new Proto50400010 { gather_good_id = 7002 });
        Assert.Equal(7002, PlayerData.getInstance().collectId);
        Assert.True(rp.ac.isDoingAction(ActionLockConfig.DO));
        MsgUtil.callFunc("PLAYER_STOP");                          // a stop does not break off a collect
        Assert.True(rp.ac.isDoingAction(ActionLockConfig.DO));
        GameCopy.Packet(80400104, new Proto80400104 { mover_id = 7002 });   // the herb leaves: the collect is called off
        Assert.NotNull(server.Last<Proto10400010>(10400011));               // (a head only)
        GameCopy.Packet(80400320, new Proto80400320 { role_id = ME, state = 0 });
        Assert.Equal(0, PlayerData.getInstance().collectId);
        // Another player's collecting is only shown.
        GameCopy.Packet(80400102, User(8001, 50, 250));
        UserPlayer u = ThingUtil.instance.getThingById(8001) as UserPlayer;
        GameCopy.Packet(80400320, new Proto80400320 { role_id = 8001, state = 1 });
        Assert.True(u.ac.isDoingAction(ActionLockConfig.DO));
        GameCopy.Packet(80400320, new Proto80400320 { role_id = 8001, state = 0 });
        Assert.False(u.ac.isDoingAction(ActionLockConfig.DO));
        Assert.Equal(new[] { "Lua_CollectWindow:1", "Lua_CollectWindow:2" }, windows.ConvertAll(w => ((WinParam)w).type + ":" + ((WinParam)w).action));
    }

    [Fact]
    public void DropsShowToTheirViewersAndArePickedUpInRange() => Isolated(Drops);

    static void Drops()
    {
        World(50, 50);
        GameCopy.Server server = new GameCopy.Server();
        GlobalVar.cur_tick = 100;
        Proto80400112 hidden = new Proto80400112 { drop_id = 9001, item_id = 301, drop_type = 2, pixel_x = 60, pixel_z = 60 };
        hidden.no_viewer_set.Add(ME);
        GameCopy.Packet(80400112, hidden);
        GameCopy.Packet(80400112, new Proto80400112 { drop_id = 9002, item_id = 301, drop_type = 0, pixel_x = 60, pixel_z = 60 });   // own-only, not mine
        Assert.Null(ThingUtil.instance.getThingById(9001));
        Assert.Null(ThingUtil.instance.getThingById(9002));

        // Someone else's drop stays protected (tick 100 + 30 + 1) and is not picked up; a drop of mine is.
        Proto80400112 others = new Proto80400112 { drop_id = 9003, item_id = 301, drop_type = 5, pixel_x = 60, pixel_z = 40, left_protect_sec = 30 };
        others.viewer_set.Add(42);
        GameCopy.Packet(80400112, others);
        Assert.Equal(131, (ThingUtil.instance.getThingById(9003).data as DropItemData).protectTime);
        Proto80400112 mine = new Proto80400112 { drop_id = 9004, item_id = 301, drop_type = 0, pixel_x = 70, pixel_z = 50 };
        mine.viewer_set.Add(ME);
        GameCopy.Packet(80400112, mine);
        Frames(30);
        Assert.Equal(9004, server.Next<Proto10400002>(10400002).drop_id);
    }
}
