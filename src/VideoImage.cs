using UnityEngine;
using UnityEngine.Video;
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// Plays a video from a URL inside a UI element. buildShowItem creates a temporary RenderTexture,
/// an Image that shows it and a VideoPlayer that renders into it, set to loop and play on awake.
/// setUrl asks LoadManager for the file; on success the player gets the resolved path and load-end
/// listeners get true, and on failure the player stops and they get false. Video-end listeners get
/// true at each loop point and false on a player error. Listeners may be C# delegates or Lua
/// table-function pairs, and dispose cancels a pending load and releases the texture, image and
/// player.
/// </summary>
public class VideoImage : UIComponent
{
    /// <summary>
    /// This Image displays _renderTexture. SetDimensions resizes it along with the texture, and
    /// setDepth gives it the same depth.
    /// </summary>
    private Image _image;
    /// <summary>
    /// The texture comes from RenderTexture.GetTemporary, so dispose hands it back with
    /// ReleaseTemporary.
    /// </summary>
    private RenderTexture _renderTexture;
    private VideoPlayer _vPlayer;
    /// <summary>
    /// Holds the last url given to setUrl. dispose uses it to cancel the pending load, and
    /// onVedioLoaded resolves the current value rather than the one its load started with.
    /// </summary>
    private string _url;
    /// <summary>
    /// Each listener list is created on first add, so null means no listeners. Load-end lists
    /// report whether the file load worked; video-end lists report a loop point or a player error.
    /// </summary>
    private List<VideoCallback> loadEndCSharpList;
    private List<LuaCallBack> loadEndLuaList;
    private List<VideoCallback> videoEndCSharpList;
    private List<LuaCallBack> videoEndLuaList;
    /// <summary>
    /// The texture, image and player are built at once, so every member that touches _vPlayer works
    /// from here until dispose.
    /// </summary>
    public VideoImage(GameObject go)
        : base(go)
    {
        buildShowItem();
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();
        content.name = "VideoImage";
        // The texture is sized from the current width and height, with a 32-bit depth buffer.
        _renderTexture = RenderTexture.GetTemporary(width, height, 32);
        _renderTexture.useMipMap = false;
        _image = UICreate.createImage(content, "", 0, 0, width, height);
        _image.uiwidget.mainTexture = _renderTexture;
        // The player renders into _renderTexture from a url, looping and playing on awake; the
        // properties below change these defaults.
        _vPlayer = content.AddComponent<VideoPlayer>();
        _vPlayer.playOnAwake = true;
        _vPlayer.waitForFirstFrame = true;
        _vPlayer.renderMode = VideoRenderMode.RenderTexture;
        _vPlayer.source = VideoSource.Url;
        _vPlayer.isLooping = true;
        _vPlayer.Prepare();
        _vPlayer.targetTexture = _renderTexture;
        // These two handlers feed videoEndCallBack, and dispose unhooks them.
        _vPlayer.errorReceived += onErrorReceived;
        _vPlayer.loopPointReached += onLoopPointReached;
    }

    [NoToLua]
    public override System.Type getPoolType()
    {
        return typeof(VideoImage);
    }

    public override void dispose()
    {
        // Drops a pending load, so its completion or error does not reach the disposed player.
        if (_url != null)
        {
            LoadManager.getInstance().removeLoad(_url, onVedioLoaded);
        }
        if (_image != null)
        {
            _image.dispose();
            _image = null;
        }
        if (_renderTexture != null)
        {
            RenderTexture.ReleaseTemporary(_renderTexture);
            _renderTexture = null;
        }
        if (_vPlayer != null)
        {
            // The handlers are unhooked before Destroy, which Unity defers to the end of the
            // frame, so events raised in between do not reach this disposed object.
            _vPlayer.errorReceived -= onErrorReceived;
            _vPlayer.loopPointReached -= onLoopPointReached;
            _vPlayer.targetTexture = null;
            GameObject.Destroy(_vPlayer);
            _vPlayer = null;
        }


        // Video-end listeners are dropped here. Each Lua entry's table reference is disposed as
        // the entry is removed from the front of the list.
        if (videoEndCSharpList != null)
        {
            videoEndCSharpList.Clear();
            videoEndCSharpList = null;
        }
        if (videoEndLuaList != null)
        {
            while (videoEndLuaList.Count > 0)
            {
                videoEndLuaList[0].table.Dispose();
                videoEndLuaList.RemoveAt(0);
            }
        }
        // Base dispose runs last, after everything this class created has been released.
        base.dispose();
    }

