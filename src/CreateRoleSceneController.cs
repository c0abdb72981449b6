/*
 * Loads the additive "chuangjue" scene through a lazily created singleton. LoadManager downloads
 * it while the loading screen shows progress, then SceneManager loads it asynchronously. A frame
 * timer polls that load and activates the scene only once it is done and at least two seconds have
 * passed since LoadScene began. checkLoadComplete then starts the music and calls the Lua callback
 * once with its table, and a later LoadScene after completion calls back at once. dispose unloads
 * the scene, returns resources and resets the flags; DestoryCreateRoleScene also drops the
 * singleton.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;
public class CreateRoleSceneController
{
	// 单例
	private static CreateRoleSceneController instance = null;
	public static string createRoleSceneName = "chuangjue";
	private GameObject avatar = null;
	private LoadParam curParamScene = null;
	private U3dLoadParam curParamEff = null;
	private AsyncOperation async = null, ao = null;
	private LuaTable table = null;
	private LuaFunction doneFun = null;

	private string urlScene;

	private float starLoadTime = 0f;
	private bool isLoadComplete = false;
	private bool isInitScene = false;


	public static CreateRoleSceneController getInstance()
	{
		if (instance == null)
		{
			instance = new CreateRoleSceneController();
		}
		return instance;
	}

	// params table 表  和 方法
	public void LoadScene(LuaTable lt, LuaFunction fun)
	{
		table = lt;
		doneFun = fun;
		// The scene is already active from an earlier load, so the callback runs straight away
		// without loading again.
		if (isLoadComplete)
		{
			checkLoadComplete(true);
			return;
		}
		isInitScene = false;	
		starLoadTime = Time.realtimeSinceStartup;
		urlScene = UrlManager.fixFileSuffix("/images/loading/res/" + createRoleSceneName);

		// The loading text id differs on Apple platforms; the progress and complete handlers
		// repeat the same choice.
		int resId = CommonUtil.isApplePlatform ? 105035 : 105032;
		MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(200, 200, LanUtil.getValue(resId))));

		LoadManager.getInstance().LoadSceneUnity3d(urlScene, OnLoadCreateRoleSceneComplete, null,OnLoadCreateRoleSceneError, OnProcessLoad);
	}	
	private void OnProcessLoad(LoadRequest lr, float processValue)	
	{
        int resId = 105032;
        if (CommonUtil.isApplePlatform)
            resId = 105035;
		// Progress maps onto 5 to 48: a processValue of 0.5 gives 5 + (int)21.5 = 26.
		MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(100, 5 + (int)(43 * processValue), LanUtil.getValue(resId))));
	}
	private void OnLoadCreateRoleSceneError(LoadRequest request)
	{
		string str2 = "OnLoadCreateRoleSceneError error ";
		if (request != null && request.wwwObj != null)
		{
			if (request.isTimeOut)
			{
				str2 = str2 + ", is time out ,";
			}
			str2 = str2 + request.wwwObj.error;
		}
		Debug.LogError(str2);
	}
	private void OnLoadCreateRoleSceneComplete(LoadRequest lr, System.Object paramObj)
	{
		// The downloaded resource is kept so that dispose can return it under the same "Scene"
		// key.
		curParamScene = LoadManager.getInstance().getResource(lr, "Scene");
		async = SceneManager.LoadSceneAsync(createRoleSceneName, LoadSceneMode.Additive);
		// This repeating check removes itself once the scene is ready, and dispose removes it as
		// well.
		FrameTimerManager.getInstance().add("CreateRoleSceneLoad", 0.01f, OnLoadCreateRoleSceneFrame, -1);

        int resId = 105032;
        if (CommonUtil.isApplePlatform)
            resId = 105035;
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, LoadingScreenData.getData(200, 200, LanUtil.getValue(resId))));
	}


	private void OnLoadCreateRoleSceneFrame(float deltaTime = 0f)
	{		
		// Activation waits for both the async load and a two-second minimum from starLoadTime; a
		// load finished after 0.8 s is held until 2 s.
		if (async != null && async.isDone && (Time.realtimeSinceStartup - starLoadTime) >= 2)
		{
			SceneManager.SetActiveScene(SceneManager.GetSceneByName(createRoleSceneName));
			isInitScene = true;
			checkLoadComplete();
			FrameTimerManager.getInstance().removeCallback(OnLoadCreateRoleSceneFrame);
		}
	}


	private void checkLoadComplete(bool bResetMuise = true)
	{
		if (isInitScene)
		{
			if (bResetMuise)
				AudioManager.play("chuangjuebgm");			
			isLoadComplete = true;
			// The callback and table are cleared after one call, so a repeated completion does not
			// call Lua twice.
			if (table != null && doneFun != null)
			{
				doneFun.Call(table);
				table = null;
				doneFun = null;
			}
		}
	}

	public void dispose()
	{
		if (curParamEff != null)
		{
			LoadManager.getInstance().returnResource(curParamEff, createRoleSceneName);
			curParamEff = null;
		}
		if (null != avatar)
		{
			avatar.transform.parent = null;
			EffectUitl.disposeMaterial(avatar.transform);
			UnityEngine.GameObject.Destroy(avatar);
			avatar = null;
		}
		// Any exception from the unload is swallowed so the resource returns and flag resets below
		// still run; a null result stops the dispose poll on its first tick.
		try
		{
			ao = SceneManager.UnloadSceneAsync(createRoleSceneName);
			FrameTimerManager.getInstance().add("ll", 0.01f, onCheckSceneDispose, -1);
		}
		catch { }
		if (urlScene != null)
		{
			LoadManager.getInstance().removeLoad(urlScene, OnLoadCreateRoleSceneComplete);
			urlScene = null;
		}
		if (curParamScene != null)
		{
			LoadManager.getInstance().returnResource(curParamScene, "Scene");
			curParamScene = null;
		}
		async = null;
		isLoadComplete = false;
		isInitScene = false;
		curParamScene = null;
		FrameTimerManager.getInstance().removeCallback(OnLoadCreateRoleSceneFrame);
		AudioManager.stopLogin("chuangjuebgm");
    }
	private void onCheckSceneDispose(float dt)
	{
		// A null operation ends polling silently; otherwise DISPOSE_SCENE_DONE is sent once, when
		// the unload finishes.
		if (ao == null)
		{
			FrameTimerManager.getInstance().removeCallback(onCheckSceneDispose);
			return;
		}
		if (ao.isDone)
		{
            MsgUtil.callFunc("DISPOSE_SCENE_DONE");
			FrameTimerManager.getInstance().removeCallback(onCheckSceneDispose);
			ao = null;
		}
	}

	public static void DestoryCreateRoleScene()
	{
		if (instance != null)
		{
			instance.dispose();
			instance = null;
		}
	}
}
