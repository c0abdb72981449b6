/*
 * Reads tuning values from the "common" configuration table through LuaConfigUtil and keeps each
 * result in one of three static dictionaries (float, int, string), so the first call reads the
 * config and later calls return the stored value. Because the stores are never cleared, a config
 * value that changes after its first read is not seen. Per-career and per-index values fold the
 * career or index into the store key, so each one is read and kept on its own. The three
 * window-name lists are kept in their own static fields and fall back to built-in name lists when
 * the config has no entry. A few getters read the config on every call or return constants
 * instead.
 */
using System.Collections.Generic;

public class CommonConfig
{
    /// <summary>
    /// CommonUtil.lanType of the English build (LanguageType's 1, 2 and 4 are taken).
    /// </summary>
    public const int LANGUAGE_EN = 3;
    /// <summary>
    /// Keys here are logical names, not always config row names: "monster_show" holds whichever
    /// platform row was read, and per-career jump keys look like "jump_time_1_2" for career 2 and
    /// array index 1.
    /// </summary>
    private static Dictionary<string, float> commonFloatDic = new Dictionary<string, float>();
    /// <summary>
    /// Holds both plain rows keyed by their row name, such as "move_time", and array entries keyed
    /// by a prefix plus an index, such as "jump_acts_2".
    /// </summary>
    private static Dictionary<string, int> commonIntDic = new Dictionary<string, int>();
    private static Dictionary<string, string> commonStringDic = new Dictionary<string, string>();
    /// <summary>
    /// The platform picks the row only on the first call. The store key "monster_show" has no
    /// platform in it, so the value read then is returned for the rest of the run.
    /// </summary>
    public static float getMonsterShowIntaerval()
    {
        if (!commonFloatDic.ContainsKey("monster_show"))
        {
            string str = "";
            if (CommonUtil.isApplePlatform)
            {
                str = "monster_show_interval_ios";
            }
            else
            {
                str = "monster_show_interval_android";
            }

            commonFloatDic["monster_show"] = LuaConfigUtil.getConfigFloat("common", str, "d_value");
        }
        return commonFloatDic["monster_show"];
    }
    /// <summary>
    /// Follows the same platform choice and caching as getMonsterShowIntaerval, under the store key
    /// "effect_show".
    /// </summary>
    public static float getEffectShowIntaerval()
    {
        if (!commonFloatDic.ContainsKey("effect_show"))
        {
            string str = "";
            if (CommonUtil.isApplePlatform)
            {
                str = "effect_show_interval_ios";
            }
            else
            {
                str = "effect_show_interval_android";
            }
            commonFloatDic["effect_show"] = LuaConfigUtil.getConfigFloat("common", str, "d_value");
        }
        return commonFloatDic["effect_show"];
    }
    public static float getSpoorTime()
    {
        if (!commonFloatDic.ContainsKey("spoor_interval"))
        {
            // The config holds whole milliseconds. The float divisor keeps the fraction, so 250
            // becomes 0.25 seconds rather than 0.
            commonFloatDic["spoor_interval"] = LuaConfigUtil.getConfigInt("common", "spoor_interval", "value") / 1000.0f;
        }
        return commonFloatDic["spoor_interval"];
    }

    public static float getSkillCommonCdTime()
    {
        if (!commonFloatDic.ContainsKey("skill_common_cd"))
        {
            // Same millisecond-to-second conversion as getSpoorTime: for example, 1500 becomes
            // 1.5.
            commonFloatDic["skill_common_cd"] = LuaConfigUtil.getConfigInt("common", "skill_common_cd", "value") / 1000.0f;
        }
        return commonFloatDic["skill_common_cd"];
    }

