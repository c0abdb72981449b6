/*
 * Holds the logged-in player's client state as a singleton created on first request. Sub-data
 * objects such as RoleData, ThingSortData, PhpDefineData, VipData and SkillDataCenter are built on
 * first access through their properties. dispose drops several of them so the next access rebuilds
 * them. initData keeps the raw login packet and fills RoleData from it. Settings live in a
 * dictionary loaded once from PlayerPrefs with defaults, and every change is written back to
 * PlayerPrefs.
 */
using UnityEngine;

using LuaInterface;

using System.Collections.Generic;


using Proto;


/**
 * 玩家数据信息存取处
 *
 * 根据玩家的实际操作对其进行在运转其游戏数据的安排
 * 
 * 根据游戏界面需要的玩家数据，向相应的界面发送消息
 */

public class PlayerData
{

	//公共静态成员
	private static PlayerData _instance;

	//公共非静态成员

	//界面显示状态
	public int uiShowState;

	//采集的任务ID
	public long collectId;


	//选择的角色
	private long _selectedId = 0;

    //切图时间
    public float changeSceneTime = 0;

    //跨服战是否开启
    public bool isKuaFuOpen = false;
    //跨服战port
    public int kuafuPort = 0;
    //跨服战session
    public string kuafuSession;
    //跨服战account
    public string kuafuAccount;
    //设置信息
    private Dictionary<string, int> settingDic;

	//私有非静态成员

	[NoToLuaAttribute]
    //登录数据
	public byte[] msg80400101;

	RoleData _data;

	//存放需要根据优先级排序的数据
	ThingSortData _thingSortData;

	//php定义的全局数据
	PhpDefineData _phpData;
	// vip数据
	VipData _vipData;

    //技能数据
    SkillDataCenter _skillData;

    public string kuafuServer = "";


    /**
     * 单例
     */
    public static PlayerData getInstance()
	{
		if (PlayerData._instance == null)
		{
			PlayerData._instance = new PlayerData();
		}
		return PlayerData._instance;
	}

	/**
	 * 用户登陆进行数据初始化
	 */
	public void initData(MsgPacket mp)
	{
		// The raw bytes are stored before parsing, and the parsed Proto80400101 goes to the data
		// property, which creates RoleData if needed.
		msg80400101 = mp.data;
		
		Proto80400101 enterMsg = ProtobufNet.unSerialize(mp.data, typeof(Proto80400101)) as Proto80400101;
		
		data.readFromServer(enterMsg);
	}

	/**
	 * 数据销毁
	 */
	public void dispose()
	{
        if (_skillData != null)
        {
            _skillData.Reset();
            _skillData = null;
        }
        if (settingDic != null)
        {
            settingDic.Clear();
            settingDic = null;
        }
		if (_thingSortData != null)
		{
			_thingSortData.dispose();
			_thingSortData = null;
		}
		
		// phpData, the selection and the kuafu fields are not reset here, so they survive a
		// dispose. The cleared objects are recreated on their next access.
		_data = null;
		_vipData = null;
	}

	public RoleData data
	{
		get
		{
			if (this._data == null)
			{
				this._data = new RoleData();
				
				// mustShow is set only when RoleData is first created here.
				this._data.mustShow = true;

            }
			return this._data;
		}
		
	}

	/**
	 * 存放需要根据优先级排序的数据
	 */
	[LuaInterface.NoToLua]
	public ThingSortData thingSortData
	{
		get
		{
			if (this._thingSortData == null)
			{
				this._thingSortData = new ThingSortData();
			}
			return this._thingSortData;
		}
	}

	public long selectedId
	{
		get
		{
			return _selectedId;
		}
		set
		{
			// Setting the same id does nothing. Otherwise the old thing, if found, is deselected
			// and the new one, if found, is selected; changing 5 to 9 clears selected on thing 5
			// and sets it on thing 9.
			if (_selectedId == value)
				return ;

			if (_selectedId != 0)
			{
				ThingPlayer th = ThingUtil.instance.getThingById(_selectedId);
				if (th != null)
					th.selected = false;
			}
			_selectedId = value;
				
			ThingPlayer th1 = ThingUtil.instance.getThingById(_selectedId);
			if (th1 != null)
				th1.selected = true;



		}
	}


	public PhpDefineData phpData
	{
		get
		{
			if (this._phpData == null)
			{
				this._phpData = new PhpDefineData();
				// initDefaultData runs once, at creation, before the object is handed out.
				this._phpData.initDefaultData();
			}
			return this._phpData;
		}
	}
	public VipData vipData
	{
		get
		{
			if (this._vipData == null)
			{
				this._vipData = new VipData();
			}
			return this._vipData;
		}
	}

    [NoToLuaAttribute]
    public SkillDataCenter skillData
    {
        get
        {
            if (this._skillData == null)
            {
                this._skillData = new SkillDataCenter();
            }
            return this._skillData;
        }
    }

