/*
 * Declares the server-to-client messages as plain classes that protobuf-net fills through
 * ProtoFactory.Deserialize, which is given the class to build. The number in each ProtoMember is
 * the field's wire tag and must match what the server writes; field names and declaration order
 * carry no meaning on the wire. Per ProtoMessage, the class name carries the message id, so
 * renaming a class changes the id it stands for. Fields missing from a received message keep their
 * start values: zero for numbers, null for strings and byte arrays, and the empty instance or list
 * set here for nested parts.
 */
using System.Collections.Generic;
using ProtoBuf;

// Nested parts start filled (not null), as the readers expect; protobuf-net still writes them.
#pragma warning disable PBN0022

namespace Proto
{
    // Messages the server sends; each arrives as MsgUtil event "<id>" with a ByteCode.

    /// <summary>Voice message: content is an int32 type followed by a byte list.</summary>
    [ProtoContract]
    public class Proto50200006 : ProtoMessage
    {
        [ProtoMember(1)] public long voice_id;
        /// <summary>
        /// content has no start value, so a reader gets null rather than an empty array when the
        /// field is absent.
        /// </summary>
        [ProtoMember(2)] public byte[] content;
        [ProtoMember(3)] public int voice_length;
    }

    /// <summary>Collect started.</summary>
    [ProtoContract]
    public class Proto50400010 : ProtoMessage
    {
        [ProtoMember(1)] public long gather_good_id;
    }

    /// <summary>Test move path.</summary>
    [ProtoContract]
    public class Proto50400050 : ProtoMessage
    {
        /// <summary>
        /// Repeated coordinates are appended to this list in the order they arrive, so steps[0] is
        /// the first point sent; an absent field leaves it empty.
        /// </summary>
        [ProtoMember(1)] public List<ProtoCoord> steps = new List<ProtoCoord>();
    }

    /// <summary>Move refused: the server's position and the refused point.</summary>
    [ProtoContract]
    public class Proto50400109 : ProtoMessage
    {
        [ProtoMember(1)] public int scene_id;
        /// <summary>
        /// Both coordinates start as fresh ProtoCoord objects, so reading error_coord.pixel_x on a
        /// message lacking tag 3 gives 0 instead of a null dereference.
        /// </summary>
        [ProtoMember(2)] public ProtoCoord coord = new ProtoCoord();
        [ProtoMember(3)] public ProtoCoord error_coord = new ProtoCoord();
    }

    /// <summary>Scene change.</summary>
    [ProtoContract]
    public class Proto50400110 : ProtoMessage
    {
        /// <summary>
        /// Unlike most messages here, the position comes as three flat pixel fields rather than a
        /// ProtoCoord, so code that takes a coordinate has to build one from them.
        /// </summary>
        [ProtoMember(1)] public int scene_id;
        [ProtoMember(2)] public int pixel_x;
        [ProtoMember(3)] public int pixel_y;
        [ProtoMember(4)] public int pixel_z;
        [ProtoMember(5)] public int space_id;
    }

    /// <summary>Revive.</summary>
    [ProtoContract]
    public class Proto50400203 : ProtoMessage
    {
        [ProtoMember(1)] public int scene_id;
        [ProtoMember(2)] public ProtoCoord coord = new ProtoCoord();
    }

    /// <summary>Skill list.</summary>
    [ProtoContract]
    public class Proto50400701 : ProtoMessage
    {
        /// <summary>
        /// Each ProtoSkillInfo holds one skill; an empty list and an absent field read the same.
        /// </summary>
        [ProtoMember(1)] public List<ProtoSkillInfo> skill_list = new List<ProtoSkillInfo>();
    }

    /// <summary>Server time in seconds.</summary>
    [ProtoContract]
    public class Proto50600106 : ProtoMessage
    {
        /// <summary>
        /// A 64-bit count of seconds with no time zone carried alongside it.
        /// </summary>
        [ProtoMember(1)] public long time;
    }

    /// <summary>Hang-up panel settings.</summary>
    [ProtoContract]
    public class Proto51401001 : ProtoMessage
    {
        /// <summary>
        /// hook_detail is never null after reading, so hook_detail.auto_pick_color can be read
        /// directly and is 0 when the server leaves it out.
        /// </summary>
        [ProtoMember(1)] public ProtoHookDetail hook_detail = new ProtoHookDetail();
    }

