/*
 * Holds constant tables for eleven role-related systems identified by the *_INFO ids 0–10. idList,
 * lanList, baseSkillList, funList, hideCheckBox, config_packs, config_parts and config_sub_type
 * have 11 entries each, so an id picks the matching entry from each of them. config_name_ab,
 * config_name_gr and config_name_lvs have 12 entries, ending in "no". paramList, paramLanList and
 * paramFightRateList form a separate 12-entry group indexed by attribute. Gender, class and
 * equipment-part numbers follow.
 */
using System.Collections.Generic;
public class RoleDefine {
    /// <summary>
    /// Each id equals its position in the parallel arrays below, so it can index them directly. A
    /// new system needs an entry at the same position in every table.
    /// </summary>
    public const int ROLE_INFO = 0,
                    ZHANQI_INFO = 1,
                    SHENBING_INFO = 2,
                    FAQI_INFO = 3,
                    XINAYU_INFO = 4,
                    LINGCHONG_INFO = 5,
                    LINGWU_INFO = 6,
                    LINGQI_INFO = 7,
                    LINGYU_INFO = 8,
                    LINGMAO_INFO = 9,
                    TIANGANG_INFO = 10
                    ;

    /// <summary>
    /// Element i equals i, so iterating this array visits the same positions as looping from 0 to
    /// 10.
    /// </summary>
    public static int[] idList = new int[]{ 
                            ROLE_INFO,
                            ZHANQI_INFO,
                            SHENBING_INFO,
                            FAQI_INFO,
                            XINAYU_INFO,
                            LINGCHONG_INFO,
                            LINGWU_INFO,
                            LINGQI_INFO,
                            LINGYU_INFO,
                            LINGMAO_INFO,
                            TIANGANG_INFO
                        };

    /// <summary>
    /// Values rise by one per id from 102802. For example, SHENBING_INFO (2) selects 102804.
    /// </summary>
    public static int[] lanList = new int[]{
                            102802,
                            102803,
                            102804,
                            102805,
                            102806,
                            102807,
                            102808,
                            102809,
                            102810,
                            102811,
                            102812
                        };

    // 几种系统的解锁技能，由id判断
    public static int[] baseSkillList = new int[]{ 
                            0,
                            0,
                            0,
                            0,
                            0,
                            400070001,
                            0,
                            0,
                            0,
                            0,
                            0
                        };

    /// <summary>
    /// Gender values start at 1, so 0 matches neither.
    /// </summary>
    public const int MALE = 1;
    public const int FEMALE = 2;

    /// <summary>
    /// Class values run from 1 to 3.
    /// </summary>
    public const int SABER = 1;
    public const int CASTER = 2;
    public const int ARCHER = 3;

    /// <summary>
    /// Indexed by id. Position 0 is "role", and the others carry a "fun_" prefix; for example,
    /// LINGCHONG_INFO (5) gives "fun_beast".
    /// </summary>
    public static string[] funList = {  "role", 
                                        "fun_mount", 
                                        "fun_god_equip", 
                                        "fun_magic", 
                                        "fun_wing", 
                                        "fun_beast", 
                                        "fun_beast_equip", 
                                        "fun_beast_mount", 
                                        "fun_beast_wing",
                                        "fun_beast_mao",
                                        "fun_tian_gang"};

    /// <summary>
    /// True for ids 1, 2, 4, 7, 8, 9 and 10, and false for 0, 3, 5 and 6.
    /// </summary>
    public static bool[] hideCheckBox = { false, 
                                            true, 
                                            true, 
                                            false, 
                                            true, 
                                            false, 
                                            false, 
                                            true, 
                                            true,
                                            true,
                                            true
                                        };

    /// <summary>
    /// Position 0, ROLE_INFO, is ""; position 11, after TIANGANG_INFO, holds "no". XINAYU_INFO (4)
    /// gives "xy_ability".
    /// </summary>
    public static string[] config_name_ab = {
                                        "",
                                        "mount_ability",
                                        "sb_ability",
                                        "fq_ability",
                                        "xy_ability",
                                        "lc_ability",
                                        "lw_ability",
                                        "lq_ability",
                                        "ly_ability",
                                        "lm_ability",
                                        "tg_ability",
                                        "no"
        };

