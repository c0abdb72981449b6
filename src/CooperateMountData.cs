/*
 * CooperateMountData describes a mount shared by a main player and an optional cooperating player.
 * It hands out entity ids from its own reserved range. It is never dead, cannot be clicked and
 * hides its name. It takes its action speed from the main player, found through mainId. Its visual
 * settings (file name, model name, folder, three wing slots with position, scale and rotation, and
 * model size) are read lazily from the "comount_config" table keyed by objId and cached per
 * instance, so later table changes are not seen by an instance that has already read them.
 */
using UnityEngine;

// 协作坐骑数据
public class CooperateMountData:AnData
{
    //========动态Id生成=========
    // 协作坐骑使用   从  5000001 至 5199999      20万个，预计够用了
    static int _gid = 0;
    /// <summary>
    /// Shared static counter across all instances: each call advances _gid and wraps it from 200000
    /// back to 1, so ids run 5000001 to 5199999. For example, with _gid at 199999 the next step
    /// makes it 200000, which resets to 1 and tries 5000001. The loop returns the first id that
    /// ThingUtil has no thing registered for, and it has no other exit.
    /// </summary>
    public static int genId()
    {
        int id = 0;
        while (true)
        {
            _gid++;
            if (_gid >= 200000)
            {
                _gid = 1;
            }
            id = 5000000 + _gid;

            ThingPlayer player = ThingUtil.instance.getThingById(id);

            if (player == null)
            {
                return id;
            }
        }
    }
    //========动态Id生成=========
    // ====================================================================
    public override bool isDead
    {
        get
        {
            // 激活状态不会死
            return false;
        }
    }

    /// <summary>
    /// Mirrors the main player's action speed so the mount moves in step with its rider; with no
    /// main id set, or no thing found for it, the speed is 1.
    /// </summary>
    public override double actSpeed
    {
        get
        {
            if (mainId == 0)
            {
                return 1;
            }
            ThingPlayer mainPlayer = ThingUtil.instance.getThingById(mainId);
            if (mainPlayer == null)
            {
                return 1;
            }
            // The main player's data is read as AnData and its actSpeed is returned as is.
            AnData mainData = mainPlayer.data as AnData;
            return mainData.actSpeed; 
        }
    }

    public override bool canBeClick
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Set through setPlayer and exposed read-only through player; nothing in this class creates
    /// it.
    /// </summary>
    CooperateMount _player;
    public void setPlayer(CooperateMount player)
    {
        _player = player;
    }
    public CooperateMount player
    {
        get
        {
            return _player;
        }
    }

    /// <summary>
    /// Zero in either id means that seat is empty; playerNum relies on this.
    /// </summary>
    public long mainId;  // 主玩家的objId
    public long cooperId;  // 合作玩家的objId

    /// <summary>
    /// Main id 0 gives 0 even when cooperId is set; a main id alone gives 1; both ids give 2.
    /// </summary>
    public int playerNum  //协作者的数量
    {
        get
        {
            if (mainId == 0)
            {
                return 0;
            }
            if (cooperId != 0)
            {
                return 2;
            }
            return 1;
        }
    }

    /// <summary>
    /// -1 marks "not loaded yet", so the first read of actAdd queries the table; if the table
    /// itself yields -1, every read queries it again. The field is public, so a value stored here
    /// before the first read wins over the table.
    /// </summary>
    public int _actAdd = -1;

    public int actAdd
    {
        get
        {
            if (_actAdd == -1)
            {
                _actAdd = LuaConfigUtil.getConfigInt("comount_config", objId, "act_add");
            }
            return _actAdd;
        }
    }

    // ==========fileName=========
    string _defaultSrc;
    /// <summary>
    /// Falls back to the objId digits when fileName is missing or empty, e.g. objId 42 gives "42";
    /// the result is cached after the first read.
    /// </summary>
    public override string srcCid
    {
        get
        {
            if (_defaultSrc == null)
            {
                _defaultSrc = LuaConfigUtil.getConfigString("comount_config", objId, "fileName");
                if (_defaultSrc == null || _defaultSrc.Length == 0)
                {
                    _defaultSrc = objId.ToString();
                }
            }
            return _defaultSrc;
        }
    }

    /// <summary>
    /// The getter always answers false, while the setter still passes the value to the base class,
    /// so a stored value is kept there but ignored by this getter.
    /// </summary>
    public override bool isShowName
    {
        get
        {
            return false;
        }
        set
        {
            base.isShowName = value;
        }
    }

