using System.Collections.Generic;
using ProtoBuf;

// Nested parts start filled (not null), as the readers expect; protobuf-net still writes them.
#pragma warning disable PBN0022

namespace Proto
{
    // Parts carried inside the messages.

    [ProtoContract]
    public class ProtoCoord : ProtoMessage
    {
        [ProtoMember(1)] public int pixel_x;
        [ProtoMember(2)] public int pixel_y;
        [ProtoMember(3)] public int pixel_z;
    }

    [ProtoContract]
    public class ProtoSkillTarget : ProtoMessage
    {
        [ProtoMember(1)] public long target_id;
    }

    /// <summary>A learnt skill: id, level and the server second until which it cools down.</summary>
    [ProtoContract]
    public class ProtoSkillInfo : ProtoMessage
    {
        [ProtoMember(1)] public int skill_id;
        [ProtoMember(2)] public int skill_level;
        [ProtoMember(3)] public int use_sec;
    }

    /// <summary>What a player wears and rides: the ids of each hanger.</summary>
    [ProtoContract]
    public class ProtoShapeInfo : ProtoMessage
    {
        [ProtoMember(1)] public int weapon;
        [ProtoMember(2)] public int clothes;
        [ProtoMember(3)] public int wing;
        [ProtoMember(4)] public int fairy_shape;
        [ProtoMember(5)] public int mount_shape;
        [ProtoMember(6)] public int mw_shape;
        [ProtoMember(7)] public int spoor_shape;
        [ProtoMember(8)] public int fashion_weapon_id;
        [ProtoMember(9)] public int fashion_clothes_id;
        [ProtoMember(10)] public int fashion_headdress_id;
        [ProtoMember(11)] public int longmai_shape;
        [ProtoMember(12)] public int fairy_id;
    }

    /// <summary>Cooperative mount ("sun bath") state: value1 mount object id, value2 driver, value3 passenger.</summary>
    [ProtoContract]
    public class ProtoSunBathInfo : ProtoMessage
    {
        [ProtoMember(1)] public long value1;
        [ProtoMember(2)] public long value2;
        [ProtoMember(3)] public long value3;
    }

    [ProtoContract]
    public class ProtoHookDetail : ProtoMessage
    {
        [ProtoMember(1)] public int auto_pick_color;
    }

    /// <summary>One horn (laba) message.</summary>
    [ProtoContract]
    public class ProtoLabaContent : ProtoMessage
    {
        [ProtoMember(1)] public string content;
    }

    [ProtoContract]
    public class ProtoShoutRole : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public string role_name;
    }

    /// <summary>One placeholder value of a shout: parse_type 1 int, 2 int64, 3 string, 4 role, 5 item.</summary>
    [ProtoContract]
    public class ProtoShoutDetail : ProtoMessage
    {
        [ProtoMember(1)] public int parse_type;
        [ProtoMember(2)] public int single_value;
        [ProtoMember(3)] public long single_id;
        [ProtoMember(4)] public string single_content;
        [ProtoMember(5)] public ProtoShoutRole role_info = new ProtoShoutRole();
    }

    [ProtoContract]
    public class ProtoChatInfo : ProtoMessage
    {
        [ProtoMember(1)] public int career;
        [ProtoMember(2)] public int channel;
        [ProtoMember(3)] public string content;
        [ProtoMember(4)] public string name;
        [ProtoMember(5)] public long role_id;
        [ProtoMember(6)] public int sex;
        [ProtoMember(7)] public int time;
        [ProtoMember(8)] public int type;
        [ProtoMember(9)] public long voice_id;
        [ProtoMember(10)] public int voice_len;
        [ProtoMember(11)] public int server_id;
        [ProtoMember(12)] public string server_prev;
        [ProtoMember(13)] public int vip;
        [ProtoMember(14)] public int permission;
        [ProtoMember(15)] public int level;
        [ProtoMember(16)] public int scene_id;
        [ProtoMember(17)] public int team;
        [ProtoMember(18)] public int label;
        [ProtoMember(19)] public string league_name;
        [ProtoMember(20)] public long target_id;
        [ProtoMember(21)] public string target_league_name;
        [ProtoMember(22)] public int target_label;
        [ProtoMember(23)] public int target_level;
        [ProtoMember(24)] public string target_name;
        [ProtoMember(25)] public int target_sex;
        [ProtoMember(26)] public int target_team;
        [ProtoMember(27)] public int target_vip;
    }

    /// <summary>
    /// A change of one fight value of a unit: type says which (ProtoFightCommand, FightHpTyp),
    /// value the amount, tips1 the new hp or mp, tips2 how the hit is shown.
    /// </summary>
    [ProtoContract]
    public class ProtoFightInfo : ProtoMessage
    {
        [ProtoMember(1)] public int type;
        [ProtoMember(2)] public long value;
        [ProtoMember(3)] public long tips1;
        [ProtoMember(4)] public long tips2;
        [ProtoMember(5)] public long attackor_id;
        [ProtoMember(6)] public int skill_id;
    }

    /// <summary>A buff on a unit: its id, who cast it and the seconds left.</summary>
    [ProtoContract]
    public class ProtoStatus : ProtoMessage
    {
        [ProtoMember(1)] public int status;
        [ProtoMember(2)] public long attackor_id;
        [ProtoMember(3)] public int left_sec;
    }
}
