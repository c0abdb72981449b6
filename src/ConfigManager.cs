/*
 * Loads config files in two stages through LoadManager and reports progress on the loading screen.
 * loadFirstFileList may load the "ios_replace" data first, then the "first" list, which names the
 * stage-one and stage-two files. Stage one starts at once; stage two starts when loadOtherConfig
 * is called, so that call needs onFirstFileLoaded to have run. A file arrives as either a C#
 * config kept in configs or a Lua pack passed to LuaManager. loadList holds pending names, and the
 * callbacks fire FIRST_CONFIG_LOADED or CONFIG_LOADED once it empties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class ConfigManager
{
	private static ConfigManager _instance;
	public static int FIRSTCSHARP_CONFIG_TYPE = 1;
	public static int OTHERLUA_CONFIG_TYPE = 2;
	private Dictionary<String, IConfigDataBase> configs = new Dictionary<string, IConfigDataBase>();
	/// <summary>
	/// Names of files still loading in the current stage. It is shared by both stages, and each
	/// completion callback removes its own name.
	/// </summary>
	private List<string> loadList = new List<string>();
	private List<FirstConfigStruct> firstListStructs;
	private List<FirstConfigStruct> sencondListStructs;
	/// <summary>
	/// Holds stage-one files whose replacement name differs from the original. It is filled only by
	/// the reload path, and loadOtherConfig loads these again.
	/// </summary>
	private List<FirstConfigStruct> iosReplaceListStructs;
	/// <summary>
	/// Total file count for the current stage. Progress is shown as fileNum minus the remaining
	/// count.
	/// </summary>
	private int fileNum = 0;

	public bool hasLoaded = false;
	public int firstConfigLoaded = 0;

	public static ConfigManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new ConfigManager();
		}
		return _instance;
	}
	public void loadFirstFileList()
	{
		if (PlayerData.getInstance().phpData.config_replace != 0)
		{
			LoadManager.getInstance().Load(LoadType.CONFIG, UrlManager.GetConfigPath("ios_replace"), new DownCompleteDelegate(onIosReplaceFileLoaded), "ios_replace");
		}
		else
		{
			LoadManager.getInstance().Load(LoadType.CONFIG, UrlManager.GetConfigPath("first"), new DownCompleteDelegate(onFirstFileLoaded), "first");
		}
	}

	public void reloadIosReplaceFile()
	{
		if (PlayerData.getInstance().phpData.config_replace != 0)
		{
			LoadManager.getInstance().Load(LoadType.CONFIG, UrlManager.GetConfigPath("ios_replace"), new DownCompleteDelegate(onReIosReplaceFileLoaded), "ios_replace");
		}
	}

	/// <summary>
	/// Overwrites the stored entry through the indexer, because the key already exists after the
	/// first load.
	/// </summary>
	private void onReIosReplaceFileLoaded(LoadRequest lr, object obj)
	{
		ConfigLoadParam cp=LoadManager.getInstance().getResource(lr, "config") as ConfigLoadParam;
		IosReplaceConfigData data = cp.getConfig(obj as String) as IosReplaceConfigData;
		configs[obj as string] = data;
		LoadManager.getInstance().returnResource(cp, "config");
		if (firstListStructs!=null && firstListStructs.Count>0)
		{
			for(int i=0;i<firstListStructs.Count;i++)
			{
				string ori=firstListStructs[i].fileName;
				string over=CommonUtil.getReplaceFileName(firstListStructs[i].fileName);
				// For each stage-one file, a changed name means a replacement applies, so the file
				// is queued for loading again in stage two.
				if (!ori.Equals(over))
				{
					if (iosReplaceListStructs==null)
					{
						iosReplaceListStructs=new List<FirstConfigStruct>();
					}
					iosReplaceListStructs.Add(firstListStructs[i]);
				}
			}
		}
	}

	public IConfigDataBase getConfig(string str)
	{
		if(configs.ContainsKey(str))
		{
			return configs[str];
		}
		return null;
	}

	private void onIosReplaceFileLoaded(LoadRequest lr, object obj)
	{
		ConfigLoadParam cp=LoadManager.getInstance().getResource(lr, "config") as ConfigLoadParam;
		IosReplaceConfigData data = cp.getConfig(obj as String) as IosReplaceConfigData;
		// Add throws on an existing key, so this initial path runs once; the reload path uses the
		// indexer instead.
		configs.Add(obj as string, data);
		LoadManager.getInstance().returnResource(cp, "config");
		LoadManager.getInstance().Load(LoadType.CONFIG, UrlManager.GetConfigPath("first"), new DownCompleteDelegate(onFirstFileLoaded), "first");
	}

	private void onFirstFileLoaded(LoadRequest lr, object obj)
	{
		ConfigLoadParam cp=LoadManager.getInstance().getResource(lr, "config") as ConfigLoadParam;
		FirstConfigData bp = cp.getConfig(obj as String) as FirstConfigData;
		configs.Add(obj as string, bp);
		LoadManager.getInstance().returnResource(cp, "config");
		// The second-stage list is only kept here, until loadOtherConfig consumes it.
		firstListStructs = bp.getFirstFileList();
		sencondListStructs = bp.getSecondFileList();
		for (int i = 0; i < firstListStructs.Count; i++)
		{
			loadList.Add(firstListStructs[i].fileName);
			loadConfig(firstListStructs[i], onFirstLoadedCallBack);
		}
		// Counted after every load has been requested, so the screen starts at 0 of fileNum.
		fileNum = loadList.Count;
		string unzip = "";
		if(CommonUtil.isApplePlatform){
			unzip = LangDefine.getValue(12);
		}else{
			unzip = LanUtil.getValue(105030);
		}
		MsgUtil.callFunc("WIN_SHOW_HIDE",WinParam.getWinParam("LoadingScreenWindow",1,LoadingScreenData.getData(fileNum,0,unzip,5)));
	}

	private void onFirstLoadedCallBack(string fileName)
	{
		loadList.Remove(fileName);
		int unzip = 105030;
		if(CommonUtil.isApplePlatform){
			unzip = 105034;
		}
		// Reports completed files, for example 7 of 10 when three names remain.
		MsgUtil.callFunc("WIN_SHOW_HIDE",WinParam.getWinParam("LoadingScreenWindow",1,LoadingScreenData.getData(fileNum,fileNum-loadList.Count,LanUtil.getValue(unzip),5)));
		// The last stage-one file marks the first stage done, primes the text filter, starts the
		// login music and notifies listeners.
		if(loadList.Count==0)
		{
			firstConfigLoaded = 1;
			FilterText.GetInstance().GetFilterStr("",0);
			AudioManager.play("denglubgm");
			MsgUtil.callFunc("FIRST_CONFIG_LOADED");
		}
	}

	/// <summary>
	/// The URL uses the replacement name, but results are stored and reported under the original
	/// fileName, so lookups keep using the original. The struct travels as the load's user data to
	/// onConfigLoaded or onLuaConfigLoaded.
	/// </summary>
	public void loadConfig(FirstConfigStruct fcs, ConfigLoadedCallBack callBack)
	{
		ConfigCallBackStruct currentStruct = new ConfigCallBackStruct();
		currentStruct.fileName = fcs.fileName;
		currentStruct.callBack = callBack;
		if (fcs.type == FIRSTCSHARP_CONFIG_TYPE)
		{			
			string file = CommonUtil.getReplaceFileName(fcs.fileName);
			LoadManager.getInstance().Load(LoadType.CONFIG,UrlManager.GetConfigPath(file),onConfigLoaded, currentStruct);
		}
		else
		{
			string file = CommonUtil.getReplaceFileName(fcs.fileName);
			LoadManager.getInstance().Load(LoadType.LUA,UrlManager.GetConfigPath(file),onLuaConfigLoaded, currentStruct);
		}
	}

    void onConfigLoaded(LoadRequest lr,System.Object obj){
        ConfigCallBackStruct currentStruct = (ConfigCallBackStruct)obj;
        ConfigLoadParam cp=LoadManager.getInstance().getResource(lr, "config") as ConfigLoadParam;
        // A reloaded file replaces its earlier entry instead of throwing on a duplicate key.
        if(!configs.ContainsKey(currentStruct.fileName))
        {
        	configs.Add(currentStruct.fileName,cp.getConfig(currentStruct.fileName));
        }else{
            configs[currentStruct.fileName] = cp.getConfig(currentStruct.fileName);
        }
        LoadManager.getInstance().returnResource(cp, "config");
        if (currentStruct.callBack != null)
        {
            currentStruct.callBack(currentStruct.fileName);
        }
    }

	private void onLuaConfigLoaded(LoadRequest lr,System.Object obj){
		ConfigCallBackStruct currentStruct = (ConfigCallBackStruct)obj;
		LuaPackLoadParam cp=LoadManager.getInstance().getResource(lr, "config") as LuaPackLoadParam;
		// A Lua pack comes either as raw bytes or as asset objects. In the second case, each
		// TextAsset's bytes are decompressed under the same file name.
		if(cp.bytes!=null){
			LuaManager.getInstance().onDecompress(currentStruct.fileName,cp.bytes);
		}else{
			foreach (UnityEngine.Object o in cp.objects)
			{
				TextAsset ta = o as TextAsset;
				LuaManager.getInstance().onDecompress(currentStruct.fileName,ta.bytes);
			}
		}
		LoadManager.getInstance().returnResource(cp, "config");
		if (currentStruct.callBack != null)
		{
			currentStruct.callBack(currentStruct.fileName);
		}
	}

	public void loadOtherConfig()
	{
		// Entering the game (Lua calls this): the world is made once, before the CONFIG_LOADED it waits for.
		if (GlobalVar.gameWorld == null)
		{
			GlobalVar.initGameWord();
		}
		int unzip = 105030;
		if(CommonUtil.isApplePlatform){
			unzip = 105035;
		}
		// Reset so the count covers only this stage; iOS replacements are counted first and the
		// second list is added on top.
		fileNum = 0;
		
		if (!hasLoaded)
		{
			if (iosReplaceListStructs!=null && iosReplaceListStructs.Count>0)
			{
				fileNum = iosReplaceListStructs.Count;
				for (int i = 0; i < iosReplaceListStructs.Count; i++)
				{
					loadList.Add(iosReplaceListStructs[i].fileName);
					loadConfig(iosReplaceListStructs[i], onSencondLoadedCallBack);
				}
			}

			if (sencondListStructs.Count > 0)
			{
				fileNum += sencondListStructs.Count;
				for (int i = 0; i < sencondListStructs.Count; i++)
				{
					loadList.Add(sencondListStructs[i].fileName);
					loadConfig(sencondListStructs[i], onSencondLoadedCallBack);
				}
			}
			
			if(fileNum > 0)
			{
				MsgUtil.callFunc("WIN_SHOW_HIDE",WinParam.getWinParam("LoadingScreenWindow",1,LoadingScreenData.getData(fileNum,0,LanUtil.getValue(unzip),3)));
			}
		}
		// This fires at once when nothing was queued, for example with two empty lists, or when a
		// previous call already finished loading.
		if (fileNum <= 0 || hasLoaded==true)
		{
			MsgUtil.callFunc("CONFIG_LOADED");
		}
	}

	private void onSencondLoadedCallBack(string fileName)
	{
		loadList.Remove(fileName);
		int unzip = 105030;
		if(CommonUtil.isApplePlatform){
			unzip = 105035;
		}
		MsgUtil.callFunc("WIN_SHOW_HIDE",WinParam.getWinParam("LoadingScreenWindow",1,LoadingScreenData.getData(fileNum,fileNum-loadList.Count,LanUtil.getValue(unzip),3)));
		if (loadList.Count == 0)
		{
			// Later calls to loadOtherConfig then skip loading and fire CONFIG_LOADED directly.
			hasLoaded = true;
			MsgUtil.callFunc("CONFIG_LOADED");
		}
	}
}
