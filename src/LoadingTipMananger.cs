/*
 * Lazily created singleton whose init asks LoadManager to load the "loadingTips" config, with
 * onTipsLoaded registered as the completion callback.
 */
using UnityEngine;

public class LoadingTipMananger
{
    private static LoadingTipMananger _instance;
    public static LoadingTipMananger getInstance()
    {
        if (_instance==null)
        {
            _instance = new LoadingTipMananger();
        }
        return _instance;
    }

    bool _isInit = false;
    public bool isInit()
    {
        return _isInit;
    }

    public void init()
    {
        LoadManager.getInstance().Load(13, UrlManager.GetConfigPath("loadingTips"), onTipsLoaded, "first", 50);
    }

    private void onTipsLoaded(LoadRequest lr, object obj)
    {

    }
}
