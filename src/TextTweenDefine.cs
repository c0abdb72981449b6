/// <summary>
/// Lookup tables for floating combat-text sprites. Every array has six entries, indexed by the
/// source constants at the end (OTHER_SOURCE 0 to HUDUN_SOURCE 5). Each source has sprite-name
/// prefixes for the lead-in, plain, plus, minus, critical, dodge and jump-dodge text, each with a
/// matching width. For example, PET_SOURCE 3 uses lead-in "ui_common_pz_cw" (width 28), digits "l_"
/// (width 29) and critical "petcri" (width 64). Static fields initialize in textual order, so the
/// arrays must stay below the strings they copy, or they would hold nulls.
/// </summary>
public class TextTweenDefine
{
	public const float HUNDRED_POINT = 1.0f;

    private static string my_doge = "ui_common_pz_sb";
    private static string target_doge = "ui_common_pz_sb";

    private static string my_hurt = "d_";
    private static string my_hurt_add = "d_+";
    private static string my_hurt_cut = "d_-";
    private static string my_hurt_cri = "d";

    private static string my_att = "h_";
    private static string my_att_add = "h_+";
    private static string my_att_cut = "h_-";
    private static string my_cri = "c";
	public static string my_cri_txt = "ui_common_pz_bj";

	private static string fq_pre = "fqpre";
    private static string fq_att = "fqatt_";
    private static string fq_att_add = "fqatt_+";
    private static string fq_att_cut = "fqatt_-";
    private static string fq_cri = "fqcri";

    private static string pet_pre = "ui_common_pz_cw";
    private static string pet_att = "l_";
    private static string pet_att_add = "l_+";
    private static string pet_att_cut = "l_-";
    private static string pet_cri = "petcri";

    private static string exp_att = "g_";
    private static string exp_att_add = "g_+";
    private static string exp_att_cut = "g_-";
    private static string exp_cri = "jy";

    public static string hdcri = "hdcri";
    private static string hdsl = "hdsl";

	public static string[] spritePreType = new string[] { "", my_att, fq_pre, pet_pre, "", "" };
	public static string[] spriteAttType = new string[] { my_hurt, my_att, fq_att, pet_att, exp_att, fq_att };
	public static string[] spriteAddType = new string[] { my_hurt_add, my_att_add, fq_att_add, pet_att_add, exp_att_add, fq_att_add };
	public static string[] spriteCutType = new string[] { my_hurt_cut, my_att_cut, fq_att_cut, pet_att_cut, exp_att_cut, fq_att_cut };
	public static string[] spriteCriType = new string[] { my_hurt_cri, my_cri, fq_cri, pet_cri, exp_cri,hdsl};
	public static string[] spriteDogeType = new string[] { my_doge, target_doge, target_doge, target_doge, target_doge, target_doge };
	public static string[] spriteJumpDogeType = new string[] { "tiaoshan", "tiaoshan", "tiaoshan", "tiaoshan", "tiaoshan", "tiaoshan" };
	public static int[] spritePreWidth = new int[] { 0, 0, 23, 28, 0, 0 };
	public static int[] spriteAttWidth = new int[] { 24, 24, 29, 29, 20, 29 };
	public static int[] spriteCriWidth = new int[] { 0 ,77,64 ,64 ,46,140};
	public static int[] spriteDogeWidth = new int[] { 48,73 ,73,73,73,73};
	public static int[] spriteJumpDogeWidth = new int[] { 46,46,46,46,46,46 };

	//哪来的伤害
	public const int OTHER_SOURCE = 0;
	public const int MY_SOURCE = 1;
	public const int FQ_SOURCE = 2;
	public const int PET_SOURCE = 3;
	public const int EXP_SOURCE = 4;
	public const int HUDUN_SOURCE = 5;

}