    /// <summary>
    /// 是否循环播放
    /// </summary>
    public bool isLooping
    {
        get
        {
            return _vPlayer.isLooping;
        }
        set
        {
            _vPlayer.isLooping = value;
        }
    }

    /// <summary>
    /// 加载完后是否自动播放
    /// </summary>
    public bool playOnAwake
    {
        get
        {
            return _vPlayer.playOnAwake;
        }
        set
        {
            _vPlayer.playOnAwake = value;
        }
    }

    /// <summary>
    /// 视频宽高比
    /// </summary>
    [NoToLua]
    public VideoAspectRatio ratio
    {
        get
        {
            return _vPlayer.aspectRatio;
        }
        set
        {
            _vPlayer.aspectRatio = value;
        }
    }

    /// <summary>
    /// 视频宽高比
    /// </summary>
    public int ratioVal
    {
        get
        {
            return (int)_vPlayer.aspectRatio;
        }
        set
        {
            // Integers outside VideoAspectRatio are ignored without error; for example, 99 leaves
            // the current ratio in place.
            if (Enum.IsDefined(typeof(VideoAspectRatio), value))
            {
                _vPlayer.aspectRatio = (VideoAspectRatio)value;
            }
        }
    }

    /// <summary>
    /// 视频里面声道数
    /// </summary>
    public int audioCount
    {
        get
        {
            return _vPlayer.controlledAudioTrackCount;
        }
        set
        {
            // The value is cast to ushort unchecked, so only 0 to 65535 keeps its value; -1 would
            // become 65535.
            _vPlayer.controlledAudioTrackCount = (ushort)value;
        }
    }

    /// <summary>
    /// 设置对应音道是否静音值
    /// </summary>
    public void setAudioMute(int index, bool val)
    {
        // Nothing happens while no tracks are controlled. Otherwise the caller keeps index below
        // audioCount.
        if (audioCount > 0)
        {
            _vPlayer.SetDirectAudioMute((ushort)index, val);
        }
    }

    /// <summary>
    /// 设置对应音道音量
    /// </summary>
    public void setAudioVolume(int index, float val)
    {
        if (audioCount > 0)
        {
            _vPlayer.SetDirectAudioVolume((ushort)index, val);
        }
    }

    public void play()
    {
        _vPlayer.Play();
    }

    public void pause()
    {
        _vPlayer.Pause();
    }

    public void stop()
    {
        _vPlayer.Stop();
    }

    public override void SetDimensions(int w, int h)
    {
        base.SetDimensions(w, h);
        if (_renderTexture != null)
        {
            // A created RenderTexture cannot be resized, so it is released first. Unity recreates
            // it at the new size when it is next used.
            _renderTexture.Release();
            _renderTexture.width = w;
            _renderTexture.height = h;
        }
        if (_image != null)
        {
            _image.SetDimensions(w, h);
        }
    }

    public override void setDepth(int value)
    {
        base.setDepth(value);
        if (_image != null)
        {
            _image.depth = value;
        }
    }

    public void setUrl(string url)
    {
        // The default priority is 95, and the next overload adds isReal false.
        setUrl(url, 95);
    }

    public void setUrl(string url, int priority)
    {
        setUrl(url, priority, false);
    }

