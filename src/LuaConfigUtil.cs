/*
 * Answers configuration queries from C# by calling named Lua functions through LuaManager and
 * memoizing each answer in one static dictionary per result kind. Every public overload builds a
 * string key from a prefix that spells its argument pattern (s for string, i for int) followed by
 * the arguments joined by underscores. On a hit it returns the stored value. On a miss it fetches
 * the Lua function, invokes it with the same arguments in the same order, disposes the handle and
 * stores the result. Int and float lookups mostly go to getConfigInLuaInt, string lookups to
 * getConfigInLua, lengths to getConfigInLuaLen and existence checks to getConfigInLuaContain.
 * Nothing in the class removes entries, so an answer stays fixed once it is cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuaConfigUtil
{
    /// <summary>
    /// Holds LuaFunction handles by Lua function name and is filled only by getLuaFunction. Handles
    /// stored here are kept for reuse, unlike the per-call handles the public overloads dispose
    /// right after invoking.
    /// </summary>
    private static Dictionary<string, LuaInterface.LuaFunction> funDic = new Dictionary<string, LuaInterface.LuaFunction>();

    /// <summary>
    /// Results of every getConfigInt overload, keyed by prefix plus arguments. Because each result
    /// kind has its own dictionary, the same key text (for example "sss_a_b_c") can hold an int
    /// here and a string in stringDic without clashing.
    /// </summary>
    private static Dictionary<string, int> intDic= new Dictionary<string, int>();

    /// <summary>
    /// Results of the getConfigString overloads, keyed the same way as intDic. A null value stored
    /// here still counts as present for ContainsKey, so it would be returned on later calls without
    /// asking Lua again.
    /// </summary>
    private static Dictionary<string, string> stringDic = new Dictionary<string, string>();

    /// <summary>
    /// Results of the getConfigFloat overloads, filled from getConfigInLuaInt with the answer read
    /// as float.
    /// </summary>
    private static Dictionary<string, float> floatDic = new Dictionary<string, float>();
    /// <summary>
    /// Counts returned by getConfigInLuaLen for the getConfigLen overloads.
    /// </summary>
    private static Dictionary<string, int> lenDic = new Dictionary<string, int>();
    /// <summary>
    /// Existence answers from getConfigInLuaContain. Both true and false are stored, so a negative
    /// answer is remembered just as firmly as a positive one.
    /// </summary>
    private static Dictionary<string, bool> boolDic = new Dictionary<string, bool>();

    /// <summary>
    /// Resolves a Lua function by name once. The first call asks LuaManager and stores the handle,
    /// and later calls skip LuaManager entirely. A null handle returned by getFuntion would also be
    /// stored, because Dictionary accepts null values, and ContainsKey would then report it as
    /// present.
    /// </summary>
    private static LuaInterface.LuaFunction getLuaFunction(string str)
    {
        if (!funDic.ContainsKey(str)){
			LuaInterface.LuaFunction func= LuaManager.getInstance().getFuntion(str);
			funDic[str] = func;
		}
        
        // Reads back through the dictionary so that both the freshly stored handle and an earlier
        // cached one are returned by the same path.
        return funDic[str];
    }

    /// <summary>
    /// Int lookup with a (string, string, int) argument pattern. It shows the pattern that every
    /// public overload below repeats: build the key, check the cache, call Lua on a miss, store the
    /// result, then return from the dictionary.
    /// </summary>
    public static int getConfigInt(string str1, string str2, int val1)
    {
        // Example: ("hero", "hp", 5) gives the key "ssi_hero_hp_5". A null string argument adds no
        // text to the concatenation, so null and "" produce the same key.
        string key = "ssi_" +str1+ "_"+str2+"_"+val1.ToString();
        // Lua is reached only on a miss, so each distinct argument combination costs one Lua call
        // for as long as the cache lives.
        if (!intDic.ContainsKey(key))
        {
            // A fresh handle is requested on every miss instead of going through funDic. This is
            // why it can be disposed straight after use.
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            // The last generic type argument of Invoke is the result type. The rest match the
            // arguments, which are passed in the same order as they appear in the key.
            int value = func.Invoke<string, string, int, int>(str1, str2, val1);
            // Dispose releases the Lua handle. The value being cached is a plain int, so it does
            // not depend on the handle staying alive.
            func.Dispose();

            // If Invoke throws, this store is never reached, so nothing is cached and the next
            // call with the same arguments tries Lua again.
            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Int lookup with a trailing string, cached under the prefix "ssis_". Example: ("a", "b", 2,
    /// "c") gives "ssis_a_b_2_c".
    /// </summary>
    public static int getConfigInt(string str1, string str2, int val1, string str3)
    {
        string key = "ssis_" + str1 + "_" + str2 + "_" + val1.ToString() + "_"+str3;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, string, int, string, int>(str1, str2, val1, str3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }
    /// <summary>
    /// Extends the previous overload with a trailing int and uses the prefix "ssisi_". All five
    /// arguments are forwarded to getConfigInLuaInt in order.
    /// </summary>
    public static int getConfigInt(string str1, string str2, int val1, string str3, int val2)
    {
        string key = "ssisi_" + str1 + "_" + str2 + "_" + val1.ToString() + "_" + str3 + "_" + val2.ToString();
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, string, int, string, int,int>(str1, str2, val1, str3, val2);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Int lookup using only string arguments. Example: ("shop", "item", "price") gives
    /// "sss_shop_item_price".
    /// </summary>
    public static int getConfigInt(string str1, string str2, string str3)
    {
        string key = "sss_" + str1 + "_" + str2 + "_" + str3;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, string,string, int>(str1, str2,str3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Int lookup with the pattern string, int, string, int, int, stored under "sisii_".
    /// </summary>
    public static int getConfigInt(string str1, int val1,string str2, int val2,int val3)
    {
        string key = "sisii_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() + "_" + val3.ToString() ;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int,string, int,int, int>(str1, val1,str2,val2, val3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Int lookup with the pattern string, int, string, string. Example: ("level", 3, "boss", "hp")
    /// gives "siss_level_3_boss_hp".
    /// </summary>
    public static int getConfigInt(string str1, int val1, string str2, string str3)
    {
        string key = "siss_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + str3;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int, string, string, int>(str1, val1, str2, str3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Int lookup with alternating string and int arguments, keyed "sisi_".
    /// </summary>
    public static int getConfigInt(string str1, int val1, string str2, int val2)
    {
        string key = "sisi_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString();
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int, string, int,int>(str1, val1,str2,val2);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }
    /// <summary>
    /// Adds a trailing string to the "sisi_" pattern, and the result is cached under "sisis_".
    /// </summary>
    public static int getConfigInt(string str1, int val1, string str2, int val2, string str3)
    {
        string key = "sisis_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() + "_" + str3;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int, string, int, string, int>(str1, val1, str2, val2, str3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Three-argument int lookup (string, int, string). Example: ("npc", 7, "speed") gives
    /// "sis_npc_7_speed".
    /// </summary>
    public static int getConfigInt(string str1,  int val1, string str3)
    {
        string key = "sis_" + str1 + "_" + val1.ToString() + "_" + str3;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int, string,  int>(str1, val1,  str3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Int lookup with three strings followed by one int, keyed "sssi_".
    /// </summary>
    public static int getConfigInt(string str1, string str2,string str3, int val1)
    {
        string key = "sssi_" + str1 + "_" + str2 + "_" + str3+"_" + val1.ToString()  ;
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, string, string, int, int>(str1, str2, str3,  val1);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }
    /// <summary>
    /// Int lookup with three strings and two ints. Unlike most int overloads, it calls
    /// getConfigInLua and reads the result as int.
    /// </summary>
    public static int getConfigInt(string str1, string str2, string str3, int val1, int val2)
    {
        string key = "sssii_" + str1 + "_" + str2 + "_" + str3 + "_" + val1.ToString() + "_" + val2.ToString();
        if (!intDic.ContainsKey(key))
        {
            // Calls getConfigInLua, the same Lua function the string lookups use. The int type
            // argument on Invoke decides how the result is read.
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            int value = func.Invoke<string, string, string, int,int, int>(str1, str2, str3, val1,val2);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Three strings and three ints, also answered by getConfigInLua. The key prefix is "sssii_",
    /// with the third int appended as an extra segment.
    /// </summary>
    public static int getConfigInt(string str1, string str2, string str3, int val1,int val2, int val3)
    {
        string key = "sssii_" + str1 + "_" + str2 + "_" + str3 + "_" + val1.ToString() + "_" + val2.ToString() + "_" + val3.ToString();
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            int value = func.Invoke<string, string, string,int,int,int, int>(str1, str2, str3, val1,val2,val3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// Six-argument int lookup alternating string and int, answered by getConfigInLuaInt.
    /// </summary>
    public static int getConfigInt(string str1, int val1,string str2, int val2, string str3, int val3)
    {
        string key = "sisisi_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString()+ "_" + str3 + "_" + val3.ToString();
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int, string, int, string, int, int>(str1, val1, str2, val2, str3,val3);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    
    /// <summary>
    /// Int lookup with a string, int, string pair followed by three more ints. All six arguments go
    /// to getConfigInLuaInt, and the key reuses the "sisisi_" prefix text.
    /// </summary>
    public static int getConfigInt(string str1, int val1, string str2, int val2, int val3, int val4)
    {
        string key = "sisisi_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() + "_"+ val3.ToString()+ "_" + val4.ToString();
        if (!intDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            int value = func.Invoke<string, int, string, int,int, int, int>(str1, val1, str2, val2, val3,val4);
            func.Dispose();

            intDic[key] = value;
        }
        return intDic[key];
    }

    /// <summary>
    /// String lookups mirror the int ones, but they cache in stringDic and every one of them calls
    /// getConfigInLua. This overload takes three strings and an int. Example: ("ui", "title",
    /// "label", 2) gives "sssi_ui_title_label_2".
    /// </summary>
    public static string getConfigString(string str1, string str2, string str3, int val1)
    {
        string key = "sssi_" + str1 + "_" + str2 + "_" + str3  + "_" + val1.ToString();
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, string, string, int, string>(str1, str2, str3,val1);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// String lookup with three strings and two ints, keyed "sssii_".
    /// </summary>
    public static string getConfigString(string str1, string str2, string str3, int val1,int val2)
    {
        string key = "sssii_" + str1 + "_" + str2 + "_" + str3  + "_" + val1.ToString()+"_"+val2.ToString();
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, string, string, int,int, string>(str1, str2, str3,val1,val2);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// Example: ("ui", "title", 1) gives "ssi_ui_title_1". This is the same text the matching
    /// getConfigInt overload builds, but the two stay apart because they live in different
    /// dictionaries.
    /// </summary>
    public static string getConfigString(string str1, string str2, int val1)
    {
        string key = "ssi_" + str1 + "_" + str2   + "_" + val1.ToString();
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, string, int, string>(str1, str2, val1);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// String lookup with the pattern string, string, int, string, keyed "ssis_".
    /// </summary>
    public static string getConfigString(string str1, string str2,int val1, string str3)
    {
        string key = "ssis_" + str1 + "_" + str2 +  "_" + val1.ToString()+ "_" + str3;
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, string,int, string,string>(str1, str2, val1, str3);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// String lookup with three string arguments, keyed "sss_".
    /// </summary>
    public static string getConfigString(string str1, string str2, string str3)
    {
        string key = "sss_" + str1 + "_" + str2 + "_" + str3;
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, string,string,string>(str1, str2,  str3);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// The shortest string lookup. Example: ("tip", 4) gives "si_tip_4".
    /// </summary>
    public static string getConfigString(string str1, int val1)
    {
        string key = "si_" + str1 +  "_" + val1.ToString();
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string,int, string>(str1,  val1);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// String lookup with the pattern string, int, string, keyed "sis_".
    /// </summary>
    public static string getConfigString(string str1,int val1, string str3)
    {
        string key = "sis_" + str1 + "_"+val1.ToString()+"_" + str3;
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, int, string, string>(str1, val1,str3);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }
    /// <summary>
    /// String lookup with alternating string and int arguments, keyed "sisi_".
    /// </summary>
    public static string getConfigString(string str1, int val1, string str3, int val2)
    {
        string key = "sisi_" + str1 + "_" + val1.ToString() + "_" + str3 + "_" + val2.ToString();
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, int, string, int, string>(str1, val1, str3, val2);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// Five-argument string lookup (string, int, string, int, string), keyed "sisis_".
    /// </summary>
    public static string getConfigString(string str1, int val1, string str2, int val2, string str3)
    {
        string key = "sisis_" + str1 + "_" + val1.ToString()+"_"+str2+"_" + val2.ToString() + "_"+ str3;
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, int, string, int, string,string>(str1, val1, str2, val2, str3);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }

    /// <summary>
    /// String lookup ending in two ints, keyed "sisii_". The arguments go to getConfigInLua in the
    /// same order.
    /// </summary>
    public static string getConfigString(string str1, int val1, string str2, int val2, int val3)
    {
        string key = "sisii_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() +  "_" + val3.ToString();
        if (!stringDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLua");
            string value = func.Invoke<string, int, string, int, int, string>(str1, val1, str2, val2, val3);
            func.Dispose();

            stringDic[key] = value;
        }
        return stringDic[key];
    }


    /// <summary>
    /// Float lookups cache in floatDic and all call getConfigInLuaInt. The float type argument on
    /// Invoke determines how the Lua number is read. Example: ("skill", 2, "cd") gives
    /// "sis_skill_2_cd".
    /// </summary>
    public static float getConfigFloat(string str1, int val1,  string str2)
    {
        string key = "sis_" + str1 + "_" + val1.ToString() + "_" + str2;
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, int, string,  float>(str1, val1,  str2);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }


    /// <summary>
    /// Float lookup with the pattern string, int, string, int, int, keyed "sisii_".
    /// </summary>
    public static float getConfigFloat(string str1, int val1,string str2, int val2, int val3)
    {
        string key = "sisii_"+str1 + "_" + val1.ToString() + "_"+ str2 + "_" + val2.ToString() + "_" + val3.ToString();
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, int, string, int, int, float>(str1, val1, str2, val2, val3);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup whose last parameter, although named val3, is a string. It is appended to the
    /// key as text with no ToString call.
    /// </summary>
    public static float getConfigFloat(string str1, int val1, string str2, int val2, string val3)
    {
        string key = "sisis_"+str1 + "_" + val1.ToString()+ "_" + str2 + "_" + val2.ToString() + "_"+ val3;
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, int, string, int,string, float>(str1, val1, str2, val2,  val3);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup with three string arguments, keyed "sss_".
    /// </summary>
    public static float getConfigFloat(string str1,  string str2,  string str3)
    {
        string key ="sss_" + str1 + "_" + str2 + "_" + str3;
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string,string,  string, float>(str1, str2,  str3);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup with the pattern string, int, string, string, keyed "siss_".
    /// </summary>
    public static float getConfigFloat(string str1, int val1, string str2,  string str3)
    {
        string key = "siss_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + str3;
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string,int, string, string,  float>(str1, val1, str2, str3);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup with three strings and one int. The int parameter is named val2 but is the only
    /// int, and it forms the last key segment.
    /// </summary>
    public static float getConfigFloat(string str1, string str2, string str3,  int val2)
    {
        string key = "sssi_" + str1 + "_" + str2 + "_" + str3  + "_" + val2.ToString();
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, string,string, int, float>(str1, str2, str3,  val2);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup with alternating string and int arguments, keyed "sisi_".
    /// </summary>
    public static float getConfigFloat(string str1,  int val1,string str2,  int val2)
    {
        string key = "sisi_" + str1 + "_" + val1.ToString() + "_" + str2 + "_"+ val2.ToString();
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, int, string,  int, float>(str1,  val1,str2,  val2);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup with three strings and two ints, keyed "sssii_".
    /// </summary>
    public static float getConfigFloat(string str1, string str2, string str3, int val1, int val2 )
    {
        string key = "sssii_" + str1 + "_" + str2 + "_" + str3  + "_" + val1.ToString() + "_" + val2.ToString();
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, string,string, int,int, float>(str1, str2, str3, val1, val2);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Six-argument float lookup (string, int, string, then three ints). The key text starts with
    /// "sssii_" even though the argument pattern is different.
    /// </summary>
    public static float getConfigFloat(string str1, int val1, string str2, int val2, int val3 , int val4)
    {
        string key = "sssii_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() + "_" + val3.ToString() + "_" + val4.ToString();
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, int, string, int,int,int, float>(str1, val1, str2, val2, val3, val4);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Float lookup with three strings and three ints.
    /// </summary>
    public static float getConfigFloat(string str1, string str2, string str3, int val1, int val2,int val3)
    {
        // val3 is concatenated without ToString, but C# string concatenation converts it the same
        // way, so the key reads exactly as if ToString had been called.
        string key = "sssii_" + str1 + "_" + str2 + "_" + str3  + "_" + val1.ToString() + "_" + val2.ToString()+"_"+val3;
        if (!floatDic.ContainsKey(key))
        {
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
            float value = func.Invoke<string, string,string, int,int, int, float>(str1, str2, str3, val1, val2,val3);
            func.Dispose();

            floatDic[key] = value;
        }
        return floatDic[key];
    }

    /// <summary>
    /// Length lookups cache in lenDic and call getConfigInLuaLen. Example: ("items", "list") gives
    /// "ss_items_list". The count is read once and then served from the cache, even if the Lua side
    /// changes later.
    /// </summary>
    public static int getConfigLen(string str1, string str2)
    {
        string key ="ss_"+ str1 + "_" + str2;
        if (!lenDic.ContainsKey(key))
        {
            
            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string, string, int>(str1, str2);
            func.Dispose();

            lenDic[key] = value;
        }
       
        return lenDic[key];
    }

    /// <summary>
    /// Length lookup with the pattern string, int, string, keyed "sis_".
    /// </summary>
    public static int getConfigLen(string str1,int val1, string str2)
    {
        string key = "sis_" + str1+ "_"+ val1.ToString()+ "_" + str2;
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string,int, string, int>(str1,val1, str2);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Length lookup with three string arguments, keyed "sss_".
    /// </summary>
    public static int getConfigLen(string str1, string str2, string str3)
    {
        string key = "sss_" + str1 + "_" + str2 + "_" + str3;
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string, string, string, int>(str1, str2, str3);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Length lookup with the pattern string, int, string, int, string, keyed "sisis_".
    /// </summary>
    public static int getConfigLen(string str1, int val1,string str2, int val2,string str3)
    {
        string key = "sisis_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() + "_"+str3;
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string, int, string,  int,string, int>(str1, val1, str2, val2,str3);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Length lookup with the pattern string, int, string, string, keyed "siss_".
    /// </summary>
    public static int getConfigLen(string str1, int val1, string str2, string str3)
    {
        string key = "siss_" + str1 + "_" + val1.ToString() + "_" + str2 + "_"+ str3;
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string, int, string,  string, int>(str1, val1, str2,  str3);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Length lookup with alternating string and int arguments. Example: ("map", 1, "layer", 2)
    /// gives "sisi_map_1_layer_2".
    /// </summary>
    public static int getConfigLen(string str1, int val1, string str2, int val2)
    {
        string key = "sisi_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString();
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string, int, string,  int, int>(str1, val1, str2, val2);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Length lookup with three strings and two ints. The key is written with the "sisi_" prefix
    /// text, but the segments follow this overload's own argument order.
    /// </summary>
    public static int getConfigLen(string str1,string str2, string str3, int val1, int val2)
    {
        string key = "sisi_" + str1 + "_" + str2 + "_" +str3 + "_" +val1.ToString() + "_" + val2.ToString();
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string,string, string,  int,int, int>(str1,str2,str3, val1, val2);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Length lookup ending in three ints. Its key starts with "sisi_" and appends val3 as a fifth
    /// segment.
    /// </summary>
    public static int getConfigLen(string str1, int val1, string str2, int val2,int val3)
    {
        string key = "sisi_" + str1 + "_" + val1.ToString() + "_" + str2 + "_" + val2.ToString() + "_" + val3.ToString();
        if (!lenDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaLen");
            int value = func.Invoke<string, int, string,  int,  int, int>(str1, val1, str2, val2,val3);
            func.Dispose();

            lenDic[key] = value;
        }

        return lenDic[key];
    }

    /// <summary>
    /// Existence checks cache in boolDic and call getConfigInLuaContain. Example: ("shop") gives
    /// "s_shop". Once an answer is stored, later calls return it even if the Lua data changes.
    /// </summary>
    public static bool hasConfig(string str1)
    {
        string key = "s_" +str1;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, bool>(str1);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Two-string existence check. Example: ("shop", "item") gives "ss_shop_item".
    /// </summary>
    public static bool hasConfig(string str1,string str2)
    {
        string key = "ss_" + str1+"_" +str2;
       
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, string, bool>(str1,str2);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Existence check with the pattern string, string, int, string, keyed "ssis_".
    /// </summary>
    public static bool hasConfig(string str1, string str2,int val1, string str3)
    {
        string key = "ssis_" + str1 + "_"+str2 +"_" +val1.ToString()+"_"+ str3;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, string,int, string, bool>(str1, str2,val1, str3);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Existence check with a string and an int. Example: ("hero", 12) gives "si_hero_12".
    /// </summary>
    public static bool hasConfig(string str1, int val1)
    {
        string key = "si_" + str1 +"_" + val1.ToString();
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, int, bool>(str1, val1);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Existence check with three string arguments, keyed "sss_".
    /// </summary>
    public static bool hasConfig(string str1, string str2, string str3)
    {
        string key = "sss_" + str1+ "_" + str2 + "_" + str3;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, string,string, bool>(str1, str2, str3);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Existence check with the pattern string, int, string, keyed "sis_".
    /// </summary>
    public static bool hasConfig(string str1, int val1, string str3)
    {
        string key = "sis_" + str1 +"_" + val1.ToString()+ "_" + str3;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, int, string, bool>(str1, val1, str3);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

	/// <summary>
	/// Existence check with alternating string and int arguments, keyed "sisi_".
	/// </summary>
	public static bool hasConfig(string str1, int val1, string str2, int val2)
    {
        string key = "sisi_" + str1 + "_"+val1.ToString()+ "_" + str2 + "_" + val2.ToString() ;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, int,string, int, bool>(str1,val1, str2, val2);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Existence check with the pattern string, int, string, string, keyed "siss_".
    /// </summary>
    public static bool hasConfig(string str1, int val1, string str2, string str3)
    {
        string key = "siss_" + str1 + "_"+val1.ToString()+ "_" + str2 + "_" + str3;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, int, string, string, bool>(str1, val1, str2,  str3);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

    /// <summary>
    /// Five-argument existence check, keyed "sisis_". The arguments are forwarded to
    /// getConfigInLuaContain in the same order they appear in the key.
    /// </summary>
    public static bool hasConfig(string str1, int val1, string str2, int val2, string str3)
    {
        string key = "sisis_" + str1 + "_"+val1.ToString()+ "_" + str2 + "_" + val2.ToString() + "_" + str3;
        if (!boolDic.ContainsKey(key))
        {

            LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("getConfigInLuaContain");
            bool value = func.Invoke<string, int, string, int, string, bool>(str1, val1, str2, val2, str3);
            func.Dispose();

            boolDic[key] = value;
        }

        return boolDic[key];
    }

}
