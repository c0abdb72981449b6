/*
 * Small static helpers for removing a sign, grouping digits in number text, and percent-encoding
 * every UTF-8 byte.
 */
using System;
using System.Text;
using UnityEngine;

public class DataUtils {

    public static float preClickTime = 0;

    public static float absFloat(float value)
    {
        return value > 0 ? value : -value;
    }

    public static int absInt(int value)
    {
        return value > 0 ? value : -value;
    }

    public static string ToMoneyForm(int money)
    {
        // Group separators come from the current culture, and the two zero placeholders force at
        // least two digits: 1234567 gives 1,234,567 under a comma culture, and 5 gives 05.
        return string.Format("{0:0,0}", money);
    }

    public static string UrlEncode(string str)
    {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byStr.Length; i++)
        {
            // Every byte, letters included, becomes lowercase hex: "A" gives %41 and a newline
            // gives %0a. A null input makes GetBytes throw.
            sb.Append(@"%" + Convert.ToString(byStr[i], 16).PadLeft(2, '0'));
        }

        return (sb.ToString());
    }
}
