/*
 * Loads a font asset bundle and registers each UIFont inside it with MyUISettings by name. The
 * bundle comes directly from an asset-bundle download handler, or from raw bytes that are loaded
 * asynchronously, after decryption when UrlManager flags the URL. isDone must be polled: it turns
 * the bundle request into a load of all assets, then registers the fonts when that load finishes.
 * Destroy unregisters the recorded names and unloads the bundle together with its objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
public class FontLoadParam : LoadParam {
	AssetBundle _ab;
	List<string> _fontNamesList;

	protected override void _decodeRes(UnityWebRequest wwwObj) {
		if(wwwObj.downloadHandler is DownloadHandlerAssetBundle) {
			_ab = ((DownloadHandlerAssetBundle)wwwObj.downloadHandler).assetBundle;
			// A null bundle starts no asset load, so isDone then returns true with no fonts
			// registered and checkRes stays false.
			if(_ab != null)_abr = _ab.LoadAllAssetsAsync();
		}else{
			byte[] data = wwwObj.downloadHandler.data;
			if (UrlManager.isEncryptUrl(wwwObj.url)) {
				data = UrlManager.ResDecryptEx(data, url);
			}
			_abcr= AssetBundle.LoadFromMemoryAsync(data);
		}
	}
		
	private void initFont(Object[] data){
		if(null == data)
			return;

		// 正常情况下 一个ab包里就一个对象，就是82的字体那种，这里为了保险循环下
		for (int i = 0; i < data.Length; ++i) {
			if (data[i] is GameObject) {
				UIFont fontObj = (data[i] as GameObject).GetComponent<UIFont>();
				if (null != fontObj) {
					string name = fontObj.name;
					if (!string.IsNullOrEmpty(name)) {
						if (null == _fontNamesList) {
							_fontNamesList = new List<string>();
						}
						_fontNamesList.Add(name);
						MyUISettings.instance.setFontStyle(name, fontObj);
					}
				}
			}
		}
	}

	public override void Destroy(bool removeAll = false) {
		base.Destroy(removeAll);

		if (null != _fontNamesList) {
			MyUISettings.instance.dispose(_fontNamesList);
			_fontNamesList.Clear();
		}

		if (null != _ab) {
			_ab.Unload(true);
			_ab = null;
		}
	}

	public override bool checkRes() {
		// The name list is created only when a font is added, so this is true only once at least
		// one font was registered.
		return null != _ab && null != _fontNamesList;
	}

	public override bool isDone {
		get{
			if(_abcr != null) {
				if (_abcr.isDone) {
					_ab = _abcr.assetBundle;
					if(_ab != null){
						_abr = _ab.LoadAllAssetsAsync();
					}
					_abcr = null;
				}
				return false;
			}else if(_abr != null) {
				if (_abr.isDone) {
					initFont(_abr.allAssets);
					_abr = null;
					return true;
				}
				return false;
			}
			return true;
		}
	}
}
