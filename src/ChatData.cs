using UnityEngine;
using System.Collections.Generic;
using Proto;

/// <summary>
/// Keeps chat history per channel plus the current send target. Channel 8 receives every message
/// added through addChatMsg.
/// </summary>
public class ChatData
{
    public Dictionary<int, List<ChatContentData>> dic;

    //当前发送对象
    public long curChatTarget;

    //当前发送对象名字
    public string curChatTargetName;

    //密聊用 最近私聊对象
    public long lastPrivate;

    //密聊用 最近私聊名称
    public string lastPrivateName;

    //当前发送频道
    public int curChatChanel;

    //上一次发送时间戳
    public float lastSendTime = -1;

    //麦克风选择通道
    public int MicrophoneChannel = 1;

    //上一次倍速控制的时间
    public float lastControlTime = -1;

    public ChatData ()
    {
        // Only channels 1 to 6 and 8 get a list. Any other channel number makes getChanelMsgList
        // and addChatMsg throw KeyNotFoundException.
        dic = new Dictionary<int,List<ChatContentData>> ();

        dic [1] = new List<ChatContentData> ();
        dic [2] = new List<ChatContentData> ();
        dic [3] = new List<ChatContentData> ();
        dic [4] = new List<ChatContentData> ();
        dic [6] = new List<ChatContentData> ();
        //黑名单频道
        dic [8] = new List<ChatContentData> ();
        dic [5] = new List<ChatContentData>();
    }

    /**获得对应频道的消息体*/
    public List<ChatContentData> getChanelMsgList (int value)
    {
        // Returns the live list, not a copy, so callers see later additions and trims.
        return dic [value];
    }

    public void addChatMsg (ChatContentData msg)
    {

        // Channel 6 returns early: its own list is trimmed, and the message is also appended to
        // channel 8.
        if (msg.channel == 6)
        {
            dic [6].Add (msg);

            checkMax (6);
            //加入黑名单频道
            dic [8].Add (msg);

            return;
        }

        // msg.channel must be one of the keys created in the constructor.
        dic [msg.channel].Add (msg);
        //判断是否超过该频道最大保留数
        checkMax (msg.channel);

        //全频道添加
        //加入黑名单频道
        dic [8].Add (msg);
        checkMax (8);





    }

    /**检查是否超过最大保留数*/

    private void checkMax (int chanel)
    {
        List<ChatContentData> list = dic [chanel];
        int max = ChatDefine.getMaxSave (chanel);
        // The oldest messages sit at index 0, so trimming drops from the front until Count equals
        // the channel's maximum. A maximum of 0 empties the list.
        while (list.Count > max)
        {
            list.RemoveAt (0);
        }
    }

}



/// <summary>
/// Client-side copy of one chat message. The field comments give the server field name and type.
/// </summary>
public class ChatContentData
{

    //Channel	int32	频道
    public int channel;
    //Name	string	发言者名字
    public string name;
    //Role_id	int64	发言者id
    public long role_id;
    //Career	int32	发言者职业
    public int career;
    //Sex	byte	发言者性别
    public int sex;
    //Time	int32	发言时间(秒)
    public int time;
    //Type	int32	内容类型(0:文字 1:语音)
    public int type;
    //Content	string	内容（语音为空）
    public string content;
    //Voice_id	int64	语音ID（语音用）
    public long voice_id;
    //Voice_len	int32	语音播放时长（语音用）
    public int voice_len;
    //Server_id	int32	说话人的服务器（死剑th6）
    public int server_id;
    //Server_prev	string	服务器前缀（2服等的）
    public string server_prev;
    //Vip	int32	说话人的vip等级
    public int vip;
    //Permission	int32	说话人的权限
    public int permission;
    //Level	int32	说话人等级
    public int level;
    //Scene_id	int32	说话人的场景ID
    public int scene_id;
    //Team	int32	队伍状态
    public int team;
    //Label	int32	是否个人标记
    public int label;
    //League_name	string	行会名称
    public string league_name;

    //Target_id	int64	目标对象（定向聊天频道用）
    public long target_id;
    //Target_league_name	string	目标行会（仙盟聊天频道用）
    public string target_league_name;
    //Target_label	int32	玩家标记
    public int target_label;
    //Target_level	int32	玩家等级
    public int target_level;
    //Target_name	String	目标名称
    public string target_name;
    //Target_sex	int32	
    public int target_sex;
    //Target_team	int32	玩家组队状态
    public int target_team;
    //Target_vip	int32	玩家vip等级
    public int target_vip;

    /// <summary>
    /// Copies ProtoChatInfo field by field. A field added to the proto needs a matching line here,
    /// or it is silently dropped.
    /// </summary>
    public void fromServer (ProtoChatInfo msg)
    {
        career = msg.career;
        channel = msg.channel;
        content = msg.content;
        name = msg.name;
        role_id = msg.role_id;
        sex = msg.sex;
        time = msg.time;
        type = msg.type;
        voice_id = msg.voice_id;
        voice_len = msg.voice_len;
        server_id = msg.server_id;
        server_prev = msg.server_prev;
        vip = msg.vip;
        permission = msg.permission;
        level = msg.level;
        scene_id = msg.scene_id;
        team = msg.team;
        label = msg.label;
        league_name = msg.league_name;
        target_id = msg.target_id;
        target_league_name = msg.target_league_name;
        target_label = msg.target_label;
        target_level = msg.target_level;
        target_name = msg.target_name;
        target_sex = msg.target_sex;
        target_team = msg.target_team;
        target_vip = msg.target_vip;
    }

    public void fromClientData (ChatSendVO msg)
    {
        this.career = 1;
        this.sex = 1;
        this.name = "aaaa";
        this.role_id = 11123123;
        this.channel = msg.channel;
        this.content = msg.wcontent;
    }


}



public class ChatMsgData
{
    public string preStr;
    public string nameStr;
    public string content;

    /// <summary>
    /// Rebuilt through LanUtil on every read, not cached.
    /// </summary>
    public string allStr
    {
        get
        {
            return LanUtil.StringProfile (preStr, nameStr, content);
        }
    }
}
