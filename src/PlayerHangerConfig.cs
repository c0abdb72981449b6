/*
 * Lazily created shared cache that turns a key string into a PlayerHangerItem built from the
 * playerHanger config table, or into null when the table has no such entry. Keys that parse as
 * integers are looked up by number and others by string. Either outcome, including null, is stored
 * under the original string, so later calls with the same key return the stored value without
 * querying the config again.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerHangerConfig
{
    private Dictionary<string, PlayerHangerItem> dic = new Dictionary<string, PlayerHangerItem>();
    private static PlayerHangerConfig _instance;
    public static PlayerHangerConfig instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerHangerConfig();
            }
            return _instance;
        }
    }

    public PlayerHangerItem getHangerItem(string str)
    {
        if (str == null)
        {
            Debug.Log("getHangerItem:"+str);
        }
        if (!dic.ContainsKey(str))
        {
            int num = 0;
            // For example, "12" gives num 12 and the numeric lookup, while "12a" fails to parse
            // and uses the string lookup; both are still cached under the text as passed.
            bool isNum = int.TryParse(str, out num);
            bool hasConfig = false;
            if (isNum)
            {
                hasConfig = LuaConfigUtil.hasConfig("playerHanger", num);
            }
            else
            {
                hasConfig = LuaConfigUtil.hasConfig("playerHanger", str);
            }
            if (hasConfig)
            {
                PlayerHangerItem hangerItem = new PlayerHangerItem();
                if (isNum)
                {
                    hangerItem.fromConfig(num);
                }
                else
                {
                    hangerItem.fromConfig(str);
                }
                // The item is built with the same key form that was used to test for the entry, so
                // the lookup and the build agree.
                dic[str] = hangerItem;
            }
            else
            {
                // Storing null marks the miss, so the next request for this key skips the config
                // check and returns null.
                dic[str] = null;
            }
        }
        return dic[str];
    }
}
