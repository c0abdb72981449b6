/*
 * Drives one resource download. The request resolves its URL and starts a UnityWebRequest whose
 * download handler depends on the file type. A caller then polls Check until it reports ready or
 * failed, and fires the complete, error or progress callbacks. Several C# delegates and Lua tables
 * can wait on the same request through requestersList. Check may restart the download from the web
 * on an error or timeout, may save the downloaded bytes locally, and turns the finished data into
 * a LoadParam subclass chosen from fileType. clear releases the web request and the listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;
using UnityEngine.Networking;

public	class	LoadRequest
{
	/// <summary>
	/// Number of characters skipped past the position where UrlManager.resName is found, when
	/// reloadWeb cuts the resource name out of the request URL.
	/// </summary>
	private	static int resNameLen = 12;
	/// <summary>
	/// Seconds compared against Time.time - startTime in Check; for example, a start at 10 checked
	/// at 251 gives 241 &gt; 240 and counts as timed out.
	/// </summary>
	public static float TIME_OUT = 240f; //4 min
	
	private	const	int	LOAD_NORMAL = 0;
	private	const	int	LOAD_ZIP = 1;

	/// <summary>
	/// When set, startLoad gives the web operation priority 0 instead of 2, the same priority used
	/// for FILE_BIN.
	/// </summary>
	public	bool		isLoadBack = false;
	public	int fileType = 0;       //资源类型
	
	private	string		_url;
	private	bool		_isReal;
	private	bool		_timestamp;
	private	UrlStruct 	_us;
	/// <summary>
	/// Cached result of requestURl; it stays null until the first read, and reloadWeb overwrites it
	/// directly.
	/// </summary>
	private	string		_realUrl = null;
	
	
	public	int 		priority = 0;
	
	private	float 		startTime;

	private	List<Requester>	requestersList = null;

	private	UnityWebRequest		_wwwObj;
	
	private	int 	loadFromType = LOAD_NORMAL;
	private	byte[]	zipBytes = null;
	private	bool	_needSaveWeb = false;
	
	public	bool 	isTimeOut = false;
	
	private	LoadParam	_param = null;
	/// <summary>
	/// Copied into each LoadParam by genResource, so setting keepTime affects only params built
	/// after the change.
	/// </summary>
	private	float	_keepTime = 2f;

	public LoadRequest(string url, int type, int priority,bool isReal, bool timestamp)
	{
		_url = url;
		fileType = type;
		_isReal = isReal;
		_timestamp = timestamp;
		requestersList = new List<Requester>();
		this.priority = priority;
	}

	public string url
	{
		get
		{
			return _url;
		}
	}

	public float keepTime
	{
		set
		{
			_keepTime = value;
		}
	}

	public UnityWebRequest wwwObj
	{
		get
		{
			return _wwwObj;
		}
	}

	/// <summary>
	/// Builds the URL once and caches it in _realUrl. When the path is not real, it is resolved
	/// through UrlManager and _us is filled in. When _timestamp is set, the result is passed
	/// through LanUtil.StringProfile2 with UrlManager.getNewTime().
	/// </summary>
	public string requestURl
	{
		get
		{
			if(_realUrl == null)
			{
				if(!_isReal)
				{
					_us = UrlManager.GetRealResourcesRootPath(_url, false);
					_realUrl = _us.rsUrl;
				}
				else
				{
					_realUrl = _url;
				}

				if(_timestamp)
				{
					_realUrl = LanUtil.StringProfile2(_realUrl, UrlManager.getNewTime());
				}
			}
			return _realUrl;
		}
	}

	public void AddRequester(DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFun = null, ProcessDelegate proFun = null)
	{
		Requester req;
		// Apart from FILE_LUAPACK, a delegate that is already registered is updated in place
		// rather than added again; lua packs always append, so the same delegate can appear twice.
		if (fileType != GlobalVar.FILE_LUAPACK)
		{
			int count = requestersList.Count;
			for (int i = 0; i < count; i++)
			{
				req = (Requester)requestersList[i];
				if (req.completeFun == completeFun)
				{
					req.customParam = customParam;
					req.errorFun = errorFun;
					req.processFun = proFun;
					// The updated req is written back to slot i, which keeps the change whether
					// Requester is a class or a struct.
					requestersList[i] = req;
					return;
				}
			}
		}
		req = new Requester();
		req.completeFun = completeFun;
		req.customParam = customParam;
		req.errorFun = errorFun;
		req.processFun = proFun;
		requestersList.Add(req);
	}


	/// <summary>
	/// Lua listeners are always appended, with no duplicate check; hasLuaTab can be used first to
	/// avoid adding one twice.
	/// </summary>
	public void AddRequester(LuaTable tab, LuaFunction completeFun, LuaFunction errorFun, LuaFunction proFun)
	{
		Requester req = new Requester();
		req.luaTab = tab;
		req.luaCompleteFun = completeFun;
		req.luaErrorFun = errorFun;
		req.luaProFun = proFun;
		requestersList.Add(req);
	}

	public bool hasCompleteFun(DownCompleteDelegate completeFun)
	{
		int count = requestersList.Count;
		for (int i = 0; i < count; i++)
		{
			Requester req = (Requester)requestersList[i];
			if (req.completeFun == completeFun)
			{
                return true;
			}
		}
		return false;
	}

	public bool hasLuaTab(LuaTable tab)
	{
		int count = requestersList.Count;
		for (int i = 0; i < count; i++)
		{
			Requester req = (Requester)requestersList[i];
			if (req.luaTab == tab)
			{
				return true;
			}
		}
		return false;
	}

	
	public bool DelRequester(DownCompleteDelegate completeFun)
	{
		int count = requestersList.Count;
		for (int i = 0; i < count; i++)
		{
			Requester req = (Requester)requestersList[i];
			// Only the first matching requester is cleared and removed.
			if (req.completeFun == completeFun)
			{
				req.clear();
				requestersList.RemoveAt(i);
				break;
			}
		}
		return requestersList.Count < 1;    // return true 表示里面没有请求
	}

	public bool DelRequester(LuaTable tab)
	{
		int count = requestersList.Count;
		for (int i = 0; i < count; i++)
		{
			Requester req = (Requester)requestersList[i];
			if (req.luaTab == tab)
			{
				req.clear();
				requestersList.RemoveAt(i);
				break;
			}
		}
		return requestersList.Count < 1;
	}
	/// <summary>
	/// 开始加载资源
	/// </summary>
	public void startLoad()
	{
		startTime = Time.time;
        
		// Reading requestURl here also fills _us, which the branch below and _needSaveWeb depend
		// on.
		string rurl = this.requestURl;
		if (_us.type == 0)
		{
			// For this path type, a locally unpacked copy is looked up by basePath, or by the URL
			// when basePath is empty, and replaces the URL when one is found.
			string ufpath = UnpackFileManager.getInstance().getInlayFilePath((string.IsNullOrEmpty(_us.basePath) ? rurl : _us.basePath));

			if (!string.IsNullOrEmpty(ufpath))
			{
				rurl = ufpath;
			}
		}

		loadFromType = LOAD_NORMAL;
		// Set before getLoadHandler because it decides whether a raw byte download is used, which
		// saveToSd later writes to disk.
		_needSaveWeb = (fileType != GlobalVar.FILE_BIN && _us.type == UrlStruct.PATH_WEB);

		_wwwObj = getLoadHandler(fileType, rurl);
        // getLoadHandler returns null after an exception, which Check then reports as 2.
        if (_wwwObj != null)
        {
            _wwwObj.SendWebRequest().priority = (fileType == GlobalVar.FILE_BIN || this.isLoadBack ? 0 : 2);
		}
	}

	private UnityWebRequest getLoadHandler(int t, string rurl)
	{
		try
		{
            // Encrypted URLs, and web files that must be saved locally, use a plain byte download
            // so that downloadHandler.data is available.
            if (UrlManager.isEncryptUrl(rurl) || (_needSaveWeb  &&  !UrlManager.serverRes))
			{
				return UnityWebRequest.Get(rurl);
			}
			switch (t)
			{
				case GlobalVar.FILE_TEXTURE:
				case GlobalVar.FILE_MAP:
					return  new UnityWebRequest(rurl,"GET") 
					{
						downloadHandler=  new DownloadHandlerTexture()
					};
				case GlobalVar.FILE_PRE:
				case GlobalVar.FILE_ATLAS:
				case GlobalVar.FILE_SOUND:
				case GlobalVar.FILE_FONT:
				case GlobalVar.FILE_SHADER:
				case GlobalVar.FILE_MATERIAL:
					return  new UnityWebRequest(rurl,"GET") 
					{
                        downloadHandler=  new DownloadHandlerAssetBundle(rurl,0) 
					};
				case GlobalVar.FILE_LUAPACK:
                    // Lua packs are tested on the logical url rather than rurl: names containing
                    // ".data" or ".lua" are fetched as raw bytes, and any other name is loaded as
                    // an asset bundle.
                    if (url.IndexOf(".data") == -1
					    &&  url.IndexOf(".lua") == -1)
					{
						return  new UnityWebRequest(rurl,"GET") 
						{
                            downloadHandler= new DownloadHandlerAssetBundle(rurl,0) 
						};
					}
					else
					{
						return UnityWebRequest.Get(rurl);
					}
				
				case GlobalVar.FILE_CONFIG:
				// Configs load as asset bundles unless GlobalVar.unpack is set or
				// checkIsByteArrayFile finds the name in ConfigRelevance.
				if (!GlobalVar.unpack && !checkIsByteArrayFile(url))
				{
					return new UnityWebRequest(rurl,"GET"){
						downloadHandler = new DownloadHandlerAssetBundle(rurl,0) 
					}      ;
				}
				else
				{
					return UnityWebRequest.Get(rurl);
				}
				default:
					return UnityWebRequest.Get(rurl);
			}
		}
		catch
		{
			LogManager.Log("getLoadHandler error type = ", t, " rurl = ", rurl);
			return null;
		}
	}
	
	/// <summary>
	/// Takes the text between the last "/" and the last "." as the config key; for example,
	/// "cfg/item.bytes" gives st = 4 and et = 8, so the key is "item". When the URL has no "/",
	/// LastIndexOf returns -1, so the key starts at index 0.
	/// </summary>
	private bool checkIsByteArrayFile(string _fileUrl)
	{
		if (string.IsNullOrEmpty (_fileUrl))
			return false;
		int st = _fileUrl.LastIndexOf("/");
		st++;
		int et = _fileUrl.LastIndexOf (".");
		string mName = _fileUrl.Substring (st, et - st);
		return ConfigRelevance.getConfig().ContainsKey(mName);
	}

#pragma warning disable 0169
	
	private void onZipLoaded(LoadRequest lr, object o)
	{
		// Takes this request's bytes out of the zip param, keyed by _us.basePath, then hands the
		// zip resource back to LoadManager; Check picks up zipBytes on its next poll.
		ZipLoadParam zlp = LoadManager.getInstance().getResource(lr, "zip") as ZipLoadParam;
		zipBytes = zlp.getZipByte(_us.basePath);
		LoadManager.getInstance().returnResource(zlp, "zip", false);
	}

	/// <summary>
	/// 自动加载调用检测
	/// </summary>
	public int Check()
	{
		// Check returns 0 while the load is still pending, 1 once _param is built and done, and 2
		// when the load has failed.
		if (loadFromType == LOAD_ZIP)
		{
			// genResource sets zipBytes back to null after using it, so the param is built only
			// once from the zip data.
			if (zipBytes != null)
			{
				_param = genResource();
			}
			if (_param != null && _param.isDone)
			{
				return 1;
			}
			return 0;
		}
		if (wwwObj == null)
		{
			return 2;
		}

		float distance = Time.time - startTime;

        if (wwwObj.error != null)
        {
			// A non-local resource whose URL lacks "http" is retried from the web when the URL
			// contains UrlManager.resName; reloadWeb restarts the load and resets startTime.
			if (!NoServerUtil.isLocalRes && _realUrl.IndexOf("http") == -1)
			{
				if (requestURl.IndexOf(UrlManager.resName) != -1)
				{
					Debug.LogError(requestURl + " load error: " + wwwObj.error);
					reloadWeb();
					return 0;
				}
				else
				{
					Debug.LogError(requestURl + " load error: " + wwwObj.error);
					return 2;
				}
			}
			
			Debug.LogError(requestURl + " load error: " + wwwObj.error);
			return 2;
		}
		else
		{
			if (distance > TIME_OUT)
			{
				// A timeout follows the same retry rule; only a timeout that is not retried sets
				// isTimeOut and returns 2.
				if (!NoServerUtil.isLocalRes && _realUrl.IndexOf("http") == -1)
				{
					reloadWeb();
					return 0;
				}
				else
				{
					Debug.LogError(requestURl + " load out time!");
                    isTimeOut = true;
                    return 2;
				}
			}
		}

		if (wwwObj.isDone)
		{
			// The param is built only once: the raw bytes are saved first, then decoded, and 1 is
			// returned only after the possibly asynchronous decode reports isDone.
			if (_param == null)
			{
				saveToSd();
				_param = genResource();
			}

			if (_param.isDone)
			{
				return 1;
			}
		}

        return 0;
	}

	private void saveToSd()
	{
		// These are the same conditions that made getLoadHandler choose a raw download, and saving
		// also requires the web copy to be the newest one.
		if (_needSaveWeb  &&  !UrlManager.serverRes
		    &&  UrlManager.isNewestFileInInlay(url) == UrlManager.NEWST_FILE_WEB)
		{
			byte[] bytes = wwwObj.downloadHandler.data;
			AutoUpdateVo vo = AutoUpdateManager.getInstance().getWebFileVo(url);
			// When there is no web record, a new AutoUpdateVo is made with a fixed md5 string and
			// the downloaded byte count.
			if (vo.md5 == null)
			{
				vo = new AutoUpdateVo();
				vo.md5 = "T0";
				vo.size = bytes.Length;
			}
			vo.path = url;
			AutoUpdateManager.getInstance().saveFileToLocale(UrlManager.ResourcesRootPath() + url
			                                                 , wwwObj.downloadHandler.data);
			AutoUpdateManager.getInstance().updateLocalFileParam(vo);
			AutoUpdateManager.getInstance().saveFileToLocalAfterBgLoaded();
		}
	}

	public void reloadWeb()
	{
		if (wwwObj != null)
		{
			wwwObj.Dispose();
		}
		// Cuts out everything after resName plus resNameLen characters; for example, a match at 10
		// in a 40-character URL with resNameLen 12 gives Substring(22, 18).
		int index = requestURl.IndexOf(UrlManager.resName);
		string resName = requestURl.Substring (index + resNameLen, requestURl.Length - index - resNameLen);
		_us = UrlManager.getResByType(resName, UrlStruct.PATH_WEB);
		// Setting _realUrl directly skips the requestURl cache logic, so no timestamp is added to
		// the retry URL.
		_realUrl = _us.rsUrl;
		
		startLoad();
	}
	
	/// <summary>
	/// 清除某些引用
	/// </summary>
	public void clear()
	{
		if (wwwObj != null)
		{
			wwwObj.Dispose();
		}

		// _param is destroyed only when no requesters remain; otherwise the requesters are cleared
		// from the back so that RemoveAt never shifts an entry that has not been visited yet.
		if (requestersList == null || requestersList.Count <= 0)
		{
			if (_param != null)
			{
				_param.Destroy(false);
				_param = null;
			}
		}
		else
		{
			for(int i = requestersList.Count; --i >= 0;)
			{
				requestersList[i].clear();
				requestersList.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// 加载出错回调
	/// </summary>
	public void ErrorCallBack()
	{
		// Runs in reverse registration order. Exceptions from C# error delegates are logged and
		// the loop goes on, while the Lua error call is not wrapped in a try.
		for(int i = requestersList.Count; --i >= 0;)
		{
			Requester req = requestersList[i];
			if (req.errorFun != null)
			{
				try
				{
					req.errorFun(this);
				}
				catch (Exception ex)
				{
					LogManager.LogError(requestURl + "  " + req.errorFun + " exception : " + ex.Message, true);
				}
			}

			if (req.luaTab != null && req.luaErrorFun != null)
			{
				req.luaErrorFun.Call(req.luaTab, url);
			}
		}
	}
	
	/// <summary>
	/// 加载进度调用
	/// </summary>
	public void ProcessCallBack()
	{
		// There is no web request to read progress from, for example on the zip path, so no
		// progress callback is sent.
		if (wwwObj == null)
			return;
		foreach(var req in requestersList) 
		{
			if (req.processFun != null)
			{
				// downloadProgress is the UnityWebRequest fraction from 0 to 1, sent to both the
				// C# and the Lua listeners.
				req.processFun.Invoke(this, wwwObj.downloadProgress);
			}

			if (req.luaTab != null && req.luaProFun != null)
			{
				req.luaProFun.Call(req.luaTab, url, wwwObj.downloadProgress);
			}
		}
	}
	
	/// <summary>
	/// 加载完成回调
	/// </summary>
	public void CompleteCallBack()
	{
		// Runs in registration order. For each requester the C# delegate, with its customParam, is
		// called before the Lua function; Lua functions receive only the table and the logical
		// url.
		foreach(var req in requestersList) 
		{
			if (req.completeFun != null)
			{
				req.completeFun(this, req.customParam);
			}

			if (req.luaTab != null && req.luaCompleteFun != null)
			{
				req.luaCompleteFun.Call(req.luaTab, url);
			}
		}
	}
	
	/// <summary>
	/// 生成具体的资源类
	/// </summary>
	/// <returns>The load param.</returns>
	private	LoadParam genLoadParam()
	{
		// FILE_TEXTURE and FILE_MAP, FILE_JSON and FILE_CCOMBJ, and FILE_BIN and FILE_EFFBIN share
		// a param class; unlisted types fall back to the base LoadParam.
		switch (fileType)
		{
			case GlobalVar.FILE_TEXTURE:
			case GlobalVar.FILE_MAP:
				return new TextureLoadParam();
			case GlobalVar.FILE_LUAPACK:
				return new LuaPackLoadParam();
			case GlobalVar.FILE_JSON:
			case GlobalVar.FILE_CCOMBJ:
				return new JsonLoadParam();
			case GlobalVar.FILE_PRE:
				return new U3dLoadParam();
			case GlobalVar.FILE_SHADER:
				return new ShaderLoadParam();
			case GlobalVar.FILE_ATLAS:
				return new AtlasLoadParam();
			case GlobalVar.FILE_BIN:
			case GlobalVar.FILE_EFFBIN:
				return new BinrayLoadParam();
			case GlobalVar.FILE_SOUND:
				return new AudioLoadParam();
			case GlobalVar.FILE_FONT:
				return new FontLoadParam();
			case GlobalVar.FILE_FILELIST:
				return new FileListLoadParam();
			case GlobalVar.FILE_CONFIG:
				return new ConfigLoadParam();
			case GlobalVar.FILE_MATERIAL:
				return new MaterialLoadParam();
			case GlobalVar.FILE_MPT:
				return new MptLoadParam();
			case GlobalVar.FILE_ZIP:
				return new ZipLoadParam();
			default:
				return new LoadParam();
		}
	}

	private	LoadParam genResource()
	{
		LoadParam param = genLoadParam();
		// The param receives the logical _url rather than the resolved request URL.
		param.url = _url;
		param.fileType = fileType;
		param.keepTime = _keepTime;
		if (loadFromType == LOAD_NORMAL)
		{
			param.decodeFromWww(wwwObj);
		}
		else if (zipBytes != null)
		{
			param.initByBytes(zipBytes);
			zipBytes = null;
		}
		return param;
	}

	public	LoadParam getResource()
	{
        return _param;
	}

	public bool isAsyncComplete
	{
		get
		{
			// Also returns true while _param is still null, that is, before any resource has been
			// built.
			if (_param != null && !_param.isDone)
			{
				return false;
			}
			return true;
		}
	}
}
