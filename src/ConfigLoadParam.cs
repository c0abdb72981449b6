/*
 * Holds one downloaded config resource either as raw bytes or as an asset bundle, and hands it out
 * as a decoded config object or as text. decodeFromWww or initByBytes fills the bytes. Outside
 * unpack mode, for names not listed in ConfigRelevance, it also starts an async bundle load.
 * isDone is then polled to move from bundle creation to loading all assets, and finally to reading
 * the first TextAsset's text. checkRes reports whether the expected form arrived.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class ConfigLoadParam : LoadParam
{
	private AssetBundle _ab;
	private byte[] _bytes;
	private bool _isAb;

	public override void decodeFromWww(UnityWebRequest wwwObj)
    {        
        // A bundle handler already yields the bundle, so the async asset load starts at once and
        // the bytes stay null.
        if (wwwObj.downloadHandler is DownloadHandlerAssetBundle)
        {
            _isAb = true;
            _bytes = null;
            _ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            if (_ab != null)
            {
                _abr = _ab.LoadAllAssetsAsync();
            }
        }
        else
        {            
            byte[] tempBytes = wwwObj.downloadHandler.data;
            // Encrypted URLs are decrypted first and the plain bytes are saved through
            // UnpackFileManager, so _bytes below holds the decrypted data.
            if (UrlManager.isEncryptUrl(wwwObj.url))
            {
                tempBytes = UrlManager.ResDecryptEx(tempBytes, url);
                UnpackFileManager.getInstance().saveEncryptResToSd(tempBytes, url);
            }
            _bytes = tempBytes;
            // Files not registered as binary configs are treated as bundles and built
            // asynchronously from the bytes.
            if (!GlobalVar.unpack && !checkIsByteArrayFile(url))
            {
                _isAb = true;
                _abcr = AssetBundle.LoadFromMemoryAsync(tempBytes);
            }
        }
    }
    // 判断是不是byteArray 定义的config 
    private bool checkIsByteArrayFile(string _fileUrl)
    {
        if (string.IsNullOrEmpty(_fileUrl))
            return false;        
        int index1 = _fileUrl.LastIndexOf("/");
        index1++;
        int index2 = _fileUrl.LastIndexOf(".");
        // For "a/b/itemcfg.bytes", index1 points past the last slash and index2 at the last dot,
        // giving "itemcfg". The URL needs a dot after its last slash, or the length goes negative
        // and Substring throws.
        string str = _fileUrl.Substring(index1, index2 - index1);
        return ConfigRelevance.getConfig().ContainsKey(str);
    }
    
	public override void initByBytes(byte[] bytes)
	{		
		base.initByBytes(bytes);
		_bytes=bytes;

        if (!GlobalVar.unpack && !checkIsByteArrayFile(url))
        {
            _isAb = true;
            _abcr = AssetBundle.LoadFromMemoryAsync(bytes);
        }
	}	
	
	public override void Destroy(bool removeAll = false)
	{
		base.Destroy(removeAll);
		configStr = null;
		_config = null;
		_bytes = null;
		if(_ab != null)
		{
			// Unload(true) also destroys the assets already loaded from this bundle.
			_ab.Unload(true);
			_ab = null;
		}
	}	
	public override bool checkRes()
	{				
		// When no bundle is expected, the raw bytes count as the resource; otherwise the bundle
		// itself must have loaded.
		if(!_isAb)
			return null != _bytes;
		
		return null != _ab;
	}	
	
	private IConfigDataBase _config;
	// 读取2进制
	public IConfigDataBase getConfig(string name)
	{
		// Decoded once on the first call and cached, so later calls return it whatever name they
		// pass; the first name must be a ConfigRelevance key or the lookup throws.
		if(null == _config)
		{
			byte[] bbb = _bytes;
			Type type = ConfigRelevance.getConfig()[name];
			_config = (IConfigDataBase)System.Activator.CreateInstance(type);
			_config.decodeFromByteArray(new ByteArray(bbb));
		}
		return _config;
	}
	
	// 读取字串
	private string configStr;
	public string getStr()
	{
		if(null == configStr)
		{
			// Without a loaded bundle, the bytes are turned into one synchronously, and the first
			// asset is read as a TextAsset.
			if(_ab == null)
				_ab = AssetBundle.LoadFromMemory(_bytes);
			TextAsset mytex = _ab.LoadAllAssets()[0] as TextAsset;
			configStr = mytex.text;
		}
		return configStr;
	}

	private void initConfig(UnityEngine.Object[] objs)
	{
		if (objs==null || objs.Length == 0)
			return;

		TextAsset mytex = objs[0] as TextAsset;
		configStr = mytex.text;
	}
	
	public override bool isDone
	{
		get
		{
			// Two stages: first wait for bundle creation and start loading all assets, reporting
			// false on that poll; then wait for the asset load and store its text. With nothing
			// pending, it reports done.
			if( null != _abcr )
			{
				if(_abcr.isDone)
				{
					_ab = _abcr.assetBundle;
					if (_ab != null)
					{
						_abr = _ab.LoadAllAssetsAsync();
					}
					_abcr = null;
				}
				return false;
			}
			
			if( null != _abr )
			{
				if(_abr.isDone)
				{
					initConfig(_abr.allAssets);
					_abr = null;
					return true;
				}
				return false;
			}
			return true;
		}
	}
}
