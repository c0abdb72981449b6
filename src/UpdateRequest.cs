/*
 * Wraps one UnityWebRequest POST, either a token string or a file upload, together with the Lua or
 * C# callbacks to run when it ends. Its owner starts it with updatePhpPost or updateFile and polls
 * isDone. By the returned code, the owner then calls callDone or callError, and finally dispose.
 * uploadFileName, tokenstr and upSaveName together form the key the owner uses to find a pending
 * request.
 */
using UnityEngine;
using System;
using LuaInterface;
using UnityEngine.Networking;

public class UpdateRequest
{
	public LuaTable table = null;
	public LuaFunction doneFun = null;
	public LuaFunction errorFun = null;
	public PhpPostCompleteCallBack completeCFun = null;
	public PhpPostErrorCallBack errorCFun = null;
	public System.Object customParam = null;
	public string uploadFileName;
	private float st;
	public bool bDecryptText = false;

	UnityWebRequest www;

	public bool isDispose = false;

	public string sign = null;
	public string tokenstr = null;

	public string upSaveName = null;

	public int updatePhpPost(string url,string str)
	{
		st = Time.realtimeSinceStartup;
		uploadFileName = url;

		WWWForm form = new WWWForm();
		form.headers["Content-Type"] ="multipart/form-data";
		if(!string.IsNullOrEmpty(str)){
			form.AddField("tokenstr",str);
		}
		this.tokenstr = str;
		www = UnityWebRequest.Post(url, form);
		www.SendWebRequest();
		return 0;
	}

	public int updateFile(string url, byte[] bytes, string saveName)
	{
		st = Time.realtimeSinceStartup;
		uploadFileName = url;

		//  提交Post 
		WWWForm form = new WWWForm();
		form.headers["Content-Type"] = "multipart/form-data";
		form.AddBinaryData("file", bytes, saveName, "image/png");
		string uploadUrl = getUploadUrl(url, form);
		www = UnityWebRequest.Post(uploadUrl, form);
		www.SendWebRequest();
		upSaveName = saveName;
		return 0;
	}

	public int updateFile(string url, string str, string saveName)
	{
		st = Time.realtimeSinceStartup;
		// Unlike the other starters, this one records the file path rather than the URL as
		// uploadFileName.
		uploadFileName = str;

		byte[] bytes = null;

		try {
			bytes = System.IO.File.ReadAllBytes(str);
		} catch (Exception) {
			// Returns 2 when the file could not be read, and nothing is sent in that case.
			return 2;
		}
		if (bytes == null) {
			return 2;
		}
		WWWForm form = new WWWForm();
		form.headers["Content-Type"] = "multipart/form-data";
		form.AddBinaryData("file", bytes, saveName, "image/png");
		string uploadUrl = getUploadUrl(url, form);
		www = UnityWebRequest.Post(uploadUrl, form);
		www.SendWebRequest();
		upSaveName = saveName;
		return 0;
	}
	private string getUploadUrl(string url, WWWForm form){
		form.AddField("channel",ServerConfig.channel);
		form.AddField("server",ServerConfig.sign);
		form.AddField("role_name",PlayerData.getInstance().data.nickname);

		var role_id = PlayerData.getInstance().data.roleId.ToString();
		form.AddField("role_id",role_id);

		string time = GlobalVar.serverTimeStr;
		form.AddField("time",time);

		// The sign is the MD5 of role id, time and key concatenated in that order, and it is sent
		// with the form; the URL is returned unchanged.
		var sign = getSign(role_id,time,"SIGN_KEY_PLACEHOLDER");
		form.AddField("sign",sign);

		return url;
	}

	public string getSign(string roleId,string time,string key){
        return CommonUtil.getMD5(roleId + time + key);
	}

	public void callError(string str = null)
	{
		if (table != null && errorFun != null) {
			if (str == null) {
				// With no message, the Lua handler gets the request's own error text. With a
				// message, it gets the message and also sign. The C# handler gets the message as
				// passed, which may be null.
				errorFun.Call(table, www.error);
			} else {
				errorFun.Call(table, str, sign);
			}
		}

		if (errorCFun != null) {
			errorCFun(str,customParam);
		}
	}

	public void callDone()
	{
		string rs = www.downloadHandler.text;
		if(!string.IsNullOrEmpty(rs) && bDecryptText){
		    // Decryption runs only when bDecryptText is set and the body is not empty.
		    rs = AESClass.getDecryptPhpContent(rs);
		}

		if (table != null && doneFun != null) {
			Debug.Log("callDone:" + rs);
			doneFun.Call(table, rs, sign);
		}

		if (completeCFun != null) {
			completeCFun(rs,customParam);
		}
	}

	public int isDone()
	{
		if (www == null) {
			Debug.Log("isDone:null");
			return 1;
		}
		// The codes are 1 for no request or a request error, 2 when finished, 3 after more than 10
		// seconds since the start, and 0 while pending. The error check comes first, so a finished
		// request that failed reports 1.
		if (www.error != null) {
			Debug.Log("isDone:error " + www.error);
			return 1;
		}
		if (www.isDone) {
			Debug.Log("isDone:" + www.downloadHandler.text);
			return 2;
		}
		if ((Time.realtimeSinceStartup - st) > 10) {
			Debug.Log("isDone:ot");
			return 3;
		}
		
		Debug.Log("isDone:0");
		return 0;
	}

	public string getRs()
	{
		if (www == null) {
			return null;
		}
		return www.downloadHandler.text;
	}

	public void dispose()
	{
		// Lua table and function references are disposed, while C# delegates and customParam are
		// only set to null.
		www = null;
		if (table != null) {
			table.Dispose();
		}
		if (doneFun != null) {
			doneFun.Dispose();
		}
		if (errorFun != null) {
			errorFun.Dispose();
		}
		if (completeCFun != null) {
			completeCFun = null;
		}
		if (errorCFun != null) {
			errorCFun = null;
		}
		if (customParam != null) {
			customParam = null;
		}
	}
}
