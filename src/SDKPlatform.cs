/*
 * Reads a space-separated SDK config string once at startup and writes its fields into SceneData,
 * ServerConfig and version. GetPackageName builds a name from the platform and market.
 */
using System;
using UnityEngine;

public class SDKPlatform
{
	private static bool isInit;

	public static SDKPlatformType CUR_PLATFORM
	{
		get
		{
			return (SDKPlatformType)SceneData.CUR_PLATFORM;
		}
		set
		{
			SceneData.CUR_PLATFORM = (int)value;
		}
	}

	public static bool IsPackageAll
	{
		get
		{
			return SceneData.isPackageAll;
		}
		set
		{
			SceneData.isPackageAll = value;
		}
	}

	public static string version;

	public static string ChannelID
	{
		get
		{
			return SceneData._channelID;
		}
		set
		{
			SceneData._channelID = value;
		}
	}

	public static bool IsNoSdk
	{
		get
		{
			return SDKPlatform.CUR_PLATFORM == SDKPlatformType.nosdk;
		}
	}

	public static void Init()
	{
		// isInit is set before parsing, so if a malformed config throws, later calls will not
		// retry.
		if (SDKPlatform.isInit)
		{
			return;
		}
		SDKPlatform.isInit = true;
		SDKInterface.Create();
		// The bundled loading/sdkConfig resource is used only when SDKInterface supplies no
		// config.
		if (string.IsNullOrEmpty(SDKInterface.SdkConfig))
		{
			TextAsset textAsset = Resources.Load<TextAsset>("loading/sdkConfig");
			if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
			{
				SDKInterface.SdkConfig = textAsset.text;
			}
		}
		if (string.IsNullOrEmpty(SDKInterface.SdkConfig))
		{
			Debug.Log("未读取到sdkConfig配置文件 ---");
			return;
		}
		Debug.Log("SDKInterface.SdkConfig = " + SDKInterface.SdkConfig);
		// Fields are read by position. [0] is isPackageAll, [1] is a platform name matched
		// case-insensitively, [2] is channel, [3] is an integer market and [4] is version. A
		// config of just "true nosdk" leaves the later fields at their defaults or empty.
		string[] array = SDKInterface.SdkConfig.Split(new char[]
		{
			' '
		});
		SDKPlatform.IsPackageAll = bool.Parse(array[0]);
		SDKPlatform.CUR_PLATFORM = (SDKPlatformType)Enum.Parse(typeof(SDKPlatformType), array[1], true);
		ServerConfig.channel = ((array.Length <= 2) ? ServerConfig.channel : array[2]);
		ServerConfig.market = ((array.Length <= 3) ? ServerConfig.market : int.Parse(array[3]));
		SDKPlatform.version = ((array.Length <= 4) ? SDKPlatform.version : array[4]);
		if (array.Length > 5)
		{
			bool.Parse(array[5]);
		}
		if (array.Length > 6)
		{
			bool.Parse(array[6]);
		}
		// Flags from field 7 onward default to false, and the server addresses default to empty
		// when absent.
		SceneData.isMiniPackage = (array.Length > 7 && bool.Parse(array[7]));
		SceneData.isLuaUnPack = (array.Length > 8 && bool.Parse(array[8]));
		SceneData.isConfigUnPack = (array.Length > 9 && bool.Parse(array[9]));
		SceneData.center_server = ((array.Length <= 10) ? "" : array[10]);
		SceneData.cdn_server = ((array.Length <= 11) ? "" : array[11]);
		SDKPlatform.ChannelID = (ServerConfig.market.ToString() ?? "");
	}

	public static string GetPackageName()
	{
		// For example, platform value 0 with market 12 gives "nosdk_12", and market 0 gives no
		// suffix.
		string text = ((int)SDKPlatform.CUR_PLATFORM == 0) ? "nosdk" : SDKPlatform.CUR_PLATFORM.ToString();
		if (ServerConfig.market != 0)
		{
			text = text + "_" + ServerConfig.market.ToString();
		}
		return text;
	}
}
