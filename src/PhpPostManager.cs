/*
 * Lazily created singleton that reports a login event. It builds a form-style parameter string
 * from server and device settings and uploads it through UploadManager.
 */
using UnityEngine;
using System;

public class PhpPostManager
{
    private static PhpPostManager instance;

    public static PhpPostManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PhpPostManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// location is the enum's integer value. custom_device is added only when it is non-empty.
    /// </summary>
    public void loginReportedPost(LoginReportType pos)
    {
        string postString = "func=device&package=" + ServerConfig.market.ToString()
            + "&channel=" + ServerConfig.channel + "&account=" + ServerConfig.userID;

        postString += "&location=" + (int)pos;
        postString += "&mac=" + ServerConfig.mac;
        postString += "&device=" + ServerConfig.device;
        postString += "&sys_model=" + ServerConfig.sysModel;
        postString += "&sys_version=" + ServerConfig.sysVersion;

        if (!String.IsNullOrEmpty(SDKInfo.CustomDevice))
        {
            postString += "&custom_device=" + SDKInfo.CustomDevice;
        }

        UploadManager.getInstance().uploadPhpPost(UrlManager.prefixRequestStr, postString);
    }
}
