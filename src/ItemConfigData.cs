/*
 * Reads one item's display and attachment settings from the "item" config table through
 * LuaConfigUtil and caches each property on first access. getItemConfig keeps one shared instance
 * per id in the static itemDic, so repeated lookups reuse values already loaded. Scalar properties
 * treat their field's initial value, "" or -1, as "not yet loaded". List properties build
 * per-entry lists of bone names, positions, scales and rotations once each, with the normal and
 * fight variants read from separate keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemConfigData {
	/// <summary>
	/// Row key passed to every LuaConfigUtil lookup. It is set only by the constructor.
	/// </summary>
	private int id;
    /// <summary>
    /// While this field is "", name queries the config again, so a config value of "" is re-read on
    /// every access.
    /// </summary>
    private string _name = "";
    /// <summary>
    /// type reloads whenever the stored value is below 0, so any negative config value is fetched
    /// again on each access.
    /// </summary>
    private int _type = -1;
    /// <summary>
    /// color reloads only while the value equals -1, so a stored -2 is kept, unlike type.
    /// </summary>
    private int _color = -1;
    private string _drop_file = "";
    private string _drop_model = "";
    private string _drop_effect = "";
    private string _modelFile = "";
    private string _model = "";
    private string _boneNameNormal = "";
    private string _boneNameFight = "";
    /// <summary>
    /// The list fields stay null until their property is first read. After that the list is kept
    /// even when it is empty, and the config is not queried again.
    /// </summary>
    List<string> _boneNameNormals;
    List<string> _boneNameFights;
    List<Vector3> _offsetNorPos;
    List<Vector3> _offsetFightPos;
    List<Vector3> _offsetNorSca;
    List<Vector3> _offsetFightSca;
    List<Quaternion> _offsetNorRot;
    List<Quaternion> _offsetFightRot;
	
	/// <summary>
	/// The first request for an id creates and stores an instance, and later calls return that same
	/// object with its cached fields. Objects built directly with the public constructor are not
	/// stored in itemDic.
	/// </summary>
	public static ItemConfigData getItemConfig(int buffId){
		if(!itemDic.ContainsKey(buffId)){
			itemDic[buffId] = new ItemConfigData(buffId);
		}
		return itemDic[buffId];
	}
	
	public ItemConfigData(int bid){
		id = bid;
	}

    /// <summary>
    /// As a static field initializer, this runs before the first use of the class, so it is ready
    /// before getItemConfig even though it is declared below it.
    /// </summary>
    static Dictionary<int, ItemConfigData> itemDic = new Dictionary<int, ItemConfigData>();
    /*
     *  "name";            
        "type";            
        "color";           
        "drop_file";       
        "drop_model";      
        "drop_effect";     
        "modelFile";        模型文件cmod 一个模型多个avt
        "model";            使用这份模型里的哪个avt
        "boneNameNormal";   竖屏绑定位置
        "boneNameFight";    横屏绑定位置
        "normalPos";        竖屏位置
        "fightPos";         横屏位置
        "normalSca";        竖屏缩放
        "fightSca";         横屏缩放
        "normalRot";        竖屏旋转欧拉角
        "fightRot";         横屏旋转欧拉角
     */
    public string name {
        get {
            if (this._name == "") {
                this._name = LuaConfigUtil.getConfigString("item", this.id, "name");
            }
            return _name;
        }
    }

    public int type {
        get {
            if (this._type < 0) {
                this._type = LuaConfigUtil.getConfigInt("item", this.id, "type");
            }
            return _type;
        }
    }

    public int color {
        get {
            if (this._color == -1) {
                this._color = LuaConfigUtil.getConfigInt("item", this.id, "color");
            }
            return _color;
        }
    }

    public string drop_file {
        get {
            if (this._drop_file == "") {
                this._drop_file = LuaConfigUtil.getConfigString("item", this.id, "drop_file");
            }
            // A null result becomes "drop_box", and that value then stays cached because it is not
            // "". For example, an item with no drop_file yields "drop_box" from the first call
            // onward.
            if (_drop_file == null) {
                _drop_file = "drop_box";
            }
            return _drop_file;
        }
    }

    public string drop_model {
        get {
            if (this._drop_model == "") {
                this._drop_model = LuaConfigUtil.getConfigString("item", this.id, "drop_model");
            }
            if (_drop_model == null) {
                _drop_model = "drop_box";
            }
            return _drop_model;
        }
    }

    public string drop_effect {
        get {
            if (this._drop_effect == "") {
                // drop_effect has no fallback. A null result is stored and returned, and because
                // null is not "", it is not queried again. modelFile, model and the two bone-name
                // properties behave the same way.
                this._drop_effect = LuaConfigUtil.getConfigString("item", this.id, "drop_effect");
            }
            return _drop_effect;
        }
    }

    public string modelFile {
        get {
            if (this._modelFile == "") {
                this._modelFile = LuaConfigUtil.getConfigString("item", this.id, "modelFile");
            }
            return _modelFile;
        }
    }

    public string model {
        get {
            if (this._model == "") {
                this._model = LuaConfigUtil.getConfigString("item", this.id, "model");
            }
            return _model;
        }
    }

    /// <summary>
    /// Reads the whole "boneNameNormal" key as one string, while boneNameNormals reads the same key
    /// entry by entry.
    /// </summary>
    public string boneNameNormal {
        get {
            if (this._boneNameNormal == "") {
                this._boneNameNormal = LuaConfigUtil.getConfigString("item", this.id, "boneNameNormal");
            }
            return _boneNameNormal;
        }
    }

    public string boneNameFight {
        get {
            if (this._boneNameFight == "") {
                this._boneNameFight = LuaConfigUtil.getConfigString("item", this.id, "boneNameFight");
            }
            return _boneNameFight;
        }
    }

    public List<string> boneNameNormals {
        get {
            if (_boneNameNormals == null) {
                _boneNameNormals = new List<string>();
                // Config entries are numbered 1 to count inclusive. A count of 3 reads entries 1,
                // 2 and 3 into list positions 0, 1 and 2, and a count of 0 leaves the list empty.
                int normalAvatarCount = LuaConfigUtil.getConfigLen("item", id, "boneNameNormal");
                for (int i = 1; i <= normalAvatarCount; ++i) {
                    _boneNameNormals.Add(LuaConfigUtil.getConfigString("item", id, "boneNameNormal", i));
                }
            }
            return _boneNameNormals;
        }
    }

    public List<string> boneNameFights {
        get {
            if (_boneNameFights == null) {
                _boneNameFights = new List<string>();
                int fightAvatarCount = LuaConfigUtil.getConfigLen("item", id, "boneNameFight");
                for (int i = 1; i <= fightAvatarCount; ++i) {
                    _boneNameFights.Add(LuaConfigUtil.getConfigString("item", id, "boneNameFight", i));
                }
            }
            return _boneNameFights;
        }
    }

    public List<Vector3> offsetNorPos {
        get {
            if (_offsetNorPos == null) {
                _offsetNorPos = new List<Vector3>();
                // Each list's length comes from its own key's getConfigLen, so offsetNorPos and
                // boneNameNormals, for example, can have different lengths.
                int normalAvatarCount = LuaConfigUtil.getConfigLen("item", id, "normalPos");
                for (int i = 1; i <= normalAvatarCount; ++i) {
                    var offset = new Vector3();
                    // Sub-indices 1, 2 and 3 of entry i give x, y and z. For i = 2 the reads are
                    // (2,1), (2,2) and (2,3).
                    offset.x = LuaConfigUtil.getConfigFloat("item", id, "normalPos", i, 1);
                    offset.y = LuaConfigUtil.getConfigFloat("item", id, "normalPos", i, 2);
                    offset.z = LuaConfigUtil.getConfigFloat("item", id, "normalPos", i, 3);
                    _offsetNorPos.Add(offset);
                }
            }
            return _offsetNorPos;
        }
    }

    public List<Vector3> offsetFightPos {
        get {
            if (_offsetFightPos == null) {
                _offsetFightPos = new List<Vector3>();
                // Same layout as offsetNorPos but read from the "fightPos" key, with its own
                // count.
                int fightAvatarCount = LuaConfigUtil.getConfigLen("item", id, "fightPos");
                for (int i = 1; i <= fightAvatarCount; ++i) {
                    var offset = new Vector3();
                    offset.x = LuaConfigUtil.getConfigFloat("item", id, "fightPos", i, 1);
                    offset.y = LuaConfigUtil.getConfigFloat("item", id, "fightPos", i, 2);
                    offset.z = LuaConfigUtil.getConfigFloat("item", id, "fightPos", i, 3);
                    _offsetFightPos.Add(offset);
                }
            }
            return _offsetFightPos;
        }
    }

    public List<Vector3> offsetNorSca {
        get {
            if (_offsetNorSca == null) {
                _offsetNorSca = new List<Vector3>();
                // Scale entries use the same entry and sub-index layout as the position lists,
                // read from "normalSca".
                int normalAvatarCount = LuaConfigUtil.getConfigLen("item", id, "normalSca");
                for (int i = 1; i <= normalAvatarCount; ++i) {
                    var offset = new Vector3();
                    offset.x = LuaConfigUtil.getConfigFloat("item", id, "normalSca", i, 1);
                    offset.y = LuaConfigUtil.getConfigFloat("item", id, "normalSca", i, 2);
                    offset.z = LuaConfigUtil.getConfigFloat("item", id, "normalSca", i, 3);
                    _offsetNorSca.Add(offset);
                }
            }
            return _offsetNorSca;
        }
    }

    public List<Vector3> offsetFightSca {
        get {
            if (_offsetFightSca == null) {
                _offsetFightSca = new List<Vector3>();
                int normalAvatarCount = LuaConfigUtil.getConfigLen("item", id, "fightSca");
                for (int i = 1; i <= normalAvatarCount; ++i) {
                    var offset = new Vector3();
                    offset.x = LuaConfigUtil.getConfigFloat("item", id, "fightSca", i, 1);
                    offset.y = LuaConfigUtil.getConfigFloat("item", id, "fightSca", i, 2);
                    offset.z = LuaConfigUtil.getConfigFloat("item", id, "fightSca", i, 3);
                    _offsetFightSca.Add(offset);
                }
            }
            return _offsetFightSca;
        }
    }

    public List<Quaternion> offsetNorRot {
        get {
            if (_offsetNorRot == null) {
                _offsetNorRot = new List<Quaternion>();
                int normalAvatarCount = LuaConfigUtil.getConfigLen("item", id, "normalRot");
                for (int i = 1; i <= normalAvatarCount; ++i) {
                    var offset = new Vector3();
                    offset.x = LuaConfigUtil.getConfigFloat("item", id, "normalRot", i, 1);
                    offset.y = LuaConfigUtil.getConfigFloat("item", id, "normalRot", i, 2);
                    offset.z = LuaConfigUtil.getConfigFloat("item", id, "normalRot", i, 3);
                    // Quaternion.Euler takes the three values as angles in degrees, so the list
                    // stores one rotation per entry rather than the raw angles.
                    _offsetNorRot.Add(Quaternion.Euler(offset.x, offset.y, offset.z));
                }
            }
            return _offsetNorRot;
        }
    }

    public List<Quaternion> offsetFightRot {
        get {
            if (_offsetFightRot == null) {
                _offsetFightRot = new List<Quaternion>();
                int normalAvatarCount = LuaConfigUtil.getConfigLen("item", id, "fightRot");
                for (int i = 1; i <= normalAvatarCount; ++i) {
                    var offset = new Vector3();
                    offset.x = LuaConfigUtil.getConfigFloat("item", id, "fightRot", i, 1);
                    offset.y = LuaConfigUtil.getConfigFloat("item", id, "fightRot", i, 2);
                    offset.z = LuaConfigUtil.getConfigFloat("item", id, "fightRot", i, 3);
                    // Built the same way as offsetNorRot from the "fightRot" key, and its length
                    // may differ from it.
                    _offsetFightRot.Add(Quaternion.Euler(offset.x, offset.y, offset.z));
                }
            }
            return _offsetFightRot;
        }
    }
}