    /// <summary>Horn messages.</summary>
    [ProtoContract]
    public class Proto80200002 : ProtoMessage
    {
        /// <summary>
        /// Several horn lines can arrive in one message, kept in wire order.
        /// </summary>
        [ProtoMember(1)] public List<ProtoLabaContent> content = new List<ProtoLabaContent>();
    }

    /// <summary>Shout: a configured bulletin filled with the details.</summary>
    [ProtoContract]
    public class Proto80200006 : ProtoMessage
    {
        [ProtoMember(1)] public int shout_id;
        [ProtoMember(2)] public long role_id;
        /// <summary>
        /// Entries keep the order the server wrote them, which is the only order the message
        /// carries for filling the bulletin's placeholders; parse_type in each entry says which of
        /// its value fields is set.
        /// </summary>
        [ProtoMember(3)] public List<ProtoShoutDetail> shout_detail_list = new List<ProtoShoutDetail>();
    }

    /// <summary>System bulletin.</summary>
    [ProtoContract]
    public class Proto80200007 : ProtoMessage
    {
        /// <summary>
        /// A plain string with no start value, so it is null when the server omits it.
        /// </summary>
        [ProtoMember(1)] public string content;
    }

    /// <summary>The player's own role on entering the game.</summary>
    [ProtoContract]
    public class Proto80400101 : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int sex;
        [ProtoMember(5)] public int scene_id;
        /// <summary>
        /// Current and maximum hp are both 64-bit, as are magic and max_magic at tags 12 and 13.
        /// </summary>
        [ProtoMember(6)] public long blood;
        [ProtoMember(7)] public long max_blood;
        [ProtoMember(8)] public int speed;
        [ProtoMember(9)] public int career;
        [ProtoMember(10)] public ProtoCoord coord = new ProtoCoord();
        [ProtoMember(11)] public int toward;
        [ProtoMember(12)] public long magic;
        [ProtoMember(13)] public long max_magic;
        [ProtoMember(14)] public int pk_state;
        [ProtoMember(15)] public long experience;
        [ProtoMember(16)] public int space_id;
        /// <summary>
        /// server_flag, name and league_name are strings and stay null when absent, unlike the
        /// number fields beside them.
        /// </summary>
        [ProtoMember(17)] public string server_flag;
        /// <summary>
        /// force is 64-bit here but 32-bit in Proto80400102 (tag 14), so code shared by both
        /// messages has to accept either width.
        /// </summary>
        [ProtoMember(18)] public long force;
        [ProtoMember(19)] public int camp_id;
        /// <summary>
        /// shape_info holds the ids of the player's worn and ridden parts; it starts as an empty
        /// ProtoShapeInfo, so each part reads 0 when the server sends none.
        /// </summary>
        [ProtoMember(20)] public ProtoShapeInfo shape_info = new ProtoShapeInfo();
        [ProtoMember(21)] public long league_id;
        [ProtoMember(22)] public string league_name;
        [ProtoMember(23)] public long model_id;
        [ProtoMember(24)] public int vip_type;
        [ProtoMember(25)] public int profession;
    }

    /// <summary>Another player enters view.</summary>
    [ProtoContract]
    public class Proto80400102 : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int sex;
        [ProtoMember(5)] public int scene_id;
        /// <summary>
        /// Tags are numbered per message: toward is tag 6 here but tag 11 in Proto80400101, so
        /// bytes of one class cannot be read as the other even where field names agree.
        /// </summary>
        [ProtoMember(6)] public int toward;
        [ProtoMember(7)] public long blood;
        [ProtoMember(8)] public long max_blood;
        [ProtoMember(9)] public int pk_state;
        [ProtoMember(10)] public int speed;
        [ProtoMember(11)] public int career;
        [ProtoMember(12)] public int fight_state;
        [ProtoMember(13)] public int vip_type;
        [ProtoMember(14)] public int force;
        [ProtoMember(15)] public int camp_id;
        [ProtoMember(16)] public long league_id;
        [ProtoMember(17)] public string league_name;
        [ProtoMember(18)] public int gather_state;
        [ProtoMember(19)] public int ascription_state;
        [ProtoMember(20)] public ProtoCoord coord = new ProtoCoord();
        [ProtoMember(21)] public ProtoShapeInfo shape_info = new ProtoShapeInfo();
        [ProtoMember(22)] public long model_id;
        /// <summary>
        /// sun_bath_info starts filled, so its three ids read 0 when the server leaves the field
        /// out.
        /// </summary>
        [ProtoMember(23)] public ProtoSunBathInfo sun_bath_info = new ProtoSunBathInfo();
    }

    /// <summary>A pet (type 0) or escort car (type 1) enters view.</summary>
    [ProtoContract]
    public class Proto80400103 : ProtoMessage
    {
        [ProtoMember(1)] public long beast_id;
        /// <summary>
        /// type picks between the two kinds named in the summary; the message carries fields such
        /// as beast_wing and weapon_shape whichever kind it is.
        /// </summary>
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public int mount_shape;
        [ProtoMember(4)] public int weapon_shape;
        [ProtoMember(5)] public long master_id;
        [ProtoMember(6)] public int beast_sort;
        [ProtoMember(7)] public int beast_wing;
        [ProtoMember(8)] public int toward;
        [ProtoMember(9)] public int beast_speed;
        /// <summary>
        /// The position is named location here, not coord as in the other enter-view messages.
        /// </summary>
        [ProtoMember(10)] public ProtoCoord location = new ProtoCoord();
        [ProtoMember(11)] public int space_id;
    }

    /// <summary>A thing leaves view.</summary>
    [ProtoContract]
    public class Proto80400104 : ProtoMessage
    {
        /// <summary>
        /// mover_id is the only field, so the message names the unit but not its kind.
        /// </summary>
        [ProtoMember(1)] public long mover_id;
    }

    /// <summary>A thing moves.</summary>
    [ProtoContract]
    public class Proto80400105 : ProtoMessage
    {
        [ProtoMember(1)] public long mover_id;
        /// <summary>
        /// The path is a list of points in travel order; toward, at tag 3, is read separately from
        /// it.
        /// </summary>
        [ProtoMember(2)] public List<ProtoCoord> step_list = new List<ProtoCoord>();
        [ProtoMember(3)] public int toward;
    }

    /// <summary>A skill learnt or upgraded.</summary>
    [ProtoContract]
    public class Proto80400109 : ProtoMessage
    {
        [ProtoMember(1)] public ProtoSkillInfo skill = new ProtoSkillInfo();
    }

    /// <summary>A monster enters view.</summary>
    [ProtoContract]
    public class Proto80400111 : ProtoMessage
    {
        [ProtoMember(1)] public long ai_id;
        [ProtoMember(2)] public int ai_sort;
        [ProtoMember(3)] public ProtoCoord coord = new ProtoCoord();
        [ProtoMember(4)] public long max_blood;
        [ProtoMember(5)] public long ai_blood;
        [ProtoMember(6)] public int speed;
        [ProtoMember(7)] public int scene_id;
        [ProtoMember(8)] public int space_id;
        [ProtoMember(9)] public int fight_state;
        [ProtoMember(10)] public int toward;
        [ProtoMember(11)] public long sub_id;
        [ProtoMember(12)] public int relive_sec;
        [ProtoMember(13)] public int other_lvl;
        [ProtoMember(14)] public string other_name;
    }

    /// <summary>A drop appears.</summary>
    [ProtoContract]
    public class Proto80400112 : ProtoMessage
    {
        /// <summary>
        /// no_viewer_set and viewer_set both start empty, so a reader cannot tell an omitted list
        /// from one sent with no ids.
        /// </summary>
        [ProtoMember(1)] public List<long> no_viewer_set = new List<long>();
        [ProtoMember(2)] public int drop_type;
        [ProtoMember(3)] public List<long> viewer_set = new List<long>();
        [ProtoMember(4)] public int item_id;
        [ProtoMember(5)] public long drop_id;
        [ProtoMember(6)] public int pixel_x;
        [ProtoMember(7)] public int pixel_y;
        [ProtoMember(8)] public int pixel_z;
        [ProtoMember(9)] public int amount;
        /// <summary>
        /// no_auto_pickup and left_protect_sec are plain ints; 0 is also what a reader gets when
        /// the server omits them.
        /// </summary>
        [ProtoMember(10)] public int no_auto_pickup;
        [ProtoMember(11)] public int left_protect_sec;
    }

    /// <summary>A unit attacks.</summary>
    [ProtoContract]
    public class Proto80400201 : ProtoMessage
    {
        [ProtoMember(1)] public long fighter_id;
        /// <summary>
        /// target_list carries a list of target ids while target_id at tag 3 is a single id; the
        /// server fills each independently.
        /// </summary>
        [ProtoMember(2)] public List<long> target_list = new List<long>();
        [ProtoMember(3)] public long target_id;
        [ProtoMember(4)] public int skill_id;
        [ProtoMember(5)] public int skill_level;
        [ProtoMember(6)] public int skill_step;
        [ProtoMember(7)] public ProtoCoord skill_coord = new ProtoCoord();
    }

    /// <summary>A fight value of a unit changes.</summary>
    [ProtoContract]
    public class Proto80400202 : ProtoMessage
    {
        [ProtoMember(1)] public long fighter_id;
        /// <summary>
        /// fight_info.type selects the kind of change, using the values in ProtoFightCommand and
        /// FightHpTyp.
        /// </summary>
        [ProtoMember(2)] public ProtoFightInfo fight_info = new ProtoFightInfo();
    }

    /// <summary>All buffs of a unit.</summary>
    [ProtoContract]
    public class Proto80400203 : ProtoMessage
    {
        [ProtoMember(1)] public long fighter_id;
        /// <summary>
        /// The list holds the unit's whole buff set at once, unlike Proto80400205 and
        /// Proto80400207, which carry one buff each.
        /// </summary>
        [ProtoMember(2)] public List<ProtoStatus> status_list = new List<ProtoStatus>();
    }

    /// <summary>A buff is removed.</summary>
    [ProtoContract]
    public class Proto80400205 : ProtoMessage
    {
        [ProtoMember(1)] public long fighter_id;
        /// <summary>
        /// Only the buff id is sent for removal, as a 32-bit int matching ProtoStatus.status.
        /// </summary>
        [ProtoMember(2)] public int status;
    }

    /// <summary>A buff is added.</summary>
    [ProtoContract]
    public class Proto80400207 : ProtoMessage
    {
        [ProtoMember(1)] public long fighter_id;
        [ProtoMember(2)] public ProtoStatus status_detial = new ProtoStatus();
    }

    /// <summary>A player's look changes; update_type says which part.</summary>
    [ProtoContract]
    public class Proto80400208 : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        /// <summary>
        /// update_type says which part changed; the message still carries every part field, and
        /// those the server does not set read 0.
        /// </summary>
        [ProtoMember(2)] public int update_type;
        [ProtoMember(3)] public int value;
        [ProtoMember(4)] public int clothes_id;
        [ProtoMember(5)] public int weapon_id;
        [ProtoMember(6)] public int wing_id;
        /// <summary>
        /// servant_shape is the only 64-bit part field; the others are 32-bit.
        /// </summary>
        [ProtoMember(7)] public long servant_shape;
        [ProtoMember(8)] public int fairy_shape;
        [ProtoMember(9)] public int mw_id;
        [ProtoMember(10)] public int spoor_shape;
        [ProtoMember(11)] public int fashion_clothes;
        [ProtoMember(12)] public int fashion_weapon;
        [ProtoMember(13)] public int fashion_hat;
        [ProtoMember(14)] public int ser_weapon;
        [ProtoMember(15)] public int ser_mount;
        [ProtoMember(16)] public int ser_wing;
        [ProtoMember(17)] public int longmai_exterior;
        [ProtoMember(18)] public int fairy_id;
    }

    /// <summary>Another unit jumps.</summary>
    [ProtoContract]
    public class Proto80400214 : ProtoMessage
    {
        [ProtoMember(1)] public long mover_id;
        [ProtoMember(2)] public int action_type;
        [ProtoMember(3)] public int pixel_x;
        [ProtoMember(4)] public int pixel_y;
        [ProtoMember(5)] public int pixel_z;
    }

    /// <summary>A rush (attacker is mover) or knock-back.</summary>
    [ProtoContract]
    public class Proto80400225 : ProtoMessage
    {
        [ProtoMember(1)] public long mover_id;
        [ProtoMember(2)] public int pixel_x;
        [ProtoMember(3)] public int pixel_y;
        [ProtoMember(4)] public int pixel_z;
        [ProtoMember(5)] public long attack_id;
    }

    /// <summary>A player's collect state.</summary>
    [ProtoContract]
    public class Proto80400320 : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        [ProtoMember(2)] public int state;
    }

    /// <summary>A unit transforms into a model.</summary>
    [ProtoContract]
    public class Proto80405101 : ProtoMessage
    {
        [ProtoMember(1)] public long fighter_id;
        /// <summary>
        /// model is 64-bit, the same width as model_id in the enter-view messages.
        /// </summary>
        [ProtoMember(2)] public long model;
    }

    /// <summary>A role is renamed.</summary>
    [ProtoContract]
    public class Proto81400105 : ProtoMessage
    {
        [ProtoMember(1)] public long role_id;
        /// <summary>
        /// role_name is null when absent, so a reader gets no new name rather than an empty one.
        /// </summary>
        [ProtoMember(2)] public string role_name;
    }
}