    public void setUrl(string url, int priority, bool isReal)
    {
        // Calls made after dispose are ignored, so no load starts for a disposed object.
        if (isDispose)
        {
            return;
        }
        _url = url;
        // The result arrives through onVedioLoaded or onLoadErr. dispose removes the onVedioLoaded
        // registration by _url.
        LoadManager.getInstance().LoadVideo(_url, onVedioLoaded, null, onLoadErr, null, priority, false, isReal, 20f);
    }

    private void onVedioLoaded(LoadRequest lr, object obj)
    {
        // A load that ends after dispose does nothing, since the player is gone.
        if (isDispose)
        {
            return;
        }
        // The loaded resource is fetched and returned at once; only the file path is used below.
        LoadParam param = LoadManager.getInstance().getResource(lr, "VideoImage");
        LoadManager.getInstance().returnResource(param, "VideoImage", true);
        string res = UrlManager.GetRealResourcesRootPath(_url, false).rsUrl;
        if (res.IndexOf("jar:file://") == -1)
        {
            res = res.Replace("file://", "");
        }

        Debug.Log("onVedioLoaded " + res);
        // Listeners hear of success only after the player's url is set, so they can call play
        // straight away.
        _vPlayer.url = res;
        loadEndCallBack(true);
    }

    private void onLoadErr(LoadRequest request)
    {
        Debug.LogError("视频资源加载失败：" + request.requestURl);
        // Any video still playing is stopped before load-end listeners are told of the failure.
        _vPlayer.Stop();
        loadEndCallBack(false);
    }

    [NoToLua]
    public void addLoadEndCSharpFun(VideoCallback fun)
    {
        // The first add creates the list with this delegate. Later adds skip a delegate that is
        // already present, compared by delegate equality.
        if (loadEndCSharpList == null)
        {
            loadEndCSharpList = new List<VideoCallback>();
            loadEndCSharpList.Add(fun);
            return;
        }
        if (loadEndCSharpList.IndexOf(fun) == -1)
        {
            loadEndCSharpList.Add(fun);
        }
    }

    [NoToLua]
    public void removeLoadEndCSharpFun(VideoCallback fun)
    {
        if (loadEndCSharpList == null)
        {
            return;
        }
        // Removes one matching delegate; a delegate not in the list is ignored.
        loadEndCSharpList.Remove(fun);
    }

    public void addLoadEndFun(LuaTable table, LuaFunction fun)
    {
        // A Lua listener is a table-function pair. The same pair, compared with ==, is stored only
        // once.
        if (loadEndLuaList == null)
        {
            loadEndLuaList = new List<LuaCallBack>();
        }
        else
        {
            for (int i = 0; i < this.loadEndLuaList.Count; i++)
            {
                if (this.loadEndLuaList[i].table == table && this.loadEndLuaList[i].fun == fun)
                {
                    return;
                }
            }
        }
        // Built from default(LuaCallBack) with its fields then assigned, which works because
        // LuaCallBack is a value type; the list keeps its own copy.
        LuaCallBack c = default(LuaCallBack);
        c.table = table;
        c.fun = fun;
        loadEndLuaList.Add(c);
    }

    public void removeLoadEndFun(LuaTable table, LuaFunction fun)
    {
        if (loadEndLuaList == null)
        {
            return;
        }
        // Only the first entry whose table and function both match is removed, then the loop
        // stops. If nothing matches, the list is unchanged.
        int i = 0;
        int len = loadEndLuaList.Count;
        while (i < len)
        {
            LuaCallBack c = loadEndLuaList[i];
            if (c.table == table && c.fun == fun)
            {
                loadEndLuaList.RemoveAt(i);
                return;
            }
            ++i;
        }
    }

