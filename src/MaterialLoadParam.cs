/*
 * Loads an asset bundle of materials from a web download, from decrypted encrypted bytes or from
 * raw bytes, and hands out materials from it by name. Decoding starts an async bundle load, isDone
 * polls it and stores the finished bundle, and only then can getMaterial read from it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;


public class MaterialLoadParam : LoadParam
{
    private AssetBundle ab = null;
    /// <summary>
    /// Cache of materials by name, filled on demand by getMaterial.
    /// </summary>
    private Dictionary<string, Material> mats = null;

    public MaterialLoadParam() : base()
    {
        this.mats = new Dictionary<string, Material>();
    }

    protected override void _decodeRes(UnityWebRequest wwwObj)
    {
        if(wwwObj.downloadHandler is DownloadHandlerAssetBundle)
        {
            this.ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            if(this.ab != null)
            {
                this._abr = this.ab.LoadAllAssetsAsync();
            }
        }
        else
        {
            byte[] data = wwwObj.downloadHandler.data;
            if (UrlManager.isEncryptUrl(wwwObj.url))
            {
                // Encrypted downloads are decrypted using this.url before the bundle is built from
                // them.
                data = UrlManager.ResDecryptEx(data, this.url);
                UnpackFileManager.getInstance().saveEncryptResToSd(data, this.url);
            }
            this._abcr = AssetBundle.LoadFromMemoryAsync(data);
        }
    }

    public override void initByBytes(byte[] bytes)
    {
        base.initByBytes(bytes);        
        this._abcr = AssetBundle.LoadFromMemoryAsync(bytes);
    }

    public override bool checkDispose(bool checkNoUse = false, bool removeAll = false)
    {
        // Always false, so this param never reports itself ready for disposal.
        return false;
    }

    public override bool checkRes()
    {
        return this.ab != null;
    }

    public Material getMaterial(string str)
    {
        Material mat = null;
        if(!this.mats.TryGetValue(str, out mat))
        {
            // On a cache miss the bundle must already be set; names it lacks return null and are
            // not cached, so later calls look again.
            mat = this.ab.LoadAsset(str, typeof(Material)) as Material;
            if(mat == null)
            {
                return null;
            }
            this.mats.Add(str, mat);
        }
        return mat;
    }

    public override void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        if(this.ab != null)
        {
            // Passing true also destroys materials already handed out.
            this.ab.Unload(true);
            this.ab = null;
        }
        if(this.mats != null)
        {
            this.mats.Clear();
            this.mats = null;
        }
    }

    public override bool isDone
    {
        get
        {
            if(this._abcr != null)
            {
                if(this._abcr.isDone)
                {
                    this.ab = this._abcr.assetBundle;
                    this._abcr = null;
                }
                // False even on the poll where loading finishes; true comes only on the next call.
                return false;
            }
            return true;
        }
    }

}
