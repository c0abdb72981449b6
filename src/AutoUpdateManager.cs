/*
 * Drives the resource update at startup through a chain of asynchronous loads in which each
 * callback starts the next: built-in version JSON, the device's resource version, the server
 * version, then the built-in, device and server file lists. It compares each server entry with the
 * device and built-in entries by md5. Changed entries with isModel 2 are queued for up-front
 * download, up to four at a time, with progress shown in LoadingScreenWindow; the rest go to
 * UpdateResourceBackground. Downloaded files are written under the resource root and recorded in
 * the device list, which is saved every eight starts and at the end. init must run before
 * checkUpdate, because the lookups return the entry it creates when a path is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;


public class AutoUpdateManager
{
    /// <summary>
    /// Entry returned by the get*FileVo lookups when a path is not listed; its md5 is null and its
    /// size is -1, so callers test md5 == null to mean "absent".
    /// </summary>
    private AutoUpdateVo auo;
    private FileListLoadParam localFileParam = null;
    private FileListLoadParam inlayFileParam = null;
    private FileListLoadParam webFileParam = null;
    /// <summary>
    /// Number of up-front downloads started between two saves of the device file list, counted in
    /// fileCount.
    /// </summary>
    private const int SAVE_INTERVAL = 8;
    private int fileCount = 0;
    /// <summary>
    /// 0 while an update is in progress, 1 once UPDATE_END has been sent.
    /// </summary>
    public int isUpdateEnd = 0;
    public bool fileVersionLoaded = false;

    /// <summary>
    /// Entries with isModel 2 still waiting to download; preSize is their total size in bytes and
    /// curLoadedSize is the bytes of downloads already finished.
    /// </summary>
    private List<AutoUpdateVo> preDownList;
    private int preSize = 0;
    private int curLoadedSize = 0;

    public bool allowLoadNotWifi = false;

    public bool bInitInlayAndLocalFileList = false;
    public static AutoUpdateManager _instance;

    public static AutoUpdateManager getInstance()
    {
        if (null == _instance)
        {
            _instance = new AutoUpdateManager();
        }
        return _instance;
    }
    /// <summary>
    /// Computed from isUpdateEnd: true while it is 0 and false once it becomes 1.
    /// </summary>
    public bool bUpdateEnd
    {
        get
        {
            return !(this.isUpdateEnd == 1);
        }
    }
    /// <summary>
    /// A null or empty string leaves the current built-in list as it is. Once a list is set,
    /// loadInlayFileList uses it instead of loading one.
    /// </summary>
    public void setInlayFileListInfo(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        inlayFileParam = new FileListLoadParam();
        inlayFileParam.setFileListStr(str);
        Debug.Log("1inlayFileParam ==============");
    }

    /// <summary>
    /// Stores the argument as it is; a null value makes loadInlayFileList load the list again.
    /// </summary>
    public void setInlayFileListParam(FileListLoadParam param)
    {
        inlayFileParam = param;
        Debug.Log("2inlayFileParam ==============");
    }

    public void setLocalFileListInfo(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        localFileParam = new FileListLoadParam();
        localFileParam.setFileListStr(str);
        localFileParam.removeBom();
        Debug.Log("1setLocalFileListInfo ==============");
    }
    /// <summary>
    /// param must not be null, because removeBom is called on it right away.
    /// </summary>
    public void setLocalFileListParam(FileListLoadParam param)
    {
        localFileParam = param;
        localFileParam.removeBom();
        Debug.Log("2setLocalFileListInfo ==============");
    }
    /// <summary>
    /// Looks up an entry by its path key and falls back to the shared auo entry, so the result is
    /// never null after init.
    /// </summary>
    public AutoUpdateVo getWebFileVo(string url)
    {
        if (webFileParam != null && webFileParam.list.ContainsKey(url))
        {
            return webFileParam.list[url];
        }
        else
        {
            return auo;
        }
    }
    public AutoUpdateVo getLocalFileVo(string url)
    {
        if (localFileParam != null && localFileParam.list.ContainsKey(url))
        {
            return localFileParam.list[url];
        }
        else
        {
            return auo;
        }
    }
    public AutoUpdateVo getInlayFileVo(string url)
    {
        if (inlayFileParam != null && inlayFileParam.list.ContainsKey(url))
        {
            return inlayFileParam.list[url];
        }
        else
        {
            return auo;
        }
    }

    /// <summary>
    /// Creates the miss entry. When resources are not served from the server, it seeds the version
    /// file with "0" and the file list with an empty line, but only if those files do not exist yet
    /// (checkCreate true).
    /// </summary>
    public void init()
    {
        auo = new AutoUpdateVo();
        auo.md5 = null;
        auo.size = -1;
        Debug.Log("AutoUpdateManager init " + UrlManager.serverRes.ToString());
        if (!UrlManager.serverRes)
        {
            saveToFile(AutoUpdateDefine.localeResFile, "0", true);
            saveToFile(AutoUpdateDefine.localeAllFile, "", true);
        }
    }

    /// <summary>
    /// -1 means not loaded yet; checkUpdate resets them all before each run.
    /// </summary>
    public long inlayResVersion = -1, localResVersion = -1, webResVersion = -1;
    public long inlayDllVersion = -1, webDllVersion = -1;
    /// <summary>
    /// Either finishes at once or starts the load chain. checkUpdate can run more than once, for
    /// example from onRestartCancel.
    /// </summary>
    public void checkUpdate()
    {
        inlayResVersion = -1;
        localResVersion = -1;
        webResVersion = -1;
        inlayDllVersion = -1;
        webDllVersion = -1;
        isUpdateEnd = 0;
        fileVersionLoaded = true;
        LoadManager.getInstance().clearError();

        // Skips the update when resources come from the server, or when phpData has neither
        // bResPathInit nor bTishenServer set.
        if (UrlManager.serverRes ||
            (!PlayerData.getInstance().phpData.bResPathInit && !PlayerData.getInstance().phpData.bTishenServer))
        {
            
            isUpdateEnd = 1;
            MsgUtil.callFunc("UPDATE_END");
        }
        else
        {
            //先加载内置dll跟res的版本号 和计划发布的dll跟res版本
            LoadManager.getInstance().LoadJson(AutoUpdateDefine.inlayVersionFile, onInlayVersionLoaded, null, null, null, 300);
        }
    }

    /// <summary>
    /// Reads the "res" and "dll" fields as longs. A value that long.Parse cannot read throws and
    /// ends the chain here.
    /// </summary>
    private void onInlayVersionLoaded(LoadRequest param, object paramObj)
    {
        JsonLoadParam jlp = LoadManager.getInstance().getResource(param, "AutoUpdate") as JsonLoadParam;
        Dictionary<string, object> json = jlp.jsonObj;
        inlayResVersion = long.Parse(JsonUtil.getString(json, "res"));
        inlayDllVersion = long.Parse(JsonUtil.getString(json, "dll"));
        //加载本机的res版本，如果已经下载过则是下载的版本
        LoadManager.getInstance().LoadJson("file://" + AutoUpdateDefine.localeResFile, onLocalResVersionLoaded, null, null, null, 300);

        LoadManager.getInstance().returnResource(jlp, "AutoUpdate", false);
    }

    private void onLocalResVersionLoaded(LoadRequest param, object paramObj)
    {
        JsonLoadParam jlp = LoadManager.getInstance().getResource(param, "AutoUpdate") as JsonLoadParam;
        // The file holds what saveToFile wrote: a number followed by a newline. long.Parse accepts
        // this because trailing white space is allowed.
        localResVersion = long.Parse(jlp.text);
        //加载计划发布的版本号
        LoadManager.getInstance().LoadJson(AutoUpdateDefine.serverVersionFile, onWebVersionLoaded, null, onWebVersionLoadError2, null, 300, true);
        LoadManager.getInstance().returnResource(jlp, "AutoUpdate", false);
    }

    /// <summary>
    /// Either button on the error tip calls onReLoadWebVersion, which loads again with the same
    /// handlers, so failures repeat the tip until a load succeeds.
    /// </summary>
    private void onWebVersionLoadError2(LoadRequest request)
    {
        loadErrorShowTips(onReLoadWebVersion);
    }
    private void onReLoadWebVersion(object o)
    {
        LoadManager.getInstance().LoadJson(AutoUpdateDefine.serverVersionFile, onWebVersionLoaded, null, onWebVersionLoadError2, null, 300, true);
    }
    private void onWebVersionLoaded(LoadRequest param, object paramObj)
    {
        JsonLoadParam jlp = LoadManager.getInstance().getResource(param, "AutoUpdate") as JsonLoadParam;
        Dictionary<string, object> json = jlp.jsonObj;

        webResVersion = long.Parse(JsonUtil.getString(json, "res"));
        webDllVersion = long.Parse(JsonUtil.getString(json, "dll"));

        // On iOS and the macOS editor, a server dll version higher than the built-in one stops the
        // chain here. The tip offers the app store (onGotoAppStore) or quitting (onCancel).
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
        {

            Debug.Log("webDllVersion========" + webDllVersion);
            Debug.Log("inlayDllVersion========" + inlayDllVersion);
            if (webDllVersion > inlayDllVersion)
            {

                TipsData tipsData = new TipsData();
                tipsData.des = LangDefine.getValue(7);
                tipsData.subName = LangDefine.getValue(1);
                tipsData.cancelName = LangDefine.getValue(2);
                tipsData.onCancelClick = onCancel;
                tipsData.onSubClick = onGotoAppStore;
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("TipsWindow", 1, tipsData));
                return;
            }
        }

        loadInlayFileList();

        LoadManager.getInstance().returnResource(jlp, "AutoUpdate", false);
    }

    private void onGotoAppStore(object o)
    {
        SDKInterface.CallSDKInterface("GoAppStore", "");

    }
    private void onRestartCancel(object o)
    {
        checkUpdate();
    }
    private void onCancel(object o)
    {
        Application.Quit();
    }

    /// <summary>
    /// Loads the built-in list only when no setter has already supplied it.
    /// </summary>
    private void loadInlayFileList()
    {
        if (inlayFileParam == null)
        {
            LoadManager.getInstance().LoadFileList(AutoUpdateDefine.inlayFileList, onInlayFileListLoaded, null, null, null, 300);
        }
        else
        {
            loadLocalFileList();
        }
    }

    private void onInlayFileListLoaded(LoadRequest param, object paramObj)
    {
        inlayFileParam = LoadManager.getInstance().getResource(param, "AutoUpdate") as FileListLoadParam;
        loadLocalFileList();
    }

    /// <summary>
    /// Loads the device list only when setLocalFileListInfo or setLocalFileListParam has not
    /// already supplied it.
    /// </summary>
    private void loadLocalFileList()
    {
        if (localFileParam == null)
        {
            LoadManager.getInstance().LoadFileList("file://" + AutoUpdateDefine.localeAllFile, onLocalFileListLoaded, null, null, null, 300);
        }
        else
        {
            checkReplaceFileAndLoadServerAllFile();
        }
    }

    private void onLocalFileListLoaded(LoadRequest param, object paramObj)
    {
        localFileParam = LoadManager.getInstance().getResource(param, "AutoUpdate") as FileListLoadParam;
        checkReplaceFileAndLoadServerAllFile();
    }

    /// <summary>
    /// localFileParam must be set by now. Each replaced path that the built-in list knows is copied
    /// into the device list with its built-in md5. The list is then saved and UnpackFileManager is
    /// told the unpack has ended.
    /// </summary>
    private void checkReplaceFileAndLoadServerAllFile()
    {
        List<string> list = UnpackFileManager.getInstance().replaceFileList;
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                AutoUpdateVo vo = getInlayFileVo(list[i]);
                if (vo != null && vo.md5 != null)
                {
                    localFileParam.setAutpUpdateVo(vo);

                }
            }
            saveFileToLocale(AutoUpdateDefine.localeAllFile, localFileParam.genSaveString());
            UnpackFileManager.getInstance().unpackEnd();
        }

        Debug.Log("localFileParam info: " + localFileParam.genSaveString());
        //加裁服务器所有文件列表
        LoadManager.getInstance().LoadFileList(AutoUpdateDefine.serverAllFile, onAllServerFileListLoaded, null, onServerAllDataLoadError, null, 300, true);
    }

    /// <summary>
    /// Shows the same retry-only tip as for the version file; both buttons reload the server list.
    /// </summary>
    private void onServerAllDataLoadError(LoadRequest request)
    {
        loadErrorShowTips(onReLoadServerAllData);
    }
    private void onReLoadServerAllData(object o)
    {
        LoadManager.getInstance().LoadFileList(AutoUpdateDefine.serverAllFile, onAllServerFileListLoaded, null, onServerAllDataLoadError, null, 300, true);
    }

    /// <summary>
    /// A device version equal to or above the server version ends the update without comparing any
    /// files.
    /// </summary>
    private void onAllServerFileListLoaded(LoadRequest param, object paramObj)
    {
        webFileParam = LoadManager.getInstance().getResource(param, "AutoUpdate") as FileListLoadParam;
        fileVersionLoaded = true;
        MsgUtil.callFunc("FIEL_VERSION_LOADED");
        preDownList = new List<AutoUpdateVo>();
        List<AutoUpdateVo> list = new List<AutoUpdateVo>();
        curLoadedSize = 0;
        int bytesLen = 0;
        if (localResVersion >= webResVersion)
        {
            isUpdateEnd = 1;
            MsgUtil.callFunc("UPDATE_END");
        }
        else
        {
            ////遍历服务器文件列表，如果在本地文件列表中找不到，或者MD5值不同则认为是需要下载的文件
            foreach (KeyValuePair<string, AutoUpdateVo> pair in webFileParam.list)
            {
                AutoUpdateVo vo = getLocalFileVo(pair.Key);
                AutoUpdateVo vo1 = getInlayFileVo(pair.Key);
                bool bDown = false;
                // Download rules: the path is in neither list; or the device md5 differs from the
                // server md5; or only the built-in list has the path, with a different md5 and a
                // built-in version below the server version. For example, built-in md5 "a", server
                // md5 "b", no device entry, built-in version 5 and server version 6 means
                // download; with a built-in version of 6 the file is kept.
                if ((vo.md5 == null) && (vo1.md5 == null))
                {
                    bDown = true;
                }
                if (!bDown && (vo.md5 != null) && vo.md5 != pair.Value.md5 && localResVersion <= webResVersion)
                {
                    bDown = true;
                }
                if (!bDown && (vo.md5 == null) && (vo1.md5 != null) && vo1.md5 != pair.Value.md5 && inlayResVersion < webResVersion)
                {
                    bDown = true;
                }

                if (bDown)
                {
                    // temp is the same object stored in webFileParam.list, so setting path changes
                    // that server entry too.
                    AutoUpdateVo temp = pair.Value;
                    temp.path = pair.Key;
                    // isModel 2 entries are queued only when the built-in version is behind the
                    // server and the path does not contain "autoUpdate_atlas"; otherwise they are
                    // left out of this pass. All other entries go to the background list.
                    if (temp.isModel == 2)
                    {
                        if (inlayResVersion < webResVersion && temp.path.IndexOf("autoUpdate_atlas") == -1)
                        {
                            preDownList.Add(temp);
                            preSize += pair.Value.size;
                        }
                    } else
                    {
                        list.Add(temp);
                        bytesLen += temp.size;
                    }
                }
            }

            UpdateResourceBackground.getInstance().init(list, bytesLen);
            // Asks before downloading only when the queue is at least 10 * 1024 * 1024 = 10485760
            // bytes and the device is not on wifi. Continue calls checkPreLoad; cancel quits.
            if (preDownList.Count > 0 && !SDKInfo.isWifi() && preSize >= 10 * 1024 * 1024)
            {
                TipsData tipsData = new TipsData();
                tipsData.des = LanUtil.formateStr(LangDefine.getValue(3), toSizeM(preSize) + "M");
                tipsData.subName = LangDefine.getValue(1);
                tipsData.cancelName = LangDefine.getValue(2);
                tipsData.onSubClick = onContinueDown;
                tipsData.onCancelClick = onCancel;
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("TipsWindow", 1, tipsData));
            }
            else
            {
                checkPreLoad();
            }
        }

    }



    private void onContinueDown(object o)
    {
        checkPreLoad();
    }

    /// <summary>
    /// Truncates to two decimals instead of rounding. 1572864 bytes gives 1.5 and "1.50". Results
    /// below 0.01, including 0 bytes, show as "0.01".
    /// </summary>
    private string toSizeM(int size)
    {
        float newSize = (int)((float)size / 1024 / 1024 * 100) / 100f;
        if (newSize < 0.01f)
        {
            newSize = 0.01f;
        }
        return string.Format("{0:N2}", newSize);
    }
    /// <summary>
    /// Largest number of up-front downloads running at once.
    /// </summary>
    private int loadingThreadCount = 4;
    /// <summary>
    /// Finished bytes plus each running download's progress fraction times its size, capped at
    /// preSize. For example, 3000 finished bytes plus a 1000-byte file at 0.5 gives 3500.
    /// </summary>
    private int getLoadedBytes()
    {
        int r = curLoadedSize;
        if (loadingResList != null)
        {
            for (int i = 0; i < loadingResList.Count; i++)
            {
                r += (int)(loadingResList[i].loadedProccess * loadingResList[i].size);
            }
        }
        r = r > preSize ? preSize : r;
        return r;
    }
    private List<AutoUpdateVo> loadingResList = new List<AutoUpdateVo>();
    /// <summary>
    /// Each finished or failed download calls back here. The method either refills the running
    /// slots or, once the queue and running list are both empty, finishes the update.
    /// </summary>
    private void checkPreLoad()
    {


        if (preDownList.Count > 0)
        {
            updateCurLoadedSize();
            while ((loadingResList.Count < loadingThreadCount) && (preDownList.Count > 0))
            {
                // Takes entries from the tail. Failed entries are reinserted at the head, so they
                // are retried after everything else.
                int yun = preDownList.Count - 1;
                AutoUpdateVo lf = preDownList[yun];
                preDownList.RemoveAt(yun);

                fileCount++;
                lf.loadedProccess = 0;
                // Every eighth start saves the device list, so entries recorded by onPreLoadEnd
                // are kept if the app stops partway.
                if (fileCount >= SAVE_INTERVAL)
                {
                    fileCount = 0;
                    saveFileToLocale(AutoUpdateDefine.localeAllFile, localFileParam.genSaveString());
                }
                loadingResList.Add(lf);
                // lf is passed as the callback object so that onPreLoadEnd receives the entry
                // back.
                LoadManager.getInstance().LoadBackGround(lf.path, onPreLoadEnd, lf, onPreLoadError, onProcessLoading, 0, true, -1);
            }
        }
        else
        {
             if (loadingResList.Count == 0)
            {
                // Only the in-memory version is raised here; saveLocalResVersion is what writes it
                // to the version file.
                localResVersion = webResVersion;
                saveFileToLocale(AutoUpdateDefine.localeAllFile, localFileParam.genSaveString());
                LoadManager.getInstance().onCheckDispose(true, null, false);
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(preSize, curLoadedSize, LangDefine.getValue(12), 2)));
                isUpdateEnd = 1;
                MsgUtil.callFunc("UPDATE_END");
            }
        }
    }
    /// <summary>
    /// Overwrites the version file (checkCreate false) with the current in-memory device version.
    /// </summary>
    public void saveLocalResVersion()
    {
        saveToFile(AutoUpdateDefine.localeResFile, localResVersion.ToString(), false);
    }

    /// <summary>
    /// Matches the failed request to its running entry by url. It resets the entry's progress,
    /// counts the error and moves the entry back to the head of the queue.
    /// </summary>
    private void onPreLoadError(LoadRequest request)
    {
        AutoUpdateVo tempLf = null;
        for (int i = 0; i < loadingResList.Count; i++)
        {
            if (loadingResList[i].path == request.url)
            {
                tempLf = loadingResList[i];
                tempLf.loadedProccess = 0;
                tempLf.loadErrNum = tempLf.loadErrNum + 1;
                loadingResList.RemoveAt(i);
                updateCurLoadedSize();
                break;
            }
        }
        if (tempLf != null)
        {
            preDownList.Insert(0, tempLf);

            // The count was just incremented, so a matched failure always shows the retry tip and
            // returns here.
            if (tempLf.loadErrNum > 0)
            {
                TipsData tipsData = new TipsData();
                tipsData.type = 2;
                tipsData.des = LangDefine.getValue(14);
                tipsData.subName = LangDefine.getValue(1);
                tipsData.onSubClick = onReLoadPreRes;
                tipsData.onCancelClick = onReLoadPreRes;
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadTipsWindow", 1, tipsData));
                return;
            }
        }

        // Reached only when the url matched no running entry.
        if (loadingResList.Count <= 0)
        {
            checkPreLoad();
        }
    }
    /// <summary>
    /// Resumes only when nothing is still running; otherwise the next onPreLoadEnd calls
    /// checkPreLoad.
    /// </summary>
    private void onReLoadPreRes(object o)
    {
        if (loadingResList.Count <= 0)
        {
            checkPreLoad();
        }
    }

    /// <summary>
    /// Both buttons get the same callback, so this tip can only retry.
    /// </summary>
    private void loadErrorShowTips(MsgUtil.funcDelegate clickFun)
    {
        TipsData tipsData = new TipsData();
        tipsData.type = 2;
        tipsData.des = LangDefine.getValue(14);
        tipsData.subName = LangDefine.getValue(1);
        tipsData.onSubClick = clickFun;
        tipsData.onCancelClick = clickFun;
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadTipsWindow", 1, tipsData));
    }

    /// <summary>
    /// Stores the fraction on every running entry whose path equals the request url, then redraws
    /// the progress.
    /// </summary>
    private void onProcessLoading(LoadRequest lr, float processValue)
    {
        for (int i = 0; i < loadingResList.Count; i++)
        {
            if (loadingResList[i].path == lr.url)
            {
                loadingResList[i].loadedProccess = processValue;
            }
        }
        updateCurLoadedSize();
    }

    /// <summary>
    /// Only reports progress: it sends the byte counts and a "(x M/y M)" label to
    /// LoadingScreenWindow and leaves curLoadedSize unchanged.
    /// </summary>
    private void updateCurLoadedSize()
    {
        int curL = getLoadedBytes();


        string loadedStr = toSizeM(curL);
        string totalStr = toSizeM(preSize);
        string proccessS = LanUtil.StringProfile(LangDefine.getValue(12), "(", loadedStr, "M/", totalStr, "M)");

        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(preSize, curL, proccessS, 2)));
    }

    /// <summary>
    /// A non-null binary result counts the entry's size as loaded. The file is written and recorded
    /// in the device list only if its target lies under the resource root. A null result drops the
    /// entry from the running list without saving or recording it.
    /// </summary>
    private void onPreLoadEnd(LoadRequest param, object paramObj)
    {

        AutoUpdateVo lf = (AutoUpdateVo)paramObj;

        BinrayLoadParam blp = LoadManager.getInstance().getResource(param, "AutoUpdate") as BinrayLoadParam;
        if (blp != null)
        {
            curLoadedSize += lf.size;

            string rootPath = UrlManager.ResourcesRootPath();
            string targetPath = rootPath + lf.path;
            if (isUnderFolder(rootPath, targetPath))
            {
                saveFileToLocale(targetPath, blp.bytes);
                localFileParam.setAutpUpdateVo(lf);
            }
            else
            {
                Debug.LogWarning("AutoUpdateManager skip file outside resource root: " + lf.path);
            }
            LoadManager.getInstance().returnResource(blp, "AutoUpdate", true);
        }

        for (int i = 0; i < loadingResList.Count; i++)
        {
            if (loadingResList[i].path == lf.path)
            {
                loadingResList.RemoveAt(i);
                break;
            }
        }
        checkPreLoad();
    }

    /// <summary>
    /// Compares full paths with a separator added to the folder. For example, folder "/data/res"
    /// and path "/data/res/../x/a" resolve to "/data/x/a", which is false, and "/data/res2/a" fails
    /// because it does not start with "/data/res/". The comparison is case-sensitive, and any
    /// exception from GetFullPath gives false.
    /// </summary>
    private static bool isUnderFolder(string folder, string path)
    {
        try
        {
            string folderFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string pathFull = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            return pathFull.StartsWith(folderFull, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Does nothing until a device list exists.
    /// </summary>
    public void updateLocalFileParam(AutoUpdateVo auv)
    {
        if (localFileParam != null)
        {
            localFileParam.setAutpUpdateVo(auv);
        }
    }

    public void saveFileToLocalAfterBgLoaded()
    {
        if (localFileParam == null)
        {
            return;
        }
        string str = localFileParam.genSaveString();
        saveFileToLocale(AutoUpdateDefine.localeAllFile, str);

    }

    /// <summary>
    /// Creates the missing directory first. With checkCreate set, an existing file is left alone;
    /// otherwise the file is overwritten with the content followed by a newline.
    /// </summary>
    public void saveToFile(string str, string content, bool checkCreate = false)
    {
        FileInfo fileInfo = new FileInfo(str);
        if (!fileInfo.Directory.Exists)
        {
            fileInfo.Directory.Create();
        }
        if (checkCreate && fileInfo.Exists)
        {
            return;
        }

        StreamWriter sw;
        if (!fileInfo.Exists)
        {
            sw = fileInfo.CreateText();
        }
        else
        {
            sw = fileInfo.CreateText();
        }
        sw.Write(content);
        sw.WriteLine();
        sw.Close();
        sw.Dispose();
    }

    /// <summary>
    /// Null or empty data leaves any existing file in place. Otherwise the old file is deleted
    /// before the new bytes are written.
    /// </summary>
    public void saveFileToLocale(string path, byte[] bytes)
    {
        if (bytes == null)
        {
            return;
        }
        if (bytes.Length == 0)
        {
            return;
        }
        FileInfo fileInfo = new FileInfo(path);
        if (!fileInfo.Directory.Exists)
        {
            fileInfo.Directory.Create();
        }
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        File.WriteAllBytes(path, bytes);
    }

    public void saveFileToLocale(string path, string str)
    {
        if (str == null)
        {
            return;
        }
        if (str.Length <= 0)
        {
            return;
        }
        FileInfo fileInfo = new FileInfo(path);
        if (!fileInfo.Directory.Exists)
        {
            fileInfo.Directory.Create();
        }
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        // With Encoding.UTF8, File.WriteAllText writes a byte order mark first. The device-list
        // setters call removeBom on what they receive.
        File.WriteAllText(path, str, Encoding.UTF8);
    }
}
