using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using LuaInterface;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>
/// Combat and cut-scenes. The managers, the config caches (LuaConfigUtil, CommonConfig, BaseSkill)
/// and the engine are process-wide, so each test body runs in its own copy of the game's assemblies and of this one
/// (a fresh AssemblyLoadContext): typed code, nothing shared with other tests.
/// </summary>
public class CombatTests
{
    const long RoleId = 9140001, MobId = 9140002;
    const int SceneId = 9140, Slash = 9140101;

    /// <summary>The Lua side the code calls: LuaConfigUtil's look-ups walking CFG (as main.lua walks its config
    /// modules), target choice, thing tables.</summary>
    static LuaState Lua(string cfg, string more = "") => GameCopy.Lua("CFG = " + cfg + GameCopy.Lookups + @"
TARGET = '0'
function c_findTarget(isAuto) return TARGET end
function c_hookCurMonsterTarget(id, b) end
function c_isTargetSuit(id, isAuto) return true end
DataCenter = {}
" + more);

    /// <summary>The resource server's folder (a small game's, served from disk), with placeholder bundles (any bytes
    /// load as one): models, effects and the fly numbers' atlas.</summary>
    static void Res()
    {
        SceneData.isMiniPackage = true;
        SceneData.isLuaUnPack = true;
        NoServerUtil.isLocalRes = true;
        SceneData.cdn_server = "file://" + GameCopy.Dir;
        string root = UrlManager.getUrl().Substring("file://".Length);
        Directory.CreateDirectory(root + "/lua");
        File.Copy(Path.Combine(GameCopy.RepoData(), "assetbundles", "lua", "main.data"), root + "/lua/main.data");
        foreach (string f in new[] { "model/9140", "model/act", "effects/camfx", "effects/cbfx", "effects/cbhurt", "effects/late", "effects/spray", "effects/aura", "effects/target_2", "uiatlas/number_atlas" })
        {
            string path = root + "/" + UrlManager.fixFileSuffix(f);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[] { 1 });
        }
    }

