/*
 * Holds a downloaded file list, one line per file with a comma-separated path and md5 plus
 * optional size, isModel and loadLv, and turns it into AutoUpdateVo records keyed by path. Raw
 * text arrives either through _decodeRes, which decrypts first when the URL is marked encrypted,
 * or through setFileListStr. The list property parses that text lazily on first access and then
 * drops it. pathList keeps paths in first-seen order, which genSaveString follows, while
 * genSaveData writes a binary form of the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using UnityEngine.Networking;


public class FileListLoadParam:LoadParam {

    /// <summary>
    /// Raw list text; list sets it to null after parsing, so the text and the parsed form are not
    /// both kept.
    /// </summary>
    private string _allStr;
    private Dictionary<string,AutoUpdateVo> _list;
    /// <summary>
    /// Paths in file order, extended by setAutpUpdateVo; this gives genSaveString an order that the
    /// dictionary does not promise.
    /// </summary>
    private List<string> pathList;

	protected override void _decodeRes(UnityWebRequest wwwObj)
	{
		if (UrlManager.isEncryptUrl(wwwObj.url))
		{
			// The check looks at the request URL, but the decrypt call is given this.url.
			byte[] tmpBytes = UrlManager.ResDecryptEx(wwwObj.downloadHandler.data, this.url);
			this._allStr = System.Text.Encoding.UTF8.GetString(tmpBytes);
			tmpBytes = null;
		}
		else
		{
			this._allStr = wwwObj.downloadHandler.text;
		}
	}

    public override void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        _allStr = null;
        if (_list != null)
        {
            _list.Clear();
            _list = null;
        }
        if (pathList != null)
        {
            pathList.Clear();
            pathList = null;
        }
    }

    public override bool checkRes()
    {
        // True once text has arrived or has been parsed, because parsing clears _allStr but leaves
        // _list set.
        return _list != null || _allStr != null;
    }

    public void setFileListStr(string str)
    {
        // Null or empty input is ignored, so an existing list survives; otherwise the cached parse
        // is dropped and the next list access reparses the new text.
        if (string.IsNullOrEmpty(str))
            return;
        _allStr = str;
        if (_list != null)
        {
            _list.Clear();
            _list = null;
        }
        if (pathList != null)
        {
            pathList.Clear();
            pathList = null;
        }
    }

    public void removeBom()
    {
        if (!string.IsNullOrEmpty(_allStr))
        {
            // Drops whatever comes before the first '/', e.g. "xx/a/b.png,..." becomes
            // "/a/b.png,..."; text starting with '/' or holding no '/' stays unchanged.
            int index = _allStr.IndexOf('/');
            if (index > 0)
            {
                _allStr = _allStr.Substring(index);
            }
        }
    }

    public Dictionary<string, AutoUpdateVo> list
    {
        get
        {
            if (_list == null)
            {
                pathList = new List<string>();
                _list = new Dictionary<string, AutoUpdateVo>();
                // Splitting on '\n' and removing '\r' handles CRLF text, and blank lines are
                // skipped. "ui/a.png,abc,120,1,2" has five fields and sets size 120, isModel 1 and
                // loadLv 2, while "ui/a.png,abc" sets only path and md5. A line with no comma
                // throws at temp[1], and a repeated path throws on Add.
                string[] arr = _allStr.Split('\n');
                int len = arr.Length;
                for (int i = 0; i < len; i++)
                {
                    string ler = arr[i];
                    ler = ler.Replace("\r", "");
                    if (ler.Length == 0)
                        continue;
                    string[] temp = ler.Split(',');
                    AutoUpdateVo auv = new AutoUpdateVo();
                    string pathStr = temp[0];
                    auv.path = pathStr;
                    auv.md5 = temp[1];
                    if (temp.Length == 5)
                    {
                        auv.size = int.Parse(temp[2]);
                        auv.isModel = short.Parse(temp[3]);
                        auv.loadLv = short.Parse(temp[4]);
                    }
                    _list.Add(pathStr, auv);
                    pathList.Add(pathStr);
                }
                _allStr = null;
            }
            return _list;
        }
    }
    
    public void setAutpUpdateVo(AutoUpdateVo auv)
    {
        // Reading list forces parsing first; a new path is appended to pathList, and an existing
        // path keeps its place while its record is replaced.
        if (!list.ContainsKey(auv.path))
        {
            pathList.Add(auv.path);
        }
        list[auv.path] = auv;
    }

    public byte[] genSaveData()
    {
        WriteByteArray wb = new WriteByteArray();
        // Layout: an int32 count, then for each entry the path, md5, size, isModel and loadLv,
        // with the two short fields widened to int32.
        wb.writeInt32(list.Count);
        foreach (KeyValuePair<string, AutoUpdateVo> kv in list)
        {
            AutoUpdateVo auv = kv.Value;
            wb.writeString(kv.Key);
            wb.writeString(auv.md5);
            wb.writeInt32(auv.size);
            wb.writeInt32(auv.isModel);
            wb.writeInt32(auv.loadLv);
        }
        return wb.getBytes();
    }

    public string genSaveString()
    {
        StringBuilder stb = new StringBuilder();
        int len = pathList.Count;
        for (int i = 0; i < len; i++)
        {
            // Reads _list directly rather than list, so list must already have been built; each
            // record supplies its own text through genSaveStr.
            stb.Append(_list[pathList[i]].genSaveStr());
        }
        return stb.ToString();
    }

    
}
