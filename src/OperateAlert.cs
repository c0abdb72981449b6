/*
 * Static entry points that pack a tip message and its styling into a MsgStruct and send it through
 * a WIN_SHOW_HIDE call naming OperateAlertWindow; the shorter overloads fill in default color
 * strings, the get_tip background and the bottom position.
 */
using UnityEngine;

public class OperateAlert
{
    public const int LEFT_BUTTOM_POS = 1;
    public const int BOTTOM_POS = 2;

    public static void show(string msg, string bg, int pos ,string topColor, string bottomColor,string effectColor)
    {
        MsgStruct a = new MsgStruct ();
        a.showpos = pos;
        a.msg = msg;
        a.bgStyle = bg;
        // The left-bottom position gets gradient text, effect style 3, 30-unit spacing and left
        // pivot; any other pos gets plain, centered text with 45-unit spacing.
        if (pos == LEFT_BUTTOM_POS)
        {
            a.fontSize = 22;
            a.applyGradient = 1;
            a.topColor = topColor;
            a.bottomColor = bottomColor;
            a.effectStyle = 3;
            a.effectColor = effectColor;
            a.space = 30;
            a.pivot = UIWidget.Pivot.Left;
        }
        else
        {

            a.fontSize = 22;
            a.effectStyle = 0;
            a.applyGradient = 0;
            a.space = 45;
            a.pivot = UIWidget.Pivot.Center;
        }
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("OperateAlertWindow", 1, a));
    }

    public static void show(string msg, string bg, int pos )
    {
        show (msg,bg,pos,"4288348053","4279163169","4279180818");
    }

    public static void show(string msg, string bg)
    {
        show (msg,bg,BOTTOM_POS);
    }
    public static void show(string msg)
    {
        show(msg,"get_tip", BOTTOM_POS);
    }

    public static void showReward(string msg,string bg="get_tip", int pos = BOTTOM_POS)
    {
        show(msg, bg, pos);
    }
}
