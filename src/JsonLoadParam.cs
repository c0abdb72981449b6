/*
 * Holds the text of a downloaded JSON resource, decrypting the raw bytes as UTF-8 first when
 * UrlManager marks the URL as encrypted. jsonObj parses that text with MiniJSON on first access.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class JsonLoadParam : LoadParam
{
    private string _text;
    private Dictionary<string, object> dic;
    /** 原始文本 */
    public string text
    {
        get { return _text; }
    }
    /** 获得Json对象 */
    public Dictionary<string, object> jsonObj
    {
        get
        {
            if (dic == null)
            {
                // The parsed result is cached after the first access. If the top-level JSON is not
                // an object, the as-cast yields null and parsing runs again on the next access.
                dic = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
            }

            return dic;
        }
    }

    override public void decodeFromWww(UnityWebRequest wwwObj)
    {
        if (UrlManager.isEncryptUrl(wwwObj.url))
        {
            var decodeBytes = UrlManager.ResDecryptEx(wwwObj.downloadHandler.data, url);
            _text = Encoding.UTF8.GetString(decodeBytes);
            decodeBytes = null;
            return;
        }
        _text = wwwObj.downloadHandler.text;

    }

    override public bool checkRes()
    {
        return _text != null || dic != null;
    }
	override public void Destroy(bool removeAll = false)
    {
        base.Destroy(removeAll);
        _text = null;
        dic = null;
    }
}
