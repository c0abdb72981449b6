using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Audio and voice, PHP and uploads, the platform SDK and the create-role scene. Each test body runs
/// in its own copy of the game's assemblies (GameCopy: a fresh AssemblyLoadContext, this assembly included), so the
/// static sound channels, URL caches, SDK state and PlayerPrefs start empty and nothing is left to other tests.
/// </summary>
public class MediaTests
{
    /// <summary>
    /// The host's part and the boot's first steps: the repo's data folder for the URL keys, the resources (files
    /// under assetbundles/) from a folder of the test's own, the boot scene (Main Camera, UI Root). Answers that folder.
    /// </summary>
    static string World(params (string path, byte[] bytes)[] files)
    {
        string root = GameCopy.Dir;
        GameCopy.Put(Path.Combine(root, "assetbundles"), files.Append(("lua/main.data", File.ReadAllBytes(Path.Combine(GameCopy.RepoData(), "assetbundles", "lua", "main.data")))).ToArray());
        GameCopy.Host(GameCopy.RepoData());
        UrlManager.initFixKeyStr();
        SceneData.isMiniPackage = true;
        SceneData.isConfigUnPack = true;
        SceneData.isLuaUnPack = true;
        NoServerUtil.isLocalRes = true;
        SceneData.cdn_server = "file://" + root;
        BuildSceneUtil.buildScene();
        return root;
    }

