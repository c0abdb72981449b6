/*
 * Builds formula objects from text and caches them by that text with spaces removed, so equal
 * formulas share one IEquation instance. Text matching Equation.symbol becomes an Equation, other
 * non-numeric text a VariableParam, and numbers or empty text a ConstParam.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class FormulaUtil
{
    private static Dictionary<string, IEquation> dic = new Dictionary<string, IEquation>();
    /// <summary>
    /// 创建一个公式
    /// 字符算法使用@来表示占位，要进行占位操作，请保证传入的字符串中包含等量的@
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static IEquation createFormula(string value)
    {
        value = spTrim.Replace(value, "");
        if (dic.ContainsKey(value))
        {
            return dic[value];
        }
        else
        {
            // A cache miss resets Equation.pIndex and starts a fresh sub-expression dictionary
            // before building.
            Equation.pIndex = 0;
            dic[value] = createEquationObj(value, new Dictionary<string, IEquation>());
            return dic[value];
        }
    }

    [LuaInterface.NoToLua]
    public static IEquation createEquationObj(string str, Dictionary<string, IEquation> eqDic)
    {
        if (eqDic != null && eqDic.ContainsKey(str))
        {
            return eqDic[str];
        }
        if (Equation.symbol.IsMatch(str))
        {
            IEquation equation = new Equation();
            equation.setText(str, eqDic);
            return equation;
        }
        float number;
        // Example: "atk" becomes a VariableParam and "1.5" a ConstParam, provided neither matches
        // Equation.symbol.
        bool isNumber = float.TryParse(str, out number);
        if (str != "" && !isNumber)
        {
            IEquation variable = new VariableParam();
            variable.setText(str, eqDic);
            return variable;
        }
        IEquation constant = new ConstParam();
        constant.setText(str, eqDic);
        return constant;
    }

    /// <summary>
    /// Matches one ordinary or full-width space, and createFormula removes every match.
    /// </summary>
    private static Regex spTrim = new Regex("([ 　]{1})", RegexOptions.IgnoreCase);
}
