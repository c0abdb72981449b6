/*
 * Contracts for commands, config records, formulas, followers, equipment models, pooled objects,
 * windows and a short-to-byte codec; only member signatures are fixed here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;

public interface ICmd
{
    int getTypeId();
    void setTypeId(int id);
}

public interface IConfigDataBase
{
    byte[] encodeFromJson(object obj);
    void decodeFromByteArray(ByteArray by);
}

/// <summary>
/// getRsValue returns a float and has two overloads, taking either a Hashtable or a LuaTable;
/// setText takes the text together with a dictionary of named IEquation objects.
/// </summary>
public interface IEquation
{
    float getRsValue(Hashtable objs);
    float getRsValue(LuaTable objs);
    void setText(string str, Dictionary<string, IEquation> eqDic);
}

public interface IFollower
{
    long master_id { get; set; }
    int followType { get; }
}

public interface IPlayerEqu
{
    string getFloder();
    string getModelFile();
    string getModelId();
    string getModelFile2();
    string getModelId2();
    string getNormalHangPoint(int career);
    string getFightHangPoint(int career);
    bool shieldWeapon { get; }
    bool shieldMount { get; }
    bool shieldWing { get; }
    bool noJump { get; }
    bool noAngry { get; }
    List<int> getJumpActs { get; }
    List<string> exEffectList { get; }
    int putOnType { get; set; }
}

/// <summary>
/// Lifecycle hooks for objects that move in and out of a pool, plus getPoolType, which returns a
/// Type.
/// </summary>
public interface IPoolable
{
    void doWhenGetOutPool();
    void doWhenReturnPool();
    void dispose();
    Type getPoolType();
    bool isPoolDispose { get; }
    bool isTweenState { get; set; }
    void setReturnTime();
    bool checkGetInternval();
}

public interface IWindow
{
    string winName { get; set; }
    int layer { get; }
    int childIndex { get; set; }
    void updateWindowDepth(int depth, int zIndex);
    bool isModel { get; }
    bool showBlackMask { get; }
    bool setHasBlackMask { get; }
    int windowDepth { get; }
    void setBlackMaskFun(bool value);
    void dispose();
    bool isFullSizeWin { get; }
    void setShowData(object data);
    List<PreLoadData> getPreLoadList();
}

/// <summary>
/// Encode turns a short array into bytes, and Decode turns bytes back into shorts.
/// </summary>
public interface Icode
{
    byte[] Encode(short[] data);
    short[] Decode(byte[] data);
}
