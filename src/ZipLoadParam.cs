/*
 * Treats the downloaded bytes as a zip archive. It decrypts them when the URL is marked encrypted,
 * has ZipManager decompress them, and collects each entry by name into a dictionary. Entries are
 * then looked up by file name alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZipLoadParam : LoadParam
{
    private Dictionary<string,byte[]> _zipDic;
    protected override void _decodeRes(UnityEngine.Networking.UnityWebRequest wwwObj)
    {
        byte[] newData = wwwObj.downloadHandler.data;

        //多层加密
        if (UrlManager.isEncryptUrl(wwwObj.url))
        {
            newData = UrlManager.ResDecryptEx(newData, url);
        }
        _zipDic = new Dictionary<string, byte[]>();
        ZipManager.getInstance().decompress(newData, onZipDecompress,9999f);
        ZipManager.getInstance().onEnterFrame();
    }

    private void onZipDecompress(string name, byte[] data) 
    {
        // An entry whose name repeats replaces the earlier one.
        _zipDic[name] = data;
    }

    public override void Destroy(bool removeAll = false) 
    {
        base.Destroy(removeAll);

        if (_zipDic != null)
        {
            _zipDic.Clear();
            _zipDic = null;
        }
    }

    public override bool checkRes()
    {
        // Reports ready once _decodeRes has created the dictionary, and Destroy sets it back to
        // null.
        return _zipDic != null;
    }
    
    public Dictionary<string, byte[]> zipDic
    {
        get {
            return _zipDic;
        }
    }

    public byte[] getZipByte(string  str)
    {
        // Only the part after the last '/' is used, so "ui/icons/a.png" looks up "a.png". Null is
        // returned before decoding and when no entry matches.
        int index = str.LastIndexOf("/");
        string s = str;
        if (index != -1)
        {
            s = str.Substring(index + 1);
        }
        if (_zipDic == null)
        {
            return null;
        }
        byte[] b = null;
        if (_zipDic.TryGetValue(s, out b))
        {
            return b;
        }
        return null;
    }
}
