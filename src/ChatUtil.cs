using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Chat helpers for the Lua chat: input length in bytes (a wide character counts 2), the face
/// sprites, filtering, and the channel a tab sends on. ChatData keeps channels 1-6, with 8 the tab
/// that shows every channel.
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

    public static void sendPrivateMsg(string roleId, string content, bool isVoice = false)
    {
        throw noChatRequest();
    }

    public static void sendWordMsg(int channel, string content, string target = null, bool isVoice = false, int voiceLength = 0)
    {
        throw noChatRequest();
    }

    public static void sendVoiceMsg(string path)
    {
        throw noChatRequest();
    }

    public static void sendVoiceMsg(int channel, string path, int voiceLength = 0)
    {
        throw noChatRequest();
    }

    private static NotSupportedException noChatRequest()
    {
        return new NotSupportedException("the chat server's send request is not in this repository");
    }
}