    /// <summary>
    /// Shared lookup for plain integer rows. The store key is the row name itself, and the value
    /// comes from the "value" column.
    /// </summary>
    private static int getCommonInt(string str)
    {
        if (!commonIntDic.ContainsKey(str))
        {
            commonIntDic[str] = LuaConfigUtil.getConfigInt("common", str, "value");
        }
        return commonIntDic[str];
    }
    /// <summary>
    /// String rows use the "strValue" column rather than "value".
    /// </summary>
    private static string getCommonString(string str)
    {
        if (!commonStringDic.ContainsKey(str))
        {
            commonStringDic[str] = LuaConfigUtil.getConfigString("common", str, "strValue");
        }
        return commonStringDic[str];
    }
    public static int getMapJumpSpeed()
    {
        return getCommonInt("map_jump_speed");
    }

    public static int getMoveTime()
    {
        return getCommonInt("move_time");
    }

    public static int getPlayerJumpDis()
    {
        return getCommonInt("player_jump_dis");
    }

    public static int getMapJumpAcc()
    {
        return getCommonInt("map_jump_acc");
    }

    public static int getPlayerVolume()
    {
        return getCommonInt("player_volume");
    }

    /// <summary>
    /// The integer is widened to float without scaling, unlike the millisecond getters. The same
    /// holds for the three getters that follow.
    /// </summary>
    public static float getBaseSpeed()
    {
        return getCommonInt("base_speed");
    }

    public static float getFlashTime()
    {
        return getCommonInt("flash_time");
    }

    public static float getMinChatVoice()
    {
        return getCommonInt("min_chat_voice");
    }

    public static float getMaxChatVoice()
    {
        return getCommonInt("max_chat_voice");
    }


    public static string getWingBone()
    {
        return getCommonString("wing_bone");
    }


    /// <summary>
    /// The player's career is read on every call and is part of the key, so a career change reads a
    /// fresh value. The config is indexed by career, then by 1 for the start time.
    /// PlayerData.getInstance().data must be set before this is called.
    /// </summary>
    public static float getJumpStartTime()
    {
        string key = "jump_time_1_" + PlayerData.getInstance().data.career.ToString();
        if (!commonFloatDic.ContainsKey(key))
        {
            commonFloatDic[key] = LuaConfigUtil.getConfigFloat("common", "jump_time", "arr", PlayerData.getInstance().data.career, 1);
        }
        return commonFloatDic[key];
    }
    /// <summary>
    /// Same as getJumpStartTime, but reads index 2, the down time, under the key prefix
    /// "jump_time_2_".
    /// </summary>
    public static float getJumpDownTime()
    {
        string key = "jump_time_2_" + PlayerData.getInstance().data.career.ToString();
        if (!commonFloatDic.ContainsKey(key))
        {
            commonFloatDic[key] = LuaConfigUtil.getConfigFloat("common", "jump_time", "arr", PlayerData.getInstance().data.career, 2);
        }
        return commonFloatDic[key];
    }

    /// <summary>
    /// Same per-career pattern as the jump times, read from the "jump_point_time" row with index 1
    /// for start and 2 for down.
    /// </summary>
    public static float getJumpPointStartTime()
    {
        string key = "jump_point_time_1_" + PlayerData.getInstance().data.career.ToString();
        if (!commonFloatDic.ContainsKey(key))
        {
            commonFloatDic[key] = LuaConfigUtil.getConfigFloat("common", "jump_point_time", "arr", PlayerData.getInstance().data.career, 1);
        }
        return commonFloatDic[key];
    }
    public static float getJumpPointDownTime()
    {
        string key = "jump_point_time_2_" + PlayerData.getInstance().data.career.ToString();
        if (!commonFloatDic.ContainsKey(key))
        {
            commonFloatDic[key] = LuaConfigUtil.getConfigFloat("common", "jump_point_time", "arr", PlayerData.getInstance().data.career, 2);
        }
        return commonFloatDic[key];
    }
    public static int getJumpActLen()
    {
        return getCommonInt("jump_act_len");
    }

    

