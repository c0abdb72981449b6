/*
 * Loads, once, a JSON table that maps resource names to pack file names, through a lazily created
 * shared instance, and answers lookups from it. initPackConfig starts the asynchronous load. Both
 * the success and the error callbacks post FILE_PACK_INIT, so listeners continue either way.
 */
using System.Collections.Generic;

public class PackFileManager
{
    private static PackFileManager _instance;

    private Dictionary<string, string> packDic;

    public static PackFileManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new PackFileManager();
        }
        return _instance;
    }

    public void initPackConfig()
    {
        if (packDic == null)
        {
            // The dictionary is created before the load starts, so repeated calls skip reloading,
            // and lookups made before the callback fires return null.
            packDic = new Dictionary<string, string>();
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor ||
                UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
            {
                UrlStruct tempStruct = UrlManager.GetRealResourcesRootPath(LanUtil.StringProfile("/configs/gameInfo.os"));
                LoadManager.getInstance().LoadJson(tempStruct.rsUrl, this.onFileLoaded, null, this.onLoadError);
            }
            else
            {
                LoadManager.getInstance().LoadJson(AutoUpdateDefine.inlayPackFile, this.onFileLoaded, null, this.onLoadError);
            }
        }
    }

    private void onFileLoaded(LoadRequest lr, object o)
    {
        JsonLoadParam file = LoadManager.getInstance().getResource(lr, "packfile") as JsonLoadParam;
        foreach (KeyValuePair<string, object> info in file.jsonObj)
        {
            // Values are stored through ToString, so a numeric JSON value is kept as its text
            // form.
            packDic[info.Key] = info.Value.ToString();
        }
        LoadManager.getInstance().returnResource(file, "packfile", true);
        MsgUtil.callFunc("FILE_PACK_INIT");
    }

    private void onLoadError(LoadRequest lr)
    {
        // On failure the table stays empty, so getPackFileName returns null for every name.
        MsgUtil.callFunc("FILE_PACK_INIT");
    }

    public string getPackFileName(string resName)
    {
        if (packDic == null)
        {
            return null;
        }
        if (packDic.ContainsKey(resName))
        {
            return packDic[resName];
        }
        return null;
    }
}
