/*
 * Loads an asset bundle holding a UI atlas in stages and pulls the UIAtlas component out of it.
 * _decodeRes starts one of two loads. If the download handler already delivered a bundle, it
 * starts loading that bundle's assets. Otherwise it builds a bundle from the raw bytes, decrypting
 * them first when the URL calls for it. initByBytes starts that same build from bytes already in
 * hand. The isDone getter must be polled repeatedly: each poll moves a finished bundle build on to
 * asset loading, then passes the loaded assets to initAtlas.
 */
using UnityEngine.Networking;
using UnityEngine;

///<summary>
///ui图集加载参数
///</summary>
public class AtlasLoadParam : LoadParam
{
    ///<summary>
    ///组件对象
    ///</summary>
    private UIAtlas _uiatlas;

    private AssetBundle _ab;

    ///<summary>
    ///decodeRes
    ///</summary>
    protected override void _decodeRes(UnityWebRequest wwwObj)
    {
        // A bundle download handler yields the bundle directly, so only the asset load is started;
        // if that bundle is null nothing is pending and isDone reports true at once.
        if (wwwObj.downloadHandler is DownloadHandlerAssetBundle)
        {
            _ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            if (_ab != null)
            {
                _abr = _ab.LoadAllAssetsAsync();
            }
        }
        else
        {
            //首先获取数据
            byte[] bytes = wwwObj.downloadHandler.data;
            //是否加密ab
            if (UrlManager.isEncryptUrl(wwwObj.url))
            {
                // The decrypted bytes are also saved through UnpackFileManager before the bundle
                // is built from them.
                bytes = UrlManager.ResDecryptEx(bytes, url);
                UnpackFileManager.getInstance().saveEncryptResToSd(bytes, url);
            }
            _abcr = AssetBundle.LoadFromMemoryAsync(bytes);
        }
    }

    ///<summary>
    ///根据nd的字节数据初始化对象
    ///</summary>
    public override void initByBytes(byte[] bytes)
    {
        base.initByBytes(bytes);
        _abcr = AssetBundle.LoadFromMemoryAsync(bytes);
    }

    private void initAtlas(UnityEngine.Object[] data)
    {
        if (data == null)
        {
            return;
        }
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] is GameObject)
            {
                // Only the first GameObject is used; if the assets hold none, the atlas field
                // keeps its current value.
                _uiatlas = (data[i] as GameObject).GetComponent<UIAtlas>();
                // 后边的有场景里的ab预设，抛弃
                return;
            }
        }
    }

    ///<summary>
    ///销毁
    ///</summary>
    public override void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        if (_ab != null)
        {
            // Unload(true) also unloads assets already loaded from the bundle, not just the
            // bundle's own data.
            _ab.Unload(true);
            _ab = null;
        }
        if (_uiatlas != null)
        {
            GameObject.Destroy(_uiatlas);
            _uiatlas = null;
        }
    }

    ///<summary>
    ///是否存在资源
    ///</summary>
    public override bool checkRes()
    {
        return _ab != null || _uiatlas != null;
    }

    public UIAtlas uiatlas
    {
        get
        {
            return _uiatlas;
        }
    }

    ///<summary>
    ///是否完成
    ///</summary>
    public override bool isDone
    {
        get
        {
            // Stage one: once bundle creation finishes, the asset load starts and the request is
            // dropped, but this poll still returns false, so completion always takes at least one
            // more poll.
            if (_abcr != null)
            {
                if (_abcr.isDone)
                {
                    _ab = _abcr.assetBundle;
                    if (_ab != null)
                    {
                        _abr = _ab.LoadAllAssetsAsync();
                    }
                    _abcr = null;
                }
                return false;
            }
            if (_abr != null)
            {
                if (_abr.isDone)
                {
                    initAtlas(_abr.allAssets);
                    _abr = null;
                    return true;
                }
                return false;
            }
            // Nothing is pending; this is also reached when bundle creation returned null, leaving
            // the atlas null and checkRes false.
            return true;
        }
    }
}
