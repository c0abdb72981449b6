/*
 * Holds an AssetBundle of shaders, materials, textures and other assets and returns assets from it
 * by name, caching each kind separately. The bundle comes either directly from a bundle download
 * handler or from raw bytes, decrypted first when the URL is encrypted, that are loaded
 * asynchronously. isDone polls that request and captures the bundle when it finishes. checkDispose
 * always returns false, and Destroy unloads the bundle along with its loaded assets and drops the
 * caches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.Networking;

public class ShaderLoadParam : LoadParam
{
    AssetBundle ab;

    /// <summary>
    /// Per-type caches keyed by asset name, so the same name can map to a different asset in each
    /// type.
    /// </summary>
    Dictionary<string, Shader> shaders;
    Dictionary<string, Material> mats;
    Dictionary<string, Texture2D> textures;
    Dictionary<string, Object> objs;

    public ShaderLoadParam()
    {
        shaders = new Dictionary<string, Shader>();
        mats = new Dictionary<string, Material>();
        textures = new Dictionary<string, Texture2D>();
        objs = new Dictionary<string, Object>();
    }

    protected override void _decodeRes(UnityWebRequest wwwObj)
    {
        if (wwwObj.downloadHandler is DownloadHandlerAssetBundle)
        {
            this.ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
        }
        else
        {
            byte[] data = wwwObj.downloadHandler.data;
            if (UrlManager.isEncryptUrl(wwwObj.url))
            {
                // The decrypted bytes are also saved through UnpackFileManager before the bundle
                // is built from them.
                data = UrlManager.ResDecryptEx(data, this.url);
                UnpackFileManager.getInstance().saveEncryptResToSd(data, this.url);
            }

            this._abcr = AssetBundle.LoadFromMemoryAsync(data);
        }
    }

    override public void initByBytes(byte[] bytes)
    {
        base.initByBytes(bytes);
        this._abcr = AssetBundle.LoadFromMemoryAsync(bytes);
    }

    override public bool isDone
    {
        // Returns false while creation is pending, including the poll on which it finishes and the
        // bundle is captured; it returns true only once _abcr is null.
        get
        {
            if (this._abcr != null)
            {
                if (this._abcr.isDone)
                {
                    this.ab = this._abcr.assetBundle;
                    this._abcr = null;
                }
                return false;
            }
            return true;
        }
    }

    override public void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        if (this.ab != null)
        {
            // Unload(true) also destroys the assets already loaded from the bundle, so objects
            // handed out by the getters stop being valid.
            this.ab.Unload(true);
            this.ab = null;
        }

        if (this.shaders != null)
        {
            this.shaders.Clear();
            this.shaders = null;
        }

        if (this.mats != null)
        {
            this.mats.Clear();
            this.mats = null;
        }

        if (this.textures != null)
        {
            this.textures.Clear();
            this.textures = null;
        }

        if (this.objs != null)
        {
            this.objs.Clear();
            this.objs = null;
        }
    }

    override public bool checkDispose(bool checkNoUse = false, bool removeAll = false)
    {
        // Always false, so this check never releases the bundle.
        return false;
    }

    override public bool checkRes()
    {
        // Ready only after the bundle has been captured.
        return this.ab != null;
    }

    public RuntimeAnimatorController getAnimatorController(string str)
    {
        // Controllers and post-processing profiles are not cached; each call loads the asset
        // again.
        return this.ab.LoadAsset(str, typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
    }

    public PostProcessingProfile getPostProfile(string str)
    {
        return this.ab.LoadAsset(str, typeof(PostProcessingProfile)) as PostProcessingProfile;
    }

    public Shader getShader(string str)
    {
        Shader shader = null;
        if (!this.shaders.TryGetValue(str, out shader))
        {
            shader = this.ab.LoadAsset(str, typeof(Shader)) as Shader;
            // When the lookup by name and type fails, every asset is loaded and the first one
            // whose name matches is cast to Shader, which gives null if it is not a shader.
            if (shader == null)
            {
                Object[] objs = this.ab.LoadAllAssets();
                for (int i = 0; i < objs.Length; i++)
                {
                    if (objs[i].name == str)
                    {
                        shader = objs[i] as Shader;
                        break;
                    }
                }
            }
            // Only found assets are cached, so a missing name is looked up again on every call.
            if (shader != null)
            {
                this.shaders.Add(str, shader);
            }
        }
        return shader;
    }

    public Material getMaterial(string str)
    {
        Material mat = null;
        if (!this.mats.TryGetValue(str, out mat))
        {
            mat = this.ab.LoadAsset(str, typeof(Material)) as Material;
            if (mat != null)
            {
                this.mats.Add(str, mat);
            }
        }
        return mat;
    }

    public Texture2D getTexture(string str)
    {
        Texture2D tex = null;
        if (!this.textures.TryGetValue(str, out tex))
        {
            tex = this.ab.LoadAsset(str, typeof(Texture2D)) as Texture2D;
            if (tex != null)
            {
                this.textures.Add(str, tex);
            }
        }
        return tex;
    }

    public Object getObject(string str)
    {
        Object obj = null;
        if (!this.objs.TryGetValue(str, out obj))
        {
            obj = this.ab.LoadAsset(str, typeof(Object));
            if (obj != null)
                this.objs.Add(str, obj);
        }
        return obj;
    }
}
