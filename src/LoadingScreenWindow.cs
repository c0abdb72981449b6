/*
 * Full-screen loading window. It builds a bottom strip, a tips label and a progress label, plus
 * either a ring effect (Apple platform with bTishenServer) or a filled progress bar. doShowData
 * refreshes these widgets from LoadingScreenData. The background image is picked by data type only
 * once per window, tracked through _lastBg. Two message listeners are added in buildShowItem and
 * removed again in dispose.
 */
using UnityEngine;

public class LoadingScreenWindow : FullSizeWindow 
{
    ProgressBar pb = null;
    AtlasImage proBg;
    AtlasImage proBar;
    string _lastBg = null;
    TextField tipsTxt,proTxt;
    UIEffect effect = null;
    AtlasImage bottomBg = null;
    /// <summary>
    /// Starts at -800 so the first type-3 update passes the 5-second tip check at once, since
    /// realtimeSinceStartup is never negative.
    /// </summary>
    float lastSetTime = -800;

    public LoadingScreenWindow()
    {
        _showClose = false;
        maskBgSprite = "black_100%";
        _layer = 6500;
    }

    override protected void buildShowItem()
    {
        base.buildShowItem();

        // All widgets are placed relative to the bottom edge, at minus half the virtual height.
        // For example, if V_height were 720 the strip would sit at -230 and the tips label at
        // -260.
        int mostTopY = -MainWinDefine.V_height / 2;


        bottomBg = UICreate.createUIAtlasImage(content, "autoUpdate_atlas", "ui_landing_bg_03", 0, 0, MainWinDefine.V_width, 264);
        bottomBg.setDepth(0);
        bottomBg.setLocation(0, mostTopY+130);


        tipsTxt = UICreate.createLabel(content, "", 0, 0, 100, 30, 26 );
        tipsTxt.pivot = UIWidget.Pivot.Center;
        tipsTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
        tipsTxt.effectStyle = 3;
        tipsTxt.effectColorStr = "4278190080";
        tipsTxt.setDepth(3);
        tipsTxt.setLocation(0, mostTopY+100);

        proTxt = UICreate.createLabel(content, "", 0, 0, 100, 30, 26);
        proTxt.pivot = UIWidget.Pivot.Center;
        proTxt.overflowMethod = UILabel.Overflow.ResizeFreely;
        proTxt.effectStyle = 3;
        proTxt.effectColorStr = "4278190080";
        proTxt.setDepth(3);
        proTxt.setLocation(0, mostTopY + 30);

        // Only one of effect or proBar is created. This is why doShowData checks proBar for null
        // before setting its fill.
        if (CommonUtil.isApplePlatform && PlayerData.getInstance().phpData.bTishenServer)
        {
            effect = UICreate.createUIEffect(content);
            effect.checkAddEffect = 0;
            effect.setUrl("/effects/scsEffects/gui_loadingring", "gui_loadingring");
            effect.SetRenderQueue(tipsTxt, 2, UIEffect.NormalSort);
            effect.setSacle(1.5f, 1.5f);
        }
        else
        {
            proBg = UICreate.createUIAtlasImage(content, "autoUpdate_atlas", "ui_landing_jdt_02", 0, mostTopY + 66, 1030, 46);
            proBg.setDepth(5);
            proBar = UICreate.createUIAtlasImage(content, "autoUpdate_atlas", "ui_landing_jdt_01", 0, mostTopY + 66, 1008, 23);
            proBar.type = UIBasicSprite.Type.Filled;
            proBar.fillDirection = UIBasicSprite.FillDirection.Horizontal;
            proBar.setDepth(6);
        }

        MsgUtil.addEventListener("FIEL_VERSION_LOADED", onFielVersionLoaded);
        MsgUtil.addEventListener("SCREEN_RESIZE", onScreenResize);
    }

    override public void dispose()
    {
        base.dispose();
        MsgUtil.removeEventListener("FIEL_VERSION_LOADED", onFielVersionLoaded);
        MsgUtil.removeEventListener("SCREEN_RESIZE", onScreenResize);
        if (effect != null)
        {
            effect.dispose();
            effect = null;
        }

        if (pb != null)
        {
            pb.dispose();
            pb = null;
        }
    }


