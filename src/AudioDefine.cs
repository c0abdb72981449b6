/*
 * Holds the numeric keys for audio kinds and player slots, a default volume table, a per-value
 * length lookup and two login sound configurations. The two configurations are built lazily on
 * first read and then cached in static fields, so every caller shares one SoundStruct instance per
 * configuration.
 */
using UnityEngine;

/// <summary>
/// 声音相关定义
/// </summary>
public class AudioDefine
{

    //音频Key
    public const int MUSIC = 1;
    public const int SOUND = 2;   //按钮声音不受影响
    public const int CHAT = 3; //声聊声音
    public const int LOGIN = 4; //登陆音乐
    public const int NPC_TALK = 5; //NPC专属 按钮声音独立Key


    /// <summary>
    /// Static, mutable array of eight values, so a write through it is seen by every reader.
    /// </summary>
    public static float[] defaultVolumn = new float[] { 1f, 0.7f, 0.7f, 0.4f, 0.7f, 10f,0.7f,10f};


    //播放器ID
    public const int CHAT_PLAYER = 0;   //聊天专用 适合

    public const int BG_PLAYER = 1;
    public const int SCENE_PLAYER = 2;
    public const int EFFECT_PLAYER = 3;
    public const int UI_PLAYER = 4;

    public const int NPC_PLAYER = 5;
    public const int OTHER_PLAYER  = 6;
    public const int GUIDE_PLAYER  = 7;


    /// <summary>
    /// Pure lookup on the input: 3 gives 5, 4 gives 3, the other values 0 through 7 give 1, and
    /// anything outside 0 to 7, negatives included, falls through to 0.
    /// </summary>
    public static int getSoundLength(int val)
    {
        switch (val)
        {
            case 0:
                return 1;
            case 1:
                return 1;
            case 2:
                return 1;
            case 3:
                return 5;
            case 4:
                return 3;
            case 5:
                return 1;
            case 6:
                return 1;
            case 7:
                return 1;
                
        }
        return 0;
    }

    /*登录开场loading 音效 ID*/
    public const string LOGIN_WIN_BG = "LOGIN_WIN_BG";  //登录开场loading 音效1
    public const string LOGIN_CLICK = "LOGIN_CLICK"; //进入游戏wind 按钮音效

    /// <summary>
    /// Backing caches for the lazy properties below; each stays null until its property is first
    /// read.
    /// </summary>
    private static SoundStruct _longinWinConfig;
    private static SoundStruct _longinClickConfig;

    public static SoundStruct longinWinConfig
    {
        get
        {
            // Built once; later reads return the same object, so a caller that edits one of its
            // fields changes it for every other caller too.
            if (_longinWinConfig == null)
            {
                _longinWinConfig = new SoundStruct();
                _longinWinConfig.id = LOGIN_WIN_BG;
                _longinWinConfig.kind = AudioDefine.LOGIN;
                _longinWinConfig.player_id = AudioDefine.BG_PLAYER;
                _longinWinConfig.fileName = "10001";
                _longinWinConfig.play_rate = 100;
                _longinWinConfig.loop = 1;
            }
            return _longinWinConfig;
        }
    }

    public static SoundStruct longinClickConfig 
    {
        get
        {
            if (_longinClickConfig == null)
            {
                _longinClickConfig = new SoundStruct();
                _longinClickConfig.id = LOGIN_WIN_BG;
                _longinClickConfig.kind = AudioDefine.LOGIN;
                _longinClickConfig.player_id = AudioDefine.UI_PLAYER;
                _longinClickConfig.fileName = "login_click";
                _longinClickConfig.play_rate = 100;
                // Unlike the loading configuration, which sets loop to 1, this one sets it to 0
                // and targets the UI player.
                _longinClickConfig.loop = 0;
            }
            return _longinClickConfig;
        }
    }
}
