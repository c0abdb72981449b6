/*
 * Plain value sets for band mode, login progress reporting and SDK platform choice.
 */
using System;

public enum BandMode
{
    Narrow = 0,
    Wide = 1,
    Max = 2,
}

/// <summary>
/// The codes run from 101 to 113 in the order of the login steps they name.
/// </summary>
public enum LoginReportType
{
    START_GAME = 101,
    PHONE_DEVICE_INFO = 102,
    SDK_LOGIN_SUCCESS = 103,
    GET_SERVERLIST_SUCCESS = 104,
    ENTER_SERVERSELECT_WIN = 105,
    LINK_SERVER_SOCKET = 106,
    LINK_SERVER_SOCKET_FAIL = 107,
    LOGIN_SERVER_VERIFY = 108,
    TIME_SERVER_SOCKET = 109,
    ENTER_CREATEROLEANI_WIN = 110,
    ENTER_CREATEROLE_WIN = 111,
    CLICK_CREATEROLE_BTN = 112,
    ENTER_GAME_SCENE = 113,
}

[Flags]
public enum SDKPlatformType
{
    nosdk = 0,
    mxlfanti = 1,
    iOS = 999,
}
