/*
 * Boots the game from a Unity coroutine. It prepares resource keys and the scene, then reads an
 * SDK configuration text file from the packaged files. It sets package and platform flags, sets up
 * server and SDK state, and adds GameEnter to hand control on. A separate method parses a JSON
 * string and copies recognized keys into server, platform, URL and pack-file settings.
 */
using UnityEngine;
using System.Collections;
using System;

public class CodeUpdate : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
        UrlManager.ReadResKey();
        UrlManager.initFixKeyStr();

        BuildSceneUtil.buildScene();
       
        string sdkconfigPath = UrlManager.GetInlayFilePath("sdkConfig.txt");
        UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get(sdkconfigPath);
        // The coroutine waits here until the request finishes, so the flags and server setup below
        // run only after the SDK config read has succeeded or failed.
        yield return www.SendWebRequest();
        // On failure SdkConfig keeps whatever value it already had, and the log below prints that
        // value.
        if (www.isDone && www.error == null)
        {
            SDKInterface.SdkConfig = www.downloadHandler.text;
        }
        Debug.Log("sdkconfigPath:"+ sdkconfigPath + ",SDKInterface.SdkConfig" + SDKInterface.SdkConfig);

        SceneData.isMiniPackage = true;
        SceneData.isConfigUnPack = true;
        SceneData.isLuaUnPack = true;
        CommonUtil.isGooglePlatform64 = true;


        ServerConfig.initLocalTest();
        SDKPlatform.Init();
        ServerConfig.resetServer();
        // GameEnter is added last, after every static setting above has been assigned.
        gameObject.AddComponent<GameEnter>();
    }

    void initLocalConfig(string str) 
    {
        // Empty input, or text that does not deserialize to a JSON object, leaves every setting
        // unchanged.
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        var jsonData = MiniJSON.Json.Deserialize(str) as System.Collections.Generic.Dictionary<string, System.Object>;
        if (jsonData == null)
        {
            return;
        }
        System.Object obj = null;
        if (jsonData.TryGetValue("centerUrl", out obj))
        {
            ServerConfig.center_server = obj.ToString();
        }
        if (jsonData.TryGetValue("cdnUrl", out obj))
        {
            ServerConfig.cdn_server = obj.ToString();
        }
        if (jsonData.TryGetValue("channel", out obj))
        {
            ServerConfig.channel = obj.ToString();
        }
        if (jsonData.TryGetValue("market", out obj))
        {
            // int.Parse throws if market is not an integer string, so the keys after it are never
            // read.
            ServerConfig.market = int.Parse(obj.ToString());
        }
        if (jsonData.TryGetValue("platform", out obj))
        {
            // The platform name is matched to SDKPlatformType ignoring case, and Enum.Parse throws
            // on a name it does not know.
            SDKPlatform.CUR_PLATFORM = (SDKPlatformType)Enum.Parse(typeof(SDKPlatformType), obj.ToString(), true);
        }
        if (jsonData.TryGetValue("fixHttp", out obj))
        {
            UrlManager.FIX_HTTP = obj.ToString();
        }
        if (jsonData.TryGetValue("packFile", out obj))
        {
            GameEnter.PACK_FILE = obj.ToString();
        }

        Debug.Log(string.Format("\n center_server = {0} \n cdn_server = {1} \n channel = {2} \n market = {3} \n platform = {4} \n fixHttp = {5} \n packFile = {6}",
            ServerConfig.center_server, ServerConfig.cdn_server, ServerConfig.channel,ServerConfig.market,SDKPlatform.CUR_PLATFORM, UrlManager.FIX_HTTP, GameEnter.PACK_FILE));
    }
}