    /// <summary>The boot's scene objects and url keys (CodeUpdate, GameEnter.Start), and the game configs read here:
    /// "bodily" (model sizes) with no entry.</summary>
    static void Scene()
    {
        BuildSceneUtil.buildScene();
        UrlManager.initFixKeyStr();
        Res();
        var configs = (Dictionary<string, IConfigDataBase>)typeof(ConfigManager).GetField("configs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ConfigManager.getInstance());
        configs["bodily"] = new BodilyConfigData { configs = new Dictionary<string, BodilyConfigStruct>() };
    }

    /// <summary>The own role, as GameWorld makes it from PlayerData.</summary>
    static RolePlayer Role()
    {
        RoleData rd = PlayerData.getInstance().data;
        rd.roleId = RoleId;
        rd.scene_id = SceneId;
        rd.career = 9;
        rd.hp = 100;
        rd.showShadow = false;
        GlobalVar.roleId = RoleId;
        RolePlayer rp = new RolePlayer(null);
        rp.data = rd;
        ThingUtil.instance.add(rp);
        return rp;
    }

    /// <summary>A learned skill, as the skill list from the server leaves it.</summary>
    static void Learn(params int[] ids)
    {
        foreach (int id in ids) PlayerData.getInstance().skillData.UpdateSkillData(id, new SkillListVO { skillID = id, skillLvl = 1 });
    }

    /// <summary>The target Lua picks and selects.</summary>
    static void Target(LuaState lua, long id)
    {
        lua.DoString("TARGET = '" + id + "'");
        PlayerData.getInstance().selectedId = id;
    }

    static AnimalPlayer Monster(long id, float x, float z)
    {
        MonsterData d = new MonsterData(id, 9140);
        d.roleId = id;
        d.kind = AnKind.MONSTER;
        d.hp = 500;
        d.showShadow = false;
        d.px = x; d.pz = z;
        return ThingUtil.instance.addAnimal(d);
    }

    static GameEnter enter;

    /// <summary>Frames as the program runs them, until done: the engine's frame, GameEnter's fixed step (tweens, frame
    /// timers, collected effects) and its update (loader, sockets).</summary>
    static void Frames(Func<bool> done, int max = 500)
    {
        if (enter == null)
        {
            GameObject host = new GameObject("GameEnter");
            host.SetActive(false); // its Start would boot the game
            enter = host.AddComponent<GameEnter>();
        }
        MethodInfo fixedUpdate = typeof(GameEnter).GetMethod("FixedUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < max && !done(); i++)
        {
            Engine.RunFrame();
            fixedUpdate.Invoke(enter, null);
            LoadManager.getInstance().OnFrame(0f);
            ConnectionManager.getInstace().onBagTimer();
            Thread.Sleep(2);
        }
    }

    static void Wait(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        Frames(() => Time.realtimeSinceStartup >= end);
    }

    /// <summary>How many effects of that name stand shown in the scene.</summary>
    static int Shown(string effect)
    {
        return Array.FindAll(ContainerUtil.getConainer("Thing").GetComponentsInChildren<Transform>(), t => t.name == effect).Length;
    }

    /// <summary>The fly numbers' tweens.</summary>
    static TextTweenEffect Flying() => (TextTweenEffect)typeof(TextTweenDelay).GetField("textEffect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TextTweenDelay.getInstance());

    /// <summary>The fly numbers showing now, each as its sprites' names.</summary>
    static List<string> Numbers()
    {
        List<string> numbers = new List<string>();
        FieldInfo list = typeof(NumberSprite).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (TextTweenEffect.HeadTextStruct t in Flying().proList)
            numbers.Add(string.Join(" ", ((List<FlyNumSprite>)list.GetValue(t.numberEff)).ConvertAll(sp => sp.spiteName)));
        return numbers;
    }

    // ---- Combat ----

    [Fact]
    public void SkillUseSendsTheAttackAndTheHurtReplyFliesItsNumberAndShakes() => GameCopy.Run(SkillRoundTrip);

    static void SkillRoundTrip()
    {
        Scene();
        LuaState lua = Lua(@"{
            player_skill = { [" + Slash + @"] = { skill_type = 1, aoeType = 1, distance = 200, radius = 100, object = 3, actions = { 1 },
                last_time = { 0.5 }, cool = 5, magic = { 0 }, actionEffect = { 'cbfx' }, injuryEffect = { 'cbhurt' },
                shake_time = { 0.3 }, shake_gapPos = { 50 }, shake_delay = { 0.01 } } },
            effect = { cbfx = { type = 0, path = 'cbfx', floder = 'effects', time = 90, limit_num = 5 },
                       cbhurt = { type = 0, path = 'cbhurt', floder = 'effects', time = 90, limit_num = 5 } },
            common = { fly_dis = { value = 100 }, fly_cri_dis = { value = 150 }, default_mode_path = { arr = { [9] = '9140' } }, default_mode_id = { arr = { [9] = '9140' } } },
        }");
        ProxyManager.getInstance().initProxy();
        using GameCopy.Server server = new GameCopy.Server();
        Role();
        AnimalPlayer mob = Monster(MobId, 0, 150);
        Monster(MobId + 1, 0, 600); // outside the area around the target

        // The server's skill list, then the skill use on the target Lua picks: USE_SKILL raised by Lua with its table.
        server.Send(50400701, new Proto50400701 { skill_list = { new ProtoSkillInfo { skill_id = Slash, skill_level = 1 } } });
        Frames(() => PlayerData.getInstance().skillData.getSkillData(Slash) != null);
        Target(lua, MobId);
        Assert.True(lua.DoString<bool>("return ThingUtil.instance:getThingById(" + MobId + ").data.canBeAttacked")); // an ordinary monster
        lua.DoString("MsgUtil.callFunc('USE_SKILL', { skillId = '" + Slash + "', targetId = '" + MobId + "' })");

        Proto10400201 attack = server.Next<Proto10400201>(10400201);
        Assert.Equal(Slash, attack.skill_id);
        Assert.Equal(MobId, attack.target_id);
        Assert.Equal(1, attack.skill_step);
        Assert.Equal(new[] { MobId }, attack.target_list.ConvertAll(t => t.target_id));
        Assert.False(PlayerData.getInstance().skillData.getSkillData(Slash).canUse); // cooling down
        Frames(() => Shown("cbfx") > 0);
        Assert.Equal(1, Shown("cbfx")); // the action effect

        // The server's hurt: hp, the number flying off the monster, the camera shaking for a while.
        server.Send(80400202, new Proto80400202 { fighter_id = MobId, fight_info = { type = FightHpTyp.Hurt, value = 120, tips1 = 380, tips2 = 1, attackor_id = RoleId, skill_id = Slash } });
        Transform cam = ContainerUtil.getConainer("camRoot2").transform;
        bool shook = false;
        Frames(() => (shook |= cam.localPosition != Vector3.zero) && Numbers().Count > 0);
        Assert.Equal(380, mob.anData.hp);
        Assert.Equal(new List<string> { "h_1 h_2 h_0" }, Numbers());
        Assert.True(shook);
        Vector3 from = Flying().proList[0].numberEff.mainContent.transform.position;
        Wait(0.5f);
        Assert.True(Flying().proList[0].numberEff.mainContent.transform.position.z > from.z + 0.3f); // away from the attacker
        Frames(() => cam.localPosition == Vector3.zero && Shown("cbhurt") > 0);
        Assert.Equal(Vector3.zero, cam.localPosition);
        Assert.Equal(1, Shown("cbhurt")); // the injury effect
    }

    const int Base = 9140102, Quick = 9140103, Rage = 9140104, Costly = 9140105, Late = 9140106;

    [Fact]
    public void BaseAttacksChainTheirStepsUntilAPause() => GameCopy.Run(BaseAttackChain);

    static void BaseAttackChain()
    {
        Scene();
        LuaState lua = Lua(@"{ player_skill = { [" + Base + @"] = { skill_type = 5, distance = 200, actions = { 1, 2, 3 }, last_time = { 0.4, 0.4, 0.4 } } },
            common = { base_attack_interval = { value = 1 }, default_mode_path = { arr = { [9] = '9140' } }, default_mode_id = { arr = { [9] = '9140' } } } }");
        RolePlayer rp = Role();
        Monster(MobId, 0, 150);
        Learn(Base);
        Target(lua, MobId);
        List<int> steps = new List<int>();
        MsgUtil.addEventListener("PLAYER_ATTACK", o => steps.Add(((AttackVO)o).skillData.attack_step));

        for (int i = 0; i < 5; i++) // each after the last one's action
        {
            rp.fightControl.useSkill(Base, 0, false);
            Wait(0.5f);
        }
        Wait(1f); // a pause longer than the base attack interval starts the chain again
        rp.fightControl.useSkill(Base, 0, false);
        Assert.Equal(new[] { 1, 2, 3, 1, 2, 1 }, steps);
    }

    [Fact]
    public void CooldownsManaAndRageGateSkills() => GameCopy.Run(SkillGates);

    static void SkillGates()
    {
        Scene();
        string skill(int id, int type, int cool, int magic) => "[" + id + "] = { skill_type = " + type + ", distance = 200, actions = { 1 }, last_time = { 0.1 }, cool = " + cool + ", magic = { " + magic + " } }, ";
        LuaState lua = Lua(@"{ player_skill = { " + skill(Slash, 1, 5, 0) + skill(Quick, 1, 0, 0) + skill(Base, 5, 0, 0) + skill(Rage, 2, 0, 0) + skill(Costly, 1, 0, 50) + skill(Late, 5, 3, 0) + @" },
            common = { skill_common_cd = { value = 1000 }, default_mode_path = { arr = { [9] = '9140' } }, default_mode_id = { arr = { [9] = '9140' } } } }");
        RolePlayer rp = Role();
        Monster(MobId, 0, 150);
        Learn(Slash, Quick, Base, Rage, Costly);
        Target(lua, MobId);
        RoleData rd = PlayerData.getInstance().data;
        rd.mp = 20;
        rd.angry = 50;
        List<int> used = new List<int>();
        MsgUtil.addEventListener("PLAYER_ATTACK", o => used.Add(((AttackVO)o).skillData.skillID));
        void use(params int[] ids) { foreach (int id in ids) rp.fightControl.useSkill(id, 0, false); Wait(0.35f); }

        use(Costly, Rage);         // too little mana, too little rage
        rd.angry = 100;
        use(Rage);                 // rage spent
        Assert.Equal(0, rd.angry);
        use(Slash);
        use(Quick, Base);          // the shared cooldown after an active skill holds Quick, not a base attack
        Wait(0.7f);
        use(Quick, Slash);         // the shared one is over; Slash's own 5 s are not
        Assert.Equal(new[] { Rage, Slash, Base, Quick }, used);

        // A skill the server reports as used 2 s ahead of its clock waits those 2 s.
        ProxyManager.getInstance().initProxy();
        GlobalVar.cur_tick = 1000;
        GameCopy.Packet(80400109, new Proto80400109 { skill = { skill_id = Late, skill_level = 1, use_sec = 1002 } });
        SkillListVO late = PlayerData.getInstance().skillData.getSkillData(Late);
        Wait(1.9f);
        Assert.False(late.canUse);
        Wait(0.2f);
        Assert.True(late.canUse);
    }

    [Fact]
    public void FlyNumbersShowTheKindOfHitAndOnlyTheOwnAttacksShake() => GameCopy.Run(FightInfo);

    static void FightInfo()
    {
        Scene();
        Lua(@"{ player_skill = { [" + Slash + @"] = { skill_type = 1, shake_time = { 0.3 }, shake_gapPos = { 50 } } },
            common = { fly_dis = { value = 100 }, fly_cri_dis = { value = 150 }, default_mode_path = { arr = { [9] = '9140' } }, default_mode_id = { arr = { [9] = '9140' } } } }");
        ProxyManager.getInstance().initProxy();
        RolePlayer rp = Role();
        AnimalPlayer mob = Monster(MobId, 0, 150);
        Transform cam = ContainerUtil.getConainer("camRoot2").transform;
        ProtoFightInfo hit(long by, int kind) => new ProtoFightInfo { type = FightHpTyp.Hurt, value = 120, tips1 = 300, tips2 = kind, attackor_id = by, skill_id = Slash };

        // Another player's hit on the monster: its hp changes, but no number and no shake here.
        GameCopy.Packet(80400202, new Proto80400202 { fighter_id = MobId, fight_info = hit(9140009, 1) });
        Wait(0.2f);
        Assert.Equal(300, mob.anData.hp);
        Assert.Empty(Numbers());
        Assert.Equal(Vector3.zero, cam.localPosition);

        // The own critical hit and a dodge of the own attack; the monster's hit on the own role.
        GameCopy.Packet(80400202, new Proto80400202 { fighter_id = MobId, fight_info = hit(RoleId, 2) });
        GameCopy.Packet(80400202, new Proto80400202 { fighter_id = MobId, fight_info = hit(RoleId, 3) });
        GameCopy.Packet(80400202, new Proto80400202 { fighter_id = RoleId, fight_info = hit(MobId, 1) });
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        Wait(0.1f);
        Assert.Equal(new List<string> { "ui_common_pz_bj c_1 c_2 c_0", "ui_common_pz_sb", "d_- d_1 d_2 d_0" }, Numbers());
        Assert.Equal(300, rp.anData.hp);
        Wait(1f);
        Assert.Empty(Numbers());
        Assert.Equal(Vector3.zero, cam.localPosition);
    }

    const int Self = 9140107, NoLimit = 9140108;

    [Fact]
    public void SelfSkillsFireWithoutATargetOnlyByHandAndAutoFightSwitchesAnUnreachableTarget() => GameCopy.Run(Targets);

    static void Targets()
    {
        Scene();
        LuaState lua = Lua(@"{ player_skill = { [" + Self + @"] = { skill_type = 1, aoeType = 6, actions = { 1 }, last_time = { 0.1 } },
                                   [" + NoLimit + @"] = { skill_type = 1, no_object_limit = 1, actions = { 1 }, last_time = { 0.1 } },
                                   [" + Base + @"] = { skill_type = 5, distance = 200, actions = { 1 }, last_time = { 0.1 } } },
            common = { default_mode_path = { arr = { [9] = '9140' } }, default_mode_id = { arr = { [9] = '9140' } } } }",
            "function c_switchTarget() SWITCHED = true end");
        RolePlayer rp = Role();
        Monster(MobId, 0, 1000); // far off, and no map to walk there
        Learn(Self, NoLimit, Base);
        List<AttackVO> attacks = new List<AttackVO>();
        MsgUtil.addEventListener("PLAYER_ATTACK", o => attacks.Add((AttackVO)o));

        rp.fightControl.useSkill(Self, 0, true); // auto fight looks for a target first: none
        Assert.Empty(attacks);
        rp.fightControl.useSkill(Self, 0, false); // by hand it fires on the spot, on the role itself
        Assert.Equal(RoleId, Assert.Single(attacks).target);
        Assert.Equal(new List<long> { RoleId }, attacks[0].targets);
        Wait(0.35f);
        rp.fightControl.useSkill(NoLimit, 0, false); // a skill free of targets, by hand: sent with none
        Assert.Equal((0L, 0), (attacks[1].target, attacks[1].targets.Count));

        Wait(0.35f);
        GlobalVar.hooking = true;
        Target(lua, MobId);
        rp.fightControl.useSkill(Base, 0, true);
        Assert.Equal(2, attacks.Count);
        Assert.True(lua.DoString<bool>("return SWITCHED"));
    }

    [Fact]
    public void EffectsWaitForTheirDelayScatterAndGoAfterTheirTimeOrWithTheirOwner() => GameCopy.Run(EffectTimes);

    static void EffectTimes()
    {
        Scene();
        Lua(@"{ effect = {
                late = { type = 0, path = 'late', floder = 'effects', delayTime = 1.5, time = 30, limit_num = 5 },
                spray = { type = 1, path = 'spray', floder = 'effects', num = 3, interval = 0.8, range = 50, time = 300, limit_num = 5 },
                aura = { type = 0, path = 'aura', floder = 'effects', hang = 1, time = 3000, limit_num = 5 } },
            common = { default_mode_path = { arr = { [9] = '9140' } }, default_mode_id = { arr = { [9] = '9140' } } } }");
        Monster(MobId, 0, 150);
        foreach (string fx in new[] { "late", "spray", "aura" }) EffectManager.getInstance().playActionEffect(ThingUtil.instance.getThingById(MobId), fx, 0, 0, 0);
        int[] shown() => new[] { Shown("late"), Shown("spray"), Shown("aura") };

        // The delayed ones come on the delay timer's ticks (each second) once their time is there.
        Wait(1.2f);
        Assert.Equal(new[] { 0, 2, 1 }, shown());
        Wait(1f);
        Assert.Equal(new[] { 1, 3, 1 }, shown());
        foreach (Transform t in ContainerUtil.getConainer("Thing").GetComponentsInChildren<Transform>())
            if (t.name == "spray") Assert.True(Mathf.Abs(t.localPosition.x) <= 0.5f && Mathf.Abs(t.localPosition.z - 1.5f) <= 0.5f); // around the monster
        ThingUtil.instance.removeThing(MobId); // the effect hanging on it goes with it, those in the world stay
        Assert.Equal(new[] { 1, 3, 0 }, shown());
        Wait(1.1f); // late lives 30 frames (1 s)
        Assert.Equal(new[] { 0, 3, 0 }, shown());
    }

