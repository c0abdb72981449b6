/*
 * Plain value records passed between loading, UI, combat text, effects and navigation code; being
 * structs, they are copied on assignment.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public struct BusConfigStruct
{
    public float p;
    public string r;
}

public struct ConfigCallBackStruct
{
    public string fileName;
    public ConfigLoadedCallBack callBack;
}

/// <summary>
/// Filled by NavMesh.rayPointList: p is the crossing point with y set to the crossed cell's centre
/// height, and line is the side crossed.
/// </summary>
public struct CrossLinePoint
{
    public dalvanex.geom.Line2D line;
    public Vector3 p;
}

internal struct DelayEffect
{
    public string eid;
    public float posX;
    public float posY;
    public float posZ;
    public ThingPlayer player;
    public ThingPlayer target;
    public float time;
    public int posType;
    public int mirror_y;
}

public struct DisSortStruct
{
    public int dis;
    public long objId;
}

internal struct EffectCollectData
{
    public ThingPlayer self;
    public string eid;
    public float posX;
    public float posY;
    public float posZ;
    public ThingPlayer target;
    public int playerType;
}

public struct JoystickData
{
    public Vector3 pos;
    public float deltaTime;
}

/// <summary>
/// Keeps a callback and its param together; the AssetLoadAsyncCallBack delegate takes a GameObject
/// followed by that param.
/// </summary>
public struct LoadAssetCallBackStruct
{
    public bool bInstantiate;
    public AssetLoadAsyncCallBack fun;
    public object param;
}

public struct LuaCallBack
{
    public LuaTable table;
    public LuaFunction fun;
}

/// <summary>
/// Bundles a LuaLoadedCallBack with the fileName, winName and param that the callback's three
/// parameters take.
/// </summary>
public struct LuaCallBackStruct
{
    public string fileName;
    public string winName;
    public object param;
    public LuaLoadedCallBack callBack;
}

public struct ModuleReStruct
{
    public string moduleName;
    public List<string> wins;
}

internal struct MsgStruct
{
    public string msg;
    public string bgStyle;
    public int showpos;
    public int fontSize;
    public int addTime;
    public int applyGradient;
    public string topColor;
    public string bottomColor;
    public int effectStyle;
    public string effectColor;
    public int space;
    public UIWidget.Pivot pivot;
}

/// <summary>
/// Carries both a showPos and an attackPos alongside a double num and the two ids.
/// </summary>
public struct TextTweenData
{
    public int ttype;
    public long showId;
    public long attackerId;
    public int type;
    public double num;
    public int attSource;
    public Vector3 showPos;
    public Vector3 attackPos;
    public string wa;
    public string wn;
}

public struct UIBounds
{
    public Vector3 min;
    public Vector3 max;
}

/// <summary>
/// A flat record of a UI item, with integer x, y, z beside float rx to rw and float sx to sz.
/// </summary>
public struct UIItemStruct
{
    public int type;
    public int width;
    public int height;
    public int depth;
    public string txt;
    public int style;
    public string target_item;
    public int fontsize;
    public int pivot;
    public string bgAtals;
    public string bgSpriteName;
    public string barAtals;
    public string barSpriteName;
    public int offsetWidth;
    public int offsetHeight;
    public string atlas;
    public string spriteName;
    public string parent;
    public string name;
    public int x;
    public int y;
    public int z;
    public float rx;
    public float ry;
    public float rz;
    public float rw;
    public float sx;
    public float sy;
    public float sz;
}

public struct UrlStruct
{
    /// <summary>
    /// type 2: loaded from the resource server (UrlManager.getResByType).
    /// </summary>
    public const int PATH_WEB = 2;
    public int type;
    public string rsUrl;
    public string basePath;
}
