/// <summary>
/// Holds shared text colors and wraps strings in bracket markup for UI labels.
/// </summary>
public class HtmlUtil
{
    
    /// <summary>
    /// fontBule, fontDefaultBlack and black all describe the RGB color 4, 77, 131.
    /// </summary>
    public static UnityEngine.Color fontBule = new UnityEngine.Color(4 / 255.0f, 77 / 255.0f, 131 / 255.0f, 1);
    public static UnityEngine.Color32 fontDefaultBlack = new UnityEngine.Color32(4, 77, 131, 255);

    public static string black = "044d83";

    public static string blue = "044dff";

    public static string gray = "7D7D7D";
    /// <summary>
    /// 气泡悬浮框内属性名颜色
    /// </summary>
    public const string tipProNameColor = "00ff00";

    /// <summary>
    /// 气泡悬浮框内属性值颜色
    /// </summary>
    public const string tipProValueColor = "609bfd";

    /// <summary>
    /// colorStr places color in {1} and str in {2}, giving [color]str[-].
    /// </summary>
    public static string Color(string str, string color)
    {
        return LanUtil.formateStr(colorStr, color, str);
    }

    /// <summary>
    /// Wraps str between two [b] markers using blodStr.
    /// </summary>
    public static string blod(string str)
    {
        return LanUtil.formateStr(blodStr, str);
    }

    public static void addBuleColor(UILabel label)
    {
        label.color = fontBule;
    }

    private static string colorStr = "[{1}]{2}[-]";
    private static string blodStr = "[b]{1}[b]";
}