    /// <summary>Frames as GameEnter runs them: the engine's, then the frame timers and the loader.</summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.RunFrame();
            FrameTimerManager.getInstance().frameHandle();
            LoadManager.getInstance().OnFrame(0);
        }
    }

    static void Until(Func<bool> done, int frames = 2000)
    {
        for (int i = 0; i < frames && !done(); i++) { Frames(1); Thread.Sleep(1); }
        Assert.True(done(), "timed out");
    }

    /// <summary>The Lua state as GameEnter starts it after the update: main loaded from the resources, then bound.</summary>
    static LuaState Lua()
    {
        LuaManager lm = LuaManager.getInstance();
        lm.loadLuaScript();
        Until(() => lm.isBind);
        return lm.lua;
    }

    /// <summary>A sound's audio bundle: one clip of a second.</summary>
    static (string, byte[]) Audio(string file) => ("audio/" + file + ".ab", GameCopy.Zip(file + ".wav", GameCopy.Wav(8000)));

    /// <summary>The sound config as SoundConfigData reads it: id, rate, kind, loop, channel, unique, x, y, delay, max, min, file
    /// (every sound here loops, at (30, 40), heard from 2 to 20).</summary>
    static (string, byte[]) Sounds(params (string id, int kind, int channel, int unique, string file)[] sounds)
    {
        WriteByteArray w = new WriteByteArray();
        w.writeString("");
        w.writeInt16((short)sounds.Length);
        foreach (var s in sounds)
        {
            w.writeString(s.id);
            foreach (int v in new[] { 100, s.kind, 1, s.channel, s.unique, 30, 40, 0, 20, 2 }) w.writeInt16((short)v);
            w.writeString(s.file);
        }
        return ("configs/sound.lua", w.getBytes());
    }

    /// <summary>The sound config loaded as the first configs load it (a binary config, type 1), then the channels made as GameWorld.init does.</summary>
    static void LoadSounds()
    {
        bool loaded = false;
        ConfigManager.getInstance().loadConfig(new FirstConfigStruct { fileName = "sound", type = 1 }, n => loaded = true);
        Until(() => loaded);
        AudioManager.init();
    }

    static AudioSource[] Playing(GameObject go) => go.GetComponentsInChildren<AudioSource>(true).Where(s => s.isPlaying).ToArray();

    /// <summary>A field of a form's body: url-encoded, or multipart/form-data once it holds a file.</summary>
    static string Field(string body, string name)
    {
        if (!body.StartsWith("--"))
            return body.Split('&').Where(f => f.StartsWith(name + "=")).Select(f => Uri.UnescapeDataString(f.Substring(name.Length + 1))).FirstOrDefault();
        int at = body.IndexOf("name=\"" + name + "\"");
        if (at < 0) return null;
        int start = body.IndexOf("\r\n\r\n", at) + 4;
        return body.Substring(start, body.IndexOf("\r\n--", start) - start);
    }

    /// <summary>A voice message from the chat server (50200006) as Connection hands it on: its content a type, then the sound.</summary>
    static void Voice(long id, int type, byte[] sound, int seconds)
    {
        WriteByteArray content = new WriteByteArray();
        content.writeInt32(type);
        content.writeByteList(sound);
        GameCopy.Packet(50200006, new Proto.Proto50200006 { voice_id = id, content = content.getBytes(), voice_length = seconds });
    }

    // ---- Audio and voice ----

    [Fact]
    public void SoundPlaysByNameThroughTheSoundConfigOnItsChannel() => GameCopy.Run(SoundByName);

    static void SoundByName()
    {
        World(Sounds(("ui_btn_1", 1, AudioDefine.UI_PLAYER, 0, "click"), ("lost", 1, AudioDefine.UI_PLAYER, 0, "none")), Audio("click"));
        LoadSounds();
        LuaState lua = Lua();
        GameObject cam = Camera.main.gameObject;

        lua.DoString("AudioUtil.playClickBtnSound()");
        Until(() => Playing(cam).Length == 1);
        AudioSource src = Playing(cam)[0];
        Assert.Equal("click", src.clip.name);
        // The UI channel's own level (0.7) times the music setting (50 of 100).
        Assert.Equal(0.35f, src.volume, 3);

        AudioManager.stop(AudioDefine.UI_PLAYER, "ui_btn_1");
        Assert.Empty(Playing(cam));
        // Again: the item keeps its loaded clip and plays it at once, on the same source.
        lua.DoString("AudioUtil.playClickBtnSound()");
        Assert.Same(src, Playing(cam).Single());
        Assert.Single(cam.GetComponents<AudioSource>());
        // A sound whose bundle is missing frees its player once the load fails.
        AudioManager.play("lost");
        Assert.True(AudioManager.isPlaying(AudioDefine.UI_PLAYER, "lost"));
        Until(() => !AudioManager.isPlaying(AudioDefine.UI_PLAYER, "lost"));
    }

    [Fact]
    public void ChannelsKeepTheirPoolSizesUniqueSoundsAndTheSettingsVolume() => GameCopy.Run(Channels);

    static void Channels()
    {
        World(Sounds(("hit", 1, AudioDefine.EFFECT_PLAYER, 1, "a"), ("swing", 1, AudioDefine.EFFECT_PLAYER, 0, "a"),
            ("bgm", 1, AudioDefine.BG_PLAYER, 0, "b"), ("wind", 1, AudioDefine.SCENE_PLAYER, 0, "b")), Audio("a"), Audio("b"));
        LoadSounds();
        ProxyManager.getInstance().initProxy();
        GameObject cam = Camera.main.gameObject;

        // The effect channel has five players: a unique sound is not started twice, a sixth sound is dropped.
        AudioManager.play("hit");
        AudioManager.play("hit");
        for (int i = 0; i < 5; i++) AudioManager.play("swing");
        AudioManager.play("bgm");
        Until(() => Playing(cam).Length == 6);
        Frames(10);
        Assert.Equal(5, Playing(cam).Count(s => s.clip.name == "a"));
        Assert.Single(cam.GetComponents<AudioItem>().Where(a => a.id == "hit"));
        // A scene sound plays from its own object at its place, heard over its distances.
        AudioManager.play("wind");
        AudioItem wind = UnityEngine.Object.FindObjectsOfType<AudioItem>().Single(a => a.id == "wind");
        Assert.Equal(new Vector3(30, 0, 40), wind.transform.localPosition);
        Assert.Equal((20f, 2f, AudioRolloffMode.Linear), (wind.maxDistance, wind.minDistance, wind.rollOff));

        // Music (channels 1, 2, 4) follows the music setting, effects the sound setting; a change is applied on its event.
        AudioSource bgm = Playing(cam).Single(s => s.clip.name == "b"), swing = Playing(cam).First(s => s.clip.name == "a");
        Assert.Equal((0.35f, 0.2f), (bgm.volume, swing.volume));
        PlayerData.getInstance().setSettingValue("MUSIC_VOLUME", 100);
        MsgUtil.callFunc("PLAY_MUSIC_VOLUME_CHANGE");
        Assert.Equal((0.7f, 0.2f), (bgm.volume, swing.volume));
        PlayerData.getInstance().setSettingValue("IS_PLAY_MUSIC", 0);
        MsgUtil.callFunc("PLAY_MUSIC_CHANGE");
        Assert.Equal((0f, 0.2f), (bgm.volume, swing.volume));

        // A fade down to nothing that stops at zero takes half a second, on that channel only.
        AudioManager.allMusicDownTo(0, AudioDefine.EFFECT_PLAYER, true);
        Frames(10);
        Assert.True(swing.isPlaying && swing.volume > 0 && swing.volume < 0.2f);
        Frames(20);
        Assert.Empty(Playing(cam).Where(s => s.clip.name == "a"));
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void RecordedVoiceIsPackedUploadedAndPlaysWhenTheChatServerSendsItBack() => GameCopy.Run(VoiceRoundTrip);

    static void VoiceRoundTrip()
    {
        World(Sounds(("bgm", 1, AudioDefine.BG_PLAYER, 0, "b")), Audio("b"));
        LoadSounds();
        ProxyManager.getInstance().initProxy();
        LuaState lua = Lua();
        List<object> recorded = GameCopy.Listen("VOICE_DONE"), played = GameCopy.Listen("CHAT_PLAY_SOUND");
        GameObject cam = Camera.main.gameObject;
        using GameCopy.Http php = new GameCopy.Http(path => "saved");

        // Lua records a second (the microphone gives silence), stops, and uploads the packed sound.
        lua.DoString("ChatRecordSound.getInstance():startRecord()");
        Frames(50);
        lua.DoString("local r = ChatRecordSound.getInstance() r:stopRecord() secs = r.voiceTime"
            + " UploadManager.getInstance():uploadFile('" + php.Url + "voice', r.soundByte, 'v.snd', {}, function(t, rs) sent = rs end, function(t, e) sent = e end)");
        Assert.Single(recorded);
        Assert.Equal(1.0, lua.DoString<double>("return secs"), 2);
        Until(() => lua.DoString<string>("return sent") != null);
        Assert.Equal("saved", lua.DoString<string>("return sent"));
        byte[] voice = Encoding.Latin1.GetBytes(Field(php.Got.Single().body, "file"));
        // Narrow band: 8 kHz, the microphone's whole 30 s buffer, one mu-law byte a sample (0xFF is silence).
        Assert.Equal((8000, 240000, 240008), (BitConverter.ToInt32(voice, 0), BitConverter.ToInt32(voice, 4), voice.Length));
        Assert.True(voice.Skip(8).All(b => b == 0xFF));
        // With no microphone nothing records (an alert says so), and stopping hands on nothing.
        Microphone.devices = new string[0];
        lua.DoString("ChatRecordSound.getInstance():startRecord() ChatRecordSound.getInstance():stopRecord()");
        Assert.Single(recorded);

        // Music plays; the voice comes back from the chat server (type 1: packed) and plays on the voice channel.
        AudioManager.play("bgm");
        Until(() => Playing(cam).Length == 1);
        AudioSource bgm = Playing(cam)[0];
        Voice(77, 1, voice, 2);
        AudioSource said = Playing(cam).Single(s => s != bgm);
        Assert.Equal((8000, 240000, 1f), (said.clip.frequency, said.clip.samples, said.volume));
        Assert.Equal(77L, played.Single());
        // The rest is muted meanwhile, and no fade reaches it.
        Assert.True(bgm.mute);
        AudioManager.allMusicDownTo(0, -1, true);
        Frames(5 * 50 - 10);                      // its 2 s and 3 s more
        Assert.True(said.isPlaying && bgm.isPlaying && bgm.mute);
        Frames(20);
        Assert.False(said.isPlaying);
        Assert.False(bgm.mute);

        // The other kind (any other type): a zipped WAV file.
        MemoryStream gz = new MemoryStream();
        using (GZipStream z = new GZipStream(gz, CompressionMode.Compress, true)) z.Write(GameCopy.Wav(4000, 16000));
        Voice(78, 2, gz.ToArray(), 1);
        said = Playing(cam).Single(s => s != bgm);
        Assert.Equal((16000, 4000), (said.clip.frequency, said.clip.samples));
        Assert.Equal(78L, played.Last());
    }

    // ---- PHP and uploads ----

    [Fact]
    public void PhpPostFromLuaReachesTheServerAndItsAnswerIsDecoded() => GameCopy.Run(PhpPost);

    static void PhpPost()
    {
        World();
        LuaState lua = Lua();
        string json = "{\"login_bg\":\"\",\"sdk_login_bg\":\"sdk.jpg\",\"loading_screens\":[],\"recharge_items\":[6,0,30],"
            + "\"saturation\":\"80\",\"color\":\"ff0000\",\"tokenstr\":\"0\",\"is_renew\":\"1\"}";
        using GameCopy.Http php = new GameCopy.Http(path => AESClass.randomKeyAndEncryContent(json));

        lua.DoString("local up = UploadManager.getInstance() up:addUpPHPDataInfo('func', 'notice') up:addUpPHPDataInfo('server', '7')"
            + " up:uploadPhpPost('" + php.Url + "api.php', {}, function(t, rs) PlayerData.getInstance().phpData:decodeFromServer(rs) answer = rs end,"
            + " function(t, e) answer = 'error: ' .. e end, true)");
        Until(() => lua.DoString<string>("return answer") != null);
        Assert.Equal(json, lua.DoString<string>("return answer"));
        // The parameters go as JSON sealed once with a random key (UpPHPDataInfo.jsonStr), in the form's tokenstr field.
        var got = php.Got.Single();
        Assert.Equal("/api.php", got.path);
        Assert.Equal("{\"func\":\"notice\",\"server\":\"7\"}", AESClass.getDecryptPhpContent(Field(got.body, "tokenstr")));

        // Missing or empty values keep the defaults; zero recharge items are left out; percents become fractions.
        PhpDefineData d = PlayerData.getInstance().phpData, defaults = new PhpDefineData();
        defaults.initDefaultData();
        Assert.Equal(("login_bg.jpg", "sdk.jpg"), (d.login_bg, d.sdk_login_bg));
        Assert.Equal(defaults.loading_screens, d.loading_screens);
        Assert.Equal("6_30", d.getRechargeItemsStr());
        Assert.Equal((0.8f, 1f), (d.saturation, d.bright));
        Assert.Equal(new Color(1, 0, 0, 1), d.color);
        Assert.Equal(("", true), (d.tishenServerAesPw, d.bTishenServer));
    }

    [Fact]
    public void UploadsCarryTheRoleAndSignAndFailuresReachTheErrorCallbacks() => GameCopy.Run(Uploads);

    static void Uploads()
    {
        World();
        LuaState lua = Lua();
        using GameCopy.Http php = new GameCopy.Http(path => path == "/missing" ? 404 : path == "/slow" ? null : (object)"ok");
        string img = Path.Combine(GameCopy.NewDir(), "head.png");
        File.WriteAllBytes(img, GameCopy.Png(16, 16));
        PlayerData.getInstance().data.roleId = 12;
        ServerConfig.center_server = php.Host;
        string[] Calls(string list) => lua.DoString<LuaTable>("return " + list).ToArray().Select(o => (string)o).ToArray();

        lua.DoString("done, failed = {}, {} URL = '" + php.Url + "' IMG = '" + img + "'"
            + " local function ok(t, rs) done[#done + 1] = t.name .. ':' .. rs end"
            + " local function bad(t, e) failed[#failed + 1] = t.name .. ':' .. e end"
            + " local up = UploadManager.getInstance()"
            + " up:uploadFile(URL .. 'head', IMG, 'head.png', { name = 'file' }, ok, bad)"
            + " up:uploadFile(URL .. 'head', IMG .. '.gone', 'x.png', { name = 'gone' }, ok, bad)"
            + " up:uploadPhpPost(URL .. 'missing', 'a=1', { name = 'missing' }, ok, bad, false)"
            + " up:uploadPhpPost(URL .. 'slow', 'a=2', { name = 'slow' }, ok, bad, false)"
            // A post cleared at once: nobody is told. Sealed text sent again before the answer joins the first post.
            + " local C = { name = 'cancelled' } up:uploadPhpPost(URL .. 'cancel', 'cancel me', C, ok, bad, false) up:clearRequest(URL .. 'cancel', C, nil)"
            + " up:uploadPhpPostByEncryTokenstr(URL .. 'sealed', 'X2a', { name = 'sealed1' }, ok, bad, false)"
            + " up:uploadPhpPostByEncryTokenstr(URL .. 'sealed', 'X2a', { name = 'sealed2' }, ok, bad, false)"
            // Bytes: sent again before the answer, they join the first upload (its last caller is told); cleared, nobody is.
            + " function bytes(B) up:uploadFile(URL .. 'pic', B, 'a.png', { name = 'first' }, ok, bad) up:uploadFile(URL .. 'pic', B, 'a.png', { name = 'pic' }, ok, bad)"
            + " local T = { name = 'cleared' } up:uploadFile(URL .. 'cleared', B, 'b.png', T, ok, bad) up:clearRequest(URL .. 'cleared', T, nil) end");
        LuaFunction bytes = lua.GetFunction("bytes");
        bytes.Call(GameCopy.Png(8, 8));
        bytes.Dispose();
        // A file that can't be read fails at once, with no request.
        Assert.Equal(new[] { "gone:no file" }, Calls("failed"));
        PhpPostManager.Instance.loginReportedPost(LoginReportType.START_GAME);
        Until(() => Calls("failed").Length == 3, 800);   // the slow one after 10 s
        Assert.Equal(new[] { "file:ok", "pic:ok", "sealed2:ok" }, Calls("done").Order());
        Assert.Single(php.Got, g => g.path == "/sealed");
        Assert.Equal(new[] { "gone:no file", "missing:HTTP/1.1 404 Not Found", "slow:upload time out" }, Calls("failed"));

        // The file goes as "file" with its name, beside the role, the time and their signature.
        string body = php.Got.Single(g => g.path == "/head").body;
        Assert.Contains("filename=\"head.png\"", body);
        Assert.Equal(GameCopy.Png(16, 16), Encoding.Latin1.GetBytes(Field(body, "file")));
        Assert.Equal("12", Field(body, "role_id"));
        string sign = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes("12" + Field(body, "time") + "SIGN_KEY_PLACEHOLDER")));
        Assert.Equal(sign, Field(body, "sign"), ignoreCase: true);
        // The login report goes to the PHP server's request address, its fields sealed in tokenstr.
        Assert.StartsWith(php.Url, UrlManager.prefixRequestStr);
        string report = AESClass.getDecryptPhpContent(Field(php.Got.Single(g => g.path == new Uri(UrlManager.prefixRequestStr).AbsolutePath).body, "tokenstr"));
        Assert.StartsWith("func=device&package=", report);
        Assert.Contains("&location=101&", report);
    }

    [Fact]
    public void ImagesAreDownloadedAndCheckedAgainstTheConfiguredLimits() => GameCopy.Run(ImageChecks);

    static void ImageChecks()
    {
        World();
        LuaState lua = Lua();
        // The limits from the common config: at most 100 x 100, and 16 KB.
        lua.DoString("local common = { img_width = 100, img_height = 100, img_size = 16 }"
            + " function getConfigInLuaInt(name, key) return name == 'common' and common[key] or 0 end");
        var images = new Dictionary<string, byte[]> { ["/ok.png"] = GameCopy.Png(50, 50), ["/wide.png"] = GameCopy.Png(200, 50), ["/heavy.png"] = GameCopy.Png(70, 70), ["/thin.png"] = GameCopy.Png(8, 40) };
        using GameCopy.Http php = new GameCopy.Http(path => images.TryGetValue(path, out byte[] b) ? b : (object)404);
        List<object> checks = GameCopy.Listen("CHECKIMG_UPLOAD");

        lua.DoString("for _, n in ipairs({ 'ok', 'wide', 'heavy', 'thin', 'gone' }) do ImageManager.getInstance():checkImgNew('" + php.Url + "' .. n .. '.png') end"
            + " ImageManager.getInstance():checkImgNew('')");
        Until(() => checks.Count == 6);
        // 0 fits, 1 too large, 2 too heavy (its pixels), 3 too small, 4 not loaded.
        Assert.Equal(new[] { php.Url + "gone.png|4", php.Url + "heavy.png|2", php.Url + "ok.png|0", php.Url + "thin.png|3", php.Url + "wide.png|1", "|4" },
            checks.Cast<string>().OrderBy(c => c, StringComparer.Ordinal));

        // The same checks on a file of the device: the weight is the file's, any bad size answers 1.
        string dir = GameCopy.NewDir();
        string File_(string name, byte[] b) { string f = Path.Combine(dir, name); File.WriteAllBytes(f, b); return f; }
        ImageManager im = ImageManager.getInstance();
        Assert.Equal(0, im.checkImg(File_("a.png", GameCopy.Png(70, 70))));
        Assert.Equal(2, im.checkImg(File_("b.png", GameCopy.Png(10, 10).Concat(new byte[17000]).ToArray())));
        Assert.Equal(1, im.checkImg(File_("c.png", GameCopy.Png(8, 8))));
        Assert.Equal(4, im.checkImg(Path.Combine(dir, "none.png")));
        // A cut of the shown picture is a PNG of the cut's size.
        byte[] cut = im.cutImage(Path.Combine(dir, "a.png"), 35, 35, 5, 5, 20, 10);
        Assert.Equal((20, 10), (BitConverter.ToInt32(cut.Skip(16).Take(4).Reverse().ToArray()), BitConverter.ToInt32(cut.Skip(20).Take(4).Reverse().ToArray())));
    }

    // ---- Platform SDK ----

    [Fact]
    public void SdkMessagesWaitForLuaAndNoSdkMeansKeyboard() => GameCopy.Run(NoSdk);

    static void NoSdk()
    {
        string res = "file://" + World();
        // No config from the SDK: the package's Resources/loading/sdkConfig is read, once a process.
        Application.dataPath = GameCopy.NewDir();
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "loading"));
        File.WriteAllText(Path.Combine(Application.dataPath, "Resources", "loading", "sdkConfig.txt"), "false nosdk ch9 5 2.0.0 false false true true true 127.0.0.1:1 " + res);
        SceneData.cdn_server = null;
        SDKPlatform.Init();
        Assert.Equal(("nosdk_5", "ch9", "2.0.0", res), (SDKPlatform.GetPackageName(), ServerConfig.channel, SDKPlatform.version, SceneData.cdn_server));
        SDKInterface.SdkConfig = "true android ch1 6";
        SDKPlatform.Init();
        Assert.Equal("nosdk_5", SDKPlatform.GetPackageName());

        // What the SDK says before Lua is bound waits (empty messages are dropped), and is handed on in order then.
        List<object> said = GameCopy.Listen("SDK_MESSAGE_UPDATE");
        SDKInterface sdk = GameObject.Find("SDKInterface").GetComponent<SDKInterface>();
        sdk.OnMessage("first");
        sdk.OnMessage("");
        sdk.OnMessage("second");
        Assert.Empty(said);
        Lua();
        Assert.Equal(new object[] { "first", "second" }, said);
        sdk.OnMessage("third");
        Assert.Equal(3, said.Count);

        // Without an SDK GameEnter adds keyboard control: W moves ahead as the camera looks (turned 90°: +x).
        new GameObject("GameEnter").AddComponent<Assets.script.game.modules.input.KeyBoardEvent>();
        Camera.main.transform.localRotation = Quaternion.Euler(0, 90, 0);
        List<object> moves = GameCopy.Listen("JOYSTICK_MOVE"), stops = GameCopy.Listen("JOYSTICK_STOP_MOVE");
        Input.SetKey(KeyCode.W, true);
        Frames(2);
        Input.SetKey(KeyCode.W, false);
        Frames(2);
        Assert.Equal(2, moves.Count);
        Vector3 dir = ((JoystickData)moves[1]).pos;
        Assert.Equal((1f, 0f), ((float)Math.Round(dir.x, 3), (float)Math.Round(dir.y, 3)));
        Assert.Single(stops);
    }

    // ---- Create-role scene ----

    const string CjAll = "m1/m1_chuangjue: UnityEngine.Animator\nm1/10005@Camera: UnityEngine.Camera UnityEngine.AudioListener\nm1/busizu_chuangjue:\n"
        + "m2/m2_chuangjue: UnityEngine.Animator\nm2/20005@Camera: UnityEngine.Camera UnityEngine.AudioListener\nm2/qumoshi_chuangjue:\n"
        + "m3/m3_chuangjue: UnityEngine.Animator\nm3/30005@Camera: UnityEngine.Camera UnityEngine.AudioListener\nm3/daoshi_chuangjue:\n";

    [Fact]
    public void CreateRoleSceneLoadsAndShowsTheChosenClassModel() => GameCopy.Run(CreateRoleScene);

    static void CreateRoleScene()
    {
        World(Sounds(("chuangjuebgm", 4, AudioDefine.BG_PLAYER, 0, "b"), ("chuangjue2", 4, AudioDefine.UI_PLAYER, 0, "a"), ("chuangjue3", 4, AudioDefine.UI_PLAYER, 0, "c")),
            Audio("a"), Audio("b"), Audio("c"), ("images/loading/res/chuangjue.ab", GameCopy.Zip("chuangjue.txt", "-")), ("images/loading/res/cj_all.ab", GameCopy.Zip("cj_all.prefab", CjAll)));
        LoadSounds();
        LuaState lua = Lua();
        List<object> disposed = GameCopy.Listen("DISPOSE_SCENE_DONE");
        GameObject cam = Camera.main.gameObject;
        string[] Music() => Playing(cam).Select(s => s.clip.name).OrderBy(n => n).ToArray();
        float Turn() => lua.DoString<float>("return CreateRoleModel.getInstance().modellocalEulerAngles");

        // The scene: loaded, then shown after the loading screen's two seconds at least, with its music.
        lua.DoString("CreateRoleSceneController.getInstance():LoadScene({}, function(t) scene = (scene or 0) + 1 end)");
        Until(() => lua.DoString<int>("return scene or 0") == 1);
        Assert.True(Time.realtimeSinceStartup >= 2);
        Assert.Equal("chuangjue", UnityEngine.SceneManagement.SceneManager.GetSceneByName("chuangjue").name);
        Until(() => Music().SequenceEqual(new[] { "b" }));

        // The models: asked twice while loading, one load, the latest callback and class.
        lua.DoString("local m = CreateRoleModel.getInstance() m:loadModel(1, {}, function() model = 1 end) m:loadModel(2, {}, function() model = 2 end)");
        Until(() => lua.DoString<int>("return model or 0") == 2);
        GameObject avatar = UnityEngine.Object.FindObjectsOfType<AnimationListener>()[0].transform.root.gameObject;
        bool Shown(string path) => avatar.transform.Find(path).gameObject.activeInHierarchy;
        Assert.Equal((true, true, true), (Shown("m2/m2_chuangjue"), Shown("m2/20005@Camera"), Shown("m2/qumoshi_chuangjue")));
        Assert.Equal((true, false, false), (Shown("m1/m1_chuangjue"), Shown("m1/10005@Camera"), Shown("m3/daoshi_chuangjue")));
        Until(() => Music().SequenceEqual(new[] { "a", "b" }));
        Assert.Empty(avatar.GetComponentsInChildren<AudioListener>(true));

        // It turns only once its show action has ended (the animation's exit event).
        lua.DoString("CreateRoleModel.getInstance():rotationModel(45)");
        Assert.Equal(0f, Turn());
        avatar.transform.Find("m2/m2_chuangjue").gameObject.SendMessage("OnExitAnimation");
        lua.DoString("CreateRoleModel.getInstance():rotationModel(45)");
        Assert.Equal(45f, Turn(), 3);
        // Another class: the turn is reset, its voice replaces the other's.
        lua.DoString("CreateRoleModel.getInstance():setModel(3)");
        Assert.Equal((false, true), (Shown("m2/20005@Camera"), Shown("m3/30005@Camera")));
        Assert.Equal(0f, Turn(), 3);
        Until(() => Music().SequenceEqual(new[] { "b", "c" }));
        // Hidden with the login window: nothing shows and the UI goes back; shown again: the UI moves aside.
        lua.DoString("CreateRoleModel.getInstance():setVisible(false)");
        Assert.False(Shown("m3/m3_chuangjue"));
        Assert.Equal(Vector3.zero, GameObject.Find("UI Root").transform.localPosition);
        lua.DoString("CreateRoleModel.getInstance():setVisible(true)");
        Assert.Equal(new Vector3(10, 0, 0), GameObject.Find("UI Root").transform.localPosition);
        // Asked again once loaded: the callback at once.
        lua.DoString("CreateRoleSceneController.getInstance():LoadScene({}, function(t) scene = scene + 1 end)");
        Assert.Equal(2, lua.DoString<int>("return scene"));

        // Leaving: the models go, the scene is unloaded, then DISPOSE_SCENE_DONE.
        lua.DoString("CreateRoleModel.DestoryCreateRoleModel() CreateRoleSceneController.DestoryCreateRoleScene()");
        Until(() => disposed.Count == 1);
        Assert.True(avatar == null);
        Assert.Null(UnityEngine.SceneManagement.SceneManager.GetSceneByName("chuangjue").name);
        Assert.Empty(Music());
    }
}
