/*
 * Holds shared static text-styling values: a default size vector, named colors each paired with a
 * string field of six hex digits for places that take a color as text, three stroke-width presets,
 * and two parallel lookup arrays indexed by an integer.
 */
using UnityEngine;

/**
 * 字体协议
 */
public class FontConfig
{
    public static Vector3 normal_size = new Vector3(20, 20, 1);      //字体默认大小

    public static Color32 itemnameColor = new Color32(6, 50, 33, 255);

    public static Color moneyColor = new Color(1, 1, 0);

    public static Color Black_Text = new Color(0, 0, 0);
    public static string Black_Text_str = "000000";
    public static Color Black_Text2 = new Color(30 / 255.0f, 30 / 255.0f, 30 / 255.0f);
    public static string Black_Text2_str = "514947";

    public static Color Yellow_Text = new Color(1, 1, 0);
    public static string Yellow_Text_str = "FFFF00";

    public static Color White_Text = new Color(1, 1, 1);
    public static string White_Text_str = "FFFFFF";

    public static Color Gray_Text = new Color(0.5f, 0.5f, 0.5f);
    public static string Gray_Text_str = "808080";

    public static Color Blue_Text = new Color(0x55 / 255.0f, 210 / 255.0f, 0xFF / 255.0f);
    public static string Blue_Text_str = "55D2FF";

    public static Color Blue_Text2 = new Color(0x00 / 255.0f, 142 / 255.0f, 0x8c / 255.0f);
    public static string Blue_Text2_str = "008E8C";

    public static Color Red_Text = new Color(0xf4 / 255.0f, 0x2a / 255.0f, 0x2a / 255.0f);
    public static string Red_Text_str = "f42a2a";

    public static Color Green_Text = new Color(0x18 / 255.0f, 0xc8 / 255.0f, 0x28 / 255.0f);
    public static string Green_Text_str = "18c828";

    public static Color Brown_Text = new Color(0xff / 255.0f, 0xeb / 255.0f, 0xc4 / 255.0f);
    public static string Brown_Text_str = "FFEBC4";

    public static Color Brown_Text2 = new Color(114 / 255.0f, 74 / 255.0f, 61 / 255.0f);
    public static string Brown_Text2_str = "724A3D";

    public static Color Purple_Text = new Color(217 / 255.0f, 0 / 255.0f, 214 / 255.0f);
    public static string Purple_Text_str = "d900d6";

    public static Color Orange_Text = new Color(237 / 255.0f, 151 / 255.0f, 0 / 255.0f);
    public static string Orange_Text_str = "ed9700";

    //****描边宽度****
    public static Vector2 stroke_0 = new Vector2(0.8f, 0.8f);
    /// <summary>
    /// Together with stroke_0 above, these presets keep both axes equal and grow from 0.8 through 1
    /// to 2.5.
    /// </summary>
    public static Vector2 stroke_1 = new Vector2(1f, 1f);
    public static Vector2 stroke_2 = new Vector2(2.5f, 2.5f);

    /// <summary>
    /// Indexed by an integer: 0 is white, 1 green, 2 Blue_Text2, 3 purple, 4 orange, and 5 through
    /// 12 are all red, so valid indices run 0 to 12 and anything else throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static Color[] PROP_COLORS = new Color[]{
				White_Text,Green_Text,Blue_Text2,Purple_Text,Orange_Text,Red_Text,Red_Text,Red_Text,Red_Text,Red_Text,
                Red_Text,Red_Text,Red_Text
			};

    /// <summary>
    /// Mirrors PROP_COLORS entry for entry, so the same index gives the string of the same named
    /// color; a change to one array must be made in the other.
    /// </summary>
    public static string[] PROP_COLORS_STR = new string[]{
                White_Text_str,Green_Text_str,Blue_Text2_str,Purple_Text_str,Orange_Text_str,Red_Text_str,Red_Text_str,Red_Text_str,Red_Text_str,Red_Text_str,
                Red_Text_str,Red_Text_str,Red_Text_str
			};
}
