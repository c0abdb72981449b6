/*
 * Holds a fixed number parsed from text and returns it as the equation result, whatever variables
 * are passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class ConstParam:IEquation
{
    public float value;
    [NoToLua]
    public float getRsValue(Hashtable objs)
    {
        return this.value;
    }

    public float getRsValue(LuaTable objs)
    {
        return this.value;
    }

    [NoToLua]
    public void setText(string str,Dictionary<string,IEquation> eqDic)
    {
        // Empty text gives 0; any other text goes to float.Parse, which throws on non-numeric
        // input.
        if("" == str)
        {
            this.value = 0;
            return;
        }
        this.value = float.Parse(str);
    }
}
