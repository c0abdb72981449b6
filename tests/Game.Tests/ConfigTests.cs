using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Threading;
using Xunit;

/// <summary>
/// Configs (job 5) and the player's data and settings (job 22). The loading tests run the game in its own copy of
/// the assemblies (fresh ConfigManager, loader, Lua state, PlayerPrefs and event bus), as BootTests does.
/// </summary>
public class ConfigTests
{
    sealed class Game : AssemblyLoadContext
    {
        public Game() : base("configs") { }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name != "Game.Tests" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }

        public Type T(string name) => LoadFromAssemblyName(new AssemblyName("Game")).GetType(name)
            ?? LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType(name, true);

        public dynamic New(string type, params object[] args) => Activator.CreateInstance(T(type), args);

        /// <summary>A static field or property, or the static method of that name for these argument types.</summary>
        public dynamic S(string type, string member, params object[] args)
        {
            Type t = T(type);
            if (args.Length == 0 && t.GetField(member) is FieldInfo f) return f.GetValue(null);
            if (args.Length == 0 && t.GetProperty(member) is PropertyInfo p) return p.GetValue(null);
            return t.GetMethod(member, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
        }

        public void Set(string type, string member, object value)
        {
            Type t = T(type);
            if (t.GetProperty(member) is PropertyInfo p) p.SetValue(null, value);
            else t.GetField(member).SetValue(null, value);
        }

        /// <summary>The parameters of each call of a MsgUtil event.</summary>
        public List<object> Listen(string name)
        {
            List<object> got = new List<object>();
            S("MsgUtil", "addEventListener", name, Delegate.CreateDelegate(T("MsgUtil+funcDelegate"), got, typeof(List<object>).GetMethod("Add")));
            return got;
        }

        /// <summary>GameEnter's part of each frame (the loader) and the timers, until done.</summary>
        public void Run(Func<bool> done)
        {
            dynamic loads = S("LoadManager", "getInstance"), timers = S("FrameTimerManager", "getInstance");
            for (Stopwatch clock = Stopwatch.StartNew(); !done(); Thread.Sleep(2))
            {
                Assert.True(clock.Elapsed < TimeSpan.FromMinutes(1), "timed out");
                S("UnityEngine.Engine", "RunFrame");
                loads.OnFrame(0f);
                timers.frameHandle();
            }
        }
    }

