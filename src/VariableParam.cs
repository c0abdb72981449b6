/*
 * Looks up a named variable in the supplied table and parses it as a float; setText only records
 * the name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class VariableParam:IEquation
{
    private string vName;

    [NoToLua]
    public float getRsValue(Hashtable objs)
    {
        // A missing key gives null, so ToString throws.
        return float.Parse(objs[this.vName].ToString());
    }

    public float getRsValue(LuaTable objs)
    {
        return float.Parse(objs[this.vName].ToString());
    }
    [NoToLua]
    public void setText(string str, Dictionary<string, IEquation> eqDic)
    {
        this.vName = str;
    }
}
