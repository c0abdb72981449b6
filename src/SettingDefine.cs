/// <summary>
/// Holds setting keys as string constants, each value spelling its own identifier, so callers share
/// one spelling per key. Because these are const, their values are compiled into calling code, so
/// changing a value means rebuilding that code too.
/// </summary>
public class SettingDefine
{

	public const string SHIELD_OTHER_SKILL = "SHIELD_OTHER_SKILL";
	public const string SHIELD_OTHER_PET = "SHIELD_OTHER_PET";
	public const string SHIELD_MYEFFECT = "SHIELD_MYEFFECT";
	public const string SHIELD_SCENE_EFFECT = "SHIELD_SCENE_EFFECT";
	public const string SHIELD_DROP_NAME = "SHIELD_DROP_NAME";
	public const string SHIELD_FRIEND = "SHIELD_FRIEND";

    /// <summary>
    /// Music and sound each have a separate on/off key and volume key.
    /// </summary>
    public const string IS_PLAY_MUSIC = "IS_PLAY_MUSIC";
    public const string MUSIC_VOLUME = "MUSIC_VOLUME";
    public const string IS_PLAY_SOUND = "IS_PLAY_SOUND";
	public const string SOUND_VOLUME = "SOUND_VOLUME";
	public const string SCREEN_TYPE = "SCREEN_TYPE";

	public const string FLUENCY_TYPE = "FLUENCY_TYPE";//画质 流畅
	public const string SHOW_QUALITY = "SHOW_QUALITY";//画质修改开关
	public const string SHOW_PLAYER_NUM = "SHOW_PLAYER_NUM";//玩家数量
	public const string SHOW_MONSTER_NUM = "SHOW_MONSTER_NUM";//怪物数量
	public const string QUALITY_NUM = "QUALITY_NUM";//画质等级

	public const string IS_SHOCK = "IS_SHOCK"; // 震动
	public const string PICK_ITEM = "PICK_ITEM"; // 自动拾取

    /// <summary>
    /// The key string carries no type or default value.
    /// </summary>
    public const string SHADOW_STATUS = "SHADOW_STATUS"; // 设置低配模式阴影开关
}