    // ---- Cut-scenes ----

    /// <summary>LuaManager's Lua as the start builds it: the main module from the resource server (its config look-ups
    /// require config modules), every wrap bound; then the game's other Lua that acts use: c_startAct, thing tables.</summary>
    static LuaState MainLua()
    {
        LuaManager.getInstance().loadLuaScript();
        Frames(() => LuaManager.getInstance().isBind);
        LuaState lua = LuaManager.getInstance().lua;
        lua.DoString(@"
function c_startAct(id) require('acting').start(id) end
Lua_ThingTableGen = { genPlayerTable = function(name) return { setPlayer = function(t, p) t.player = p end } end }");
        return lua;
    }

    /// <summary>The acting Lua module on the resource server: its script (the act's Lua side, which registers the
    /// thing it shows) and the act's config act_&lt;id&gt;.</summary>
    static void ActingPack(int id, string config)
    {
        string path = UrlManager.getUrl().Substring("file://".Length) + UrlManager.getLuaPath("acting_lua");
        File.WriteAllBytes(path, GameCopy.Zip("acting.lua", "return { start = function(id) STARTED = id ActingManager.getInstance():addCreateThing(" + MobId + ") end }",
            "act_" + id + ".lua", "return " + config));
    }

    static bool Started(LuaState lua) => lua.DoString<bool>("return STARTED ~= nil");

    [Fact]
    public void LuaStartsAnActThatPreloadsPlaysItsStepsAndEndsWhereItSays() => GameCopy.Run(ActRun);

    static void ActRun()
    {
        Scene();
        using GameCopy.Server server = new GameCopy.Server();
        LuaState lua = MainLua();
        ActingPack(9160, @"{ endPos = { 9140, 300, 0, 450 }, preLoad = { { type = 1, resName = '/model/act' }, { type = 1, resName = '/effects/aura' }, { type = 2, resName = 'x' } }, timeList = {
            { type = 3, targetId = " + MobId + @", time = 100, effectName = 'aura', effectType = 7 },
            { type = 9, time = 200, eventName = 'ACT_SAID' },
            { type = 10, time = 300 } } }");
        Monster(MobId, 0, 150);
        List<object> events = new List<object>();
        MsgUtil.addEventListener("ACT_SAID", o => events.Add("said"));
        MsgUtil.addEventListener("FINISH_ACT", o => events.Add(o));

        lua.DoString("ActingManager.getInstance():startAct(9160)");
        Assert.True(GlobalVar.isActing);
        Assert.False(Started(lua)); // the acting module and the preload come first
        Frames(() => Started(lua));
        Assert.True(Started(lua)); // an entry of another type is not waited on
        Assert.True(LoadManager.getInstance().hasResource(UrlManager.fixFileSuffix("/model/act")), "preloaded before the start");
        Frames(() => Shown("aura") > 0);
        Assert.Empty(events);
        Frames(() => events.Count == 2);
        Assert.Equal(new object[] { "said", 9160 }, events);
        Proto10400111 end = server.Next<Proto10400111>(10400111);
        Assert.Equal(new[] { 9140, 300, 0, 450 }, new[] { end.scene_id, end.pixel_x, end.pixel_y, end.pixel_z });
        Assert.False(GlobalVar.isActing);
        Assert.Null(ThingUtil.instance.getThingById(MobId)); // what the act showed is gone

        // Again, its preloads now at hand: it starts once, each step runs once.
        events.Clear();
        lua.DoString("ActingManager.getInstance():startAct(9160)");
        Frames(() => !GlobalVar.isActing);
        Assert.Equal(new object[] { "said", 9160 }, events);
    }

