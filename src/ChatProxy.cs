/*
 * Handles chat-socket traffic and socket lifecycle requests from Lua. It logs in on the chat and
 * cross-server sockets when they report a connection, and opens or closes sockets on Lua request.
 * It also plays received voice messages and turns broadcast messages into bulletin or speaker
 * windows. Every handler is registered on MsgUtil in init, so nothing reacts until init has run.
 * Cross-server details are written into PlayerData by onConnectSocket and read back by
 * onConnectionSuccess when socket type 3 connects, so the open request must come before that
 * connection's success event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using Proto;
using UnityEngine;

public class ChatProxy : BaseProxy
{
    //存储录音数据，用于处理返回结果
    private ChatSendVO waitData;

    //录音转文字
    private VoiceToTxt vtt;

    private List<VoiceVO> voiceList = new List<VoiceVO>();


    public ChatProxy()
    {
        // Socket type 2 is the same type that onCennectSuccess answers with a login message.
        conType = 2;
    }

    public override void init()
    {
        base.init();
        MsgUtil.addEventListener("50200006", returnVoiceMsg);
        // 下发聊天服socket
        MsgUtil.addEventListener("50200002", onChatPortBack);
        MsgUtil.addEventListener("80200006", returnAutoBroadcasting);
        MsgUtil.addEventListener("80200007", onBroadcasting);
        MsgUtil.addEventListener("80200002", onLaba);

        // CONNECT_SUCCESS has two listeners: this one handles socket type 2 and
        // onConnectionSuccess handles type 3; both ignore any other type.
        MsgUtil.addEventListener("CONNECT_SUCCESS", onCennectSuccess);


        MsgUtil.addEventListener("CONNECT_SOCKET", onConnectSocket);
        MsgUtil.addEventListener("CLOSE_ONE_SOCKET", onCloseSocket);
        MsgUtil.addEventListener("CONNECT_SUCCESS", onConnectionSuccess);
    }

    private void onConnectionSuccess(System.Object o)
    {
        // The event payload is the socket type as a boxed int; a payload of another type would
        // throw on this cast.
        var b = (int)o;
        if (b == 3)
        {
            // Logs in on the cross-server socket with the account and session that onConnectSocket
            // stored in PlayerData.
            Proto10200001 login = new Proto10200001();
            login.role_id = GlobalVar.roleId;
            login.account = PlayerData.getInstance().kuafuAccount;
            login.session = PlayerData.getInstance().kuafuSession;
            ConnectionManager.getInstace().getConnection(3).sendMsg(login);
        }
    }

    private void onConnectSocket(System.Object o)
    {
        // The Lua table must carry type, serverName, session, account and port, since a missing
        // key throws when ToString is called on it. The table is disposed once the values are
        // copied out.
        LuaTable tt = o as LuaTable;
        int type = int.Parse(tt["type"].ToString());
        string ip = tt["serverName"].ToString();
        string session = tt["session"].ToString();
        string account = tt["account"].ToString();
        int port = int.Parse(tt["port"].ToString());
        tt.Dispose();

        if (type == 3)
        {
            // Cross-server details are kept so onConnectionSuccess can build the login for type 3.
            PlayerData.getInstance().isKuaFuOpen = true;
            PlayerData.getInstance().kuafuServer = ip;
            PlayerData.getInstance().kuafuPort = port;
            PlayerData.getInstance().kuafuSession = session;
            PlayerData.getInstance().kuafuAccount = account;
        }
        Connection con = ConnectionManager.getInstace().getConnection(type);
        // An open socket is left alone when it already points at the same server and port. Any
        // other target closes it first and then reconnects, and a closed socket simply connects.
        if (con.isConnect())
        {
            if (con.server != ip || con.port != port)
                con.close();
            else
                return;
        }
        con.connect(ip, port, true);
    }

    private void onCloseSocket(System.Object o)
    {
        LuaTable tt = o as LuaTable;
        int type = int.Parse(tt["type"].ToString());
        tt.Dispose();
        // Closing the cross-server socket clears the open flag; ConnectionManager then removes the
        // connection, so a later request creates a new one.
        if (type == 3)
        {
            PlayerData.getInstance().isKuaFuOpen = false;
        }
        ConnectionManager.getInstace().closeConnenction(type);
    }

    private void onChatPortBack(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Debug.Log("onChatPortBack");
        }
    }

    private void onCennectSuccess(System.Object obj)
    {
        // Only the chat socket (type 2) logs in here, using the config account and session rather
        // than the cross-server values.
        int type = (int)obj;
        if (type == 2)
        {
            Proto10200001 login = new Proto10200001();
            login.account = ServerConfig.userID;
            login.role_id = PlayerData.getInstance().data.roleId;
            login.session = ServerConfig.flag;
            con.sendMsg(login);
        }
    }

    private void returnVoiceMsg(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto50200006 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto50200006)) as Proto50200006;
            VoiceMsgVO data = new VoiceMsgVO();
            data.voiceId = proto.voice_id;
            // The content field packs an Int32 format code followed by a byte list. Format 1 is a
            // compressed AudioClip; any other value is a zipped WAV.
            ByteArray ba = new ByteArray(proto.content);
            int msgType = ba.readInt32();
            byte[] vcontent = ba.readByteList();
            data.vcontent = vcontent;
            data.voiceLength = proto.voice_length;

            if (data != null && data.vcontent != null)
            {
                if (msgType == 1)
                {
                    AudioClip voice = AudioClipCompressor.DecompressAudioClip(data.vcontent);
                    if (voice != null)
                    {
                        AudioManager.play(voice, data.voiceLength);
                        MsgUtil.callFunc("CHAT_PLAY_SOUND", data.voiceId);
                    }
                }
                else
                {
                    WAV wav = new WAV(AudioClipCompressor.unzip(data.vcontent));

                    // The WAV is rebuilt as a mono clip from its left channel, using the WAV's own
                    // sample count and frequency.
                    AudioClip voice = AudioClip.Create("chatSound", wav.SampleCount, 1, wav.Frequency, false, false);
                    voice.SetData(wav.LeftChannel, 0);
                    if (voice != null)
                    {
                        AudioManager.play(voice, data.voiceLength);
                        MsgUtil.callFunc("CHAT_PLAY_SOUND", data.voiceId);
                    }

                }
            }
        }
    }

    //英文广播
    private void returnAutoBroadcasting(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80200006 proto = (MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80200006))) as Proto80200006;
            BulletinConfigVo vo = new BulletinConfigVo(proto.shout_id);
            string content = vo.parseContent(proto);
            if (vo.notice == 1)
            {
                BulletinVo bulletin = new BulletinVo();
                bulletin.content = content;
                // Shouts by the local role rank 10000 higher, so a configured priority 5 becomes
                // 10005, still below the fixed 20000 of system announcements.
                bulletin.priority = vo.priority + (proto.role_id == PlayerData.getInstance().data.roleId ? 10000 : 0);
                bulletin.circle = vo.times;
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("BulletinBoardWindow", 1, bulletin));
            }
            // Each configured chat channel gets the text through the Lua function c_showInChat,
            // which is fetched and disposed once per channel; an empty list shows it in no
            // channel.
            List<int> lst = vo.chatChanle;
            int a = lst.Count;
            for (int i = 0; i < a; i++)
            {
                LuaFunction func = LuaManager.getInstance().getFuntion("c_showInChat");
                if (func != null)
                {
                    func.Call(lst[i], content);
                    func.Dispose();
                }
            }
        }
    }

    //系统公告
    private void onBroadcasting(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80200007 proto = (MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80200007))) as Proto80200007;
            BulletinVo bulletin = new BulletinVo();
            bulletin.content = proto.content;
            // System announcements use a fixed priority of 20000 and a single cycle.
            bulletin.priority = 20000;
            bulletin.circle = 1;
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("BulletinBoardWindow", 1, bulletin));
        }
    }

    //系统小喇叭
    private void onLaba(System.Object bc)
    {
        if (((ByteCode)bc).getErrorCode() == 0)
        {
            Proto80200002 proto = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80200002)) as Proto80200002;
            // Each content entry opens its own speaker window with priority 1 and one cycle.
            for (int i = 0; i < proto.content.Count; i++)
            {
                BulletinVo vo = new BulletinVo();
                vo.content = proto.content[i].content;
                vo.priority = 1;
                vo.circle = 1;
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LaBaWindow", 1, vo));
            }

        }
    }

}
