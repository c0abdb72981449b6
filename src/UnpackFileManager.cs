/*
 * A lazily created singleton that reads a JSON config into tables of inlaid-file paths and
 * decryption data, plus a plan for extracting files from zip packages. Extraction is planned only
 * while the local unpack-state file reads empty or 0. unpackToLocal requests each planned zip, and
 * onZipFileLoaded writes the listed entries under ResourcesRootPath, updates the loading screen
 * and raises FILE_PACK_INIT after the last zip. unpackEnd then clears the plan and writes "1" to
 * the state file so later runs skip extraction. saveEncryptResToSd separately stores decrypted
 * resource bytes and their local record.
 */
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

public class UnpackFileManager
{
    private static UnpackFileManager _instance;

    private List<string> _replaceFileList = new List<string>();

    /// <summary>
    /// Set to true only when initUnPInfo has queued at least one zip.
    /// </summary>
    public bool bNeedUnP = false;

    /// <summary>
    /// Holds the distinct zip paths still waiting to load; each entry is removed as its zip
    /// arrives.
    /// </summary>
    private List<string> zipList;

    private Dictionary<string, string> inLayFilePathDic;
    /// <summary>
    /// Keyed by the noChange key for listed files, or by the resolved zip path for unP packages.
    /// </summary>
    private Dictionary<string, FileDecryptStruct> inLayFileDecryptDic = null;

    //压缩文件列表  外部key: 压缩包地址  内部key: 压缩包内文件地址   value: 目标地址
    private Dictionary<string, Dictionary<string, string>> fileList;
    /// <summary>
    /// The number of zips when planning finished; it stays fixed as the total for progress.
    /// </summary>
    private int fileLen = 0;