    [Fact]
    public void ActStepsActOnTheirThingsAndTheEndStopsTheRest() => GameCopy.Run(ActSteps);

    static void ActSteps()
    {
        Scene();
        using GameCopy.Server server = new GameCopy.Server();
        LuaState lua = MainLua();
        const long other = MobId + 1;
        // The effects are preloaded: the time line starts once they have arrived, so no step waits on a load.
        ActingPack(9161, @"{ endPos = { 9140, 0, 0, 0 }, preLoad = { { type = 1, resName = '/effects/camfx' }, { type = 1, resName = '/effects/aura' } }, timeList = {
            { type = 1, targetId = 7, time = 0, path = '/effects/camfx', modelName = 'camfx', pos = { 1, 2, 3 } },
            { type = 3, targetId = " + MobId + @", time = 0, effectName = 'aura', effectType = 7 },
            { type = 7, targetId = " + MobId + @", time = 0, pos = { 600, 0, 150 }, speed = 350, actSpeed = 3500 },
            { type = 8, targetId = " + MobId + @", time = 100, tobjId = 9140999, bone = 'root' }, -- to a thing not there: no jump
            { type = 5, time = 100, objConfigId = 9140 },
            { type = 4, targetId = " + MobId + @", time = 300, effectType = 7 },
            { type = 2, targetId = 7, time = 300 },
            { type = 6, targetId = " + other + @", time = 300 },
            { type = 10, time = 400 },
            { type = 9, time = 600, eventName = 'TOO_LATE' } } }");
        AnimalPlayer mob = Monster(MobId, 0, 150);
        Monster(other, 300, 0);
        WinParam win = null;
        bool late = false;
        MsgUtil.addEventListener("WIN_SHOW_HIDE", o => win = (WinParam)o);
        MsgUtil.addEventListener("TOO_LATE", o => late = true);
        Transform cam = GameObject.Find("Main Camera").transform;

        ActingManager.getInstance().startAct(9161);
        Frames(() => Started(lua));
        Wait(0.25f);
        Assert.Equal(new Vector3(1, 2, 3), cam.Find("camfx").localPosition); // the camera's effect
        Assert.Equal(1, Shown("aura"));
        Assert.Equal(new Vector2(600, 150), new Vector2(mob.currentPoint.x, mob.currentPoint.z)); // jumped
        Assert.Equal("Lua_CollectWindow", win.type); // the collect window for the thing of that config
        Assert.Equal(MobId, win.data);
        Wait(0.1f);
        Assert.Equal(0, Shown("aura"));
        Assert.Null(cam.Find("camfx"));
        Assert.Null(ThingUtil.instance.getThingById(other));
        Wait(0.4f);
        Assert.False(GlobalVar.isActing);
        Assert.False(late);
    }
}
