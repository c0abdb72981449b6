/*
 * A single shared queue of UpdateRequest uploads, reached through getInstance. Each entry point
 * either reuses a pending request with the same URL or path, token string and save name, rebinding
 * its callbacks, or creates and starts a new one; it then calls doCheck. doCheck registers
 * onCheckUpload with FrameTimerManager. Each tick polls the requests, fires callbacks for finished
 * ones and removes them on the following tick. stopCheck unregisters the timer once the list is
 * empty. uploadPhpPost overloads encrypt the token string, while uploadPhpPostByEncryTokenstr
 * sends it as given.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;
using UnityEngine.Networking;

public class UploadManager
{
    public UploadManager()
    {
    }

    private List<UpdateRequest> uploadList = new List<UpdateRequest>();
	/// <summary>
	/// Holds the parameters gathered by addUpPHPDataInfo until the next table-based uploadPhpPost
	/// sends and clears them.
	/// </summary>
	private UpPHPDataInfo _upPHPDataInfo = null;
    /// <summary>
    /// True while onCheckUpload is registered, so doCheck never registers it twice.
    /// </summary>
    private bool isRunning = false;
	private static UploadManager _instance = null;
	public static UploadManager getInstance()
	{
		if (_instance == null) {
			_instance = new UploadManager();
		}
		return _instance;
	}

	/// <summary>
	/// 上传post请求
	/// </summary>
	[NoToLua]
	public void uploadPhpPost(string uploadUrl, System.Collections.Generic.Dictionary<string, object> formData, PhpPostCompleteCallBack completeFun = null,PhpPostErrorCallBack errorFun = null,System.Object customParam = null)
	{
		if (string.IsNullOrEmpty(uploadUrl)) { 
			return;
		}
		string jsonStr = null;
		if (formData != null) {
			jsonStr =MiniJSON.Json.Serialize(formData);
			jsonStr = AESClass.randomKeyAndEncryContent(jsonStr);
		}
		Debug.Log("uploadUrl：" + uploadUrl);

		// Only the dictionary is encrypted here. The string overload below sends its token as
		// given and always creates a new request without looking for a pending one.
		uploadPhpPost (uploadUrl, jsonStr, completeFun, errorFun, customParam);
	}
	[NoToLua]
	public void uploadPhpPost(string uploadUrl,string tokenstr,PhpPostCompleteCallBack completeFun = null,PhpPostErrorCallBack errorFun = null,System.Object customParam = null)
	{
		UpdateRequest cur = null;

		cur = new UpdateRequest();

		cur.completeCFun = completeFun;
		cur.errorCFun = errorFun;
		cur.customParam = customParam;
		cur.updatePhpPost(uploadUrl,tokenstr);
		uploadList.Add(cur);
		doCheck();
	}


    public void clearRequest(string uploadUrl,LuaTable lt, LuaFunction doneFun)
    {
        UpdateRequest cur;
        int i = uploadList.Count;
        // Walks backward so RemoveAt does not skip the element after each removal. A null doneFun
        // removes every request with this URL and table; otherwise only requests bound to that
        // function are removed. Matching uses uploadFileName, which holds the file path for
        // path-based uploads.
        while (i > 0)
        {
            i--;
            cur = uploadList[i];

            if (cur.uploadFileName == uploadUrl && cur.table == lt)
            {
                if(doneFun == null || cur.doneFun == doneFun)
                {
                    cur.dispose();
                    uploadList.RemoveAt(i);
                }
            }
        }
    }

	/// <summary>
	/// 多参数形式
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public void addUpPHPDataInfo(string key,string value){
		if (_upPHPDataInfo == null) {
			_upPHPDataInfo = new UpPHPDataInfo ();
		}
		_upPHPDataInfo.addParamInfo (key,value);
	}
	public void cleanUpPHPDataInfo(){
		if (_upPHPDataInfo == null) {
			return;
		}
		_upPHPDataInfo.clear ();
	}
	public void uploadPhpPost(string uploadUrl, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun, bool bDecryptText){
		if (_upPHPDataInfo == null || string.IsNullOrEmpty (uploadUrl)) {
			return;
		}

		// The collected parameters are read and cleared before sending, so the next batch starts
		// empty.
		string jsonStr = _upPHPDataInfo.jsonStr;
		cleanUpPHPDataInfo ();
		uploadPhpPostByEncryTokenstr(uploadUrl,jsonStr,lt,doneFun,errorFun,bDecryptText);
	}

	public void uploadPhpPost( string uploadUrl, string tokenstr) {
		uploadPhpPost(uploadUrl, tokenstr, null, null, null, false);
	}


	/// <summary>
	/// 上传post请求，需要tokenstr的处理及认证
	/// </summary>
	public void uploadPhpPost(string uploadUrl, string tokenstr, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun, bool bDecryptText)
	{
		if (string.IsNullOrEmpty(uploadUrl))
		{
			return;
		}

        // The token is encrypted here before the shared send path, so callers pass plain text.
        tokenstr = AESClass.randomKeyAndEncryContent(tokenstr);

		uploadPhpPostByEncryTokenstr( uploadUrl, tokenstr, lt, doneFun, errorFun, bDecryptText);
	}

	public void uploadPhpPost(string uploadUrl, string tokenstr, string sign, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun, bool bDecryptText)
	{
		if (string.IsNullOrEmpty(uploadUrl))
		{
			return;
		}

		tokenstr = AESClass.randomKeyAndEncryContent(tokenstr);
		uploadPhpPostByEncryTokenstr(uploadUrl, tokenstr, sign, lt, doneFun, errorFun, bDecryptText);
	}



	/// <summary>
	/// 上传post请求处理过后的数据
	/// </summary>
	public void uploadPhpPostByEncryTokenstr(string uploadUrl,string tokenstr)
	{
		uploadPhpPostByEncryTokenstr(uploadUrl, tokenstr,null,null,null,false);
	}

	public void uploadPhpPostByEncryTokenstr(string uploadUrl, string tokenstr, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun, bool bDecryptText)
	{
		uploadPhpPostByEncryTokenstr(uploadUrl, tokenstr, null, lt, doneFun, errorFun, bDecryptText);
	}


	public void uploadPhpPostByEncryTokenstr(string uploadUrl, string tokenstr, string sign, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun, bool bDecryptText)
	{
		if (string.IsNullOrEmpty(uploadUrl)) {
			return;
		}
		LogManager.Log("requrl = ", uploadUrl);
		// A pending request with the same URL and token and no save name is reused. Its callbacks,
		// decrypt flag and sign are replaced, so the earlier caller is no longer notified.
		UpdateRequest cur = getByUploadFile(uploadUrl,tokenstr,null);

		if(cur == null)
		{
			cur = new UpdateRequest();
			cur.updatePhpPost(uploadUrl,tokenstr);
			uploadList.Add(cur);
		}
		cur.table = lt;
		cur.doneFun = doneFun;
		cur.errorFun = errorFun;
		cur.bDecryptText = bDecryptText;
		cur.sign = sign;
		doCheck();
	}



	/// <summary>   
	/// 上传文件   
	/// </summary>   
	/// <param name="bytes">整形数组</param>   
	public void uploadFile(string uploadUrl, byte[] bytes, string saveName, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun)
    {
        // The upload URL is the key here, the uploadFileName set by updateFile(byte[]).
        UpdateRequest cur = getByUploadFile(uploadUrl, null, saveName);
        if (cur == null)
        {
            cur = new UpdateRequest();
            cur.updateFile(uploadUrl, bytes, saveName);
            uploadList.Add(cur);
        }
        cur.table = lt;
        cur.doneFun = doneFun;
        cur.errorFun = errorFun;

        doCheck(); 
		
	}

	/// <summary>  
    /// 上传文件
    /// </summary>   
    /// <param name="str">文件路径 带格式</param>   
    public void uploadFile(string uploadUrl, string str, string saveName, LuaTable lt, LuaFunction doneFun, LuaFunction errorFun)
    {
        // Looks up by file path because updateFile with a path stores the path, not the URL, as
        // uploadFileName.
        UpdateRequest cur = getByUploadFile(str, null, saveName);
        if (cur == null)
        {
            cur = new UpdateRequest();

            // Callbacks are bound before the file is read so that callError below can reach the
            // Lua error handler.
            cur.table = lt;
            cur.doneFun = doneFun;
            cur.errorFun = errorFun;
            int re =cur.updateFile(uploadUrl, str, saveName);

            if (re != 0)
            {
                if (re == 1)
                {
                    cur.callError("format error");
                }
                else if (re == 2)
                {
                    cur.callError("no file");
                }

                // A failed read is reported at once, and the request is never queued.
                return;
            }

            uploadList.Add(cur);
            doCheck(); 
        }
        else
        {
            // A pending upload of the same file just takes the new callbacks, and no second
            // request is sent.
            cur.table = lt;
            cur.doneFun = doneFun;
            cur.errorFun = errorFun;
        }

	}

    private void doCheck()
    {
        if (!isRunning)
        {
            if (uploadList.Count > 0)
            {
                isRunning = true;
                FrameTimerManager.getInstance().add("upload", 0.1f, onCheckUpload, -1, null, 10);
            }
        }
    }

    private void stopCheck()
    {
        if (isRunning)
        {
            isRunning = false;
            FrameTimerManager.getInstance().removeCallback(onCheckUpload);
        }
    }

    public void dispose()
    {
        // The timer is not stopped here; the next onCheckUpload tick finds the list empty and
        // calls stopCheck.
        for (int i = 0; i < uploadList.Count; i++)
        {
            uploadList[i].dispose();
        }
        uploadList.Clear();
    }

    private UpdateRequest getByUploadFile(string str, string tokenstr, string saveName)
    {
        UpdateRequest cur;
        for (int i = 0; i < uploadList.Count; i++)
        {
            cur = uploadList[i];

            // Finished requests stay in the list with isDispose set until the next tick, and they
            // are never matched again.
            if (cur.isDispose == true)
                continue;

            if (cur.uploadFileName == str && cur.tokenstr == tokenstr && cur.upSaveName == saveName)
            {
                return uploadList[i];
            }
        }
        return null;
    }

    private void onCheckUpload(float dt)
    {
        UpdateRequest cur;

        // Iterates backward so removing the current element leaves the earlier indexes valid.
        int i = uploadList.Count;
        while (i > 0)
        {
            i--;
            cur = uploadList[i];

            if (cur.isDispose == true)
            {
                cur.dispose();
                uploadList.RemoveAt(i);
                continue;
            }

            int re = cur.isDone();
            if (re != 0)
            {
                // The request is marked before its callback runs, and removal waits for the next
                // tick. A callback that starts an identical request therefore gets a new one, not
                // this finished one.
                cur.isDispose = true;

                if (re == 1)
                {
                    cur.callError();
                }
                else if (re == 2)
                {
                    cur.callDone();
                }
                else if (re == 3)
                {
                    cur.callError("upload time out");
                }
            }
        }

        // Once no requests remain the timer is unregistered, and doCheck registers it again on the
        // next upload.
        if (uploadList.Count == 0)
        {
            stopCheck();
        }
    }
}
