/*
 * Tracks one loaded file: its address, type and version, its byte count once downloaded, and
 * per-key reference counts that decide when it may be released. Callers take references with
 * getOut and give them back with returnTo. Giving back the last one stamps lastUseTime, after
 * which checkDispose allows release only once keepTime seconds have passed. Subclasses supply
 * decoding through _decodeRes and loading state through isDone, checkRes and the two request
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadParam
{
    public string url;                  // 完整地址
    public int fileType;                // 文件类型
    public int fileVersion;             // 文件版本

    private ulong _bytesCount;          // 文件大小
    private Dictionary<string, int> reference;
    private float _keepTime = 2;       //默认保存2秒
    private float lastUseTime;          // 最后一次使用的时间戳
    private string _fileName;           // 文件名

    protected AssetBundleCreateRequest _abcr;
    protected AssetBundleRequest _abr;

    public LoadParam()
    {
        reference = new Dictionary<string, int>();
    }

    /// <summary>
    /// 获取文件名
    /// </summary>
    public string fileName
    {
        get
        {
            // The name is cached on first read as the text after the last '/', so "a/b/c.ab" gives
            // "c.ab". Without a slash, LastIndexOf returns -1 and the whole url is used. Later
            // changes to url do not update the cached name.
            if (_fileName == null)
            {
                int pos = url.LastIndexOf("/");
                _fileName = url.Substring(pos + 1);
            }
            return _fileName;
        }
    }

    /// <summary>
    /// 获取文件大小（已下载完成）
    /// </summary>
    public ulong bytesCount
    {
        get { return _bytesCount; }
    }

    /// <summary>
    /// 是否加载完成
    /// </summary>
    public virtual bool isDone
    {
        get { return true; }
    }

    public virtual bool checkLoadAssetComplete()
    {
        return true;
    }

    public virtual bool checkRes()
    {
        return false;
    }

    /// <summary>
    /// 释放资源的等待时间
    /// </summary>
    public float keepTime
    {
        set { _keepTime = value; }
        get { return _keepTime; }
    }

    public void resetStartTime()
    {
        lastUseTime = Time.realtimeSinceStartup;
    }

    public virtual void decodeFromWww(UnityEngine.Networking.UnityWebRequest wwwObj)
    {
        _bytesCount = wwwObj.downloadedBytes;
        // The byte count is recorded before the subclass decode hook runs.
        _decodeRes(wwwObj);
    }

    protected virtual void _decodeRes(UnityEngine.Networking.UnityWebRequest wwwObj)
    {
    }

    public virtual void initByBytes(byte[] bytes)
    {
    }
 
    public virtual void Destroy(bool removeAll = false)
    {
        _abcr = null;
        _abr = null;
        // Once the dictionary is dropped, later getOut and returnTo calls do nothing and haveEle
        // returns false.
        if (reference != null)
        {
            reference.Clear();
            reference = null;
        }
    }

    /// <summary>
    /// 检查是否应该销毁.
    /// 引用计数个数大于0时，或者在_keepTime里被使用了，都不能销毁
    /// </summary>
    /// <param name="checkNoUse">不检查是否在使用中(__keepTime)</param>
    /// <returns></returns>
    public virtual bool checkDispose(bool checkNoUse = false, bool removeAll = false)
    {
        // The checks run in this order, and any one of them blocks release. With keepTime 2 and
        // the last reference returned at 10s, a call at 11.5s returns false and a call at 12.1s
        // returns true. checkNoUse skips the time test, and removeAll ignores live references.
        if (_keepTime < 0) //永久保存
        {
            return false;
        }

        if (_abcr != null || _abr != null)
        { //这两个不为null，就证明还没load完成,不能释放
            return false;
        }

        if (haveEle() && removeAll == false)
        {
            return false;
        }

        if (checkNoUse == false && Time.realtimeSinceStartup - lastUseTime < _keepTime)
        {
            return false;
        }
        return true;
    }

    private bool haveEle()
    {
        return reference != null && reference.Count > 0;
    }
    /// <summary>
    /// 引用计数加1
    /// </summary>
    /// <param name="str"></param>
    public void getOut(string str)
    {
        if (reference == null)
        {
            return;
        }

        int count = 0;
        // A key seen for the first time starts at a count of 1.
        if (reference.TryGetValue(str, out count) == false)
        {
            reference[str] = 1;
            return;
        }
        count++;
        reference[str] = count;
    }
    /// <summary>
    /// 引用计数减1
    /// </summary>
    /// <param name="str"></param>
    public void returnTo(string str)
    {
        int count = 0;
        if (reference == null || reference.TryGetValue(str, out count) == false)
        {
            return;
        }
        count--;
        // A key whose count reaches zero is removed, so haveEle counts only keys still in use.
        // Returning an unknown key does nothing.
        if (count <= 0)
        {//由>0变成0，应该设置最后一次判断时间,如果为0就没有被使用,可以释放
            reference.Remove(str);
        }
        else
        {//>0也就是还存在被使用
            reference[str] = count;
        }

        if (haveEle() == false)
        {
            lastUseTime = Time.realtimeSinceStartup;
        }
    }
}
