using System.Collections.Generic;
using ProtoBuf;

// Nested parts start filled (not null), as the readers expect; protobuf-net still writes them.
#pragma warning disable PBN0022

namespace Proto
{
    // Messages the client sends to the game server (and to the chat and cross-server sockets).

    /// <summary>Login on the chat (2) or cross-server (3) socket.</summary>
    [ProtoContract]
    public class Proto10200001 : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public string account;
        [ProtoMember(3)] public string session;
    }

    /// <summary>
    /// A chat line or voice, on the chat socket (2). Not in the repo, so chosen here: the id is in the chat
    /// module (102, as the login above and 50200006, 80200002) and takes 0003, the first number no chat message
    /// of the repo uses; the fields are named as the received ones are read: channel, content, type (0 text,
    /// 1 voice), voice_len and target_name as ProtoChatInfo, voice as Proto50200006.content (int32 type, then a
    /// byte list).
    /// </summary>
    [ProtoContract]
    public class Proto10200003 : ProtoMessage
    {
        [ProtoMember(1)] public int channel;
        [ProtoMember(2)] public string content;
        [ProtoMember(3)] public string target_name;
        [ProtoMember(4)] public int type;
        [ProtoMember(5)] public int voice_len;
        [ProtoMember(6)] public byte[] voice;
    }

    /// <summary>Pick up a drop.</summary>
    [ProtoContract]
    public class Proto10400002 : ProtoMessage
    {
        [ProtoMember(1)] public long drop_id;
    }

    /// <summary>Collect finished.</summary>
    [ProtoContract]
    public class Proto10400003 : ProtoMessage
    {
        [ProtoMember(1)] public long goods_id;
    }

    /// <summary>Start collecting.</summary>
    [ProtoContract]
    public class Proto10400010 : ProtoMessage
    {
        [ProtoMember(1)] public long id;
    }

    /// <summary>Test move to a goal.</summary>
    [ProtoContract]
    public class Proto10400050 : ProtoMessage
    {
        [ProtoMember(1)] public ProtoCoord goal = new ProtoCoord();
    }

    /// <summary>Move along steps (an empty list turns in place).</summary>
    [ProtoContract]
    public class Proto10400109 : ProtoMessage
    {
        [ProtoMember(1)] public int toward;
        [ProtoMember(2)] public int scene_id;
        [ProtoMember(3)] public List<ProtoCoord> step_list = new List<ProtoCoord>();
        [ProtoMember(4)] public List<int> step_cell = new List<int>();
    }

    /// <summary>Teleport or change scene.</summary>
    [ProtoContract]
    public class Proto10400111 : ProtoMessage
    {
        [ProtoMember(1)] public int scene_id;
        [ProtoMember(2)] public int pixel_x;
        [ProtoMember(3)] public int pixel_y;
        [ProtoMember(4)] public int pixel_z;
        [ProtoMember(5)] public int client_type;
        [ProtoMember(6)] public int type;
    }

    /// <summary>Jump.</summary>
    [ProtoContract]
    public class Proto10400113 : ProtoMessage
    {
        [ProtoMember(1)] public int action_type;
        [ProtoMember(2)] public int pixel_x;
        [ProtoMember(3)] public int pixel_y;
        [ProtoMember(4)] public int pixel_z;
        [ProtoMember(5)] public int cell_index;
    }

    /// <summary>Rush.</summary>
    [ProtoContract]
    public class Proto10400117 : ProtoMessage
    {
        [ProtoMember(1)] public long target_id;
        [ProtoMember(2)] public int pixel_x;
        [ProtoMember(3)] public int pixel_y;
        [ProtoMember(4)] public int pixel_z;
        [ProtoMember(5)] public long attack_id;
        [ProtoMember(6)] public int skill_id;
        [ProtoMember(7)] public int dart_type;
        [ProtoMember(8)] public int index;
    }

    /// <summary>Attack.</summary>
    [ProtoContract]
    public class Proto10400201 : ProtoMessage
    {
        [ProtoMember(1)] public int skill_id;
        [ProtoMember(2)] public long target_id;
        [ProtoMember(3)] public ProtoCoord skill_coord = new ProtoCoord();
        [ProtoMember(4)] public float angle;
        [ProtoMember(5)] public List<ProtoSkillTarget> target_list = new List<ProtoSkillTarget>();
        [ProtoMember(6)] public int skill_step;
        [ProtoMember(7)] public ProtoCoord cur_coord = new ProtoCoord();
    }

    /// <summary>Enter a mirror map for a task.</summary>
    [ProtoContract]
    public class Proto11404101 : ProtoMessage
    {
        [ProtoMember(1)] public int task_id;
    }
}
