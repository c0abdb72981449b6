using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// Configs and the player's data and settings. The loading tests run the game in its own copy of
/// the assemblies (GameCopy: fresh ConfigManager, loader, Lua state, PlayerPrefs and event bus).
/// </summary>
public class ConfigTests
{
    /// <summary>A binary config as the *ConfigData decoders read it: a header string, then the records.</summary>
    static byte[] Bin(Action<WriteByteArray> records)
    {
        WriteByteArray w = new WriteByteArray();
        w.writeString("");
        records(w);
        return w.getBytes();
    }

    static byte[] Words(params string[] words) => Bin(w => { w.writeInt32(words.Length); foreach (string s in words) w.writeString(s); });

    static byte[] Module(string module, string win) => Bin(w => { w.writeInt32(1); w.writeString(module); w.writeInt16(1); w.writeString(win); });

    static void Floats(WriteByteArray w, params float[] fs) { foreach (float f in fs) foreach (byte b in BitConverter.GetBytes(f)) w.writeByte(b); }

    [Fact]
    public void FirstConfigsThenTheRestLoadAndLuaConfigsAnswerLookups() => GameCopy.Run(Loading);

    static void Loading()
    {
        string data = GameCopy.CopyData(), cfg = Path.Combine(data, "assetbundles", "configs");
        void Cfg(string name, byte[] b) => File.WriteAllBytes(Path.Combine(cfg, name + ".lua"), b);
        // The list: name, sort (1 first, 2 on entering the game), type (1 binary, 2 a Lua module); roleName is always
        // added. The last first-phase load plays a sound, so sound is in the first phase (empty: nothing plays).
        var list = new (string, short, short)[] { ("moduleRe", 1, 1), ("sound", 1, 1), ("monster", 1, 2), ("role", 1, 1), ("error", 2, 1) };
        Cfg("first", Bin(w => { w.writeInt32(list.Length); foreach (var (n, s, t) in list) { w.writeString(n); w.writeInt16(s); w.writeInt16(t); } }));
        // Replacement table 1: moduleRe is read from moduleRe_ios, and kept under its own name.
        Cfg("ios_replace", Bin(w => { w.writeInt32(1); w.writeInt32(1); w.writeInt32(1); w.writeString("moduleRe"); w.writeString("moduleRe_ios"); }));
        Cfg("moduleRe", Module("main", "BagWindow"));
        Cfg("moduleRe_ios", Module("ios", "BagWindow"));
        Cfg("sound", Bin(w => w.writeInt16(0)));
        Cfg("role", Words("bad", "worse"));
        Cfg("roleName", Words("gm"));
        Cfg("error", Bin(w => { w.writeInt32(1); w.writeInt32(404); w.writeString("not found"); }));
        File.WriteAllText(Path.Combine(cfg, "monster.lua"), "return { [101] = { name = 'Wolf', drops = { 7, 8, 9 } } }");
        GameCopy.Host(data);
        BuildSceneUtil.buildScene();
        UrlManager.initFixKeyStr();
        AutoUpdateManager.getInstance().init();
        SceneData.isMiniPackage = SceneData.isLuaUnPack = SceneData.isConfigUnPack = true;
        NoServerUtil.isLocalRes = true;
        SceneData.cdn_server = "file://" + data;
        PlayerData.getInstance().phpData.config_replace = 1;
        List<object> first = GameCopy.Listen("FIRST_CONFIG_LOADED"), all = GameCopy.Listen("CONFIG_LOADED");
        LuaManager lua = LuaManager.getInstance();
        ConfigManager configs = ConfigManager.getInstance();
        lua.loadLuaScript();                 // as GameEnter.onUpdateEnd does
        configs.loadFirstFileList();
        // GameEnter's part of each frame (the loader) and the timers.
        Action frame = () => { LoadManager.getInstance().OnFrame(0f); FrameTimerManager.getInstance().frameHandle(); };
        GameCopy.Until(() => lua.isBind && configs.firstConfigLoaded == 1, frame);

        Assert.Single(first);
        Assert.Empty(all);
        Assert.Equal("ios", ((ModuleReData)configs.getConfig("moduleRe")).getModuleByWin("BagWindow"));
        Assert.Null(configs.getConfig("error"));
        // The word filter reads role (text) and roleName (names).
        FilterText filter = FilterText.GetInstance();
        Assert.Equal("so *** and *****", filter.GetFilterStr("so BAD and worse", 0));
        Assert.True(filter.IsInvalid("gm007", false, 1));
        Assert.False(filter.IsInvalid("bad007", false, 1));
        // Look-ups into the Lua config module through main's getConfigInLua*: arrays are 1-based.
        Assert.Equal("Wolf", LuaConfigUtil.getConfigString("monster", 101, "name"));
        Assert.Equal(3, LuaConfigUtil.getConfigLen("monster", 101, "drops"));
        Assert.Equal(7, LuaConfigUtil.getConfigInt("monster", 101, "drops", 1));
        Assert.True(LuaConfigUtil.hasConfig("monster", 101));
        Assert.False(LuaConfigUtil.hasConfig("monster", 102));
        // An answer is kept for the process: a later change on the Lua side is not seen.
        lua.lua.DoString("require('monster')[101].name = 'Bear'");
        Assert.Equal("Wolf", LuaConfigUtil.getConfigString("monster", 101, "name"));

        configs.loadOtherConfig();           // entering the game
        GameCopy.Until(() => configs.hasLoaded, frame);
        Assert.Single(all);
        Assert.Equal("not found", ((ErrorCodeConfigData)configs.getConfig("error")).configs[404]);
        configs.loadOtherConfig();           // again: nothing to load, CONFIG_LOADED at once
        Assert.Equal(2, all.Count);
        Assert.Single(first);
        // Lua reloads the replacement table later (the loader still holds it): it goes through, and names are still replaced.
        lua.lua.DoString("ConfigManager.getInstance():reloadIosReplaceFile()");
        Assert.Equal("moduleRe_ios", CommonUtil.getReplaceFileName("moduleRe"));
    }