    /// <summary>
    /// Scales the background by the smaller of the two ratios between its current size and the base
    /// size. For example, an 800x600 image against a 1000x1000 base gives bh 0.6 and bw 0.8. The
    /// smaller ratio, 0.6, is used, giving 480x360.
    /// </summary>
    void onScreenResize(object o)
    {
        int H = MainWinDefine.bgHeight;
        int W = MainWinDefine.bgWidth;

        int w = imgBg.width;
        int h = imgBg.height;

        float bh = h*1.0f/H;
        float bw = w * 1.0f / W;
        if (bh > bw)
        {
            W = (int)(w * bw);
            H = (int)(h*bw);
        }
        else
        {
            W = (int)(w * bh);
            H = (int)(h * bh);
        }

        imgBg.SetDimensions(W, H);
    }

    /// <summary>
    /// Clears the image url and hands the cached resource back to LoadManager, with true as the
    /// last argument. It then sets the same url again.
    /// </summary>
    void onFielVersionLoaded(object o)
    {
        string url = imgBg.url;
        imgBg.setUrl(null);
        if (url != null)
        {
            LoadParam param2;
            param2 = LoadManager.getInstance().getResource(url, "loaf");
            LoadManager.getInstance().returnResource(param2, "loaf",true);
        }
        imgBg.setUrl(url);
    }

    

    protected override void doShowData(object val)
    {
        base.doShowData(val);
        LoadingScreenData d = val as LoadingScreenData;
        if (d != null)
        {
            if (proBar != null)
                proBar.fillAmount = (float)(d.curValue) / d.maxValue;

            if (d.type == 3)
            {
                // Limits tip changes to at most one every 5 seconds, measured in real time.
                if (Time.realtimeSinceStartup - lastSetTime > 5f)
                {
                    lastSetTime = Time.realtimeSinceStartup;
                    int len = LuaConfigUtil.getConfigLen("loadingTips", "tips");
                    // The Lua tips array is 1-based; the int overload excludes its upper bound, so
                    // index runs from 1 to len.
                    int index = UnityEngine.Random.Range(1, len + 1);
                    tipsTxt.text = LuaConfigUtil.getConfigString("loadingTips", "tips", index);
                }
            }
            int percent = 1;

            if (d.maxValue == 0) percent = 1;
            else percent = (int)System.Math.Floor(((float)d.curValue) * 100 / d.maxValue);
            proTxt.text = LanUtil.formateStr(d.str, percent.ToString());
            if (GlobalVar.loadingShowBg)
            {
                if (d.type == 1 || d.type == 2)
                {
                    // The background is chosen only on the first update. Later updates just enable
                    // it again.
                    if (_lastBg == null)
                    {
                        // Types 1 and 2 always use the first listed loading screen.
                        _bgPath = "/images/loading/" + PlayerData.getInstance().phpData.loading_screens[0];
                        _lastBg = _bgPath;
                        imgBg.setUrl(_bgPath, 99);
                    }
                    imgBg.setEnable(true);
                }
                else if (d.type == 3)
                {
                    if (_lastBg == null)
                    {
                        int tryNum = 0;
                        int len = PlayerData.getInstance().phpData.loading_screens.Count;

                        // Tries random screens and accepts the first one that is served from the
                        // server or whose isNewestFileInInlay result is not 2. After 7 failed
                        // tries it falls back to the first screen, except with lanType 4, where it
                        // keeps trying until it has tried as often as there are screens, with no
                        // fallback.
                        do
                        {
                            int index = Random.Range(0, len);
                            _bgPath = "/images/loading/" + PlayerData.getInstance().phpData.loading_screens[index];
                            if (UrlManager.serverRes ||
                                UrlManager.isNewestFileInInlay(_bgPath) != 2) break;
                            tryNum++;
                        } while (tryNum < 7 || (CommonUtil.lanType == 4 && tryNum < len));
                        // A break happens before the increment, so tryNum reaches 7 only when
                        // every try failed. With lanType 4 the last random pick is kept even if it
                        // failed.
                        if (tryNum >= 7 && CommonUtil.lanType != 4)
                        {
                            _bgPath = "/images/loading/" + PlayerData.getInstance().phpData.loading_screens[0];
                        }
                        _lastBg = _bgPath;
                        imgBg.setUrl(_bgPath, 99);
                    }
                    imgBg.setEnable(true);
                }
            }
            else
            {
                // With loadingShowBg off, the window stops being modal and hides both its black
                // mask and its background.
                this._isModel = false;
                this._showBlackMask = false;
                setBlackMaskFun(false);
                imgBg.setEnable(false);
            }
        }
    }
}
