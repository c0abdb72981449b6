/*
 * Builds and caches the file paths and URLs used by the update flow: local files under the
 * resources root, server version and file-list URLs chosen by platform, and embedded files. Each
 * property works out its value on first read and keeps it in a private static field, so later
 * reads return that same string even if the root path changes afterward. The embedded-file
 * properties ask UnpackFileManager first and fall back to UrlManager only when it returns null or
 * empty.
 */
using UnityEngine;
using System.Security.Cryptography;

public class AutoUpdateDefine
{
    /// <summary>
    /// 内嵌资源 不解析出来直接使用
    /// </summary>
    public const int INLAY_RES = 2;

    /// <summary>
    /// 内嵌资源 分包解压出来使用
    /// </summary>
    public const int FEN_BAO_RES = 3;

    /// <summary>
    /// Cache behind localeAllFile; the empty string marks it as not yet built.
    /// </summary>
    private static string _localeAllFile = "";
    public static string localeAllFile
    {
        get
        {
            // Built once from the resources root, so a root of R yields R/update.data on every
            // later read.
            if (_localeAllFile == "")
            {
                _localeAllFile = UrlManager.ResourcesRootPath() + "/update.data";
            }
            return _localeAllFile;
        }
    }
    private static string _localeResFile = "";
    public static string localeResFile
    {
        get
        {
            if (_localeResFile == "")
            {
                _localeResFile = UrlManager.ResourcesRootPath() + "/resVersion.txt";
            }
            return _localeResFile;
        }
    }

    private static string _serverVersionFile = "";
    public static string serverVersionFile
    {
        get
        {
            if (_serverVersionFile == "")
            {
                // iOS players and the macOS editor share the iOS file, and every other platform,
                // Windows included, gets the Android file.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
                { 
					Debug.Log ("UrlManager.getUrl()" + UrlManager.getUrl());									
                    _serverVersionFile = UrlManager.getUrl() + "/version_ios.txt";
                }
                else
                {
                    _serverVersionFile = UrlManager.getUrl() + "/version_android.txt";
                }
            }
            return _serverVersionFile;
        }

    }
    private static string _localeVersionFile = "";

    private static string _serverAllFile = "";
    public static string serverAllFile
    {
        get
        {

            if (_serverAllFile == "")
            {
                // Same platform split as serverVersionFile, so a device reads the file list that
                // matches its version file.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
                {
                    _serverAllFile = UrlManager.getUrl() + "/all_ios.data";
                }
                else
                {
                    _serverAllFile = UrlManager.getUrl() + "/all_android.data";
                }
            }
            return _serverAllFile;
        }

    }

    private static string _inlayVersionFile = "";
    public static string inlayVersionFile
    {
        get
        {
            if (_inlayVersionFile == "")
            {
                 // The unpack manager's path is used when it returns one, and the UrlManager
                 // embedded location is the fallback; the manager gets a leading slash, while
                 // UrlManager gets the bare name.
                 string filePath= UnpackFileManager.getInstance().getInlayFilePath("/unPackageVersion.txt");
                if (!string.IsNullOrEmpty(filePath)) 
					_inlayVersionFile = filePath;
                else
                    _inlayVersionFile = UrlManager.GetInlayFilePath("unPackageVersion.txt");                
            }
            return _inlayVersionFile;
        }
    }

    private static string _inlayFileList = "";
    public static string inlayFileList
    {
        get
        {
            if (_inlayFileList == "")
            {
                string filePath=UnpackFileManager.getInstance().getInlayFilePath("/update.data");
                if (!string.IsNullOrEmpty(filePath)) 
					_inlayFileList = filePath;
                else
                    _inlayFileList = UrlManager.GetInlayFilePath("update.data");
            }
            return _inlayFileList;
        }
    }
    private static string _inlayFont = "";
    public static string inlayFont
    {
        get
        {
            if (_inlayFont == "")
            {
                // The suffix-adjusted font name under /uiatlas/ is tried with the unpack manager
                // first; only if that lookup comes back null or empty does the chain below pick a
                // path by platform.
                string fileName = LanUtil.StringProfile("/uiatlas/", UrlManager.fixFileSuffix("heiti_font"));
                string filePath = UnpackFileManager.getInstance().getInlayFilePath(fileName);
                if (!string.IsNullOrEmpty(filePath))
                    _inlayFont = filePath;
                else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
                    _inlayFont = UrlManager.GetInlayFilePath(UrlManager.FIX_RESNAME + "/uiatlas/heiti_font.os");
                else if (Application.platform == RuntimePlatform.Android)
                    _inlayFont = UrlManager.GetInlayFilePath(UrlManager.FIX_RESNAME + "/uiatlas/heiti_font.ab");
                else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {

                    // Windows editor and player rebuild the same suffix-adjusted name and resolve
                    // it through the real resources root rather than the embedded location, taking
                    // the rsUrl of the result.
                    fileName = LanUtil.StringProfile("/uiatlas/", UrlManager.fixFileSuffix("heiti_font"));
                    _inlayFont = UrlManager.GetRealResourcesRootPath(fileName, false).rsUrl;
                }
                else
                    _inlayFont = UrlManager.GetInlayFilePath(UrlManager.FIX_RESNAME + "/uiatlas/heiti_font.web");
            }
            return _inlayFont;
        }
    }
   
    private static string _localeUnpackState = "";
    public static string localeUnpackState
    {
        get
        {
            if (_localeUnpackState == "")
            {
                _localeUnpackState = UrlManager.ResourcesRootPath() + "/unpackFile.txt";
            }
            return _localeUnpackState;
        }
    }


    private static string _inlayPackFile = "";
    public static string inlayPackFile
    {
        get
        {
            if (_inlayPackFile == "") {
                // The same GameEnter.PACK_FILE name goes unchanged to both the unpack manager and
                // the UrlManager fallback.
                string filePath =UnpackFileManager.getInstance().getInlayFilePath(GameEnter.PACK_FILE);
                if (!string.IsNullOrEmpty(filePath))
                    _inlayPackFile = filePath;
                else
                    _inlayPackFile = UrlManager.GetInlayFilePath(GameEnter.PACK_FILE);
            }
            return _inlayPackFile;
        }
    }


    public const  string loadBgOverOnceFile = "/loadBgOverOnceFileaaa.txt";



}