    [Fact]
    public void DecodersReadTheirOptionalAndEscapedFields()
    {
        // lang: "\n" and \u{XXXX} in the text are decoded; a repeated id keeps the later text.
        LangConfigData lang = new LangConfigData();
        lang.decodeFromByteArray(new ByteArray(Bin(w => { w.writeInt32(2); w.writeInt32(7); w.writeString("a"); w.writeInt32(7); w.writeString("x\\ny\\u{4E2D}"); })));
        Assert.Equal("x\ny\u4E2D", lang.lanDic[7]);
        // bodily: an int16 count; the centre and the size follow only when their flag byte is set.
        BodilyConfigData body = new BodilyConfigData();
        body.decodeFromByteArray(new ByteArray(Bin(w =>
        {
            w.writeInt16(2);
            w.writeString("head"); w.writeByte(1); Floats(w, 1, 2, 3); w.writeByte(0);
            w.writeString("foot"); w.writeByte(0); w.writeByte(1); Floats(w, 4, 5, 6);
        })));
        Assert.Equal(new UnityEngine.Vector3(1, 2, 3), body.getConfig("head").center);
        Assert.Equal(0, body.getConfig("head").hasSize);
        Assert.Equal(new UnityEngine.Vector3(4, 5, 6), body.getConfig("foot").size);
        Assert.Null(body.getConfig("hand"));
    }

    [Fact]
    public void PlayerDataTakesTheLoginPacketAndSettingsLimitTheShownThings() => GameCopy.Run(PlayerAndSettings);

    static void PlayerAndSettings()
    {
        BuildSceneUtil.buildScene();
        GameCopy.Lua("CFG = { monster = { [1] = { monster_type = 0 }, [2] = { monster_type = 3 } } }" + GameCopy.Lookups, bind: false);
        UnityEngine.PlayerPrefs.SetInt("SHOW_MONSTER_NUM", 2);    // saved by an earlier session

        // The login packet as Lua hands it on (MsgPacket); a camp of 0 keeps the camp already known.
        PlayerData pd = PlayerData.getInstance();
        MsgPacket packet = new MsgPacket();
        Proto.Proto80400101 login = new Proto.Proto80400101 { role_id = 77, name = "Hero", camp_id = 3 };
        packet.data = ProtobufNet.Serialize(login);
        pd.initData(packet);
        login.camp_id = 0;
        login.coord.pixel_x = 100;
        packet.data = ProtobufNet.Serialize(login);
        pd.initData(packet);
        Assert.Equal(77L, GlobalVar.roleId);
        Assert.Equal("Hero", pd.data.nickname);
        Assert.Equal(3, pd.data.camp_id);

        // Settings: saved values, else the defaults; unknown keys read 0.
        Assert.Equal(2, pd.getSettingValue("SHOW_MONSTER_NUM"));
        Assert.Equal(50, pd.getSettingValue("MUSIC_VOLUME"));
        Assert.Equal(0, pd.getSettingValue("NO_SUCH_SETTING"));
        pd.setSettingValue("MUSIC_VOLUME", 10);
        Assert.Equal(10, pd.getSettingValue("MUSIC_VOLUME"));

        // Monsters ranked by distance from the player: only the nearest SHOW_MONSTER_NUM show; collectables always do.
        AnimalPlayer Monster(long id, int objId, float x)
        {
            MonsterData d = new MonsterData(id, objId);
            d.roleId = id;
            d.kind = 3;
            d.hp = 100;
            d.showShadow = false;
            d.px = x;
            return ThingUtil.instance.addAnimal(d);
        }
        AnimalPlayer far = Monster(5001, 1, 130), near = Monster(5002, 1, 110), mid = Monster(5003, 1, 120), collect = Monster(5004, 2, 190);
        pd.thingSortData.sortThing();
        Assert.False(near.checkIsShield());
        Assert.False(mid.checkIsShield());
        Assert.True(far.checkIsShield());
        Assert.False(collect.checkIsShield());
        UnityEngine.PlayerPrefs.SetInt("SHOW_MONSTER_NUM", 1);
        Assert.Equal(2, pd.getSettingValue("SHOW_MONSTER_NUM"));
        pd.dispose();                            // on logout: settings are read again from PlayerPrefs
        Assert.Equal(1, pd.getSettingValue("SHOW_MONSTER_NUM"));
        Assert.Equal(10, pd.getSettingValue("MUSIC_VOLUME"));   // as the game set it
    }
}
