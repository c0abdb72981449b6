/*
 * Static helpers for the game: memory cleanup across the .NET runtime, Unity assets and Lua,
 * connection and Wi-Fi checks, platform flags, a resource-version string, MD5 hex digests and a
 * battery reading. Most members hand off to singletons such as PlayerData, ConfigManager,
 * AutoUpdateManager and LuaManager, so those must exist before the helpers are called.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class CommonUtil
{
	/// <summary>
	/// Values of lanType, as LangDefine's branches use them: 1 Korean, 2 Taiwan, 4 Vietnamese.
	/// </summary>
	public class LanguageType
	{
		public const int TAIWAN = 2;
	}

	/// <summary>
	/// Frees memory in three steps: a managed collection, then unloading Unity assets that are no
	/// longer referenced, then a Lua collection.
	/// </summary>
	public static void clearMemory()
	{
		GC.Collect();
		Resources.UnloadUnusedAssets();
		LuaManager.getInstance().luaGC(null);
	}

	public static void logError(string str)
	{
		Debug.LogError(str);
	}

	public static bool isConnected()
	{
		return ConnectionManager.getInstace().getConnection(1).isConnect();
	}

	public static string getReplaceFileName(string str)
	{
		// A config_replace of zero returns the name unchanged. Any other value selects a mapping
		// in the ios_replace config. If that config is missing or of another type, the as-cast
		// yields null and the name is also returned unchanged.
		int tinReplace = PlayerData.getInstance().phpData.config_replace;
		if (tinReplace == 0)
		{
			return str;
		}

		IosReplaceConfigData iosdata = ConfigManager.getInstance().getConfig("ios_replace") as IosReplaceConfigData;
		if (iosdata == null)
		{
			return str;
		}

		return iosdata.getReplaceName(tinReplace, str);
	}

	private static bool _isPlatform64;
	public static bool isGooglePlatform64
	{
		get
		{
			return _isPlatform64;
		}
		set
		{
			_isPlatform64 = value;
		}
	}

	public static bool isApplePlatform
	{
		get
		{
			return Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
		}
	}

	public static string getVersionInfo()
	{
		// Joins the inlay, local and web resource versions with '|'; e.g. 3, 5 and 7 give "3|5|7".
		string versionStr = "";
		versionStr += AutoUpdateManager.getInstance().inlayResVersion.ToString() + "|";
		versionStr += AutoUpdateManager.getInstance().localResVersion.ToString() + "|";
		versionStr += AutoUpdateManager.getInstance().webResVersion.ToString();

		return versionStr;
	}

	public static int lanType
	{
		get
		{
			// Always 2, the value of LanguageType.TAIWAN.
			return 2;
		}
	}

	public static string getMD5(string sDataIn)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytValue, bytHash;
        bytValue = System.Text.Encoding.UTF8.GetBytes(sDataIn);
        bytHash = md5.ComputeHash(bytValue);
        md5.Clear();
        string sTemp = "";
        for (int i = 0; i < bytHash.Length; i++)
        {
            // Each byte becomes uppercase hex padded to two digits, e.g. 0x0A gives "A" then "0A".
            // The whole string is lowercased at the end, so MD5's 16-byte hash yields 32
            // characters.
            sTemp += bytHash[i].ToString("X").PadLeft(2, '0');
        }
        return sTemp.ToLower();
    }

	public static float getBatteryLevel()
	{
		// Returns a percentage. On Android it reads the sticky battery intent through
		// registerReceiver with a null receiver; e.g. level 45 of scale 100 gives 45. Missing
		// extras give 50. Any other platform, a null handle or a caught exception gives 80.
		if(Application.platform == RuntimePlatform.Android)
		{
			try
			{
				using (AndroidJavaClass androidJava = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					if (androidJava != null)
					{
						using (AndroidJavaObject activity = androidJava.GetStatic<AndroidJavaObject>("currentActivity"))
						{
							if (activity != null)
							{
								using (AndroidJavaObject intentFilter = new AndroidJavaObject("android.content.IntentFilter", "android.intent.action.BATTERY_CHANGED"))
								{
									using (AndroidJavaObject batteryIntent = activity.Call<AndroidJavaObject>("registerReceiver", null, intentFilter))
									{
										int level = batteryIntent.Call<int>("getIntExtra", "level", -1);
										int scale = batteryIntent.Call<int>("getIntExtra", "scale", -1);
										
										if (level == -1 || scale == -1) {
											return 50.0f;
										}
										
										return ((float)level / (float)scale) * 100.0f;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				
			}
		}
		return 80.0f;
	}

	public static bool isWifi()
	{
		return SDKInfo.isWifi();
	}
}
