/*
 * Turns a downloaded or in-memory asset bundle into an AudioClip. The byte entry points start an
 * async bundle creation, while a bundle download handler skips straight to an async load of all
 * its assets. The isDone getter is polled to move through these two stages, and it ends by calling
 * initAudio to pick out the clip. checkRes reports success only when both the bundle and the clip
 * exist. Destroy unloads the bundle together with its loaded objects and destroys the clip.
 */
using UnityEngine;
using UnityEngine.Networking;



public class AudioLoadParam : LoadParam
{
    AssetBundle _ab = null;
    AudioClip _audioClip = null;
    
    /// <summary>
    /// A bundle download handler already holds a bundle, so only asset loading is started here. For
    /// any other handler the raw bytes go through the memory path, which isDone later finishes.
    /// </summary>
    protected override void _decodeRes(UnityWebRequest wwwObj)
    {
        if(wwwObj.downloadHandler as DownloadHandlerAssetBundle!=null)
        {
            _ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            if (_ab != null)
            {
                _abr = _ab.LoadAllAssetsAsync();
            }
        }
        else
        {
            byte[] resData = wwwObj.downloadHandler.data;
            // For encrypted URLs the bytes are decrypted first. The decrypted bytes are what get
            // passed to saveEncryptResToSd and then to LoadFromMemoryAsync.
            if (UrlManager.isEncryptUrl(wwwObj.url))
            {
                resData = UrlManager.ResDecryptEx(resData, this.url);
                UnpackFileManager.getInstance().saveEncryptResToSd(resData, this.url);
            }
            _abcr = AssetBundle.LoadFromMemoryAsync(resData);
        }
    }
    public override void initByBytes(byte[] bytes)
    {
        base.initByBytes(bytes);
        _abcr = AssetBundle.LoadFromMemoryAsync(bytes);
    }
    /// <summary>
    /// Scans the assets in order and stops at the first usable clip. That clip is either an
    /// AudioClip itself or the clip of an AudioSource on a GameObject. GameObjects with no
    /// AudioSource, or with a null clip, are passed over.
    /// </summary>
    void initAudio(Object[] data)
    {
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] as AudioClip != null)
                {
                    _audioClip = data[i] as AudioClip;
                    
                }
                else if (data[i] as GameObject != null)
                {
                    AudioSource source = (data[i] as GameObject).GetComponent<AudioSource>();
                    if (source != null)
                        _audioClip = source.clip;
                }
                if (_audioClip != null)
                    break;
            }
        }
    }

    override public void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        if (_ab != null)
        {
            // Unload(true) also destroys the objects loaded from this bundle, not just the bundle
            // itself.
            _ab.Unload(true);
            _ab = null;
        }
        if (_audioClip != null)
        {
            GameObject.Destroy(_audioClip);
            _audioClip = null;
        }
    }

    // 检测资源是否正确
    public override bool checkRes()
    {
        return _ab != null && _audioClip != null;
    }

    public AudioClip audioClip{get{return _audioClip;}}

    // 检查是否加载完成
    public override bool isDone
    {
        // Must be polled repeatedly. The poll that sees bundle creation finish starts asset
        // loading and still returns false. A later poll that sees loading finish extracts the clip
        // and returns true. With nothing pending it returns true at once.
        get
        {
            //1.2版本AssetBundle.CreateFromFile 已经不能加载lz4压缩图集，但原资源都是lz4了，所以还是要从Memory加载
            if (_abcr != null)
            {
                // <创建AB
                if ( _abcr.isDone)
                {
                    _ab = _abcr.assetBundle;
                    if (_ab != null)
                    {
                        _abr = _ab.LoadAllAssetsAsync();
                    }
                    // _abcr is cleared even when the bundle came back null. The next poll then
                    // finds both requests null and returns true, and checkRes later reports false.
                    _abcr = null;
                }
                return false;
            }
            if (_abr != null)
            {
                if ( _abr.isDone)
                {
                    initAudio(_abr.allAssets);
                    _abr = null;
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
