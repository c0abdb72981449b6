using UnityEngine;

/// <summary>
/// One sound player of AudioManager's channel pools: a component that plays an AudioVo through its
/// own AudioSource. The clip is loaded from the audio bundle of the vo's file; delay_time (ms) is
/// waited out first. volume is the item's own level; what the AudioSource gets is that level times
/// the player's setting for the channel: music for channels 1, 2 and 4 (the ones
/// AudioManager.resetMosicVolumn refreshes), sound for the others, none for the voice channel 0.
/// </summary>
public class AudioItem : MonoBehaviour
{
    private const float FADE_TIME = 0.5f;
    private const string CHARGE = "AudioItem";

    public string id;

    private AudioSource _source;
    private AudioLoadParam res;
    private string _path;
    private int channel = AudioDefine.CHAT_PLAYER;
    private float _volume = 1f;
    private int delayMs;
    private bool loading;
    private float startTime = -1f;

    private bool fading;
    private float fadeFrom;
    private float fadeTo;
    private float fadeStart;
    private bool stopWhenZero;

    private AudioSource source
    {
        get
        {
            if (_source == null)
            {
                _source = gameObject.AddComponent<AudioSource>();
            }
            return _source;
        }
    }

    /// <summary>
    /// A sound still loading or waiting out its delay counts as playing, so the pool does not hand
    /// the item out twice.
    /// </summary>
    public bool isPlaying
    {
        get { return loading || startTime >= 0f || (_source != null && _source.isPlaying); }
    }

    public float volume
    {
        get { return _volume; }
        set
        {
            _volume = value;
            applyVolume();
        }
    }

    public bool mute
    {
        get { return source.mute; }
        set { source.mute = value; }
    }

    public AudioClip clip
    {
        get { return source.clip; }
        set { source.clip = value; }
    }

    public float maxDistance
    {
        get { return source.maxDistance; }
        set { source.maxDistance = value; }
    }

    public float minDistance
    {
        get { return source.minDistance; }
        set { source.minDistance = value; }
    }

    public AudioRolloffMode rollOff
    {
        get { return source.rolloffMode; }
        set { source.rolloffMode = value; }
    }

    public void Stop()
    {
        startTime = -1f;
        fading = false;
        if (_source != null)
        {
            _source.Stop();
        }
    }

    /// <summary>
    /// Plays the current clip after delay milliseconds (at once for 0).
    /// </summary>
    public void play(int delay)
    {
        applyVolume();
        if (delay > 0)
        {
            startTime = Time.realtimeSinceStartup + delay / 1000f;
            return;
        }
        startTime = -1f;
        source.Play();
    }

    public void playData(AudioVo vo)
    {
        Stop();
        id = vo.id;
        channel = vo.player_id;
        source.loop = vo.loop;
        _volume = defaultVolume;
        delayMs = (int)vo.delay_time;
        string path = UrlManager.GetAudioPath(vo.path);
        if (res != null && path == _path)
        {
            play(delayMs);
            return;
        }
        clearRes();
        _path = path;
        loading = true;
        LoadManager.getInstance().LoadAudio(path, onAudioLoaded, null, onAudioLoadErr);
    }

    private void onAudioLoadErr(LoadRequest lr)
    {
        loading = false;
    }

    private void onAudioLoaded(LoadRequest lr, object paramObj)
    {
        loading = false;
        res = LoadManager.getInstance().getResource(lr, CHARGE) as AudioLoadParam;
        if (res == null || res.audioClip == null)
        {
            return;
        }
        source.clip = res.audioClip;
        play(delayMs);
    }

    /// <summary>
    /// Moves the volume to the given level over half a second; with stopWhenZero a fade to 0 stops
    /// the sound at the end.
    /// </summary>
    public void fade(float volume, bool stopWhenZero)
    {
        fadeFrom = _volume;
        fadeTo = volume;
        fadeStart = Time.realtimeSinceStartup;
        this.stopWhenZero = stopWhenZero;
        fading = true;
    }

    public void fadeOut()
    {
        fade(0f, false);
    }

    public void fadeIn()
    {
        fade(defaultVolume, false);
    }

    private void Update()
    {
        float now = Time.realtimeSinceStartup;
        if (startTime >= 0f && now >= startTime)
        {
            startTime = -1f;
            source.Play();
        }
        if (fading)
        {
            float t = Mathf.Clamp01((now - fadeStart) / FADE_TIME);
            _volume = fadeFrom + (fadeTo - fadeFrom) * t;
            applyVolume();
            if (t >= 1f)
            {
                fading = false;
                if (stopWhenZero && fadeTo <= 0f)
                {
                    Stop();
                }
            }
        }
    }

    private float defaultVolume
    {
        get
        {
            float[] list = AudioDefine.defaultVolumn;
            return channel >= 0 && channel < list.Length ? list[channel] : 1f;
        }
    }

    private void applyVolume()
    {
        float setting = 1f;
        if (channel == AudioDefine.BG_PLAYER || channel == AudioDefine.SCENE_PLAYER || channel == AudioDefine.UI_PLAYER)
        {
            setting = settingVolume("IS_PLAY_MUSIC", "MUSIC_VOLUME");
        }
        else if (channel != AudioDefine.CHAT_PLAYER)
        {
            setting = settingVolume("IS_PLAY_SOUND", "SOUND_VOLUME");
        }
        source.volume = Mathf.Clamp01(_volume * setting);
    }

    private static float settingVolume(string onKey, string volumeKey)
    {
        PlayerData pd = PlayerData.getInstance();
        if (pd.getSettingValue(onKey) != 1)
        {
            return 0f;
        }
        return pd.getSettingValue(volumeKey) / 100f;
    }

    private void clearRes()
    {
        loading = false;
        if (_path != null)
        {
            LoadManager.getInstance().removeLoad(_path, onAudioLoaded);
            _path = null;
        }
        if (res != null)
        {
            LoadManager.getInstance().returnResource(res, CHARGE, false);
            res = null;
        }
    }

    public void dispose()
    {
        Stop();
        clearRes();
        if (_source != null)
        {
            Object.Destroy(_source);
            _source = null;
        }
        Object.Destroy(this);
    }
}
