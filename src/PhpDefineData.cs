/*
 * Holds display and recharge settings that come from a server reply. initDefaultData fills
 * defaults, and decodeFromServer then overwrites only the keys present in the JSON.
 * initDefaultData must run first, because decoding clears and refills the lists it creates.
 * getRechargeItemsStr turns the recharge list back into a string.
 */
using System;
using System.Collections.Generic;

public class PhpDefineData
{
	public bool bTishenServer;
	public bool bPhpDataInit;
	public bool bResPathInit;
	public UnityEngine.Color color;
	public string sdk_login_bg;
	public string login_bg;
	public List<string> loading_screens;
	public int recharge_style;
	public List<int> recharge_items;
	public int no_func_open_tips;
	public int config_replace;
	public int hue;
	public float saturation;
	public float bright;
	public string tishenServerAesPw = "";

	public void initDefaultData()
	{
		color = UnityEngine.Color.white;
		sdk_login_bg = "login_bg.jpg";
		login_bg = "login_bg.jpg";
		
		loading_screens = new List<string>();
		loading_screens.Add("loading1.jpg");
		loading_screens.Add("loading2.jpg");
		loading_screens.Add("loading3.jpg");
		loading_screens.Add("loading4.jpg");
		loading_screens.Add("loading5.jpg");
		loading_screens.Add("loading6.jpg");
		loading_screens.Add("loading7.jpg");
		loading_screens.Add("loading8.jpg");
		if (CommonUtil.lanType == CommonUtil.LanguageType.TAIWAN && !CommonUtil.isApplePlatform)//原官服才有十二张图
		{
			loading_screens.Add("loading9.jpg");
			loading_screens.Add("loading10.jpg");
			loading_screens.Add("loading11.jpg");
			loading_screens.Add("loading12.jpg");
		}

		recharge_style = 0;
		
		recharge_items = new List<int>();
		
		no_func_open_tips = 0;
		hue = 0;
		saturation = 1.0f;
		bright = 1.0f;
        tishenServerAesPw = "";
	}
	
	public void decodeFromServer(string str)
	{
		// The top level of the JSON must be an object; the dictionary overload reads its keys.
		Dictionary<string,object> dict = MiniJSON.Json.Deserialize(str) as Dictionary<string,object>;
		decodeFromServer(dict);
	}
	
	public void decodeFromServer(Dictionary<string,object> obj)
	{
		// Reset on every decode and set again only when is_renew is "1".
		bTishenServer = false;
		bPhpDataInit = true;
		if (obj.ContainsKey("color"))
		{
			setColorStr(obj["color"].ToString());
		}
		if (obj.ContainsKey("sdk_login_bg"))
		{
			string value = obj["sdk_login_bg"].ToString();
			// An empty string keeps the current name.
			if (value != "")
			{
				sdk_login_bg = value;
			}
		}
		if (obj.ContainsKey("login_bg"))
		{
			string value = obj["login_bg"].ToString();
			if (value != "")
			{
				login_bg = value;
			}
		}
		if (obj.ContainsKey("loading_screens"))
		{
			List<object> loadingScreens = obj["loading_screens"] as List<object>;
			// An empty array keeps the existing list rather than clearing it.
			if (loadingScreens.Count > 0)
			{
				loading_screens.Clear();
				for (int i = 0; i < loadingScreens.Count; i++)
				{
					loading_screens.Add((string)loadingScreens[i].ToString());
				}
			}
		}
		if (obj.ContainsKey("config_replace"))
		{
			config_replace = Int32.Parse(obj["config_replace"].ToString());
		}
		if (obj.ContainsKey("recharge_style"))
		{
			recharge_style = Int32.Parse(obj["recharge_style"].ToString());
		}
		if( obj.ContainsKey("no_func_open_tips"))
		{
			no_func_open_tips = Int32.Parse(obj["no_func_open_tips"].ToString());
		}
		if( obj.ContainsKey("hue") )
		{
			this.hue = Int32.Parse(obj["hue"].ToString());
		}
		if( obj.ContainsKey("saturation") )
		{
			// Saturation and brightness arrive as integer percentages: 80 becomes 0.8f.
			this.saturation = Int32.Parse(obj["saturation"].ToString())/100.0f;
		}
		if( obj.ContainsKey("bright") )
		{
			this.bright = Int32.Parse(obj["bright"].ToString())/100.0f;
		}
		if( obj.ContainsKey("recharge_items") )
		{
			List<object> rechargeItems = obj["recharge_items"] as List<object>;
			// Zero entries are dropped: [6, 0, 30] gives [6, 30].
			recharge_items.Clear();
			for (int i = 0; i < rechargeItems.Count; i++)
			{
				int value = Int32.Parse(rechargeItems[i].ToString() );
				if( value!=0 ){
					recharge_items.Add(value);
				}
			}
		}

        if (obj.ContainsKey("tokenstr"))
        {
            tishenServerAesPw = obj["tokenstr"].ToString();
            // A value of "0" is stored as an empty string.
            if (tishenServerAesPw == "0")
            {
                tishenServerAesPw = "";
            }
        }

        if (obj.ContainsKey("is_renew") && (obj["is_renew"].ToString() == "1"))
        {
            this.bTishenServer = true;
        }
	}
	
	
	
	public void setColorStr(string colorStr)
	{
		color = LuaUtil.colorHx16toRGB(colorStr);
	}
	
	/// <summary>
	/// Joins the items with underscores: [6, 30, 98] gives "6_30_98"; an empty or null list gives
	/// "".
	/// </summary>
	public string getRechargeItemsStr()
	{
		if( recharge_items==null ){
            return "";
		}
		string res = "";
		int len = recharge_items.Count;
		for (int i = 0; i < len; i++)
		{
			res += recharge_items[i].ToString();
			if( i<len-1 )
			{
				res += "_";
			}
		}
        return res;
	}
}