    //判断技能是否调用免控者
    public int isDoingCanMoveSkill()
    {
        RolePlayer me = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        // Returns the current skill only when the action controller reports action 2 in progress
        // and action 1 allowed, and 0 otherwise.
        if (me.ac.isDoingAction(2) && me.ac.getCanDoAction(1))
        {
            return me.fightControl.curSkill;
        }
        return 0;
    }

    /**
     * 设置选项
     */
    public void setSettingValue(string key, int val)
    {
        if (settingDic == null)
        {
            initSettingData();
        }
        // Both the cache and PlayerPrefs are updated, so a later initSettingData reads the new
        // value.
        settingDic[key] = val;
        UnityEngine.PlayerPrefs.SetInt(key, val);

    }
    /**
     * 获取选项
     */
    public int getSettingValue(string key)
    {
        if (settingDic == null)
        {
            initSettingData();
        }

        // Keys that have no default and were never set return 0.
        if (!settingDic.ContainsKey(key))
        {
            return 0;
        }
        return settingDic[key];
    }
    /**
     * 设置选项
     */
    private void initSettingData()
    {
        // Each key takes its stored PlayerPrefs value if one exists and the default otherwise, so
        // on a first run MUSIC_VOLUME reads 50 and IS_SHOCK reads 0. Stored values are not
        // range-checked.
        settingDic = new Dictionary<string, int>();

        //音乐开关
        settingDic["IS_PLAY_MUSIC"] = UnityEngine.PlayerPrefs.HasKey("IS_PLAY_MUSIC") ? UnityEngine.PlayerPrefs.GetInt("IS_PLAY_MUSIC"): 1;
        //音乐音量
        settingDic["MUSIC_VOLUME"] = UnityEngine.PlayerPrefs.HasKey("MUSIC_VOLUME") ? UnityEngine.PlayerPrefs.GetInt("MUSIC_VOLUME") : 50;
        //音效开关
        settingDic["IS_PLAY_SOUND"] = UnityEngine.PlayerPrefs.HasKey("IS_PLAY_SOUND") ? UnityEngine.PlayerPrefs.GetInt("IS_PLAY_SOUND") : 1;
        //音效音量
        settingDic["SOUND_VOLUME"] = UnityEngine.PlayerPrefs.HasKey("SOUND_VOLUME") ? UnityEngine.PlayerPrefs.GetInt("SOUND_VOLUME") : 50;

        //屏幕还是全屏——1全屏，2屏幕
        settingDic["SCREEN_TYPE"] = UnityEngine.PlayerPrefs.HasKey("SCREEN_TYPE") ? UnityEngine.PlayerPrefs.GetInt("SCREEN_TYPE") : 1;
        //画质——1流畅，2标准，3高清
        settingDic["FLUENCY_TYPE"] = UnityEngine.PlayerPrefs.HasKey("FLUENCY_TYPE") ? UnityEngine.PlayerPrefs.GetInt("FLUENCY_TYPE") : 2;
        //画质比例0-100，默认30
        settingDic["SHOW_QUALITY"] = UnityEngine.PlayerPrefs.HasKey("SHOW_QUALITY") ? UnityEngine.PlayerPrefs.GetInt("SHOW_QUALITY") : 30;
        //显示玩家人数0-30，默认10
        settingDic["SHOW_PLAYER_NUM"] = UnityEngine.PlayerPrefs.HasKey("SHOW_PLAYER_NUM") ? UnityEngine.PlayerPrefs.GetInt("SHOW_PLAYER_NUM") : 10;
        //显示怪物人数0-30，默认10
        settingDic["SHOW_MONSTER_NUM"] = UnityEngine.PlayerPrefs.HasKey("SHOW_MONSTER_NUM") ? UnityEngine.PlayerPrefs.GetInt("SHOW_MONSTER_NUM") : 10;

        //屏蔽技能效果1开启0关闭默认0，因为默认机型较高配置
        settingDic["SHIELD_OTHER_SKILL"] = UnityEngine.PlayerPrefs.HasKey("SHIELD_OTHER_SKILL") ? UnityEngine.PlayerPrefs.GetInt("SHIELD_OTHER_SKILL") : 0;
        //屏蔽战宠1开启0关闭默认0，因为默认机型较高配置
        settingDic["SHIELD_OTHER_PET"] = UnityEngine.PlayerPrefs.HasKey("SHIELD_OTHER_PET") ? UnityEngine.PlayerPrefs.GetInt("SHIELD_OTHER_PET") : 0;
        //屏蔽自己的技能和时装特效1开启0关闭默认0，因为默认机型较高配置
        settingDic["SHIELD_MYEFFECT"] = UnityEngine.PlayerPrefs.HasKey("SHIELD_MYEFFECT") ? UnityEngine.PlayerPrefs.GetInt("SHIELD_MYEFFECT") : 0;

        //被击开关
        settingDic["IS_SHOCK"] = UnityEngine.PlayerPrefs.HasKey("IS_SHOCK") ? UnityEngine.PlayerPrefs.GetInt("IS_SHOCK") : 0;
    }
}
