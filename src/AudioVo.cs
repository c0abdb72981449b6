/*
 * Wraps the settings of one sound chosen by id. Two ids get fixed AudioDefine entries, and any
 * other id is looked up in the "sound" config data, where a missing entry leaves config null.
 * Every property except id and hasConfig reads config, so callers should check hasConfig first.
 */
using UnityEngine;

public class AudioVo {

    private SoundStruct config;
    private string _id;

    public AudioVo (string id) {
        _id = id;
        //第一版本，全部写死
        if (id == "LOGIN_CLICK") {
            config = AudioDefine.longinClickConfig;
        } else if (id == "LOGIN_WIN_BG") {
            config = AudioDefine.longinWinConfig;
        } else {
            SoundConfigData data = ConfigManager.getInstance ().getConfig ("sound") as SoundConfigData;
            if (data.configs.ContainsKey (_id)) {
                config = data.configs [_id];
            } else {
                config = null;
            }
        }
    }

    // 是否可以播放
    public bool canPlay {
        get {
            int rate = config.play_rate;
            if (rate == 100) {
                return true;
            } else if (rate >= UnityEngine.Random.Range(0, 100)) {
                return true;
            } else {
                return false;
            }
        }
    }

    // 得到 config 的存在状态
    public bool hasConfig {
        get {
            if (config != null)
                return true;
            else
                return false;
        }
    }

    // 获得 id
    public string id {
        get {
            return _id;
        }
    }

    // 是否循环播放
    public bool loop {
        get {
            // Only the value 1 means looping, and any other value counts as false; unique below
            // follows the same rule.
            if (config.loop == 1)
                return true;
            return false;
        }
    }

    //获得唯一状态
    public bool unique {
        get {
            if (config.unique == 1)
                return true;
            return false;
        }
    }

    //获得播放点x
    public int px {
        get {
            return config.px;
        }
    }

    //获得播放点y
    public int py {
        get {
            return config.py;
        }
    }

    //得到歌曲种类
    public int kind {
        get {
            return config.kind;
        }
    }

    public int player_id {
        get {
            return config.player_id;
        }
    }

    //得到文件路径
    public string path {
        get {
            string path = config.fileName;
            // The file name is passed to getCacheString with 4 and a one-item array holding the
            // name itself, and the returned string is used as the path.
            path = StringCache.getInstance ().getCacheString (path, 4, new string[] { path });
            return path;
        }
    }

    //得到文件延迟播放毫秒
    public float delay_time {
        get {
            return config.delay_time;
        }
    }

    //得到可以听到的最大距离
    public int maxDistance {
		get {
            return config.maxDistance;
		}
    }

    // 得到可以听到的最小距离
    public int minDistance {
        get {
            return config.minDistance;
        }
    }
}