    // ==========modelName========
    string _modelSrc;
    /// <summary>
    /// Same lazy pattern as srcCid, but keyed on modelName, with the objId digits as fallback.
    /// </summary>
    public override string modelSrc
    {
        get
        {
            if (_modelSrc == null)
            {
                _modelSrc = LuaConfigUtil.getConfigString("comount_config", objId, "modelName");
                if (_modelSrc == null || _modelSrc.Length == 0)
                {
                    _modelSrc = objId.ToString();
                }
            }
            return _modelSrc;
        }
    }

    // ==========floder=============
    string _floder;
    /// <summary>
    /// When no folder is configured, the model folder path "/model" is used and cached.
    /// </summary>
    public string floder
    {
        get
        {
            if (_floder == null)
            {
                _floder = LuaConfigUtil.getConfigString("comount_config", objId, "floder");
                if (_floder == null || _floder.Length == 0)
                {
                    // 如果没有下载资源文件夹，就使用模型文件夹的配置
                    _floder = "/model";
                }
            }
            return _floder;
        }
    }

    // =========翼======
    string _hang = null;
    /// <summary>
    /// Only a non-null result is cached; if the table returns null, each read queries it again.
    /// Callers must handle a null wing slot.
    /// </summary>
    public string hang
    {
        get
        {
            if (_hang == null)
            {
                _hang = LuaConfigUtil.getConfigString("comount_config", objId, "hang");
            }
            return _hang;
        }
    }

    // =========翼的位置=============
    bool _wing_pos_loaded;
    Vector3 _wing_pos;
    /// <summary>
    /// A separate loaded flag is needed because a Vector3 cannot be null. Without a wing_pos entry
    /// the position stays at zero; otherwise config entries 1, 2 and 3 become x, y and z.
    /// </summary>
    public Vector3 wing_pos
    {
        get
        {
            if (!_wing_pos_loaded)
            {
                _wing_pos_loaded = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_pos");
                _wing_pos = new Vector3();
                if (hasConfig)
                {
                    _wing_pos.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos", 1);
                    _wing_pos.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos", 2);
                    _wing_pos.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos", 3);
                }
            }
            return _wing_pos;
        }
    }
    // ==========翼的大小===========
    bool _wing_sca_loaded;
    Vector3 _wing_sca;
    /// <summary>
    /// Defaults to unit scale (1, 1, 1) rather than zero, so a missing entry leaves the wing at its
    /// natural size instead of collapsing it.
    /// </summary>
    public Vector3 wing_sca
    {
        get
        {
            if (!_wing_sca_loaded)
            {
                _wing_sca_loaded = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_sca");
                
                _wing_sca = new Vector3(1f, 1f, 1f);
                if (hasConfig)
                {
                    _wing_sca.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca", 1);
                    _wing_sca.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca", 2);
                    _wing_sca.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca", 3);
                }
            }
            return _wing_sca;
        }
    }

    // ==========翼的旋转================
    bool _wing_rot_loaded;
    Quaternion _wing_rot;
    /// <summary>
    /// The three values are Euler angles in degrees fed to Quaternion.Euler; without a wing_rot
    /// entry the vector stays zero, which yields the identity rotation.
    /// </summary>
    public Quaternion wing_rot
    {
        get
        {
            if (!_wing_rot_loaded)
            {
                _wing_rot_loaded = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_rot");

                Vector3 temp = new Vector3();
                if (hasConfig)
                {
                    temp.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot", 1);
                    temp.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot", 2);
                    temp.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot", 3);
                }
                _wing_rot = Quaternion.Euler(temp);
            }
            return _wing_rot;
        }
    }

    // =========翼1======
    string _hang1 = null;
    /// <summary>
    /// Second wing slot; same null-caching rule as hang, keyed on hang1.
    /// </summary>
    public string hang1
    {
        get
        {
            if (_hang1 == null)
            {
                _hang1 = LuaConfigUtil.getConfigString("comount_config", objId, "hang1");
            }
            return _hang1;
        }
    }

    // =========翼1的位置=============
    bool _wing_pos_loaded1;
    Vector3 _wing_pos1;
    /// <summary>
    /// Same defaults as wing_pos, read from wing_pos1 indices 1 to 3.
    /// </summary>
    public Vector3 wing_pos1
    {
        get
        {
            if (!_wing_pos_loaded1)
            {
                _wing_pos_loaded1 = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_pos1");
                _wing_pos1 = new Vector3();
                if (hasConfig)
                {
                    _wing_pos1.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos1", 1);
                    _wing_pos1.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos1", 2);
                    _wing_pos1.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos1", 3);
                }
            }
            return _wing_pos1;
        }
    }
    // ==========翼1的大小===========
    bool _wing_sca_loaded1;
    Vector3 _wing_sca1;
    /// <summary>
    /// Unit scale unless wing_sca1 is configured.
    /// </summary>
    public Vector3 wing_sca1
    {
        get
        {
            if (!_wing_sca_loaded1)
            {
                _wing_sca_loaded1 = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_sca1");

                _wing_sca1 = new Vector3(1f, 1f, 1f);
                if (hasConfig)
                {
                    _wing_sca1.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca1", 1);
                    _wing_sca1.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca1", 2);
                    _wing_sca1.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca1", 3);
                }
            }
            return _wing_sca1;
        }
    }

