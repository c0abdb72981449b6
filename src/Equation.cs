/*
 * Parses an infix formula string into a binary tree of IEquation nodes and evaluates that tree
 * against a table of values. setText first replaces each innermost parenthesised group, then folds
 * one operator and its two operands at a time into a sub-expression. Each sub-expression is stored
 * in a shared dictionary under a generated key, and the key takes its place in the string, until a
 * single operator remains for this node. getRsValue passes this node's operands and operator to
 * doCaculate, and the operands evaluate themselves the same way, so the tree is walked
 * recursively.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Collections;
using LuaInterface;
using UnityEngine;

public class  Equation : IEquation
{
    [NoToLuaAttribute]
    public const string MULTIPLICATION = "*";
    [NoToLuaAttribute]
    public const string DIVISION = "/";
    [NoToLuaAttribute]
    public const string ADDITION = "+";
    [NoToLuaAttribute]
    public const string SUBTRACTION = "-";
    [NoToLuaAttribute]
    public const string LEFT_C = "(";
    [NoToLuaAttribute]
    public const string RIGHT_C = ")";
    [NoToLuaAttribute]
    public const string FLOOR = "#";
    [NoToLuaAttribute]
    public const string CEIL = "$";
    [NoToLuaAttribute]
    public const string POWER = "^";
    [NoToLuaAttribute]
    public const string REMAINDER = "%";
    [NoToLuaAttribute]
    public const string ROUND = "@";

    [NoToLuaAttribute]
    public static int pIndex = 0;
    [NoToLuaAttribute]
    public static Regex symbol = new Regex(@"\^|\@|\%|\#|\$|\+|\-|\/|\*", RegexOptions.IgnoreCase);
    [NoToLuaAttribute]
    public static Regex allSymbol = new Regex(@"\(|\)|\^|\@|\%|\#|\$|\+|\-|\/|\*", RegexOptions.IgnoreCase);
    [NoToLuaAttribute]
    public static Regex MulDivSymbol = new Regex(@"\/|\*", RegexOptions.IgnoreCase);
    [NoToLuaAttribute]
    public static Regex AddSubSymbol = new Regex(@"\+|\-", RegexOptions.IgnoreCase);
    [NoToLuaAttribute]
    public static Regex LeftCSymbol = new Regex(@"\(", RegexOptions.IgnoreCase);
    [NoToLuaAttribute]
    public static Regex RightCSymbol = new Regex(@"\)", RegexOptions.IgnoreCase);

    /// <summary>
    /// Prefix of generated keys, giving keys such as "C_0".
    /// </summary>
    private static string CONST_SYMBOL = "C_";

    [NoToLuaAttribute]
    public IEquation valueA;
    [NoToLuaAttribute]
    public IEquation valueB;
    [NoToLuaAttribute]
    public string opCode;

    private Dictionary<string, IEquation> dic;

    [NoToLuaAttribute]
    public void setText(string str, Dictionary<string, IEquation> eqDic)
    {
        // With no dictionary given, one is created here and passed into every nested parse, so the
        // whole tree shares it.
        if (eqDic == null)
        {
            dic = new Dictionary<string, IEquation>();
            eqDic = dic;
        }

        int leftIndex, rightIndex;
        int i = 0;
        string tempKey, tempStr1, tempStr2;
        // Each pass replaces one innermost pair; "(a+(b*c))*d" becomes "(a+C_n)*d", then "C_m*d".
        while (str.IndexOf(LEFT_C) != -1) //strip parentheses
        {
            leftIndex = Equation.getLeftCIndex(str);
            rightIndex = str.IndexOf(RIGHT_C);
            tempKey = CONST_SYMBOL + pIndex.ToString();
            eqDic[tempKey] = FormulaUtil.createEquationObj(str.Substring(leftIndex + 1, rightIndex - leftIndex - 1), eqDic);
            tempStr1 = str.Substring(0, leftIndex);
            tempStr2 = str.Substring(rightIndex + 1);
            str = tempStr1 + tempKey + tempStr2;
            pIndex++;
        }

        // With no operator, valueA, opCode and valueB stay unset and only an error is logged.
        if (!symbol.IsMatch(str))
        {
            Debug.LogError("no symbol:" + str);
            return;
        }
        MatchCollection mcs = symbol.Matches(str);
        List<string> symbolList = new List<string>();
        for (i = 0; i < mcs.Count; i++)
        {
            symbolList.Add(mcs[i].ToString());
        }

        // Split gives one more operand than operators; a leading operator such as "#x" gives an
        // empty first operand.
        string[] values = symbol.Split(str);
        List<string> valueList = new List<string>(values);
        do
        {
            if (symbolList.Count == 1)
            {
                valueA = FormulaUtil.createEquationObj(valueList[0] ?? "", eqDic);
                opCode = symbolList[0];
                valueB = FormulaUtil.createEquationObj(valueList[1] ?? "", eqDic);
                return;
            }

            leftIndex = -1;
            rightIndex = -1;
            // Picks the operator to fold: the first #, $ or @ ends the scan and wins; otherwise
            // the first of *, /, % and ^, which share one level, so "2*3^2" folds 2*3 first and
            // yields 36; otherwise the leftmost + or -. For "a+b*c", rightIndex becomes 1 and
            // "b*c" is folded.
            for (i = 0; i < symbolList.Count; i++)
            {
                switch (symbolList[i])
                {
                    case Equation.CEIL:
                    case Equation.FLOOR:
                    case Equation.ROUND:
                        leftIndex = i;
                        break;
                }

                if (symbolList[i] == Equation.MULTIPLICATION || symbolList[i] == Equation.DIVISION || symbolList[i] == Equation.REMAINDER || symbolList[i] == Equation.POWER)
                {
                    if (rightIndex == -1)
                    {
                        rightIndex = i;
                    }
                }
                
                if (leftIndex != -1)
                {
                    break;
                }
            }
            if (rightIndex != -1 && leftIndex == -1)
            {
                leftIndex = rightIndex;
            }
            if (leftIndex == -1)
            {
                leftIndex = 0;
            }

            tempKey = CONST_SYMBOL + pIndex.ToString();
            // The chosen operator and its neighbours are parsed as their own equation, which has
            // one operator and so ends on the single-operator branch.
            eqDic[tempKey] = FormulaUtil.createEquationObj(valueList[leftIndex] + symbolList[leftIndex] + valueList[leftIndex + 1], eqDic);
            pIndex++;
            // Removing the operator and its left operand, then writing the key into the right
            // operand's slot, keeps one more operand than operators: [a,b,c] folded at 1 becomes
            // [a,C_n].
            symbolList.RemoveAt(leftIndex);
            valueList.RemoveAt(leftIndex);
            valueList[leftIndex] = tempKey;

        } while (true);


    }

    [NoToLuaAttribute]
    public static int getLeftCIndex(String str)
    {
        // Returns the '(' that pairs with the first ')', the last '(' before it: for "(a+(b*c))"
        // that is index 3; with no ')' it returns -1.
        int r = str.IndexOf(Equation.RIGHT_C);
        if (r == -1)
        {
            return -1;
        }

        // With no '(' at all, l is -1, the search from index 0 also finds none, and -1 is
        // returned.
        int l = str.IndexOf(Equation.LEFT_C), ll = l;
        do
        {
            ll = str.IndexOf(Equation.LEFT_C, l + 1);
            if (ll == -1 || ll > r)
            {
                break;
            }
            l = ll;
        } while (true);
        return l;
    }


    [NoToLuaAttribute]
    public static float doCaculate(IEquation va, IEquation vb, string opSign, Hashtable objs)
    {
        switch (opSign)
        {
            case Equation.ADDITION:
                return va.getRsValue(objs) + vb.getRsValue(objs);
            case Equation.SUBTRACTION:
                return va.getRsValue(objs) - vb.getRsValue(objs);
            case Equation.MULTIPLICATION:
                return va.getRsValue(objs) * vb.getRsValue(objs);
            case Equation.DIVISION:
                // Float division by zero gives infinity or NaN rather than throwing.
                return va.getRsValue(objs) / vb.getRsValue(objs);
            case Equation.CEIL:
                return (float)System.Math.Ceiling(vb.getRsValue(objs));
            case Equation.POWER:
                return (float)System.Math.Pow(va.getRsValue(objs),vb.getRsValue(objs));
            case Equation.FLOOR:
                return (float)System.Math.Floor(vb.getRsValue(objs));
            case Equation.REMAINDER:
                // The float remainder takes the sign of the dividend: -7 % 3 is -1.
                return va.getRsValue(objs) % vb.getRsValue(objs);
            case Equation.ROUND:
                return (float)System.Math.Round(vb.getRsValue(objs),(int)va.getRsValue(objs),MidpointRounding.AwayFromZero);
        }
        return 0;
    }


    [NoToLuaAttribute]
    public static float doCaculate(IEquation va, IEquation vb, string opSign,LuaTable objs)
    {
        switch(opSign)
        {
            case Equation.ADDITION:
                return va.getRsValue(objs) + vb.getRsValue(objs);
            case Equation.SUBTRACTION:
                return va.getRsValue(objs) - vb.getRsValue(objs);
            case Equation.MULTIPLICATION:
                return va.getRsValue(objs) * vb.getRsValue(objs);
            case Equation.DIVISION:
                return va.getRsValue(objs) / vb.getRsValue(objs);
            case Equation.CEIL:
                return (float)System.Math.Ceiling(vb.getRsValue(objs));
            case Equation.FLOOR:
                return (float)System.Math.Floor(vb.getRsValue(objs));
            case Equation.POWER:
                return (float)System.Math.Pow(va.getRsValue(objs), vb.getRsValue(objs));
            case Equation.REMAINDER:
                return va.getRsValue(objs) % vb.getRsValue(objs);
            case Equation.ROUND:
                return (float)System.Math.Round(vb.getRsValue(objs),(int)va.getRsValue(objs),MidpointRounding.AwayFromZero);
        }
        return 0;
    }

    /// <summary>
    /// The only member without NoToLuaAttribute.
    /// </summary>
    public float getRsValue(LuaTable objs)
    {
        return Equation.doCaculate(this.valueA, this.valueB, this.opCode, objs);
    }

    [NoToLuaAttribute]
    public float getRsValue(Hashtable objs)
    {
        return Equation.doCaculate(this.valueA, this.valueB, this.opCode, objs);
    }
}
