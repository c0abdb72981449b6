/*
 * Queues resource load requests, runs them under per-group concurrency limits and caches finished
 * results by url. Load merges callers of the same url into one LoadRequest in waitForLoading,
 * which is kept sorted by descending priority. startLoad moves requests into loading while their
 * loader group has free slots. OnFrame must run every frame: it polls active requests, counts
 * failures in error_map, stores successes in asset_map before their callbacks, then starts queued
 * work and runs periodic disposal and unloading. Callers borrow cached entries with getResource
 * and release them with returnResource, tagging both with the same charge string.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using System.IO;

public class LoadManager{
	/// <summary>
	/// Created on the first getInstance call and shared afterwards.
	/// </summary>
	private static LoadManager _instance = null;
	public static LoadManager getInstance ()
	{
		if (null == _instance) {
			_instance = new LoadManager ();
		}
		return _instance;
	}
	/// <summary>
	/// Loader groups; getLoadType maps each file type to one, and each group has its own slot limit
	/// in loadingLimit and its own start gate in loadMark.
	/// </summary>
	const int LOADER_TYPE_N = 0;
	const int LOADER_TYPE_T = 1;
	const int LOADER_TYPE_U = 2;
	const int LOADER_TYPE_M = 3;
	const int LOADER_TYPE_B = 4;
	
	/// <summary>
	/// Per group, the earliest Time.realtimeSinceStartup at which startLoad may start the next
	/// request.
	/// </summary>
	private Dictionary<int, float> loadMark = new Dictionary<int, float> ();
	
	/// <summary>
	/// Finished resources by url, one entry per url; a new completed load of the same url replaces
	/// the old entry.
	/// </summary>
	private Dictionary<string, LoadParam> asset_map = new Dictionary<string, LoadParam> ();
	/// <summary>
	/// Failure count per url; Load refuses a url once its count reaches errMaxNum, until clearError
	/// empties the map.
	/// </summary>
	private Dictionary<string, int> error_map = new Dictionary<string, int> ();
	
	private Dictionary<int, int> loadingLimit = new Dictionary<int, int> ();
	
	/// <summary>
	/// Queued requests in descending priority order; loading holds started ones. A url appears in
	/// at most one request across both lists, because Load joins an existing request instead of
	/// adding another.
	/// </summary>
	private List<LoadRequest> waitForLoading = new List<LoadRequest> ();
	private List<LoadRequest> loading = new List<LoadRequest> ();
	
	/// <summary>
	/// Time of the last onCheckDispose pass; OnFrame runs another once more than one second has
	/// passed.
	/// </summary>
	private float chectTime = 0;

	//卸载资源记录
	private float lastUnloadTime = 0;
	
	/// <summary>
	/// Gates start at -1 so the first request of every group passes at once. Limits cap concurrent
	/// loads per group, e.g. at most 2 in group T and 1 in group U.
	/// </summary>
	public LoadManager(){
		loadMark[LOADER_TYPE_N] = -1;
		loadMark[LOADER_TYPE_T] = -1;
		loadMark[LOADER_TYPE_U] = -1;
		loadMark[LOADER_TYPE_M] = -1;
		loadMark[LOADER_TYPE_B] = -1;

		loadingLimit[LOADER_TYPE_N] = 5;
		loadingLimit[LOADER_TYPE_T] = 2;
		loadingLimit[LOADER_TYPE_U] = 1;
		loadingLimit[LOADER_TYPE_M] = 5;
		loadingLimit[LOADER_TYPE_B] = 3;
	}
	
	public void clearError(){
		error_map.Clear ();
	}
	
	/// <summary>
	/// Unlisted file types, such as 15 and 16, fall into LOADER_TYPE_N.
	/// </summary>
	private int getLoadType (int t)
	{
		switch (t) {
		case 3:
		case 4:
		case 5:
		case 7:
		case 10:
		case 12:
		case 13:
		case 14:		
		case 18:
				return LOADER_TYPE_N;
		case 1:
		case 6:
		case 8:
				return LOADER_TYPE_T;
		case 2:
				return LOADER_TYPE_U;
		case 11:
		case 17:
				return LOADER_TYPE_M;
		case 9:
				return LOADER_TYPE_B;
		default:
				return LOADER_TYPE_N;
		}
	}
	
	/// <summary>
	/// True only when a queued or running request for url already holds this callback.
	/// </summary>
	public bool isLoading (string url, DownCompleteDelegate completeFun)
	{
		LoadRequest p = getRequest (url);
		if (p == null) {
			return false;
		}
		return p.hasCompleteFun (completeFun);
	}
	
	public bool isLoading (string url, LuaTable tab)
	{
		LoadRequest p = getRequest (url);
		return (p != null && p.hasLuaTab (tab));
	}

	//判断两种资源类型是否等同
	public bool isSameResourceParam(int ft1,int ft2){
		// A cached type 1 serves a request of type 11 and a cached type 3 serves type 5; the
		// reverse pairs do not match, e.g. (11, 1) gives false.
		if (ft1 == ft2) {
			return true;
		}
		if (ft1 == 1 && ft2 == 11) {
			return true;
		}
		if (ft1 == 3 && ft2 == 5) {
			return true;
		}
		return false;
	}
	
	public bool Load (int fileType, string url)
	{
		return Load (fileType, url, null, null, null);
	}
	
	/// <summary>
	/// Sets only isReal; priority stays 50 and keepTime 60.
	/// </summary>
	public bool Load (int fileType, string url, bool isReal)
	{
		return Load (fileType, url, null, null, null, null, 50, 60, isReal);
	}

	public bool Load (int fileType, string url, LuaTable tab, LuaFunction completeFun, LuaFunction errorFun)
	{
		return Load (fileType, url, tab, completeFun, errorFun, null);
	}
	
	public bool Load (int fileType, string url, LuaTable tab, LuaFunction completeFun, LuaFunction errorFun, LuaFunction proFun)
	{
		return Load (fileType, url, tab, completeFun, errorFun, proFun, 50, 60f);
	}
	
	public bool Load (int fileType, string url, LuaTable tab, LuaFunction completeFun, LuaFunction errorFun, LuaFunction proFun, int priority, float keepTime)
	{
		return Load (fileType, url, tab, completeFun, errorFun, proFun, priority, keepTime, false);
	}

	/// <summary>
	/// Returns false for an empty url, a url blocked by failures, or a cache hit (whose callback
	/// then runs at once); true when a request was queued or joined.
	/// </summary>
	public bool Load (int fileType, string url, LuaTable tab, LuaFunction completeFun, LuaFunction errorFun, LuaFunction proFun, int priority = 50, float keepTime = 60f, bool isReal = false, bool timestamp = false, int errMaxNum = 3, bool isLoadBack = false)
	{
		if (string.IsNullOrEmpty (url)) {
			return false;
		}
		// An errMaxNum of zero or less turns the failure limit off; LoadBackGround passes -1 so
		// failed urls keep retrying.
		if (errMaxNum > 0 && error_map.ContainsKey (url) && error_map [url] >= errMaxNum) {
			return false;
		}
		LoadParam p = null;
		if (asset_map.TryGetValue (url, out p)) {
			if (isSameResourceParam (p.fileType, fileType)) {
				// A usable hit refreshes the start time and raises keepTime to the larger of the
				// two, except that a keepTime of -1 is left as it is.
				if (p.checkRes ()) {
					p.resetStartTime ();
					if (p.keepTime != -1 && p.keepTime < keepTime) {
						p.keepTime = keepTime;
					}
					if (tab != null && completeFun != null) {
						completeFun.Call (tab, url);
					}
					return false;
				} else {
					// A stale entry is dropped and the url loads again. An entry of a non-matching
					// type stays cached until doWhenLoaded replaces it with the new result.
					p.Destroy ();
					asset_map.Remove (url);
				}
			}

		}
		LoadRequest re = getRequest (url);
		if (re != null) {
			// Joining an existing request: a type 9 request takes the caller's type, which moves
			// it out of group B. Its priority stays as first set and the queue is not re-sorted.
			if (re.fileType == 9 && fileType != 9) {
				re.fileType = fileType;
			}
		} else {
			re = new LoadRequest (url, fileType, priority, isReal, timestamp);
			waitForLoading.Add (re);
			waitForLoading = sort (waitForLoading);
		}
		// The latest caller's keepTime and isLoadBack overwrite any earlier values.
		re.keepTime = keepTime;
		re.isLoadBack = isLoadBack;
		if (tab != null) {
			// A Lua caller is registered only with a table and at least one function.
			if (completeFun != null || errorFun != null || proFun != null) {
				re.AddRequester (tab, completeFun, errorFun, proFun);
			}
		}
		return true;
	}
	
	[NoToLuaAttribute]
	public bool Load (int fileType, string url, DownCompleteDelegate completeFun, object customParam = null, int priority = 50, ErrorDelegate errorFun = null, ProcessDelegate proFun = null, float keepTime = 60, bool isReal = false, bool timestamp = false, int errMaxNum = 3, bool isLoadBack = false)
	{
		if (string.IsNullOrEmpty (url)) {
			return false;
		}
		if (errMaxNum > 0 && error_map.ContainsKey (url) && error_map [url] >= errMaxNum) {
			return false;
		}
		LoadParam p = null;
		if (asset_map.TryGetValue (url, out p)) {
			if (isSameResourceParam (p.fileType, fileType)) {
				if (p.checkRes ()) {
					p.resetStartTime ();
					if (p.keepTime != -1 && p.keepTime < keepTime) {
						p.keepTime = keepTime;
					}
					if (completeFun != null) {
						// The callback still receives a LoadRequest on a cache hit; this one only
						// carries url and type and is never queued.
						LoadRequest pre = new LoadRequest (url, fileType, priority, isReal, timestamp);
						completeFun (pre, customParam);
					}
					return false;
				} else {
					p.Destroy ();
					asset_map.Remove (url);
				}
			}

		}
		LoadRequest re = getRequest (url);
		if (re != null) {
			if (re.fileType == 9 && fileType != 9) {
				re.fileType = fileType;
			}
		} else {
			re = new LoadRequest (url, fileType, priority, isReal, timestamp);
			waitForLoading.Add (re);
			waitForLoading = sort (waitForLoading);
		}
		re.keepTime = keepTime;
		re.isLoadBack = isLoadBack;
		// Delegate callers are registered even with a null completeFun.
		re.AddRequester (completeFun, customParam, errorFun, proFun);
		return true;
	}
	
	[NoToLuaAttribute]
	public void removeLoad (string url, DownCompleteDelegate completeFun)
	{
		// Only the first request with this url is touched. A queued one is dropped when
		// DelRequester returns true; a running one also needs isAsyncComplete, otherwise it keeps
		// loading.
		int i = 0;
		for (i = 0; i < waitForLoading.Count; i++) {
			LoadRequest re = waitForLoading [i];
			if (re.url == url) {
				if (re.DelRequester (completeFun)) {
					re.clear();
					waitForLoading.RemoveAt (i);
				}
				return;
			}
		}
		for (i = 0; i < loading.Count; i++) {
			LoadRequest re = loading [i];
			if (re.url == url) {
				if(re.DelRequester (completeFun) && re.isAsyncComplete){
					re.clear();
					loading.RemoveAt (i);
				}

				return;
			}
		}
	}
	
	public void removeLoad (string url, LuaTable tab)
	{
		int i = 0;
		for (i = 0; i < waitForLoading.Count; i++) {
			LoadRequest re = waitForLoading [i];
			if (re.url == url) {
				if (re.DelRequester (tab)) {
					re.clear();
					waitForLoading.RemoveAt (i);
				}
				return;
			}
		}
		for (i = 0; i < loading.Count; i++) {
			LoadRequest re = loading [i];
			if (re.url == url) {
				if (re.DelRequester (tab) && re.isAsyncComplete) {
					re.clear ();
					loading.RemoveAt (i);
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// Swap sort into descending priority, in place, returning the same list; equal priorities may
	/// change order. E.g. priorities 50, 300, 2 become 300, 50, 2.
	/// </summary>
	private List<LoadRequest> sort (List<LoadRequest> list)
	{
		int len = list.Count;
		if (len < 2) {
			return list;
		}
		for (int i = 0; i < len; i++) {
			for (int j = i + 1; j < len; j++) {
				int a = list [i].priority; 
				int b = list [j].priority;
				if (a < b) {
					LoadRequest tmpRe = list [i];
					list [i] = list [j];
					list [j] = tmpRe;
				}
			}
		}
		return list;
	}
	
	/// <summary>
	/// Searches queued requests first, then running ones; null when neither holds the url.
	/// </summary>
	private LoadRequest getRequest (string url)
	{
		int i = 0;
		for (i = 0; i < waitForLoading.Count; i++) {
			if (waitForLoading [i].url == url) {
				return waitForLoading [i];
			}
		}
		for (i = 0; i < loading.Count; i++) {
			if (loading [i].url == url) {
				return loading [i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Walks the queue in priority order and starts each request whose group has a free slot and
	/// whose gate time has passed; i-- keeps the index on the item that slid into the removed slot.
	/// E.g. with no type-T loads running and three queued, the first two start. While isUpdateEnd
	/// is 0, group B (value 4) allows 6 at once instead of 3.
	/// </summary>
	private void startLoad(){
		for (int i = 0; i < waitForLoading.Count; i++) {
			LoadRequest re = waitForLoading [i];
			int type = getLoadType (re.fileType);
			int n = loadingLimit [type] - getLoadingNum (type);
			if (AutoUpdateManager.getInstance ().isUpdateEnd == 0 && type == 4) {
				n = 6 - getLoadingNum(type);
			}
			if (n > 0 && Time.realtimeSinceStartup >= loadMark [type]) {
				waitForLoading.RemoveAt (i);
				loading.Add (re);
				re.startLoad ();
				// -2 lets further requests of the group start without delay until setNextLoadTime
				// sets a new gate.
				loadMark [type] = -2;
				i--;
			}
		}
	}
	
	private int getLoadingNum (int loadType)
	{
		int n = 0;
		for (int i = 0; i < loading.Count; i++) {
			if (getLoadType (loading [i].fileType) == loadType) {
				n += 1;
			}
		}
		return n;
	}
	public void OnFrame(float deltaTime = 0)
	{
		// Check returns 2 for failure, 1 for success and anything else while in progress. Finished
		// requests leave loading before their callbacks run, and i-- compensates for the removal.
		for (int i = 0; i < loading.Count; i++) {
			int state = loading [i].Check ();
			LoadRequest re = loading [i];
			int type = getLoadType (re.fileType);
			if (state == 2) {
				if(!error_map.ContainsKey(re.url)){
					error_map[re.url] = 0;
				}
				error_map[re.url] += 1;
				setNextLoadTime (type);
				loading.RemoveAt (i);
				re.ErrorCallBack ();
				i--;
			} else if (state == 1) {
				setNextLoadTime (type);
				loading.RemoveAt (i);
				// Stored before CompleteCallBack so the callback can already fetch the result with
				// getResource.
				doWhenLoaded (re);
				re.CompleteCallBack ();
				i--;
			} else {
				re.ProcessCallBack ();
			}
		}
		// Runs after polling so slots freed this frame are refilled in the same frame.
		startLoad ();
		if (Time.realtimeSinceStartup - chectTime > 1f) {
			onCheckDispose ();
			MsgUtil.checkDispose();
		}
		checkUnload ();
		checkLoadAssetParamsComplete ();
	}

	public void clearResource(){
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// After a finish, groups T and U wait 0.05 s before the next start, as does B once isUpdateEnd
	/// is non-zero; the other groups may start at once.
	/// </summary>
	private void setNextLoadTime(int lt){
		if (lt == LOADER_TYPE_T || lt == LOADER_TYPE_U) {
			loadMark [lt] = Time.realtimeSinceStartup + 0.05f;
		}else if(lt == LOADER_TYPE_B){
			if(AutoUpdateManager.getInstance().isUpdateEnd == 0){
				loadMark [lt] = 0;
			}else{
				loadMark [lt] = Time.realtimeSinceStartup + 0.05f;
			}
		}else{
			loadMark [lt] = 0;
		}
	}
	
	private void doWhenLoaded (LoadRequest re)
	{
		// An older entry for the url is destroyed with false before the new result takes its
		// place.
		string url = re.url;
		LoadParam par = re.getResource ();
		if (asset_map.ContainsKey (url)) {
			asset_map[url].Destroy(false);
			asset_map.Remove(url);
		}
		asset_map [url] = par;
	}
	
	private void checkUnload ()
	{
		// Calls Resources.UnloadUnusedAssets at most once every 60 seconds.
		if (Time.realtimeSinceStartup < lastUnloadTime) {
			return;
		}
		lastUnloadTime = Time.realtimeSinceStartup + 60;
		Resources.UnloadUnusedAssets ();
	}
	
	public int onCheckDispose (bool delNoUse = false, List<int> checkTypes = null, bool removeAll = false)
	{
		// Asks each cached entry whether it may be disposed, optionally limited to the fileTypes
		// in checkTypes, and returns how many were destroyed; nothing happens while the time is
		// before startCheckTime.
		float nt = Time.realtimeSinceStartup;
		if (nt < startCheckTime) {
			return 0;
		}
		chectTime = nt;
		// Keys are collected first and removed afterwards, because removing from asset_map while
		// enumerating it would throw.
		List<string> dests = new List<string> ();
		foreach (KeyValuePair<string, LoadParam> pair in asset_map) {
			if (pair.Key == null || pair.Value == null) {
				continue;
			}
			bool b = pair.Value.checkDispose (delNoUse, removeAll);
			if (b) {
				if (checkTypes == null || checkTypes.IndexOf (pair.Value.fileType) != -1) {
					dests.Add (pair.Key);
				}
			}
		}
		int n = dests.Count;
		for (int i = 0; i < n; i++) {
			string url = dests [i];
			asset_map[url].Destroy(removeAll);
			asset_map.Remove(url);
		}
		return n;
	}
	
	public void showResList ()
	{
		foreach (KeyValuePair<string, LoadParam> pair in asset_map) {
			if (pair.Key == null || pair.Value == null) {
				continue;
			}
			LogManager.getInstance().showLog ("Res:" + pair.Key + "   " + pair.Key.Length);
		}
	}
	private void woriteToFile(List<string> mWriteTxt)
	{
		string mFileName = "F:/logs/outLog";
		string mFilePath;
		mFilePath =mFileName+((int)Time.realtimeSinceStartup).ToString()+ ".txt";
		if (mWriteTxt.Count > 0)
		{
			foreach (string _msg in mWriteTxt.ToArray())
			{
				using (StreamWriter sw = new StreamWriter(mFilePath, true, System.Text.Encoding.UTF8))
				{
					sw.WriteLine(_msg);
				}
				mWriteTxt.Remove(_msg);
			}
		}
	}
	public string getJsonParamStr (string url, string charge, bool removeNow = false)
	{
		// Borrows the entry, copies its text and returns the borrow at once; null when the url is
		// not cached or the entry is not a JsonLoadParam.
		string str = null;
		LoadParam lp = getResource (url, charge);
		if (lp != null && lp is JsonLoadParam) {
			str = (lp as JsonLoadParam).text;
			returnResource (url, charge, removeNow);
		}
		return str;
	}
	
	
	public LoadParam getResource (string url, string charge)
	{
		// getOut records the charge on the entry; pair it with returnResource using the same
		// charge, as getJsonParamStr does.
		if (!asset_map.ContainsKey (url)) {
			return null;
		}
		LoadParam lp = asset_map [url];
		lp.getOut (charge);
		return lp;
	}

	public LoadParam getResource (LoadRequest lr, string charge)
	{
		return getResource (lr.url, charge);
	}
	
	public bool hasResource (string url)
	{
		return asset_map.ContainsKey (url);
	}
	
	public bool hasResource (LoadRequest lr)
	{
		return hasResource (lr.url);
	}
	
	public void returnResource (string url, string charge, bool removeNow = false)
	{
		if (string.IsNullOrEmpty (url)) {
			return;
		}
		LoadParam lp = null;
		if (asset_map.TryGetValue (url, out lp)) {
			returnResource (lp, charge, removeNow);
		}
	}
	
	public void returnResource (LoadParam lp, string charge, bool removeNow = false)
	{
		// With removeNow the entry is destroyed at once if checkDispose(true, false) allows it,
		// instead of waiting for the next onCheckDispose pass.
		lp.returnTo (charge);
		if (removeNow && lp.checkDispose (true,false)) {
			asset_map.Remove (lp.url);
			lp.Destroy (false);
		}
	}

	public void returnResource (LoadParam lp, string charge, string modelStrm, GameObject go, bool removeNow = false)
	{
		(lp as U3dLoadParam).returnTo (charge, modelStrm, go);
		// Same as the overload above, but also passes modelStrm and go to returnTo; lp must be a
		// U3dLoadParam for the cast to work.
		if (removeNow && lp.checkDispose (true,false)) {
			asset_map.Remove (lp.url);
			lp.Destroy (false);
		}
	}
	
	//--------asset 异步相关-------
	List<LoadParam> loadAssetParams;
	
	[NoToLuaAttribute]
	public void addLoadAssetParam (LoadParam lp)
	{
		// Ignores null entries and those whose checkRes fails, creates the list on first use and
		// adds each entry only once.
		if (lp == null || !lp.checkRes ()) {
			return;
		}
		if(loadAssetParams == null){
			loadAssetParams = new List<LoadParam>();
			loadAssetParams.Add (lp);
			return;
		}
		if(loadAssetParams.IndexOf (lp) < 0){
				loadAssetParams.Add (lp);
		}
	}
	
	void checkLoadAssetParamsComplete ()
	{
		if (loadAssetParams == null) {
			return;
		}
		// Walks backwards so RemoveAt does not skip an entry; entries leave the list once
		// checkLoadAssetComplete is true.
		int n = loadAssetParams.Count;
		while (n > 0) {
			n--;
			if (loadAssetParams [n].checkLoadAssetComplete ()) {
				loadAssetParams.RemoveAt (n);
			}
		}
	}
	
	[NoToLuaAttribute]
	public bool hasLoadParamAsyn (LoadParam lp)
	{
		if (lp == null || loadAssetParams == null) {
			return false;
		}
		return loadAssetParams.IndexOf (lp) > -1;
	}
	float startCheckTime = 0;
	
	[NoToLuaAttribute]
	public void LoadImg (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 2, float keepTime = 5, bool timestamp = false, bool isReal = false)
	{
		// Each wrapper fixes the file type and its defaults; images use type 1 (group T, two at a
		// time) with keepTime 5.
		Load (1, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadMap (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 200, float keepTime = 60, bool timestamp = false)
	{
		Load (11, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, false, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadTxt (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, bool isReal = false, bool timestamp = false)
	{
		// Text, Lua, json, file list, mpt, background and font loads pass keepTime 0.
		Load (3, url, completeFun, customParam, priority, errorFunc, proFunc, 0, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadLua (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, bool isReal = false, bool timestamp = false)
	{
		Load (4, url, completeFun, customParam, priority, errorFunc, proFunc, 0, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadSceneUnity3d (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 50, float keepTime = 60, bool isReal = false, bool timestamp = false)
	{
		// Scenes use type 2, the only type in group U, so only one scene loads at a time.
		Load (2, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadShader (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, float keepTime = 60, bool isReal = false, bool timestamp = false)
	{
		// Types 15 and 16 are not listed in getLoadType and run in group N.
		Load (15, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadMats (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, float keepTime = 60, bool isReal = false, bool timestamp = false)
	{
		Load (16, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadModuleResource (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 2, float keepTime = 60, bool timestamp = false)
	{
		Load (6, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, false, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadJson (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, bool timestamp = false, int errMaxNum = 3)
	{
		// Json and file list loads force isReal to true.
		Load (5, url, completeFun, customParam, priority, errorFunc, proFunc, 0, true, timestamp, errMaxNum);
	}
	[NoToLuaAttribute]
	public void LoadFileList (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, bool timestamp = false)
	{
		Load (12, url, completeFun, customParam, priority, errorFunc, proFunc, 0, true, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadMpt (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 300, bool isReal = false, bool timestamp = false)
	{
		Load (10, url, completeFun, customParam, priority, errorFunc, proFunc, 0, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadBackGround (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 0, bool timestamp = false, int errMaxNum = -1)
	{
		// Background loads use type 9 (group B) at priority 0, so they sort behind
		// positive-priority work, and errMaxNum -1 keeps failures from ever blocking them.
		Load (9, url, completeFun, customParam, priority, errorFunc, proFunc, 0, false, timestamp, errMaxNum);
	}

	[NoToLuaAttribute]
	public void LoadAudio (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 2, bool timestamp = false)
	{
		Load (7, url, completeFun, customParam, priority, errorFunc, proFunc,30, false, timestamp);
	}
	
	[NoToLuaAttribute]
	public void LoadFont (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 400, bool timestamp = false, bool isReal = false)
	{
		Load (8, url, completeFun, customParam, priority, errorFunc, proFunc, 0, isReal, timestamp);
	}
	
	[NoToLuaAttribute]
	public bool LoadVideo (string url, DownCompleteDelegate completeFun, object customParam = null, ErrorDelegate errorFunc = null, ProcessDelegate proFunc = null, int priority = 2, bool timestamp = false, bool isReal = false, float keepTime = 20f)
	{
		// The only wrapper that returns Load's result.
		return Load (18, url, completeFun, customParam, priority, errorFunc, proFunc, keepTime, isReal, timestamp);
	}
}