    /// <summary>
    /// Same 12-entry layout as config_name_ab. FAQI_INFO (3) gives "fq_growth".
    /// </summary>
    public static string[] config_name_gr = {
                                        "",
                                        "mount_growth",
                                        "dsb_growth",
                                        "fq_growth",
                                        "xy_growth",
                                        "lc_growth",
                                        "lw_growth",
                                        "lq_growth",
                                        "ly_growth",
                                        "lm_growth",
                                        "tg_growth",
        "no"
    };

    /// <summary>
    /// Same 12-entry layout, with names prefixed "role_upgrade_". LINGWU_INFO (6) gives
    /// "role_upgrade_lw".
    /// </summary>
    public static string[] config_name_lvs = {
                                        "",
                                        "role_upgrade_zq",
                                        "role_upgrade_sb",
                                        "role_upgrade_fq",
                                        "role_upgrade_xy",
                                        "role_upgrade_lc",
                                        "role_upgrade_lw",
                                        "role_upgrade_lq",
                                        "role_upgrade_ly",
                                        "role_upgrade_lm",
                                        "role_upgrade_tg",
        "no"
    };

    /// <summary>
    /// Equals id × 10 except for id 0, which maps to 1. LINGQI_INFO (7) gives 70.
    /// </summary>
    public static int[] config_packs = {
                                        1,
                                        10,
                                        20,
                                        30,
                                        40,
                                        50,
                                        60,
                                        70,
                                        80,
                                        90,
                                        100
                                    };

    /// <summary>
    /// Equals id × 100 + 1 for every id: ROLE_INFO (0) gives 1 and TIANGANG_INFO (10) gives 1001.
    /// </summary>
    public static int[] config_parts = {
                                        1,
                                        101,
                                        201,
                                        301,
                                        401,
                                        501,
                                        601,
                                        701,
                                        801,
                                        901,
                                        1001
                                    };

    // 套装属性配置 sub_group_id
    public static List<int> config_sub_type = new List<int>() {
                                        0,
                                        18,
                                        22,
                                        20,
                                        19,
                                        21,
                                        23,
                                        24,
                                        25,
                                        26,
                                        27
    };

    /// <summary>
    /// The twelve attribute names. Their positions line up with paramLanList and
    /// paramFightRateList.
    /// </summary>
    public static string[] paramList = { "attack",
                                        "defence",
                                        "health",
                                        "hit",
                                        "dodge",
                                        "crit",
                                        "toughness",
                                        "crit_multi",
                                        "damage_multi",
                                        "reduction_multi",
                                        "damage",
                                        "reduction"
    };

    /// <summary>
    /// Entries are matched to paramList by position. "hit", at position 3, maps to 104904.
    /// </summary>
    public static int[] paramLanList = { 104901,
                                        104902,
                                        104903,
                                        104904,
                                        104905,
                                        104906,
                                        104907,
                                        104908,
                                        104909,
                                        104910,
                                        104909,
                                        104910
    };

    /// <summary>
    /// Nonzero only at positions 0–6, attack through toughness; for example, health is 0.5.
    /// Positions 7–11, crit_multi through reduction, are 0.
    /// </summary>
    public static float[] paramFightRateList = { 5f,
                                        5f,
                                        0.5f,
                                        15f,
                                        15f,
                                        15f,
                                        15f,
                                        0,
                                        0,
                                        0,
                                        0,
                                        0
    };

    /// <summary>
    /// Unlike the const values above, these are assignable static fields, so code can change them
    /// at runtime, and they cannot be used as switch case labels. Their values run from 1 to 12.
    /// </summary>
    public static int PART_HELMET = 1;                      // 头盔
    public static int PART_CLOTH = 2;                       // 衣服
    public static int PART_BARCER = 3;                      // 护肩
    public static int PART_GLOVE = 4;                       // 手套
    public static int PART_GAITER = 5;                      // 护腿
    public static int PART_SHOE = 6;                        // 鞋子
    public static int PART_AMULET = 7;                      // 首饰
    public static int PART_NECKLACE = 8;                    // 首饰
    public static int PART_RING = 9;                        // 戒指
    public static int PART_BANGLE = 10;                     // 手镯
    public static int PART_CUFF = 11;                       // 护腕
    public static int PART_WEAPON = 12;                     // 武器
}