    // ==========翼1的旋转================
    bool _wing_rot_loaded1;
    Quaternion _wing_rot1;
    /// <summary>
    /// Identity rotation unless wing_rot1 gives Euler angles.
    /// </summary>
    public Quaternion wing_rot1
    {
        get
        {
            if (!_wing_rot_loaded1)
            {
                _wing_rot_loaded1 = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_rot1");

                Vector3 temp = new Vector3();
                if (hasConfig)
                {
                    temp.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot1", 1);
                    temp.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot1", 2);
                    temp.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot1", 3);
                }
                _wing_rot1 = Quaternion.Euler(temp);
            }
            return _wing_rot1;
        }
    }

    // =========翼2======
    string _hang2 = null;
    /// <summary>
    /// Third wing slot; same null-caching rule as hang, keyed on hang2.
    /// </summary>
    public string hang2
    {
        get
        {
            if (_hang2 == null)
            {
                _hang2 = LuaConfigUtil.getConfigString("comount_config", objId, "hang2");
            }
            return _hang2;
        }
    }

    // =========翼2的位置=============
    bool _wing_pos_loaded2;
    Vector3 _wing_pos2;
    /// <summary>
    /// Same defaults as wing_pos, read from wing_pos2 indices 1 to 3.
    /// </summary>
    public Vector3 wing_pos2
    {
        get
        {
            if (!_wing_pos_loaded2)
            {
                _wing_pos_loaded2 = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_pos2");
                _wing_pos2 = new Vector3();
                if (hasConfig)
                {
                    _wing_pos2.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos2", 1);
                    _wing_pos2.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos2", 2);
                    _wing_pos2.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_pos2", 3);
                }
            }
            return _wing_pos2;
        }
    }
    // ==========翼2的大小===========
    bool _wing_sca_loaded2;
    Vector3 _wing_sca2;
    /// <summary>
    /// Unit scale unless wing_sca2 is configured.
    /// </summary>
    public Vector3 wing_sca2
    {
        get
        {
            if (!_wing_sca_loaded2)
            {
                _wing_sca_loaded2 = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_sca2");

                _wing_sca2 = new Vector3(1f, 1f, 1f);
                if (hasConfig)
                {
                    _wing_sca2.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca2", 1);
                    _wing_sca2.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca2", 2);
                    _wing_sca2.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_sca2", 3);
                }
            }
            return _wing_sca2;
        }
    }

    // ==========翼2的旋转================
    bool _wing_rot_loaded2;
    Quaternion _wing_rot2;
    /// <summary>
    /// Identity rotation unless wing_rot2 gives Euler angles.
    /// </summary>
    public Quaternion wing_rot2
    {
        get
        {
            if (!_wing_rot_loaded2)
            {
                _wing_rot_loaded2 = true;
                bool hasConfig = LuaConfigUtil.hasConfig("comount_config", objId, "wing_rot2");

                Vector3 temp = new Vector3();
                if (hasConfig)
                {
                    temp.x = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot2", 1);
                    temp.y = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot2", 2);
                    temp.z = LuaConfigUtil.getConfigFloat("comount_config", objId, "wing_rot2", 3);
                }
                _wing_rot2 = Quaternion.Euler(temp);
            }
            return _wing_rot2;
        }
    }

    // ==============size==========
    private float _size;
    /// <summary>
    /// _size of zero means "not loaded"; a missing, zero or negative modelSize becomes 1, so the
    /// stored value is always positive and the table is read only once. The scale is uniform:
    /// modelSize 0.8 gives (0.8, 0.8, 0.8), and modelSize -2 gives (1, 1, 1).
    /// </summary>
    public override Vector3 scale
    {
        get
        {
            if (_size == 0)
            {
                _size = LuaConfigUtil.getConfigFloat("comount_config", objId, "modelSize");
                if (_size <= 0)
                {
                    _size = 1;
                }
            }
            return new Vector3(_size, _size, _size);
        }
    }
}
