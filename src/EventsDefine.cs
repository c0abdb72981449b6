/// <summary>
/// String constants used as event keys, each equal to its own name. They cover loading and config,
/// scenes, movement and joystick input, skills, login, chat and voice. Keys are told apart only by
/// their string value, so a new key needs a value no other constant uses. Being const, each value
/// is copied into the code that uses it.
/// </summary>
public class EventsDefine
{
    /** 资源下载完成(私服) */
    public const string UPDATE_END = "UPDATE_END";

    /** 窗口显示隐藏通知 */
    public const string WIN_SHOW_HIDE = "WIN_SHOW_HIDE";

    /** 私服sdk发来信息 */
    public const string SDK_MESSAGE_UPDATE = "SDK_MESSAGE_UPDATE";

    /** 链接建立成功 */
    public const string CONNECT_SUCCESS = "CONNECT_SUCCESS";

    /** 用户配置数据加载完成 */
    public const string SETTING_UPDATE = "SETTING_UPDATE";

    /** 第一批config 加载完成 */
    public const string FIRST_CONFIG_LOADED = "FIRST_CONFIG_LOADED";

    /** config 加载完成 */
    public const string CONFIG_LOADED = "CONFIG_LOADED";

    /** 场景加载完成 */
    public const string SCENE_LOADED = "SCENE_LOADED";

    /** 第一次进场景 */
    public const string FIRST_ENTER_GAME = "FIRST_ENTER_GAME";

    /// <summary>
    /// This key has no description. Like every key here, its value equals its name, so code holding
    /// the literal string matches code that uses the constant.
    /// </summary>
    public const string INIT_SCENE_CONFIG_OBJECT = "INIT_SCENE_CONFIG_OBJECT";

    /** 挂机状态改变 */
    public const string HOOK_STATE_CHANGE = "HOOK_STATE_CHANGE";

    /** 玩家传送 */
    public const string PLAYER_MAP_JUMP = "PLAYER_MAP_JUMP";

    /** 场景切换 */
    public const string SCENE_CHANGE = "SCENE_CHANGE";

    /** 相同地图切换线路 */
    public const string SCENE_CHANGE_IN_SAMEMAP = "SCENE_CHANGE_IN_SAMEMAP";

    /** 阴阳怒改变 */
    public const string ANGRY_CHANGE = "ANGRY_CHANGE";

    /** 玩家技能冷却 */
    public const string SKILL_COOLDOWN = "SKILL_COOLDOWN";

    /** 玩家开始攻击 */
    public const string PLAYER_ATTACK = "PLAYER_ATTACK";

    /// <summary>
    /// This is a separate key from PLAYER_MAP_JUMP above. The two strings differ, so a listener on
    /// one is not called for the other.
    /// </summary>
    public const string PLAYER_JUMP = "PLAYER_JUMP";

    /// <summary>
    /// This key is distinct from MOVE_END below. Nothing here links the two, so each needs its own
    /// listener.
    /// </summary>
    public const string MOVE_TO_TARGET = "MOVE_TO_TARGET";

    /** 玩家移动完成 */
    public const string MOVE_END = "MOVE_END";

    /** 角色目标改变 */
    public const string REFRESH_TARGET_DATA = "REFRESH_TARGET_DATA";

    /** Joystick开始移动 */
    public const string JOYSTICK_MOVE = "JOYSTICK_MOVE";

    /** Joystick停止移动 */
    public const string JOYSTICK_STOP_MOVE = "JOYSTICK_STOP_MOVE";

    /** 玩家移动 */
    public const string PLAYER_MOVE = "PLAYER_MOVE";

    /** 玩家测试移动 */
    public const string PLAYER_TEST_MOVE = "PLAYER_TEST_MOVE";

    /** 玩家摇杆跑动 */
    public const string PLAYER_JOY_RUN = "PLAYER_JOY_RUN";

    /** 刷新主玩家血量 */
    public const string REFRESH_ROLE_HP = "REFRESH_ROLE_HP";

    /** 重置是否返回登录界面 */
    public const string RESET_ISRETURNLOGIN = "RESET_ISRETURNLOGIN";

    /** 需要重新登陆 */
    public const string RELOGIN = "RELOGIN";

    /** 聊天语音转文字 */
    public const string CHAT_VTT = "CHAT_VTT";

    /** 背景资源下载完成 */
    public const string BACKGROUND_DOWNLOAD_END = "BACKGROUND_DOWNLOAD_END";

    /** 更新技能栏技能icon */
    public const string UPDATE_SKILL_ICON_LIST = "UPDATE_SKILL_ICON_LIST";

    /** 技能升级 */
    public const string R_SKILL_UPGRADE = "R_SKILL_UPGRADE";

    /// <summary>
    /// This key has no description. Because a const is copied into its callers, changing the value
    /// means rebuilding every assembly that uses it.
    /// </summary>
    public const string UI_CLICK = "UI_CLICK";

    /** 玩家的幻影状态改变 */
    public const string SHADOW_STATE_CHANGE = "SHADOW_STATE_CHANGE";

    /** 镜像地图发生玩家进入、退出等情况时派发*/
    public const string ENTER_MIRROR_MAP = "ENTER_MIRROR_MAP";
    /// <summary>
    /// The comment above describes ENTER_MIRROR_MAP only. This is a second key with its own value,
    /// and listeners of one do not receive the other.
    /// </summary>
    public const string ENTER_OR_EXIT_MIRROR_MAP = "ENTER_OR_EXIT_MIRROR_MAP";

    /** 收到语音聊天 */
    public const string R_VOICR_MSG = "R_VOICR_MSG";
    /** 公共消息(频道，1=世界|2=小喇叭|3=烟花|4=系统|5=公告) */
    public const string CHAT_MSG_NORMAL = "CHAT_MSG_NORMAL";
    /** 私聊消息 */
    public const string CHAT_MSG_PRIVATE = "CHAT_MSG_PRIVATE";
    /** 得到私聊历史 */
    public const string R_PRIVHISTORY_MSG = "R_PRIVHISTORY_MSG";
    /** 发送私聊消息 */
    public const string S_SENDMSG_PRIVATE = "S_SENDMSG_PRIVATE";
    /** 发送公共消息 */
    public const string S_SENDMSG_PUBLIC = "S_SENDMSG_PUBLIC";
    /** 链接聊天服务器  */
    public const string CONNECT_CHAT_SERVER = "CONNECT_CHAT_SERVER";
    /** 公告发生变化 */
    public const string CHAT_NOTICE_CHANGE = "CHAT_NOTICE_CHANGE";
    /** 私聊发生变化 */
    public const string CHAT_PRIVATE_CHANGE = "CHAT_PRIVATE_CHANGE";

}