    public static UnpackFileManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new UnpackFileManager();
        }

        return _instance;
    }

    public void initUnPInfo(Dictionary<string, object> dic)
    {
        if (dic == null)
        {
            return;
        }

        // Cleared before parsing, so a failed or empty plan leaves extraction off.
        bNeedUnP = false;
        string str;
        if (dic.ContainsKey("root"))
        {
            str = dic["root"].ToString();
            if (!string.IsNullOrEmpty(str))
            {
                UrlManager.FIX_IPHONE = "/Raw/" + str;
                UrlManager.FIX_RESNAME = str;
            }
        }
        // The decryption table is rebuilt on every call, but inLayFilePathDic is replaced only
        // when "noChange" is present.
        inLayFileDecryptDic = new Dictionary<string, FileDecryptStruct>();
        string[] strArr;
        FileDecryptStruct fStruct;

        //初始化不需要解压的文件路径
        if (dic.ContainsKey("noChange"))
        {
            Dictionary<string, object> noChangeDic = dic["noChange"] as Dictionary<string, object>;
            inLayFilePathDic = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> item in noChangeDic)
            {
                str = item.Value.ToString();
                if (!string.IsNullOrEmpty(str))
                {
                    // Values take the form "path,insertLen,insertIdx". For example, "a/b.zip,16,4"
                    // gives path a/b.zip, insertLen 16 and insertIdx 4. With fewer than three
                    // parts only the path is stored, and non-numeric counts make int.Parse throw.
                    strArr = str.Split(',');
                    inLayFilePathDic[item.Key] = UrlManager.GetInlayFilePath(strArr[0]);
                    if (strArr.Length >= 3 && !inLayFileDecryptDic.ContainsKey(item.Key))
                    {
                        fStruct = new FileDecryptStruct();
                        fStruct.filePath = strArr[0];
                        fStruct.insertLen = int.Parse(strArr[1]);
                        fStruct.insertIdx = int.Parse(strArr[2]);
                        inLayFileDecryptDic[item.Key] = fStruct;
                    }
                }

            }
        }

        //初始化需要解压的文件数据
        str = File.ReadAllText(AutoUpdateDefine.localeUnpackState);

        // Empty text or 0 means extraction hasn't finished yet; any other integer skips the unP
        // section.
        int state = string.IsNullOrEmpty(str) ? 0 : int.Parse(str);
        if (state == 0 && dic.ContainsKey("unP"))
        {
            Dictionary<string, object> unPDic = dic["unP"] as Dictionary<string, object>;
            zipList = new List<string>();
            fileList = new Dictionary<string, Dictionary<string, string>>();

            foreach (KeyValuePair<string, object> item in unPDic)
            {
                // Zip entries are matched by file name alone: "x/y/a.png" becomes "a.png", while
                // the full key stays as the target path. Two targets with the same file name in
                // one zip overwrite each other, and the last one wins.
                int idx = item.Key.LastIndexOf("/");
                string key = null;
                if (idx != -1)
                {
                    key = item.Key.Substring(idx + 1); 
                }
                else
                {
                    key = item.Key;
                }

                str = item.Value.ToString();
                if (!string.IsNullOrEmpty(str))
                {
                    strArr = str.Split(',');
                    string mainPath = UrlManager.GetInlayFilePath(strArr[0]);
                    if (strArr.Length >= 3 && !inLayFileDecryptDic.ContainsKey(mainPath))
                    {
                        fStruct = new FileDecryptStruct();
                        fStruct.filePath = strArr[0];
                        fStruct.insertLen = int.Parse(strArr[1]);
                        fStruct.insertIdx = int.Parse(strArr[2]);
                        inLayFileDecryptDic[mainPath] = fStruct;
                    }
                    // Deduplicated, so each zip is loaded once however many files it supplies.
                    if (zipList.IndexOf(mainPath) == -1)
                    {
                        zipList.Add(mainPath);
                    }
                    if (!fileList.ContainsKey(mainPath))
                    {
                        fileList[mainPath] = new Dictionary<string, string>();
                    }
                    fileList[mainPath][key] = item.Key;
                }
            }
        }

        // When the unP section was skipped, zipList is still null, which gives fileLen 0.
        fileLen = zipList != null ? zipList.Count : 0;
        bNeedUnP = fileLen > 0;
    }

    /// <summary>
    /// A JSON string that is not an object deserializes to null, and the dictionary overload then
    /// returns without change.
    /// </summary>
    public void initUnPInfo(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        Dictionary<string, object> dict = Json.Deserialize(str) as Dictionary<string, object>;
        initUnPInfo(dict);
    }

    /// <summary>
    /// Returns "" when no noChange table exists yet, and null when the table exists but lacks the
    /// key.
    /// </summary>
    public string getInlayFilePath(string str)
    {
        if (inLayFilePathDic == null)
        {
            return "";
        }

        if (!inLayFilePathDic.ContainsKey(str))
        {
            return null;
        }
        return inLayFilePathDic[str];
    }

    public FileDecryptStruct getInlayFileDecryptStruct(string filePath)
    {
        if (inLayFileDecryptDic == null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(filePath))
        {
            return null;
        }

        if (!inLayFileDecryptDic.ContainsKey(filePath))
        {
            return null;
        }
        return inLayFileDecryptDic[filePath];
    }

    /// <summary>
    /// With nothing to extract, completion fires straight away, so callers always finish through
    /// FILE_PACK_INIT.
    /// </summary>
    public void unpackToLocal()
    {
        if (!bNeedUnP || zipList == null || zipList.Count <= 0)
        {
            delayFilePackComplete();
            return;
        }

		MsgUtil.callFunc ("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(fileLen, 0, LangDefine.getValue(12), 2)));

        for (int i = 0; i < fileLen; i++)
        {
            // All zips are requested at once and may finish in any order. The callback finds its
            // plan by lr.url, so the URL must equal the zipList path.
            LoadManager.getInstance().Load(17, zipList[i], onZipFileLoaded, null, 
											50, null, null, 60, true, false, 3);
        }
    }

    public List<string> replaceFileList
    {
        get
        {
            return _replaceFileList;
        }
    }

    /// <summary>
    /// replaceFileList returns null after this. The "1" written here makes the next initUnPInfo
    /// skip extraction.
    /// </summary>
    public void unpackEnd()
    {
        _replaceFileList = null;
        zipList = null;
        fileList = null;
        AutoUpdateManager.getInstance().saveToFile(AutoUpdateDefine.localeUnpackState, "1");
    }

    private void onZipFileLoaded(LoadRequest lr, System.Object o)
    {
        ZipLoadParam zipParam = LoadManager.getInstance().getResource(lr, "unPFInfo") as ZipLoadParam;
        Dictionary<string, byte[]> dict = zipParam.zipDic;
        Dictionary<string, string> fInfo = fileList[lr.url];
        if (fInfo != null)
        {
            // Only entries named in this zip's plan are written; any other entries in the archive
            // are ignored.
            foreach (KeyValuePair<string, byte[]> item in dict)
            {
                if (fInfo.ContainsKey(item.Key))
                {
                    string target = fInfo[item.Key];
                    // Records every target path written, for callers reading replaceFileList.
                    _replaceFileList.Add(target);
                    AutoUpdateManager.getInstance().saveFileToLocale(UrlManager.ResourcesRootPath() + target, item.Value);                    
                }
            }
        }

        string key = lr.url;
        int idx = zipList.IndexOf(key);
        if (idx != -1)
        {
            zipList.RemoveAt(idx);
        }
        // Example: with 3 zips, once the first arrives zipList holds 2, so progress shows 1 of 3.
        int progress = fileLen - zipList.Count;
        LoadingScreenData data = LoadingScreenData.getData(fileLen, progress, LangDefine.getValue(12), 2);
        MsgUtil.callFunc ("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, data));

        // Completion fires when the last pending zip is removed, before this zip's resource is
        // returned.
        if (zipList.Count == 0)
        {
            delayFilePackComplete();
        }
        LoadManager.getInstance().returnResource(zipParam, "unPFInfo");
    }

    private void delayFilePackComplete()
    {
        MsgUtil.callFunc("FILE_PACK_INIT");
    }

    /// <summary>
    /// Returns at once on null or empty bytes or an empty url.
    /// </summary>
    public void saveEncryptResToSd(byte[] byteArr, string url)
    {
        if (byteArr == null || byteArr.Length == 0 || string.IsNullOrEmpty(url))
        {
            return;
        }
        AutoUpdateVo vo = AutoUpdateManager.getInstance().getInlayFileVo(url);
        AutoUpdateVo localVo = new AutoUpdateVo();
        // The md5 comes from the inlaid file's record when there is one, else the fixed "T0"
        // marker; size is the byte count actually saved.
        localVo.md5 = vo != null ? vo.md5 : "T0";
        localVo.size = byteArr.Length;
        localVo.path = url;

        Debug.Log("保存资源: " + url + "  根路径: " + UrlManager.ResourcesRootPath());
        // The file is written before its local record is updated and the background-save step
        // runs.
        AutoUpdateManager.getInstance().saveFileToLocale(UrlManager.ResourcesRootPath() + url, byteArr);
        AutoUpdateManager.getInstance().updateLocalFileParam(localVo);
        AutoUpdateManager.getInstance().saveFileToLocalAfterBgLoaded();
    }
}
