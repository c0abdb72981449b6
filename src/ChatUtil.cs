using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Proto;

/// <summary>
/// Chat helpers for the Lua chat: input length in bytes (a wide character counts 2), the face
/// sprites, filtering, the channel a tab sends on, and sending on the chat socket. ChatData keeps
/// channels 1-6, with 8 the tab that shows every channel.
/// </summary>
public class ChatUtil
{
    public static int maxChatFace;
    public static List<long> FriendIdList = new List<long>();
    public static List<string> chatSpriteArray = new List<string>();

    public static int getCheckLenth(string str)
    {
        int len = 0;
        foreach (char c in str)
        {
            len += c > 0xFF ? 2 : 1;
        }
        return len;
    }

    /// <summary>
    /// UIInput.onValidate for a byte limit: ch, or 0 to refuse it when text would exceed limit bytes.
    /// </summary>
    public static char CheckInput(int limit, string text, char ch)
    {
        return getCheckLenth(text) + getCheckLenth(ch.ToString()) > limit ? (char)0 : ch;
    }

    /// <summary>
    /// Pattern that finds the face sprites of chatSpriteArray in a text.
    /// </summary>
    public static string getRegExp()
    {
        return string.Join("|", chatSpriteArray.ConvertAll(s => Regex.Escape(s)));
    }

    public static string getFilterStr(string str, int type)
    {
        return FilterText.GetInstance().GetFilterStr(str, type);
    }

    public static bool checkStringisChineseReg(string str)
    {
        return Regex.IsMatch(str, "^[\u4e00-\u9fa5]+$");
    }

    /// <summary>
    /// The tab showing every channel (8) sends on channel 1; the others on their own.
    /// </summary>
    public static int getSendChanel(int tab)
    {
        return tab == 8 ? 1 : tab;
    }

    /// <summary>
    /// A line to the role named, on the private channel.
    /// </summary>
    public static void sendPrivateMsg(string roleName, string content, bool isVoice = false)
    {
        sendWordMsg(ChatDefine.CHANEL_PRIVATE, content, roleName, isVoice);
    }

    /// <summary>
    /// A line on the channel the tab sends on, to the role named by target; isVoice and voiceLength mark it as
    /// voice, of that length.
    /// </summary>
    public static void sendWordMsg(int channel, string content, string target = null, bool isVoice = false, int voiceLength = 0)
    {
        send(channel, content, target, isVoice, voiceLength, null);
    }

    /// <summary>
    /// The recording at path on the world channel.
    /// </summary>
    public static void sendVoiceMsg(string path)
    {
        sendVoiceMsg(ChatDefine.CHANEL_WORLD, path);
    }

    /// <summary>
    /// The recording at path (ChatRecordSound's packed sound) as ChatProxy reads a voice: type 1, then the bytes.
    /// </summary>
    public static void sendVoiceMsg(int channel, string path, int voiceLength = 0)
    {
        WriteByteArray voice = new WriteByteArray();
        voice.writeInt32(1);
        voice.writeByteList(File.ReadAllBytes(path));
        send(channel, "", null, true, voiceLength, voice.getBytes());
    }

    private static void send(int channel, string content, string target, bool isVoice, int voiceLength, byte[] voice)
    {
        Proto10200003 msg = new Proto10200003();
        msg.channel = getSendChanel(channel);
        msg.content = content;
        msg.target_name = target;
        msg.type = isVoice ? 1 : 0;
        msg.voice_len = voiceLength;
        msg.voice = voice;
        ConnectionManager.getInstace().getConnection(Connection.CHAT_SOCKET).sendMsg(msg);
    }
}