    static string Temp() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "configtest-" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>A copy of the repo's data/ (found above this source file).</summary>
    static string CopyData([CallerFilePath] string source = "")
    {
        DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(source));
        while (!File.Exists(Path.Combine(d.FullName, "data", "assets", "sdkConfig.txt"))) d = d.Parent;
        string repo = Path.Combine(d.FullName, "data"), to = Temp();
        foreach (string f in Directory.GetFiles(repo, "*", SearchOption.AllDirectories))
        {
            string t = Path.Combine(to, Path.GetRelativePath(repo, f));
            Directory.CreateDirectory(Path.GetDirectoryName(t));
            File.Copy(f, t);
        }
        return to;
    }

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
    public void FirstConfigsThenTheRestLoadAndLuaConfigsAnswerLookups()
    {
        string data = CopyData(), cfg = Path.Combine(data, "res", "configs");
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
        try
        {
            Game g = new Game();
            g.Set("UnityEngine.Application", "dataPath", data);
            g.Set("UnityEngine.Application", "persistentDataPath", Path.Combine(data, "save"));
            g.S("BuildSceneUtil", "buildScene");
            g.S("UrlManager", "initFixKeyStr");
            g.S("AutoUpdateManager", "getInstance").init();
            foreach (string flag in new[] { "isMiniPackage", "isLuaUnPack", "isConfigUnPack" }) g.Set("SceneData", flag, true);
            g.Set("NoServerUtil", "isLocalRes", true);
            g.Set("SceneData", "cdn_server", "file://" + data);
            g.S("PlayerData", "getInstance").phpData.config_replace = 1;
            List<object> first = g.Listen("FIRST_CONFIG_LOADED"), all = g.Listen("CONFIG_LOADED");
            dynamic lua = g.S("LuaManager", "getInstance"), configs = g.S("ConfigManager", "getInstance");
            lua.loadLuaScript();                 // as GameEnter.onUpdateEnd does
            configs.loadFirstFileList();
            g.Run(() => lua.isBind && configs.firstConfigLoaded == 1);

            Assert.Single(first);
            Assert.Empty(all);
            Assert.Equal("ios", (string)configs.getConfig("moduleRe").getModuleByWin("BagWindow"));
            Assert.Null(configs.getConfig("error"));
            // The word filter reads role (text) and roleName (names).
            dynamic filter = g.S("FilterText", "GetInstance");
            Assert.Equal("so *** and *****", (string)filter.GetFilterStr("so BAD and worse", 0));
            Assert.True((bool)filter.IsInvalid("gm007", false, 1));
            Assert.False((bool)filter.IsInvalid("bad007", false, 1));
            // Look-ups into the Lua config module through main's getConfigInLua*: arrays are 1-based.
            Assert.Equal("Wolf", (string)g.S("LuaConfigUtil", "getConfigString", "monster", 101, "name"));
            Assert.Equal(3, (int)g.S("LuaConfigUtil", "getConfigLen", "monster", 101, "drops"));
            Assert.Equal(7, (int)g.S("LuaConfigUtil", "getConfigInt", "monster", 101, "drops", 1));
            Assert.True((bool)g.S("LuaConfigUtil", "hasConfig", "monster", 101));
            Assert.False((bool)g.S("LuaConfigUtil", "hasConfig", "monster", 102));
            // An answer is kept for the process: a later change on the Lua side is not seen.
            lua.lua.DoString("require('monster')[101].name = 'Bear'");
            Assert.Equal("Wolf", (string)g.S("LuaConfigUtil", "getConfigString", "monster", 101, "name"));

            configs.loadOtherConfig();           // entering the game
            g.Run(() => configs.hasLoaded);
            Assert.Single(all);
            Assert.Equal("not found", (string)configs.getConfig("error").configs[404]);
            configs.loadOtherConfig();           // again: nothing to load, CONFIG_LOADED at once
            Assert.Equal(2, all.Count);
            Assert.Single(first);
        }
        finally { Directory.Delete(data, true); }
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
    public void PlayerDataTakesTheLoginPacketAndSettingsLimitTheShownThings()
    {
        Game g = new Game();
        g.S("BuildSceneUtil", "buildScene");
        dynamic lua = g.New("LuaInterface.LuaState");
        lua.DoString("CFG = { monster = { [1] = { monster_type = 0 }, [2] = { monster_type = 3 } } }"
            + " local function walk(...) local t = CFG for _, k in ipairs({...}) do if type(t) ~= 'table' then return nil end t = t[k] end return t end"
            + " function getConfigInLua(...) return walk(...) end function getConfigInLuaInt(...) return math.tointeger(walk(...)) or 0 end"
            + " Lua_ThingTableGen = { genPlayerTable = function() return { setPlayer = function(t, p) t.player = p end } end }");
        g.S("LuaManager", "getInstance").lua = lua;
        g.S("UnityEngine.PlayerPrefs", "SetInt", "SHOW_MONSTER_NUM", 2);    // saved by an earlier session

        // The login packet as Lua hands it on (MsgPacket); a camp of 0 keeps the camp already known.
        dynamic pd = g.S("PlayerData", "getInstance"), packet = g.New("MsgPacket");
        Proto.Proto80400101 login = new Proto.Proto80400101 { role_id = 77, name = "Hero", camp_id = 3 };
        packet.data = ProtobufNet.Serialize(login);
        pd.initData(packet);
        login.camp_id = 0;
        login.coord.pixel_x = 100;
        packet.data = ProtobufNet.Serialize(login);
        pd.initData(packet);
        Assert.Equal(77L, (long)g.S("GlobalVar", "roleId"));
        Assert.Equal("Hero", (string)pd.data.nickname);
        Assert.Equal(3, (int)pd.data.camp_id);

        // Settings: saved values, else the defaults; unknown keys read 0.
        Assert.Equal(2, (int)pd.getSettingValue("SHOW_MONSTER_NUM"));
        Assert.Equal(50, (int)pd.getSettingValue("MUSIC_VOLUME"));
        Assert.Equal(0, (int)pd.getSettingValue("NO_SUCH_SETTING"));
        pd.setSettingValue("MUSIC_VOLUME", 10);
        Assert.Equal(10, (int)pd.getSettingValue("MUSIC_VOLUME"));

        // Monsters ranked by distance from the player: only the nearest SHOW_MONSTER_NUM show; collectables always do.
        dynamic things = g.S("ThingUtil", "instance");
        dynamic Monster(long id, int objId, float x)
        {
            dynamic d = g.New("MonsterData", id, objId);
            d.roleId = id;
            d.kind = 3;
            d.hp = 100;
            d.showShadow = false;
            d.px = x;
            return things.addAnimal(d);
        }
        dynamic far = Monster(5001, 1, 130), near = Monster(5002, 1, 110), mid = Monster(5003, 1, 120), collect = Monster(5004, 2, 190);
        pd.thingSortData.sortThing();
        Assert.False((bool)near.checkIsShield());
        Assert.False((bool)mid.checkIsShield());
        Assert.True((bool)far.checkIsShield());
        Assert.False((bool)collect.checkIsShield());
        g.S("UnityEngine.PlayerPrefs", "SetInt", "SHOW_MONSTER_NUM", 1);
        Assert.Equal(2, (int)pd.getSettingValue("SHOW_MONSTER_NUM"));
        pd.dispose();                            // on logout: settings are read again from PlayerPrefs
        Assert.Equal(1, (int)pd.getSettingValue("SHOW_MONSTER_NUM"));
    }
}
