/// <summary>
/// Holds shared chat constants: channel ids, text and voice message types, a record limit and a
/// minimum voice length.
/// </summary>
public class ChatDefine
{
    public const int Max_RecordTimes = 30;
    public const int CHANEL_WORLD = 1;// 世界
    public const int CHANEL_FACTION = 2;// 门派
    public const int CHANEL_TEAM = 3;// 组队
    public const int CHANEL_SYSTEM = 4;// 系统
    public const int CHANEL_PRIVATE = 6;//私聊
	public const int CHANEL_FRIEND = 7;//好友频道
    public const int CHANEL_ALL = 8;//左侧对话框显示
	public const int CHANEL_KUAFU = 5;// 跨服
	
	public const int CHAT_TYPE_TEXT = 1;
	public const int CHAT_TYPE_VOICE = 2;

	public static float MIN_VOICE_TIME = 0.5f;
	/// <summary>
	/// Returns 40 whatever value is passed.
	/// </summary>
	public static int getMaxSave (int value) 
	{
		return 40;
	}
}
