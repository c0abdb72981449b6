/*
 * Collects upload parameters by key and turns them into an encrypted JSON string; jsonStr returns
 * null while nothing has been added.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpPHPDataInfo
{
	private Dictionary<string,object> infoDic;
	public void addParamInfo(string key,object param){
		if (string.IsNullOrEmpty (key) || param == null) {
			return;
		}
		if (infoDic == null) {
			infoDic = new Dictionary<string, object> ();
		}
		// Dictionary.Add throws if the key was already added since the last clear.
		infoDic.Add(key,param);
	}
	public Dictionary<string,object> data{
		get{
			return infoDic;
		}
	}
	public string jsonStr{
		get{
			string jsonStr = null;
			if (infoDic != null && infoDic.Count > 0) {
				jsonStr =MiniJSON.Json.Serialize(infoDic);
				jsonStr = AESClass.randomKeyAndEncryContent(jsonStr);
			}
			return jsonStr;
		}
	}

	public void clear(){
		if (infoDic != null) {
			infoDic.Clear ();
		}
	}
}
