/*
 * Groups load callbacks by URL. addRequester files each request under the live entry for its URL,
 * processCallBack forwards progress, and errorCallBack drains error handlers.
 * onFrameCompleteCallBack fires completion handlers for each URL whose resource LoadManager
 * reports ready. An entry is retired by setting isDispose to 1, which hides it from getStructIndex
 * at once. Retired entries leave structList only in the sweep at the end of
 * onFrameCompleteCallBack.
 */
using System;
using System.Collections.Generic;

public class LoadCallBackData
{
	List<LoadCallBackStruct> structList = new List<LoadCallBackStruct>();
	
	
	public void addRequester(LoadRequest loadRes,DownCompleteDelegate completeFun,object customParam = null,ErrorDelegate errorFun = null,ProcessDelegate proFun = null)
	{
		Requester req = default(Requester);
		req.completeFun = completeFun;
		req.customParam = customParam;
		req.errorFun = errorFun;
		req.processFun = proFun;
		req.loadRes = loadRes;
		int index = getStructIndex (loadRes.url);
		if (index == -1) {
			LoadCallBackStruct st = new LoadCallBackStruct ();
			st.url = loadRes.url;
			st.list = new List<Requester> ();
			structList.Add (st);
			index = structList.Count - 1;
		}
		LoadCallBackStruct lst = structList [index];
		lst.isDispose = 0;
		lst.list.Add (req);
	}
	
	/// <summary>
	/// Removes only the first requester whose completeFun matches. Returns true, and retires the
	/// entry, once no requesters are left. An unknown or already retired URL returns false.
	/// </summary>
	public bool delRequester(string url,DownCompleteDelegate completeFun)
	{
		int index = getStructIndex (url);
		if (index == -1) {
			return false;
		}
		LoadCallBackStruct st = structList [index];
		for (int i = 0; i < st.list.Count; i++) {

			if (st.list[i].completeFun == completeFun) {
				st.list.RemoveAt (i);
				break;
			}
		}
		bool isFinish = st.list.Count < 1;
		if (isFinish) {
			st.isDispose = 1;
		}
		return isFinish;
	}
	
	public void processCallBack(string url,float progress)
	{
		int index = getStructIndex (url);
		if (index == -1) {
			return;
		}
		LoadCallBackStruct st = structList [index];
		for (int i = 0; i < st.list.Count; i++) {
			if(st.list[i].processFun != null)
			{
				st.list[i].processFun(st.list[i].loadRes,progress);
			}
		}
	}

	
	public void onFrameCompleteCallBack()
	{
		for (int i  = 0; i < structList.Count; i++) {
			LoadCallBackStruct st = structList[i];
			// 判断资源是否准备好
			if(LoadManager.getInstance().hasResource(st.url)){
				
				List<Requester> lstCArr = st.list;
				
				// The entry is retired before its handlers run. A handler that requests the same
				// URL again therefore gets a new entry appended to structList, and this loop still
				// reaches that entry because Count is read on every pass.
				st.isDispose = 1;
				while(lstCArr.Count > 0){
					Requester curMO = lstCArr[0];
					lstCArr.RemoveAt(0);
					if(curMO.completeFun != null)
					{
						curMO.completeFun(curMO.loadRes,curMO.customParam);
					}
				}
			}
		}

		for (int i  = 0; i < structList.Count; i++) {
			if (structList[i].isDispose == 1) {
				structList.RemoveAt(i);
				// Stepping i back re-checks the element that RemoveAt shifted into slot i.
				i --;
			}
		}
	}
	
	public void errorCallBack(LoadRequest param)
	{
		int index = getStructIndex (param.url);
		if (index == -1) {
			return;
		}
		LoadCallBackStruct st = structList [index];
		
		List<Requester> callBackArr = st.list;
		st.isDispose = 1;
		
		while(callBackArr.Count > 0){
			
			Requester curMO = callBackArr[0];
			callBackArr.RemoveAt(0);
			if(curMO.errorFun != null)
			{
				curMO.errorFun(curMO.loadRes);
			}
		}
		
		st.isDispose = 1;
	}
	
	
	public bool hasCallBack(string url)
	{
		return getStructIndex (url) != -1;

	}
	
	public int getStructIndex(string url)
	{
		for (int i = 0; i < structList.Count; i++) {
			if(structList[i].url == url && structList[i].isDispose == 0)
			{
				return i;
			}
		}
		return -1;
	}
}

public class LoadCallBackStruct
{
	public string url;
	public List<Requester> list;
	public int isDispose;
	public float lastCallBackTime;
}