    /// <summary>
    /// Not cached, because the result depends on the current scene. A nonzero
    /// pick_up_distance_limit in the scene's map data wins. Zero means the scene sets no limit, so
    /// the common "pick_range" is used instead.
    /// </summary>
    public static int getPickRange()
    {
        MapConfigData md = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id);
        if (md.pick_up_distance_limit!=0)
        {
            return md.pick_up_distance_limit;
        }
        return getBasicPickRange();
    }

    public static int getBasicPickRange()
    {
        return getCommonInt("pick_range");
    }

    /// <summary>
    /// The hurt colours are fixed to black here and read no config.
    /// </summary>
    public static UnityEngine.Color getMyHurtColor()
    {
        return UnityEngine.Color.black;
    }
    public static UnityEngine.Color getFaQiHurtColor() 
    {
        return UnityEngine.Color.black;
    }
    public static UnityEngine.Color getPetHurtColor()
    {
        return UnityEngine.Color.black;
    }

    /// <summary>
    /// The config stores hundredths, so 150 becomes 1.5.
    /// </summary>
    public static float getCriFlyWordDis()
    {
        return getCommonInt("fly_cri_dis")/100.0f;
    }
    public static float getFlyWordDis()
    {
        return getCommonInt("fly_dis") / 100.0f;
    }

    /// <summary>
    /// Returns a constant 20; no config row is read.
    /// </summary>
    public static int getHookTime()
    {
        return 20;
    }

    /// <summary>
    /// val picks the element of the "jump_acts" array. Each val is cached on its own under
    /// "jump_acts_" plus val, in the same int store as plain rows.
    /// </summary>
    public static int getJumpStartAct(int val)
    {
        string key = "jump_acts_" + val.ToString();
        if (!commonIntDic.ContainsKey(key))
        {
            commonIntDic[key] = LuaConfigUtil.getConfigInt("common", "jump_acts", "arr", val);
        }
        return commonIntDic[key];
    }
    public static int getJumpLoopAct(int val)
    {
        string key = "jump_loop_" + val.ToString();
        if (!commonIntDic.ContainsKey(key))
        {
            commonIntDic[key] = LuaConfigUtil.getConfigInt("common", "jump_loop", "arr", val);
        }
        return commonIntDic[key];
    }
    public static int getJumpDownAct(int val)
    {
        string key = "jump_down_" + val.ToString();
        if (!commonIntDic.ContainsKey(key))
        {
            commonIntDic[key] = LuaConfigUtil.getConfigInt("common", "jump_down", "arr", val);
        }
        return commonIntDic[key];
    }
    /// <summary>
    /// Not cached: every call reads the config again.
    /// </summary>
    public static int getSwimCloth(int career)
    {
        return LuaConfigUtil.getConfigInt("common", "swim_cloth", "arr", career);
    }
    public static int getMaxJumpTime()
    {
        return getCommonInt("max_jump_time");
    }

    public static int getCamFollowStartTime()
    {
        return getCommonInt("cam_start_time");
    }
    public static int getDeadKickBack()
    {
        return getCommonInt("dead_kick_back");
    }
    public static int getPickUpTipInterval()
    {
        return getCommonInt("pickUpTipInterval");
    }

    public static int getTempHookTime()
    {
        return getCommonInt("temp_hook");
    }

    public static int getBaseAttackInterval()
    {
        return getCommonInt("base_attack_interval");
    }

    public static int getProtectedLevel()
    {
        return getCommonInt("protected_level");
    }

    public static int getConnectInterval()
    {
        return getCommonInt("reconnect_interval");
    }
    public static int getConnectTime()
    {
        return getCommonInt("reconnect_time");
    }

    public static int getJinglingRadius()
    {
        return getCommonInt("jingling_radius");
    }
    public static int getJinglingRotSpeed()
    {
        return getCommonInt("jingling_rot_speed");
    }


    public static int getImgSize()
    {
        return getCommonInt("img_size");
    }
    public static int getImgWidth()
    {
        return getCommonInt("img_width");
    }

    public static int getImgHeight()
    {
        return getCommonInt("img_height");
    }

    public static int getShadowDark()
    {
        return getCommonInt("shadow_dark");
    }
    public static int getMaxNameLen()
    {
        return getCommonInt("max_name_len");
    }

    /// <summary>
    /// Array indices 1, 2 and 3 fill x, y and z. With no "shadow_cam_pos" row the result stays the
    /// zero vector. The value is not cached.
    /// </summary>
    public static UnityEngine.Vector3 getShadowCamPos()
    {
        UnityEngine.Vector3 result = new UnityEngine.Vector3();
        if (LuaConfigUtil.hasConfig("common", "shadow_cam_pos"))
        {
            result.x = LuaConfigUtil.getConfigFloat("common", "shadow_cam_pos","arr", 1);
            result.y = LuaConfigUtil.getConfigFloat("common", "shadow_cam_pos","arr", 2);
            result.z = LuaConfigUtil.getConfigFloat("common", "shadow_cam_pos","arr", 3);
        }
        return result;
    }


    public static int getSkillTurnSpeed()
    {
        return getCommonInt("skill_turn_speed");
    }


    /// <summary>
    /// Milliseconds to seconds, as in getSpoorTime.
    /// </summary>
    public static float getClickInterval()
    {
        return getCommonInt("map_click_interval") / 1000.0f;
    }

    /// <summary>
    /// Reads the length of "skill_list_" plus val, then elements 1 through that length. A new list
    /// is built on every call, and a length of 0 yields an empty list.
    /// </summary>
    public static List<int> getCareerSkillList(int val)
    {
        string arrName = "skill_list_" + val.ToString();
        int arrLen = LuaConfigUtil.getConfigLen("common", arrName, "arr");
        List<int> res = new List<int>();
        for (int i = 1; i <= arrLen; ++i)
        {
            res.Add(LuaConfigUtil.getConfigInt("common", arrName, "arr", i));
        }
        return res;
    }

    /// <summary>
    /// Null means not yet built. Once built, the same list object is handed to every caller, so a
    /// caller that edits it changes what later callers see.
    /// </summary>
    private static List<string> _neverRemoveWin = null;
    /// <summary>
    /// The config list, when present, replaces the built-in names entirely rather than adding to
    /// them.
    /// </summary>
    public static List<string> getNeverRemoveWindow()
    {
        if (_neverRemoveWin==null)
        {
            if (LuaConfigUtil.hasConfig("common", "never_remove_win"))
            {
                int arrLen = LuaConfigUtil.getConfigLen("common", "never_remove_win", "arr");
                _neverRemoveWin = new List<string>();
                for (int i = 1; i <= arrLen; ++i)
                {
                    _neverRemoveWin.Add(LuaConfigUtil.getConfigString("common", "never_remove_win", "arr", i));
                }
            }
            else 
            { 
                _neverRemoveWin = new List<string>();
                _neverRemoveWin.Add("Lua_MainMenuWindow");
                _neverRemoveWin.Add("LoadingScreenWindow");
                _neverRemoveWin.Add("Lua_PlayerDeadWindow");
                _neverRemoveWin.Add("LoadTipsWindow");
                _neverRemoveWin.Add("ReconnectingWindow");
                _neverRemoveWin.Add("Lua_ReviveCountDownWindow");
                _neverRemoveWin.Add("ReconnectWindow");
                _neverRemoveWin.Add("TipsWindow");
                _neverRemoveWin.Add("Lua_GuideWindow");
                _neverRemoveWin.Add("Lua_ThunderStrikeWindow");
                _neverRemoveWin.Add("LoginBgWindow");
                _neverRemoveWin.Add("Lua_StartWindow");
                _neverRemoveWin.Add("Lua_LoginWindow");
                _neverRemoveWin.Add("Lua_ServerSelectWindow");
                _neverRemoveWin.Add("Lua_SelectRoleWindow");
                _neverRemoveWin.Add("Lua_CreateRoleWindow");
                _neverRemoveWin.Add("Lua_CollectWindow");
                _neverRemoveWin.Add("Lua_WelcomeWindow");
            }
        }
        return _neverRemoveWin;
    }

    private static List<string> _closeMainMenuWin = null;
    /// <summary>
    /// Same build-once rule as getNeverRemoveWindow, using the "close_main_window" row or four
    /// built-in names.
    /// </summary>
    public static List<string> getCloseMainMenueWindow()
    {
        if (_closeMainMenuWin == null)
        {
            if (LuaConfigUtil.hasConfig("common", "close_main_window"))
            {
                int arrLen = LuaConfigUtil.getConfigLen("common", "close_main_window", "arr");
                _closeMainMenuWin = new List<string>();
                for (int i = 1; i <= arrLen; ++i)
                {
                    _closeMainMenuWin.Add(LuaConfigUtil.getConfigString("common", "close_main_window", "arr", i));
                }
            }
            else
            {
                _closeMainMenuWin = new List<string>();
                _closeMainMenuWin.Add("Lua_FairySceneTipWindow");
                _closeMainMenuWin.Add("Lua_NewItemTipWindow");
                _closeMainMenuWin.Add("Lua_NeedDoNowWindow");
                _closeMainMenuWin.Add("Lua_SkillMenuTipsWindow");
            }
        }
        return _closeMainMenuWin;
    }
    private static List<string> _skipRemoveWin = null;
    /// <summary>
    /// Same build-once rule, using the "skip_remove_window" row or seven built-in names.
    /// </summary>
    public static List<string> getSkipRemoveWindow()
    {
        if (_skipRemoveWin == null)
        {
            if (LuaConfigUtil.hasConfig("common", "skip_remove_window"))
            {
                int arrLen = LuaConfigUtil.getConfigLen("common", "skip_remove_window", "arr");
                _skipRemoveWin = new List<string>();
                for (int i = 1; i <= arrLen; ++i)
                {
                    _skipRemoveWin.Add(LuaConfigUtil.getConfigString("common", "skip_remove_window", "arr", i));
                }
            }
            else
            {
                _skipRemoveWin = new List<string>();
                _skipRemoveWin.Add("OperateAlertWindow");
                _skipRemoveWin.Add("Lua_ParamChangeWindow");
                _skipRemoveWin.Add("Lua_BulletinBoardSecWindow");
                _skipRemoveWin.Add("LiuHaiMaskWindow");
                _skipRemoveWin.Add("Lua_CountDownWindow");
                _skipRemoveWin.Add("FightChangeWindow");
                _skipRemoveWin.Add("LaBaWindow");
            }
        }
        return _skipRemoveWin;
    }

    public static string getDefaultModePath(int career)
    {
        // Unlike the other per-index keys, this prefix has no underscore: career 3 gives
        // "default_mode_path3".
        string key = "default_mode_path" + career.ToString();
        if (!commonStringDic.ContainsKey(key))
        {
            commonStringDic[key] = LuaConfigUtil.getConfigString("common", "default_mode_path", "arr", career);
        }
        return commonStringDic[key];
    }
    public static string getDefaultModeId(int career)
    {
        string key = "default_mode_id" + career.ToString();
        if (!commonStringDic.ContainsKey(key))
        {
            commonStringDic[key] = LuaConfigUtil.getConfigString("common", "default_mode_id", "arr", career);
        }
        return commonStringDic[key];
    }
    /// <summary>
    /// Cached per career in the int store under "default_weapon_" plus the career.
    /// </summary>
    public static int getDefaultWeapon(int career)
    {
        string key = "default_weapon_" + career.ToString();
        if (!commonIntDic.ContainsKey(key))
        {
            commonIntDic[key] = LuaConfigUtil.getConfigInt("common", "default_weapon", "arr", career);
        }
        return commonIntDic[key];
    }
    public static int getPetDefaultWeapon()
    {
        return getCommonInt("pet_default_weapon");
    }
}
