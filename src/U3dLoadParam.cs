/*
 * Holds one loaded asset bundle and hands out GameObjects and other assets from it by name. The
 * bundle comes from a download handler, or from bytes whose async load isDone turns into the
 * bundle. Each name has a U3dLoadStruct holding its prefab, any pending request, a pool of
 * returned instances and a count of hand-outs. The callback form of getGameObject queues callbacks
 * and registers with LoadManager; checkLoadAssetComplete finishes requests and runs them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
public class U3dLoadParam : LoadParam {
	private AssetBundle ab;
	/// <summary>
	/// Cache for getObject, created on first use; it holds null results too.
	/// </summary>
	private Dictionary<string, Object> listObj;
	private Dictionary<string, U3dLoadStruct> list;
	private List<U3dLoadStruct> loadAssetList;
	/// <summary>
	/// Pending callbacks per model name; each list stays in the map after it empties.
	/// </summary>
	private Dictionary<string, List<LoadAssetCallBackStruct>> loadAssetCallBackList;
	public U3dLoadParam() : base(){
		loadAssetList = new List<U3dLoadStruct>();
		loadAssetCallBackList = new Dictionary<string, List<LoadAssetCallBackStruct>>();
		list = new Dictionary<string, U3dLoadStruct>();
	}

	override protected void _decodeRes(UnityWebRequest wwwObj) {
		if(wwwObj.downloadHandler is DownloadHandlerAssetBundle){
			ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
		}else{
			byte[] data = wwwObj.downloadHandler.data;
			if(UrlManager.isEncryptUrl(wwwObj.url)){
				data = UrlManager.ResDecryptEx(data,url);
				UnpackFileManager.getInstance().saveEncryptResToSd(data,url);
			}
			//这样处理主要是为了保证一定走到（通过中，进度<100 不当做下载完成呑掉）
			_abcr = AssetBundle.LoadFromMemoryAsync(data);
		}
	}

	override public void initByBytes(byte[] bytes) {
		base.initByBytes (bytes);
		_abcr = AssetBundle.LoadFromMemoryAsync(bytes);
	}

	/// <summary>
	/// Pooled instances are destroyed first, then prefabs and cached assets (asset destruction
	/// allowed), then the bundle with its objects, and finally the base. Queued callbacks are
	/// dropped without running. Every field is nulled, so the object must not be used afterward.
	/// </summary>
	override public void Destroy(bool removeAll = false) {
		if(list != null) {
			if(list.Count > 0){
				foreach(KeyValuePair<string, U3dLoadStruct> pair in list){
					List<GameObject> li = pair.Value.list;

					if(li != null) {
						for(int i = 0; i < li.Count; ++i) {
							if(null != li[i])Object.Destroy(li[i]);
						}
						li.Clear();
					}

					Object.DestroyImmediate(pair.Value.prefab, true);
				}
				list.Clear();
			}
			list = null;
		}

		if(listObj != null) {
			if(listObj.Count > 0){
				foreach(KeyValuePair<string, Object> pair in listObj){
					if(null != pair.Value)Object.DestroyImmediate(pair.Value, true);
				}
				listObj.Clear();
			}
			listObj = null;
		}

		if(loadAssetCallBackList != null){
			if(loadAssetCallBackList.Count > 0){
				foreach(KeyValuePair<string,List<LoadAssetCallBackStruct>> pair in loadAssetCallBackList){
					if(pair.Value != null){
						pair.Value.Clear();
					}
				}
				loadAssetCallBackList.Clear();
			}
			loadAssetCallBackList = null;
		}
		if(loadAssetList != null){
			loadAssetList.Clear();
			loadAssetList = null;
		}
		if(ab != null){
			ab.Unload(true);
			ab = null;
		}
		base.Destroy(removeAll);
	}

	/// <summary>
	/// Walks the pending list backward so RemoveAt does not skip entries, and returns true once
	/// nothing is pending.
	/// </summary>
	override public bool checkLoadAssetComplete(){
		if(loadAssetList != null){
			U3dLoadStruct lpr = null;
			int i = loadAssetList.Count;
			while(i > 0){
				i --;
				lpr = loadAssetList[i];
				// abr is null when the synchronous getGameObject has already set prefab, because
				// the prefab setter clears abr; that prefab is kept.
				if(lpr.abr == null || lpr.abr.isDone){
					loadAssetList.RemoveAt(i);
					lpr.prefab = (GameObject)((lpr.abr == null)?lpr.prefab:lpr.abr.asset as GameObject) ;

					loadAssetComplete(lpr);
				}
			}
			return loadAssetList.Count <= 0;
		}
		return true;
	}

	private void loadAssetComplete(U3dLoadStruct uls){
		// Removing a failed entry lets a later request start a fresh load for that name.
		if(null == uls.prefab){
			Debug.LogError("no " + uls.modelName + " in " + url);
			list.Remove(uls.modelName);
		}

		List<LoadAssetCallBackStruct> fun = null;
		if(loadAssetCallBackList.TryGetValue(uls.modelName,out fun)){
			// Callbacks run from the end of the list, so the last one registered is called first.
			int i = fun.Count;
			while(i > 0){
				i --;
				LoadAssetCallBackStruct f = fun[i];
				fun.RemoveAt(i);
				if(null != uls.prefab){
					if(f.bInstantiate){
						GameObject _temp = (GameObject)Object.Instantiate(uls.prefab);
						uls.instanceNum++;
						_temp.name = uls.modelName;
						if(f.fun != null)f.fun(_temp,f.param);
					}else{
						uls.instanceNum++;
						if(f.fun != null)f.fun(uls.prefab,f.param);
					}
				}else{
					if(f.fun != null)f.fun(null,f.param);
				}
			}
		}
	}

	override public bool checkRes() {
		return null != ab;
	}

	/// <summary>
	/// Refuses disposal while LoadManager still holds this param for an async load.
	/// </summary>
	override public bool checkDispose(bool checkNoUse = false, bool removeAll = false) {
		if(LoadManager.getInstance().hasLoadParamAsyn(this))
			return false;

		return base.checkDispose(checkNoUse, removeAll);
	}

	/*
	 * callFun:当前加载函数Modal加载完成回调
	 * param:回调参数
	 * limitNum:限制实例化个数
	 * 
	 */
	public void getGameObject(string modelName,AssetLoadAsyncCallBack callFun,object param = null,int limitNum = -1,bool bInstantiate = true){
		// The callback gets null when the bundle is not loaded, the name is empty, or the limit is
		// reached with no pooled instance. For example, limitNum 3 with instanceNum 3 gives null,
		// while -1 means no limit.
		if(null == ab || string.IsNullOrEmpty(modelName)){
			if(callFun != null){
				callFun(null,param);
			}
			return;
		}

		U3dLoadStruct ls = getStruct(modelName);
		//clone GameObject
		if(bInstantiate){
			List<GameObject> li = ls.list;
			// A pooled instance is reused without changing instanceNum, since returnTo keeps it
			// counted; destroyed entries are skipped.
			while(li.Count > 0) {
				GameObject go = li[0];
				li.RemoveAt(0);
				if(null != go) {
					go.SetActive(true);
					Animator ani = go.GetComponent<Animator>();
					if(ani != null)ani.enabled = true;

					if(callFun != null){
						callFun(go,param);
					}
					return;
				}
			}
		}

		//其他情况
		if(limitNum == -1 || ls.instanceNum < limitNum) {
			if(ls.prefab == null) {
				if(ls.abr == null) {
					// Exceptions are swallowed, and a null request is treated as a missing asset,
					// which also drops the entry from list.
					try {
						ls.abr = ab.LoadAssetAsync(modelName, typeof(GameObject));
					} catch {}

					if(null == ls.abr) {
						list.Remove(modelName);
						Debug.LogError("no " + modelName + " in " + url);
						if(null!=callFun){
							callFun(null,param);
						}
						return;
					}else{
						// Only the first request for a name starts a load; later requests just add
						// callbacks because abr is non-null by then.
						loadAssetList.Add(ls);
						LoadManager.getInstance().addLoadAssetParam(this);
					}
				}

				List<LoadAssetCallBackStruct> fun = null;
				if(!loadAssetCallBackList.TryGetValue(modelName, out fun)) {
					fun = new List<LoadAssetCallBackStruct>();
					loadAssetCallBackList.Add(modelName, fun);
					LoadAssetCallBackStruct lacbs = new LoadAssetCallBackStruct();
					lacbs.bInstantiate = bInstantiate;
					lacbs.fun = callFun;
					lacbs.param = param;
					fun.Add(lacbs);
				}else{
					for(int i = 0; i < fun.Count; i++){
						LoadAssetCallBackStruct f = fun[i];
						// A callback already queued with the same delegate and bInstantiate only
						// has its param replaced, so it fires once.
						if(f.fun == callFun && f.bInstantiate == bInstantiate) {
							f.param = param;
							fun[i] = f;
							return;
						}
					}
					LoadAssetCallBackStruct lacbs = new LoadAssetCallBackStruct();
					lacbs.bInstantiate = bInstantiate;
					lacbs.fun = callFun;
					lacbs.param = param;
					fun.Add(lacbs);
				}
			}else{
				if(bInstantiate){
					GameObject _temp = (GameObject)Object.Instantiate(ls.prefab);
					ls.instanceNum++;
					_temp.name = modelName;
					if(callFun != null){
						callFun(_temp,param);
					}
				}else{
					ls.instanceNum++;
					if(callFun != null){
						callFun(ls.prefab,param);
					}
				}
			}
		}else{
			if(callFun != null){
				callFun(null,param);
			}
		}
	}

	/// <summary>
	/// Loads the prefab synchronously when needed. Setting prefab clears any pending abr, so
	/// checkLoadAssetComplete then completes that entry with this result. A failed load keeps the
	/// entry in list.
	/// </summary>
	public GameObject getGameObject(string modelName, int limitNum = -1,bool bInstantiate = true){
		if(null == ab || string.IsNullOrEmpty(modelName))
			return null;
		
		U3dLoadStruct ls = getStruct(modelName);
		//clone GameObject
		if(bInstantiate){
			List<GameObject> li = ls.list;
			while(li.Count > 0) {
				GameObject go = li[0];
				li.RemoveAt(0);
				if(null != go) {
					go.SetActive(true);
					Animator ani = go.GetComponent<Animator>();
					if(ani != null)ani.enabled = true;

					return go;
				}
			}
		}

		//其他情况
		if(limitNum == -1 || ls.instanceNum < limitNum) {
			if(ls.prefab == null) {
				try {
					ls.prefab = ab.LoadAsset(modelName, typeof(GameObject)) as GameObject;
				} catch {}

				if(null == ls.prefab) {
					Debug.LogError("no " + modelName + " in " + url);

					return null;
				}
			}

			if(bInstantiate){
				GameObject _temp = (GameObject)Object.Instantiate(ls.prefab);
				ls.instanceNum++;
				_temp.name = modelName;
				return _temp;
			}else{
				ls.instanceNum++;
				return ls.prefab;
			}
		}
		return null;
	}

	public Object getObject(string name){
		if(ab == null)return null;
		if(listObj == null)listObj = new Dictionary<string,UnityEngine.Object>();
		Object resObj = null;
		//自己缓存
		if(!listObj.TryGetValue(name, out resObj)){
			resObj = ab.LoadAsset(name, typeof(Object));
			listObj.Add(name,resObj);
		}
		return resObj;
	}

	public void returnTo(string str,string modelName, GameObject go){
		returnTo(str);

		U3dLoadStruct ls = getStruct(modelName, false);
		if(null == ls)return;

		if(null != go) {
			// At most 5 instances are pooled: a sixth returned object is destroyed and uncounted,
			// while pooled ones stay counted. A null object only decrements the count.
			if(ls.list.Count < 5) {
				go.transform.parent = ContainerUtil.getConainer("pool").transform;
				go.SetActive(false);
				ls.list.Add(go);
			}else{
				Object.Destroy(go);
				ls.instanceNum--;
			}
		}else{
			ls.instanceNum--;
		}
	}

	/// <summary>
	/// Removes only the first entry with this delegate, whatever its bInstantiate value.
	/// </summary>
	public void removeLoadAssetCallFun(string modelName, AssetLoadAsyncCallBack fun){
		if(string.IsNullOrEmpty(modelName))
			return;

		List<LoadAssetCallBackStruct> list = null;
		if(loadAssetCallBackList.TryGetValue(modelName,out list)){
			int len = list.Count;
			for(int i = 0;i < len;i++){
				if(list[i].fun == fun){
					list.RemoveAt(i);
					break;
				}
			}
		}
	}

	private U3dLoadStruct getStruct(string name, bool bNew = true) {
		U3dLoadStruct ls = null;
		// The non-short-circuit & makes TryGetValue run even when bNew is false, so an existing
		// entry is still returned; a missing one yields null unless bNew is true.
		if(!list.TryGetValue(name, out ls) & bNew) {
			ls = new U3dLoadStruct();
			ls.list = new List<GameObject>();
			ls.modelName = name;
			list.Add(name, ls);
		}

		return ls;
	}

	/// <summary>
	/// Only the byte paths set _abcr. On the first poll after it finishes it becomes the bundle and
	/// this still returns false; the next poll returns true.
	/// </summary>
	public override bool isDone {
		get {
			if(_abcr != null) {
				if (_abcr.isDone){
					ab = _abcr.assetBundle;
					_abcr = null;
				}
				return false;
			}
			return true;
		}
	}
}

public class U3dLoadStruct {
	public string		modelName;
	public AssetBundleRequest abr;
	private GameObject	_prefab;
	/// <summary>
	/// Assigning prefab clears abr, which marks any pending async load as settled for
	/// checkLoadAssetComplete.
	/// </summary>
	public GameObject	prefab {
		get{return _prefab;}
		set{
			_prefab = value;
			abr = null;
		}
	}
	public List<GameObject> list;
	public int			instanceNum;		//现在副本的数量
}
