/*
 * Loads a Texture2D from a web request or raw bytes, and destroys it with the param. checkRes
 * counts the load as successful once a texture exists.
 */
using UnityEngine;
using UnityEngine.Networking;

public class TextureLoadParam:LoadParam
{
    private Texture2D _texture2d;

    public TextureLoadParam()
    {
        
    }

    protected override void _decodeRes(UnityWebRequest wwwObj)
    {
        // A texture download handler already decoded the image, so its texture is used directly.
        if (wwwObj.downloadHandler is DownloadHandlerTexture)
        {
            _texture2d = ((DownloadHandlerTexture)wwwObj.downloadHandler).texture;
            return;
        }
        byte[] bytes = wwwObj.downloadHandler.data;
        // Encrypted URLs are decrypted first, and the plain bytes are also cached locally through
        // UnpackFileManager.
        if (UrlManager.isEncryptUrl(wwwObj.url))
        {
            bytes = UrlManager.ResDecryptEx(bytes, url);
            UnpackFileManager.getInstance().saveEncryptResToSd(bytes, url);
        }
        // Starts as a 1x1 placeholder that LoadImage then resizes to the decoded image.
        _texture2d = new Texture2D(1, 1);
        _texture2d.LoadImage(bytes);
        _texture2d.Apply();
    }

    public override void initByBytes(byte[] bytes)
    {
        base.initByBytes(bytes);
        _texture2d = new Texture2D(1, 1);
        _texture2d.LoadImage(bytes);
        _texture2d.Apply();
    }


    public override bool checkRes()
    {
        return _texture2d != null;
    }

    public override void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        if (_texture2d != null)
        {
            Object.Destroy(_texture2d);
            _texture2d = null;
        }
    }

    public Texture2D texture2d
    {
        get { return _texture2d; }
    }
}
