/*
 * Full-size login background that shows an image from the configured login path or, when
 * GlobalVar.loginVideoUrl is set, a video in place of the image. It listens for background
 * changes, file-version reloads and screen resizes from buildShowItem until dispose. It keeps
 * GlobalVar.loadingShowBg false while it exists.
 */
using LuaInterface;
using UnityEngine;

public class LoginBgWindow : FullSizeWindow
{
    private VideoImage videoImage;
    
    
    //是否显示视频
    private bool isShowVideo;
    public LoginBgWindow()
    {
        _showClose = false;
        _isModel = false;
        isRealImage = false;
        _bgPath = "/images/loading/" + PlayerData.getInstance().phpData.sdk_login_bg;
        GlobalVar.loadingShowBg = false;
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();

        isShowVideo = !string.IsNullOrEmpty(GlobalVar.loginVideoUrl);
        
        if (isShowVideo)
        {
            // The video fills a 1560 by 720 area at depth -1, and the image is disabled.
            videoImage = UICreate.createVideoImage(content, GlobalVar.loginVideoUrl, 0, 0, 1560, 720);
            videoImage.setDepth(-1);
            imgBg.setEnable(false);
        }
            

        MsgUtil.addEventListener("LOGIN_BG_CHANGE", onBgChange);

        MsgUtil.addEventListener("FIEL_VERSION_LOADED", onFielVersionLoaded);
        MsgUtil.addEventListener("SCREEN_RESIZE", onScreenResize);
        
    }


    private void onBgChange(System.Object o)
    {
        //如果是视频 就不播放图片
        if (isShowVideo)
            return;
        string url = (string)o;
        _bgPath = url;
        imgBg.setUrl(_bgPath, 99);
    }

    private void onFielVersionLoaded(System.Object o)
    {
        if (isShowVideo)
        {
            videoImage.setUrl(GlobalVar.loginVideoUrl);
            return;
        }
       
        // For an image, the url is cleared, its cached resource is returned under the "loaf" key,
        // and the url is set again so the image loads anew.
        string url = imgBg.url;

        imgBg.setUrl(null);

        if (url != null)
        {
            LoadParam param = LoadManager.getInstance().getResource(url, "loaf");
            LoadManager.getInstance().returnResource(param, "loaf", true);
        }
        imgBg.setUrl(url);
    }

    private void onScreenResize(System.Object o)
    {
        int targetHeight = MainWinDefine.bgHeight;
        int targetWidth = MainWinDefine.bgWidth;

        int nativeWidth = imgBg.width;
        int nativeHeight = imgBg.height;

        // The native size is scaled by the smaller of the two ratios. For native 1560x720 against
        // a 1280x720 target, rateHeight is 1 and rateWidth about 1.22, so both sides are
        // multiplied by 1 and stay 1560x720.
        float rateHeight = nativeHeight * 1f / targetHeight; //当大于1的时候按高度缩放
        float rateWidth = nativeWidth * 1f / targetWidth; //当大于1的时候 按宽度缩放

        if (rateHeight > rateWidth)
        {
            targetWidth = (int)(nativeWidth * rateWidth);
            targetHeight = (int)(nativeHeight * rateWidth);
        }
        else
        {
            targetWidth = (int)(nativeWidth * rateHeight);
            targetHeight = (int)(nativeHeight * rateHeight);
        }
        imgBg.SetDimensions(targetWidth, targetHeight);
    }

    public override void dispose()
    {
        base.dispose();
        // Restores the flag cleared in the constructor and removes the three listeners added in
        // buildShowItem.
        GlobalVar.loadingShowBg = true;
        MsgUtil.removeEventListener("LOGIN_BG_CHANGE", onBgChange);

        MsgUtil.removeEventListener("FIEL_VERSION_LOADED", onFielVersionLoaded);

        MsgUtil.removeEventListener("SCREEN_RESIZE", onScreenResize);
    }
}
