/*
 * Builds the load paths and server addresses for game resources, and decrypts resource data.
 * initFixKeyStr must run first: it fills the suffix and prefix strings and the FIX_ path pieces
 * that every later path builder joins together. For a given file, GetRealResourcesRootPath asks
 * isNewestFileInInlay whether the newest copy is built in (0), downloaded locally (1) or on the
 * server (2), and getResByType turns that choice into a platform-specific URL. A separate group
 * stores the resource key and IV parsed from a "type:key:iv" text and picks the cipher in
 * ResDecryptEx.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

public class UrlManager
{
	private static string serverResourcesPath = "";

	//--------------------------------------------------
	private static string _prefixRequestStr = null;
	private static string _prefixRequestLoginStr = null;
	private static string _prefixRequestCallbackStr = null;
	public static string suffixStr = null;
	public static string suffixLoginStr = null;
	public static string suffixCallbackStr = null;

	public static string fixRequestStr = null;
	public static string fixRequestStr_s = null;
	public static string resName = null;

	private const string extensionName = ".unity3d";
	public static string FIX_HTTP;
	private static string FIX_RESOURCE;
	private const string FIX_SLANT = "/";
	public const string FIX_FILE_PATH = "file://";
	public const string FIX_ANDROID_P = "jar:file://";
	private static string FIX_ANDROID;
	private static string FIX_SD;
	public static string FIX_IPHONE;
	public static string FIX_RESNAME;
	private const string FIX_ANDROID_END = ".ab";
	private const string FIX_WEB_END = ".web";
	private const string FIX_IPHONE_END = ".os";
	public const string PACK_FILE_NAME = "gameInfo.os";
	/// <summary>
	/// Filled only in the OSX editor by initLocalResPath, from the JSON in the "localRes" text
	/// asset; maps a file name to a local path that replaces the server URL in getResByType.
	/// </summary>
	private static Dictionary<string, object> loacalResPaths;
	private const string FIX_ANDROID_S = "!/assets/";
	private const string FIX_WEB_S = "/StreamingAssets/";
	private const string FIX_IPHONE_S = "/Raw/";
	private static string FIX_CONFIGS = "/configs";
	private static string FIX_AUDIO = "/audio";
	private static string FIX_IMAGES = "/images";

	public static void initFixKeyStr()
	{
		// Runs at most once per non-empty resName, so later calls keep the first values.
		if(!string.IsNullOrEmpty(UrlManager.resName))
		{
			return;
		}

		TextAsset ta = Resources.Load<TextAsset>("anyfixKey");
		string FIX_STR = ta != null ? ta.text : "";

		if(!string.IsNullOrEmpty(FIX_STR))
		{
			Debug.Log("=========initFixKeyStr info : " + FIX_STR);
			
			// The asset must hold at least six newline-separated lines, in the order assigned
			// below; fewer lines throw on the missing index.
			string[] config = FIX_STR.Split('\n');
			
			UrlManager.suffixStr = AESClass.getDecryptPhpContent(config[0]);
			UrlManager.suffixLoginStr = AESClass.getDecryptPhpContent(config[1]);
			UrlManager.suffixCallbackStr = AESClass.getDecryptPhpContent(config[2]);
			UrlManager.fixRequestStr = AESClass.getDecryptPhpContent(config[3]);
			UrlManager.fixRequestStr_s = AESClass.getDecryptPhpContent(config[4]);
			UrlManager.resName = AESClass.getDecryptPhpContent(config[5]);
		}
		else
		{
			UrlManager.suffixStr = AESClass.getDecryptPhpContent("Z1zVvLpE44/UVideK8dHhmFKSXR1JM7iHNFUrR5gIv8t7fAFZoM=BLEqp1bh");
			UrlManager.suffixLoginStr = AESClass.getDecryptPhpContent("wJgTxMuO+mRgdF7Fxx0GGUziU+uxJQ==NN0aUZ5w");
			UrlManager.suffixCallbackStr = AESClass.getDecryptPhpContent("Fl2VBcsTjQzi985G2IkZC8ntmvLIfoNOLQmJlbwWnVB9YF83zUg=sTA1GsFr");
			UrlManager.fixRequestStr = AESClass.getDecryptPhpContent("");
			UrlManager.fixRequestStr_s = AESClass.getDecryptPhpContent("");
			UrlManager.resName = AESClass.getDecryptPhpContent("");
		}

		// The path pieces come from resName, e.g. resName "R" gives FIX_RESOURCE "/R", FIX_ANDROID
		// "!/assets/R", FIX_SD "/StreamingAssets/R" and FIX_IPHONE "/Raw/R".
		FIX_HTTP = UrlManager.fixRequestStr;
		FIX_RESOURCE = "/" + UrlManager.resName;
		FIX_ANDROID = FIX_ANDROID_S + UrlManager.resName;
		FIX_SD = FIX_WEB_S + UrlManager.resName;
		FIX_IPHONE = FIX_IPHONE_S + UrlManager.resName;
		UrlManager.FIX_RESNAME = UrlManager.resName;
	}

	/// <summary>
	/// True for a mini package; getResByType then sends every load to the server.
	/// </summary>
	public static bool serverRes
	{
		get{ return SceneData.isMiniPackage; }
	}

	public static string prefixRequestStr
	{
		get
		{
			// Built on first read and cached, so initFixKeyStr and ServerConfig.center_server must
			// be set before the first read; later changes to either are not picked up. The two
			// properties below follow the same rule.
			if(string.IsNullOrEmpty(_prefixRequestStr))
			{
				_prefixRequestStr = FIX_HTTP + ServerConfig.center_server + UrlManager.suffixStr;
			}
			return _prefixRequestStr;
		}
	}

	public static string prefixRequestLoginStr
	{
		get
		{
			if(string.IsNullOrEmpty(_prefixRequestLoginStr))
			{
				_prefixRequestLoginStr = FIX_HTTP + ServerConfig.center_server + UrlManager.suffixLoginStr;
			}
			return _prefixRequestLoginStr;
		}
	}

	public static string prefixRequestCallbackStr
	{
		get
		{
			if(string.IsNullOrEmpty(_prefixRequestCallbackStr))
			{
				_prefixRequestCallbackStr = FIX_HTTP + ServerConfig.center_server + UrlManager.suffixCallbackStr;
			}
			return _prefixRequestCallbackStr;
		}
	}

	public static void initLocalResPath()
	{
		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			if(loacalResPaths == null)
			{
				TextAsset ta = Resources.Load<TextAsset>("localRes");
				if(ta != null)
				{
					loacalResPaths = MiniJSON.Json.Deserialize(ta.text) as Dictionary<string, object>;
				}
			}
		}
	}

	public static string serverRootPath
	{
		get{ return SceneData.serverRootPath; }
		// Setting a new root also clears the cached server resource path.
		set
		{
			SceneData.serverRootPath = value;
			serverResourcesPath = "";
		}
	}

	/// <summary>
	/// Rebuilt on every call from the CDN server, the current serverRootPath and FIX_RESOURCE;
	/// FIX_HTTP is put in front only when NoServerUtil.isLocalRes is false.
	/// </summary>
	public static string getUrl()
	{
		if(NoServerUtil.isLocalRes)
		{
			serverResourcesPath = serverResourcesPath = LanUtil.StringProfile(
				ServerConfig.cdn_server, serverRootPath, FIX_RESOURCE);
		}
		else
		{
			serverResourcesPath = LanUtil.StringProfile(
				FIX_HTTP, 
				ServerConfig.cdn_server,
				serverRootPath, 
				FIX_RESOURCE);
		}
		return serverResourcesPath;
	}

	public static string getNewTime()
	{
		// Tick count as a query string, so each call yields a different suffix for URLs.
		return "?" + DateTime.Now.Ticks.ToString();
	}



	/// <summary>
	/// Points at the packaged streaming assets: a jar URL under "!/assets/" on Android, "/Raw/" on
	/// iPhone, and "/StreamingAssets/" elsewhere.
	/// </summary>
	public static string GetInlayFilePath(string path)
	{
		string filePath = "";
		if(Application.platform == RuntimePlatform.Android)
		{
			filePath = LanUtil.StringProfile(FIX_ANDROID_P, Application.dataPath, FIX_ANDROID_S, path);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			filePath = LanUtil.StringProfile(FIX_FILE_PATH, Application.dataPath, FIX_IPHONE_S, path);
		}
		else
		{
			filePath = LanUtil.StringProfile(FIX_FILE_PATH, Application.dataPath, FIX_WEB_S, path);
		}
		return filePath;
	}

	/// <summary>isNewestFileInInlay's result when the newest copy is on the resource server.</summary>
	public const int NEWST_FILE_WEB = 2;

	/// <summary>
	/// Returns 0 to load the built-in copy, 1 for the local downloaded copy and 2 for the server;
	/// callers rely on getLocalFileVo returning an object even for unknown files.
	/// </summary>
	public static int isNewestFileInInlay(string url)
	{
		AutoUpdateVo vo =  AutoUpdateManager.getInstance().getLocalFileVo(url);

		// Until the version list is loaded, only built-in and local files are used: 1 if a local
		// md5 is known, otherwise 0.
		if (!AutoUpdateManager.getInstance().fileVersionLoaded)
		{
			if (AutoUpdateManager.getInstance().bInitInlayAndLocalFileList)		// 内置资源加载时的逻辑
            {
				if(vo.md5  != null)
				{
					return 1;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		AutoUpdateVo innervo =  AutoUpdateManager.getInstance().getInlayFileVo(url);
		AutoUpdateVo webvo = AutoUpdateManager.getInstance().getWebFileVo(url);

		if(innervo.md5  == null
			&& vo.md5 == null
			&& webvo.md5 == null
		)
		{
			return 2;//在内置中不存在，在本地不存在，在服务器则要加载
		}
		
		long inner = AutoUpdateManager.getInstance().inlayResVersion;
		long loca = AutoUpdateManager.getInstance().localResVersion;
		long web = AutoUpdateManager.getInstance().webResVersion;
		
		// Picks the highest of the three versions; with inner 3, local 5 and web 4 the maximum is
		// 5, so the local branch below decides.
		long maxVerison = (inner > loca) ? inner : loca;
		maxVerison = (maxVerison > web) ? maxVerison : web;

		// The local copy wins only if it matches the server md5 or the server does not list the
		// file; otherwise the server copy is newer.
		if(maxVerison == loca && vo.md5 != null)
		{
			if(vo.md5 == webvo.md5 || webvo.md5 == null)
			{
				return 1;
			}
			else
			{
				return 2;
			}
		}
		
		if(maxVerison == inner && innervo.md5 != null)
		{
			if(vo.md5 != null && vo.md5 == innervo.md5)
			{
				return 1;			//local vo has download
			}
			else
			{
				return 0;
			}
		}

		// With no version winning outright, matching md5s decide: a built-in copy equal to the
		// server one, then a local copy equal to it, else the server.
		if(innervo.md5 != null && innervo.md5 == webvo.md5)
		{
			return 0;
		}

		if(vo.md5 != null && vo.md5 == webvo.md5)
		{
			return 1;
		}

		return 2;
	}

	public static UrlStruct GetRealResourcesRootPath(string fileName = "", bool isInlayPath = false)
	{
		int loadType = 0;
		if(fileName == "")
		{
			// With no file name there is nothing to compare, so the caller's flag chooses between
			// the built-in root (0) and the local root (1).
			loadType = isInlayPath ? 0 : 1;
		}
		else
		{
			loadType = UrlManager.isNewestFileInInlay(fileName);
		}
		return getResByType(fileName, loadType);
	}

	public static UrlStruct getResByType(string fileName = "", int loadType = 0)
	{
		UrlStruct uStruct;
		uStruct = new UrlStruct();
		string url = "";
		// Forcing loadType to 2 keeps the returned type in line with the server URL used.
		if(serverRes || loadType == 2)
		{
			loadType = 2;
			url = getUrl();
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			if(loadType == 0)
			{
				url = LanUtil.StringProfile(FIX_ANDROID_P, Application.dataPath, FIX_ANDROID);
			}
			else
			{
				url = LanUtil.StringProfile(FIX_FILE_PATH, Application.persistentDataPath, FIX_RESOURCE);
			}
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			// Editors always use the server URL but keep the loadType they were given.
			url = getUrl();
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			if(loadType == 0)
			{
				url = LanUtil.StringProfile(FIX_FILE_PATH, Application.dataPath, FIX_IPHONE);
			}
			else
			{
				url = LanUtil.StringProfile(FIX_FILE_PATH, Application.persistentDataPath, FIX_RESOURCE);
			}
		}
		// On platforms not matched above, url stays empty and the result is the bare file name.
		string realPath = url + fileName;
		// In the OSX editor, a server load of a file listed in loacalResPaths is read from that
		// local path instead.
		if(Application.platform == RuntimePlatform.OSXEditor && loacalResPaths != null && loadType == 2 && loacalResPaths.ContainsKey(fileName))
		{
			realPath = FIX_FILE_PATH + loacalResPaths[fileName];
		}
		uStruct.type = loadType;
		uStruct.rsUrl = realPath;
		uStruct.basePath = fileName;
		return uStruct;
	}

	/// <summary>
	/// Adds the platform suffix: ".ab" on Android, ".os" on iPhone and OSX player, ".web" on every
	/// other platform.
	/// </summary>
	public static string fixFileSuffix(string path)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			return LanUtil.StringProfile(path, FIX_ANDROID_END);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			return LanUtil.StringProfile(path, FIX_IPHONE_END);
		}
		else
		{
			return LanUtil.StringProfile(path, FIX_WEB_END);
		}
	}

	public static string GetServerFilePath(string path)
	{
		return getUrl() + path;
	}

	/// <summary>
	/// Root of downloaded resources: persistentDataPath plus FIX_RESOURCE on devices, the editor
	/// folder from getLocalResourcePath in editors, and empty on other platforms.
	/// </summary>
	public static string ResourcesRootPath()
	{
		string key = "";
		if(Application.platform == RuntimePlatform.Android)
		{
			key = LanUtil.StringProfile(Application.persistentDataPath, FIX_RESOURCE);
		}
		else if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			key = getLocalResourcePath();
		}
		else if(Application.platform == RuntimePlatform.OSXEditor)
		{
			key = getLocalResourcePath();
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			key = LanUtil.StringProfile(Application.persistentDataPath, FIX_RESOURCE);
		}
		return key;
	}

	public static string getLocalResourcePath()
	{
		string path = "";
		// Strips two path segments, so "/a/b/proj/Assets" becomes "/a/b" before FIX_RESOURCE is
		// added; dataPath needs at least two slashes or Substring throws.
		path = UnityEngine.Application.dataPath.Substring(0, UnityEngine.Application.dataPath.LastIndexOf("/"));
		path = path.Substring(0, path.LastIndexOf("/"));
		path = LanUtil.StringProfile(path, FIX_RESOURCE);
		return path;
	}

	public static string getLuaPath(string path)
	{
		// Decode type 2 uses a ".data" file; every other type uses the platform suffix.
		if(GlobalVar.luaDecodeType == 2)
		{
			return "/lua/" + LanUtil.StringProfile(path, ".data");
		}
		else
		{
			return "/lua/" + UrlManager.fixFileSuffix(path);
		}
	}

	public static string GetConfigPath(string path)
	{
		if(GlobalVar.unpack)
		{
			return LanUtil.StringProfile(FIX_CONFIGS, "/", path + ".lua");
		}
		else
		{
			return LanUtil.StringProfile(FIX_CONFIGS, "/", UrlManager.fixFileSuffix(path));
		}
	}

	public static string GetAudioPath(string id)
	{
		return LanUtil.StringProfile(FIX_AUDIO, "/", UrlManager.fixFileSuffix(id));
	}



	public static string GetImagesPath(string path)
	{
		return LanUtil.StringProfile(FIX_IMAGES, "/", path);
	}

	public static string ModelPath(string path, string floder)
	{
		return LanUtil.StringProfile(floder, "/", UrlManager.fixFileSuffix(path));
	}

	/// <summary>
	/// The flag is set before the empty check, so an empty list still counts as initialised.
	/// </summary>
	public static void initResPath(string resPathStr)
	{
		PlayerData.getInstance().phpData.bResPathInit = true;
		if(string.IsNullOrEmpty(resPathStr))
		{
			return;
		}
		bool b=false;
		string[] newpackage = resPathStr.Split('\n');
		for(int j=0;j<newpackage.Length;j++)
		{
			if(!string.IsNullOrEmpty(newpackage[j]))
			{
				b=false;
				string[] Splitconfig = newpackage[j].Split(',');
				int len = Splitconfig.Length;
				// Each line is "channel,root" or "channel,root,version"; a line with any other
				// number of fields is skipped.
				if(Splitconfig.Length >= 2 && Splitconfig.Length <= 3)
				{
					if(SDKPlatform.ChannelID == Splitconfig[0])
					{
                        // Two fields apply only while no root is set yet; three fields apply only
                        // when the version equals Version.SHOW_VERSION; a root of "0" never
                        // applies. Example: "ch1,res2" for channel "ch1" sets "/res2", and the
                        // first line that applies ends the loop.
                        if((Splitconfig.Length == 2 ? string.IsNullOrEmpty(serverRootPath) : Splitconfig[2] == Version.SHOW_VERSION) && Splitconfig[1] != "0")
						{
							serverRootPath = "/" + Splitconfig[1];
							b=true;
						}
					}
				}
			}
			if(b)
			{
				break;
			}
		}
	}

	// ================资源解码=================
	private static int _encryptType = -1;//0：无加密，1：RC4，2：AES
	private static string _resKey = "";

	public static string resKey
	{
		set
		{
			_resKey = value;
			isEncrypt = !string.IsNullOrEmpty(_resKey);
			if(isEncrypt)
			{
				// Text "2:abc" sets type 2 and key "abc"; without a colon the whole text stays as
				// the key and the type keeps its previous value.
				string[] keyVals = _resKey.Split(new char[] { ':' });
				if(keyVals != null && keyVals.Length >= 2)
				{
					_encryptType = int.Parse(keyVals[0]);
					_resKey = keyVals[1];
				}
			}
		}
		get
		{
			return _resKey;
		}
	}

	private static string _resIv = "";

	public static string resIv
	{
		set
		{
			_resIv = value;
			// isEncrypt is also written by the resKey setter, so it reflects whichever setter ran
			// last.
			isEncrypt = !string.IsNullOrEmpty(_resIv);
			if(isEncrypt)
			{
				string[] keyVals = _resIv.Split(new char[] { ':' });
				// Only the third field is kept, so "5:key:iv" gives the IV "iv"; shorter text
				// stays whole.
				if(keyVals != null && keyVals.Length >= 3)
				{
					_resIv = keyVals[2];
				}
			}
		}
		get
		{
			return _resIv;
		}
	}

	public static bool isEncrypt = false;

	/// <summary>
	/// 加载Resources目录下的resKey
	/// </summary>
	public static void ReadResKey()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("resKey");
		if(null != textAsset)
		{
			// The same text goes to both setters: resKey keeps the second field and resIv keeps
			// the third.
			resKey = textAsset.text;
			resIv = textAsset.text;
			Debug.Log("=========resKey info : loaded");
		}
	}

	/// <summary>
	/// 加载网络resKey
	/// </summary>
	private static void onReadResKeyEnd(LoadRequest lr, object o)
	{
		JsonLoadParam loadCodeRule = LoadManager.getInstance().getResource(lr, "resKey") as JsonLoadParam;
		if(!string.IsNullOrEmpty(loadCodeRule.text))
		{
			resKey = loadCodeRule.text;
			resIv = loadCodeRule.text;
			Debug.Log("=========resKey info : loaded");
		}
		// The loaded resource is handed back to LoadManager after its text is read.
		LoadManager.getInstance().returnResource(loadCodeRule, "resKey", true);
	}

	public static bool isEncryptUrl(string url)
	{
		return false;
	}

	/// <summary>
	/// 资源加密
	/// </summary>
	public static string ResEncrypt(string content)
	{
		if(isEncrypt)
		{
			// Uses resKey whatever the stored type is; the output is hex text, which ResDecrypt
			// turns back before decrypting.
			return RC4Crypto.ConvertStringToHex(StringEncrypt.Encrypt(content, resKey), null);
		}
		return content;
	}

	/// <summary>
	/// 资源解码
	/// </summary>
	public static string ResDecrypt(string content)
	{
		if(isEncrypt)
		{
			return StringEncrypt.Decrypt(RC4Crypto.ConvertHexToString(content, null), resKey);
		}
		return content;
	}

	/// <summary>
	/// 资源加密
	/// </summary>
	public static byte[] ResEncryptEx(byte[] data)
	{
		if(isEncrypt)
		{
			return RC4Crypto.RC4.EncryptEx(data, resKey);
		}
		return data;
	}

	/// <summary>
	/// 资源解码
	/// </summary>
	public static byte[] ResDecryptEx(byte[] data, string filePath = "")
	{
		if(isEncrypt)
		{
			// A type still at -1 falls to the default case and returns the data unchanged.
			Debug.Log("RC4Crypto.RC4.DecryptEx  type: " + _encryptType.ToString());
			byte[] ret;
			switch(_encryptType)
			{
				case 1:
					ret = RC4Crypto.RC4.DecryptEx(data, resKey);
					break;
				case 2:
					ret = AESClass.AesDecrypt(data, resKey, CipherMode.ECB, PaddingMode.PKCS7);
					break;
				case 3:
					byte[] rc4Data = RC4Crypto.RC4.DecryptEx(data, resKey);
					// Type 3 files may have bytes inserted after RC4; for data length 100,
					// insertIdx 10 and insertLen 4, ret gets bytes 0 to 9 and 14 to 99, 96 bytes
					// in all.
					FileDecryptStruct fileDS = UnpackFileManager.getInstance().getInlayFileDecryptStruct(filePath);
					if(fileDS != null)
					{
						int dataLen = data.Length;
						ret = new byte[dataLen - fileDS.insertLen];
						int copyI = fileDS.insertIdx;
						Array.Copy(rc4Data, 0, ret, 0, copyI);
						copyI = fileDS.insertIdx + fileDS.insertLen;
						Array.Copy(rc4Data, copyI, ret, fileDS.insertIdx, dataLen - copyI);
					}
					else
					{
						ret = rc4Data;
					}
					break;
				case 4:
					DESClass des = new DESClass();
					byte[] desKey;
					byte[] desIv;
					// The DES key and IV are both derived from resKey; only type 5 uses resIv.
					des.DESKey(resKey, out desKey, out desIv);
					ret = des.DESDecrypt(data, desKey, desIv);
					break;
				case 5:
					TripleDESClass trDesCLs = new TripleDESClass();
					ret = trDesCLs.Decrypt(data, resKey, resIv);
					break;

				default:
					ret = data;
					break;
			}
			return ret;
		}
		return data;
	}
}