    /// <summary>
    /// C# listeners run before Lua listeners, each in the order added. val is true when the file
    /// loaded and false when the load failed.
    /// </summary>
    private void loadEndCallBack(bool val)
    {
        if (loadEndCSharpList != null)
        {
            // The list is copied before the loop, so listeners added during dispatch are not called
            // this round. A callback that removes an entry does not change the copy.
            VideoCallback[] loadEndSnapshot = loadEndCSharpList.ToArray();
            int i = 0, len = loadEndSnapshot.Length;
            while (i < len)
            {
                loadEndSnapshot[i](val);
                ++i;
            }
        }

        if (loadEndLuaList != null)
        {
            // Lua listeners get the same snapshot. Each function is called with its table as the
            // first argument, Lua's self, followed by val.
            LuaCallBack[] loadEndLuaSnapshot = loadEndLuaList.ToArray();
            int i = 0;
            int len = loadEndLuaSnapshot.Length;
            while (i < len)
            {
                loadEndLuaSnapshot[i].fun.Call(loadEndLuaSnapshot[i].table, val);
                ++i;
            }
        }
    }

    [NoToLua]
    public void addVideoEndCSharpFun(VideoCallback fun)
    {
        if (videoEndCSharpList == null)
        {
            videoEndCSharpList = new List<VideoCallback>();
            videoEndCSharpList.Add(fun);
            return;
        }
        if (videoEndCSharpList.IndexOf(fun) == -1)
        {
            videoEndCSharpList.Add(fun);
        }
    }

    [NoToLua]
    public void removeVideoEndCSharpFun(VideoCallback fun)
    {
        if (videoEndCSharpList == null)
        {
            return;
        }
        videoEndCSharpList.Remove(fun);
    }

    public void addVideoEndFun(LuaTable table, LuaFunction fun)
    {
        if (videoEndLuaList == null)
        {
            videoEndLuaList = new List<LuaCallBack>();
        }
        else
        {
            for (int i = 0; i < this.videoEndLuaList.Count; i++)
            {
                if (this.videoEndLuaList[i].table == table && this.videoEndLuaList[i].fun == fun)
                {
                    return;
                }
            }
        }

        LuaCallBack c = default(LuaCallBack);
        c.table = table;
        c.fun = fun;
        videoEndLuaList.Add(c);
    }

    public void removeVideoEndFun(LuaTable table, LuaFunction fun)
    {
        if (videoEndLuaList == null)
        {
            return;
        }
        int i = 0;
        int len = videoEndLuaList.Count;
        while (i < len)
        {
            LuaCallBack c = videoEndLuaList[i];
            if (c.table == table && c.fun == fun)
            {
                videoEndLuaList.RemoveAt(i);
                return;
            }
            ++i;
        }
    }

    private void onErrorReceived(VideoPlayer source, string message)
    {
        Debug.LogError("onErrorReceived：" + source.url + "，message：" + message);
        // The player is stopped so it renders no more frames, and video-end listeners get false.
        _vPlayer.Stop();
        videoEndCallBack(false);
    }

    private void onLoopPointReached(VideoPlayer vp)
    {
        // With isLooping true this fires at the end of each pass, so video-end listeners get true
        // once per loop.
        videoEndCallBack(true);
    }

    /// <summary>
    /// Dispatches the same way as loadEndCallBack, snapshots included: C# first, then Lua with the
    /// table as self.
    /// </summary>
    private void videoEndCallBack(bool val)
    {
        if (videoEndCSharpList != null)
        {
            VideoCallback[] videoEndSnapshot = videoEndCSharpList.ToArray();
            int i = 0, len = videoEndSnapshot.Length;
            while (i < len)
            {
                videoEndSnapshot[i](val);
                ++i;
            }
        }

        if (videoEndLuaList != null)
        {
            LuaCallBack[] videoEndLuaSnapshot = videoEndLuaList.ToArray();
            int i = 0;
            int len = videoEndLuaSnapshot.Length;
            while (i < len)
            {
                videoEndLuaSnapshot[i].fun.Call(videoEndLuaSnapshot[i].table, val);
                ++i;
            }
        }
    }
}
