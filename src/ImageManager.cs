/*
 * Checks images against the CommonConfig limits on width, height and kilobyte size, and crops an
 * image to PNG bytes. checkImgNew loads through LoadManager and reports a "url|code" string on the
 * CHECKIMG_UPLOAD message, while checkImg reads a local file and returns the code. Code 0 accepts,
 * 1 means too many pixels, 2 too many bytes, 4 unreadable; only checkImgNew reports 3, for 8
 * pixels or fewer on a side.
 */
using UnityEngine;
using LuaInterface;
using System.IO;

public class ImageManager
{

    private static ImageManager _instance;
    public static ImageManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new ImageManager();
        }
        return _instance;
    }

    public void checkImgNew(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            MsgUtil.callFunc("CHECKIMG_UPLOAD", str + "|4");
            return;
        }
        LoadManager.getInstance().LoadImg(str,
            onImageLoaded,
            null,
            onImageLoadErr,
            null,
            99, 30f, false, true);
    }

    /// <summary>
    /// The first failing rule decides the code. The byte test uses the decoded raw texture data,
    /// not the file size: with getImgSize 500 the limit is 512000 bytes, which a 400 by 300 RGBA32
    /// texture without mip levels (480000 bytes) passes.
    /// </summary>
    void onImageLoaded(LoadRequest lr, object obj)
    {
        TextureLoadParam param = LoadManager.getInstance().getResource(lr, "Image") as TextureLoadParam;
        if (param.texture2d.width <= 8 || param.texture2d.height <= 8)
        {
            LoadManager.getInstance().returnResource(param, "Image", true);
            MsgUtil.callFunc("CHECKIMG_UPLOAD", param.url + "|3");
        }
		else if(param.texture2d.height > CommonConfig.getImgHeight() || param.texture2d.width > CommonConfig.getImgWidth())
        {
            LoadManager.getInstance().returnResource(param, "Image", true);
            MsgUtil.callFunc("CHECKIMG_UPLOAD", param.url + "|1");
        }
        else if (param.texture2d.GetRawTextureData().Length > 1024 * CommonConfig.getImgSize())
        {
            LoadManager.getInstance().returnResource(param, "Image", true);
            MsgUtil.callFunc("CHECKIMG_UPLOAD", param.url + "|2");
        }
        else
        {
            LoadManager.getInstance().returnResource(param, "Image", false);
            MsgUtil.callFunc("CHECKIMG_UPLOAD", param.url + "|0");
        }

    }

    void onImageLoadErr(LoadRequest request)
    {
        MsgUtil.callFunc("CHECKIMG_UPLOAD", request.url + "|4");
    }

    /// <summary>
    /// Here the size test uses the file's own byte count and runs before decoding; any nonzero
    /// checkPic result is returned as 1.
    /// </summary>
    public int checkImg(string str)
    {
        byte[] bytes = null;
        try
        {
            bytes = File.ReadAllBytes(str);
        }
        catch (System.Exception)
        {
            return 4;
        }
        if (bytes == null)
        {
            return 4;
        }
        if (bytes.Length > 1024 * CommonConfig.getImgSize())
        {
            return 2;
        }
        if (checkPic(bytes) != 0)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// LoadImage replaces the 256 by 256 placeholder size with the image's real dimensions, which
    /// the checks then read.
    /// </summary>
    private int checkPic(byte[] bytes)
    {
        Texture2D tempTexture = new Texture2D(256, 256);
        ImageConversion.LoadImage(tempTexture, bytes);
        if (tempTexture.width <= 8 || tempTexture.height <= 8)
        {
            return 3;
        }
        if (tempTexture.height > CommonConfig.getImgHeight() || tempTexture.width > CommonConfig.getImgWidth())
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Each output pixel is mapped back to the source by undoing the display scale and truncating:
    /// a 1000-wide source shown 500 wide gives xScale 0.5, so output x 10 with cutLeftX 100 samples
    /// source x 220. y counts from the bottom, as in GetPixel.
    /// </summary>
    public byte[] cutImage(string url, int showWidth, int showHeight, int cutLeftX, int cutLeftY, int cutWidth, int cutHeight)
    {
        byte[] bytes = File.ReadAllBytes(url);
        Texture2D tempTexture = new Texture2D(256, 256);
        ImageConversion.LoadImage(tempTexture, bytes);
        Texture2D texture = new Texture2D(cutWidth, cutHeight);
        float xScale = showWidth * 1.0f / tempTexture.width;
        float yScale = showHeight * 1.0f / tempTexture.height;
        for (int x = 0; x < cutWidth; x++)
        {
            for (int y = 0; y < cutHeight; y++)
            {
                int xx = (int)((cutLeftX + x) / xScale);
                int yy = (int)((cutLeftY + y) / yScale);
                texture.SetPixel(x, y, tempTexture.GetPixel(xx, yy));
            }
        }
        return ImageConversion.EncodeToPNG(texture);
    }
}
