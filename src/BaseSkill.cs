/*
 * Keeps one skill-definition object per id in a static dictionary and reads each skill field from
 * Lua config tables only when it is first asked for. The constructor checks three tables in order
 * and remembers the first one that holds the id. Every getter passes that table name and the id to
 * LuaConfigUtil, then stores the result in a backing field or in a dictionary keyed by step.
 * Scalar fields use -1 (or "" for strings) to mean "not loaded", so a config value equal to that
 * marker is fetched again on every access. The per-step dictionaries store whatever the lookup
 * returns, including null, so each step is read once.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSkill {
    /// <summary>
    /// Shared by all callers and never cleared, so an id maps to the same instance for the life of
    /// the program, along with all values it has cached.
    /// </summary>
    private static Dictionary<int, BaseSkill> dic = new Dictionary<int, BaseSkill>();
    /// <summary>
    /// Builds the instance on the first request for an id and returns the stored one afterwards;
    /// the table choice made in the constructor is therefore fixed per id.
    /// </summary>
    public static BaseSkill getBaseSkill(int id) {
        if (!dic.ContainsKey(id)) {
            dic[id] = new BaseSkill(id);
        }
        return dic[id];
    }
    private int _kid;
    /// <summary>
    /// Name of the table that holds this id; it stays null if none of the three tables has it, and
    /// that null is then passed to every later LuaConfigUtil call.
    /// </summary>
    private string configStr;

    public BaseSkill(int id){
        _kid = id;
        // The order of the checks sets priority: an id present in both player_skill and
        // monster_skill resolves to player_skill.
        bool b =  LuaConfigUtil.hasConfig("player_skill",id);
        if (b == true) {
            configStr = "player_skill";
        }
        else 
        {
            b =  LuaConfigUtil.hasConfig("monster_skill", id);
            if (b == true) {
                configStr = "monster_skill";
            }
            else
            {
                b =  LuaConfigUtil.hasConfig("servant_skill",id);
                if (b == true) {
                    configStr = "servant_skill";
                }
            }
        }
        // b holds the result of the last check that ran, so false here means all three tables
        // lacked the id; the error is only logged and the object is still built and cached.
        if (b == false) {
            Debug.LogError("no skill:" + id);
        }
        
    }
    public int kid {
        get {
            return _kid;
        }
    }
    /// <summary>
    /// "" marks "not loaded", so a skill whose configured name is empty triggers a fresh lookup on
    /// each access.
    /// </summary>
    private string _name = "";
    public string name {
        get {
            if (_name == "") {
                _name = LuaConfigUtil.getConfigString(configStr, kid, "name");
            }
            return _name;
        }
    }
    /// <summary>
    /// -1 marks "not loaded" here and in the other scalar fields below; a configured -1 is returned
    /// correctly but re-read every time.
    /// </summary>
    private int _skill_type = -1;
    public int skill_type {
        get {
            if (_skill_type == -1) {
                _skill_type = LuaConfigUtil.getConfigInt(configStr, kid, "skill_type");
            }
            return _skill_type;
        }
    }
    private int _defaultSkill = -1;
    public int defaultSkill {
        get {
            if (_defaultSkill == -1) {
                _defaultSkill = LuaConfigUtil.getConfigInt(configStr, kid, "defaultSkill");
            }
            return _defaultSkill;
        }
    }
    private Dictionary<int, int> costDic = new Dictionary<int, int>();
    /// <summary>
    ///     获取蓝消耗 不同等级法术 蓝消耗不同
    /// </summary>
    /// <returns>The cost magic.</returns>
    /// <param name="level">Level.</param>
    public int getCostMagic(int level)
    {
        // Level 0 returns 0 without touching config; any other level is read once and then cached,
        // e.g. getCostMagic(3) reads entry 3 of "magic" and later calls return the stored value.
        if (level == 0) {
            return 0;
        }
        if (!costDic.ContainsKey (level)) {
            costDic [level] = LuaConfigUtil.getConfigInt (configStr, kid, "magic", level);
        }
        return costDic [level];
    }
    private int _aoeType = -1;
    public int aoeType {
        get {
            if (_aoeType == -1) {
                _aoeType = LuaConfigUtil.getConfigInt(configStr, kid, "aoeType");
            }
            return _aoeType;
        }
    }
    private int _noTarget = -1;
    public int noTarget {
        get {
            if (_noTarget == -1) {
                _noTarget = LuaConfigUtil.getConfigInt(configStr, kid, "noTarget");
            }
            return _noTarget;
        }
    }
    // 新的基础技能
    public bool isBaseSkill {
        get {
            // Reads through skill_type, so the first access also loads and caches that field.
            return skill_type == 5;
        }
    }
    /// <summary>
    /// This and the other step dictionaries use the caller's step as both the cache key and the
    /// index into the config entry ("last_time", "actions" and so on).
    /// </summary>
    private Dictionary<int, float> actTimeDic = new Dictionary<int, float>();

    public float getActionTime(int step){
        if (!actTimeDic.ContainsKey(step)) {
            actTimeDic[step] = LuaConfigUtil.getConfigFloat(configStr, kid, "last_time", step);
        }
        return actTimeDic[step];
    }
    private Dictionary<int, int> actDic = new Dictionary<int, int>();
    public int getAction(int step){
        if (!actDic.ContainsKey(step)) {
            actDic[step] = LuaConfigUtil.getConfigInt(configStr, kid, "actions", step);
        }
        return actDic[step];
    }
    private float _cool = -1;
    public float cool {
        get {
            if (_cool == -1) {
                _cool = LuaConfigUtil.getConfigFloat(configStr, kid, "cool");
            }
            return _cool;
        }
    }
    private int _distance = -1;
    // 为0表示攻击范围和普通距离范围是一样的.[这个并不是所谓的攻击范围]
    public int attackDis {
        get {
            if (_distance == -1) {
                _distance = LuaConfigUtil.getConfigInt(configStr, kid, "distance");
                // If auto_distance is also 0, the field stays 0 rather than -1, so neither lookup
                // is repeated; e.g. distance 0 with aoeType 2 and auto_distance 5 gives 5, but
                // distance 0 with aoeType 1 gives 0.
                if (_distance == 0 && aoeType == 2) {  // aoe为以自己为中心的时候才取自动施法距离
                    _distance = LuaConfigUtil.getConfigInt(configStr, kid, "auto_distance");
                }
            }

            return _distance;
        }
    }
    private int _minRushRange = -1;
    public int minRushRange {
        get {
            if (_minRushRange == -1) {
                // "onrushRange" is read as a pair: index 1 gives this minimum and index 2 gives
                // maxRushRange.
                _minRushRange = LuaConfigUtil.getConfigInt(configStr, kid, "onrushRange", 1);
            }
            
            return _minRushRange;
        }
    }
    private int _maxRushRange = -1;
    public int maxRushRange {
        get {
            if (_maxRushRange == -1) {
                _maxRushRange = LuaConfigUtil.getConfigInt(configStr, kid, "onrushRange", 2);
            }
            
            return _maxRushRange;
        }
    }
    private int _max_step = -1;
    public int max_step {
        get {
            if (_max_step == -1) {
                // The step count is the length of the "actions" entry, the same entry that
                // getAction indexes by step.
                _max_step = LuaConfigUtil.getConfigLen(configStr, kid, "actions");
            }
            return _max_step;
        }
    }
    private int _object_from_server = -1;
    public int object_from_server{
        get{
            if(_object_from_server == -1){
                _object_from_server = LuaConfigUtil.getConfigInt(configStr, kid, "object_from_server");
            }
            return _object_from_server;
        }
    }
    private int _radius = -1;

    public int radius{
        get{
            if (_radius == -1) {
                _radius = LuaConfigUtil.getConfigInt(configStr, kid, "radius");
            }
            return _radius;
        }
    }
    private Dictionary<int, string> actEffectDic = new Dictionary<int, string>();
    public string getActionEffect(int step){
        if (!actEffectDic.ContainsKey(step	)) {
            // If the per-step lookup returns null, the code falls back to the plain "actionEffect"
            // value; the outcome, even null, is cached so the fallback runs once per step.
            string eft = LuaConfigUtil.getConfigString(configStr, kid, "actionEffect", step);
            if (eft == null) {
                eft = LuaConfigUtil.getConfigString(configStr, kid, "actionEffect");
            }
            actEffectDic[step] = eft;
        }
        return actEffectDic[step];
    }
    private int _no_object_limit = -1;
    // 自动释放 是否受目标选中
    public int noObjectLimit {
        get {
            if (_no_object_limit == -1) {
                _no_object_limit = LuaConfigUtil.getConfigInt(configStr, kid, "no_object_limit");
            }
            return _no_object_limit;
        }
    }
    private int _can_move = -1;
    public int can_move {
        get {
            if (_can_move == -1) {
                _can_move = LuaConfigUtil.getConfigInt(configStr, kid, "can_move");
            }
            return _can_move;
        }
    }
    private int _time_stop = -1;
    public int time_stop {
        get {
            if (_time_stop == -1) {
                _time_stop = LuaConfigUtil.getConfigInt(configStr, kid, "time_stop");
            }
            return _time_stop;
        }
    }
    // 目标总数
    private int _object_num = -1;
    public int object_num {
        get {
            if (_object_num == -1) {
                _object_num = LuaConfigUtil.getConfigInt(configStr, kid, "object");
            }
            return _object_num;
        }
    }
    // 特效
    private Dictionary<int, string> actTargetEffectDic = new Dictionary<int, string>();
    public string getTargetEffect(int step){
        if (!actTargetEffectDic.ContainsKey(step	)) {
            actTargetEffectDic[step] = LuaConfigUtil.getConfigString(configStr, kid, "targetEffect", step);
        }
        return actTargetEffectDic[step];
    }
    // 对自己产生的效果
    private Dictionary<int, string> actEveryEffectDic = new Dictionary<int, string>();
    public string getEveryEffect(int step){
        if (!actEveryEffectDic.ContainsKey(step	)) {
            actEveryEffectDic[step] = LuaConfigUtil.getConfigString(configStr, kid, "everyEffect", step);
        }
        return actEveryEffectDic[step];
    }
    // 对目标产生的效果
    private Dictionary<int, string> everyHurtEffectDic = new Dictionary<int, string>();
    public string getEveryHurtEffect(int step){
        if (!everyHurtEffectDic.ContainsKey(step)) {
            everyHurtEffectDic[step] = LuaConfigUtil.getConfigString(configStr, kid, "everyHurtEffect", step);
        }
        return everyHurtEffectDic[step];
    }
    private Dictionary<int, string> injuryEffectDic = new Dictionary<int, string>();
    public string getInjuryEffect(int step){
        if (!injuryEffectDic.ContainsKey(step)) {
            injuryEffectDic[step] = LuaConfigUtil.getConfigString(configStr, kid, "injuryEffect", step);
        }
        return injuryEffectDic[step];
    }

    private Dictionary<int, float> shakeDic = new Dictionary<int, float>();
    public float getShakeTime(int step){
        if (!shakeDic.ContainsKey(step)) {
            shakeDic[step] = LuaConfigUtil.getConfigFloat(configStr, kid, "shake_time", step);
        }
        return shakeDic[step];
    }
    private Dictionary<int, float> shakeGapDic = new Dictionary<int, float>();
    public float getShakeGapPos(int step){
        if (!shakeGapDic.ContainsKey(step)) {
            shakeGapDic[step] = LuaConfigUtil.getConfigFloat(configStr, kid, "shake_gapPos", step);
        }
        return shakeGapDic[step];
    }
    private Dictionary<int, string> shakeAnimatorDic = new Dictionary<int, string>();
    public string getShakeAnimator(int step){
        if (!shakeAnimatorDic.ContainsKey(step)) {
            // Unlike the other per-step getters, this one checks that the entry exists first and
            // stores null explicitly for a missing step.
            if (LuaConfigUtil.hasConfig(configStr, kid, "shake_animator",step)) {
                shakeAnimatorDic[step] = LuaConfigUtil.getConfigString(configStr, kid, "shake_animator", step);
            }else {
                shakeAnimatorDic[step] = null;
            }
        }
        return shakeAnimatorDic[step];
    }
    private Dictionary<int, float> shakeDelayDic = new Dictionary<int, float>();
    public float getShakeDelay(int step){
        if (!shakeDelayDic.ContainsKey(step)) {
            shakeDelayDic[step] = LuaConfigUtil.getConfigFloat(configStr, kid, "shake_delay", step);
        }
        return shakeDelayDic[step];
    }
    private Dictionary<int, float> shakeTypeDic = new Dictionary<int, float>();
    public float getShakeType(int step){
        if (!shakeTypeDic.ContainsKey(step)) {
            shakeTypeDic[step] = LuaConfigUtil.getConfigFloat(configStr, kid, "shake_type", step);
        }
        return shakeTypeDic[step];
    }

    private Dictionary<int, string> soundDic = new Dictionary<int, string>();
    public string getSound(int step){
        if (!soundDic.ContainsKey(step)) {
        	string sound = LuaConfigUtil.getConfigString(configStr, kid, "sound", step);
            soundDic[step] = sound;
        }
        return soundDic[step];
    }

    private int _jumpSpeed = -1;
    public int jumpSpeed {
        get {
            if (_jumpSpeed == -1) {
                // Reads through the key path "detail", 1, "jumpSpeed"; jumpAcc below reads the
                // same path with "jumpAcc".
                _jumpSpeed = LuaConfigUtil.getConfigInt(configStr, kid, "detail", 1, "jumpSpeed");
            }
            return _jumpSpeed;
        }
    }
    private int _jumpAcc = -1;
    public int jumpAcc {
        get {
            if (_jumpAcc == -1) {
                _jumpAcc = LuaConfigUtil.getConfigInt(configStr, kid, "detail", 1, "jumpAcc");
            }
            return _jumpAcc;
        }
    }

    private int _hideWeapon = -1;
    /// <summary>
    /// Backs equEffect below and follows the same "" not-loaded rule as _name.
    /// </summary>
    private string _equEffect = "";
    public int hideWeapon {
            get {
                if (_hideWeapon == -1) {
                    _hideWeapon = LuaConfigUtil.getConfigInt(configStr, kid, "hideWeapon");
                }
            return _hideWeapon;
        }
    }
    public string equEffect {
            get {
                if (_equEffect == "") {
                    _equEffect = LuaConfigUtil.getConfigString(configStr, kid, "equEffect");
                }
            return _equEffect;
        }
    }
    /// <summary>
    /// Same -1 lazy-load rule as the other int fields; read from the "joyRot" key.
    /// </summary>
    private int _joyRot = -1;
    public int joyRot{
        get{
            if(_joyRot == -1){
                _joyRot = LuaConfigUtil.getConfigInt(configStr, kid, "joyRot");
            }
            return _joyRot;
        }
    }
}
