/*
 * Turns downloaded or cached bytes into one of three results, chosen by rtype: 1 is a
 * name-to-bytes dictionary filled from a decompressed .data archive, 2 is the raw bytes of a .lua
 * file, and 3 is an AssetBundle whose assets are all loaded. decodeFromWww or initByBytes chooses
 * the kind. For bundles the caller polls isDone, which moves from the bundle request (_abcr) to
 * the load-all-assets request (_abr) and then fills objects. Encrypted downloads are decrypted and
 * saved through UnpackFileManager before use.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

public class LuaPackLoadParam : LoadParam
{
	private AssetBundle ab;
	private byte[] _bytes;
	private Dictionary<string, byte[]> _zipDic;
	private Object[] _objects;
	/// <summary>
	/// Stays 0 until a decode call runs; checkRes and isDone then fall through to the bundle
	/// branch.
	/// </summary>
	private int rtype = 0;
	public override void decodeFromWww(UnityWebRequest wwwObj)
	{
		if(wwwObj.downloadHandler is DownloadHandlerAssetBundle)
        {
			rtype = 3;
			ab = (wwwObj.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
			// The download handler already produced the bundle, so the _abcr stage is skipped and
			// asset loading starts at once.
			_abr = ab.LoadAllAssetsAsync();
			return;
        }
		else if(url.IndexOf(".data") != -1)
		{   
			byte[] tmpData = wwwObj.downloadHandler.data;
			if(UrlManager.isEncryptUrl(wwwObj.url))
			{
				tmpData = UrlManager.ResDecryptEx(tmpData, url);
				UnpackFileManager.getInstance().saveEncryptResToSd(tmpData, url);
			}
			rtype = 1;
			_zipDic = new Dictionary<string, byte[]>();
			// onZipDecompress stores each entry by name. The type 1 checks only test that _zipDic
			// exists, not how many entries it holds.
			ZipManager.getInstance().decompress(tmpData, onZipDecompress, 9999f);
			ZipManager.getInstance().onEnterFrame();
		}
		else
		{
			byte[] tmpData = wwwObj.downloadHandler.data;
			if(UrlManager.isEncryptUrl(wwwObj.url))
			{
				tmpData = UrlManager.ResDecryptEx(tmpData, url);
				UnpackFileManager.getInstance().saveEncryptResToSd(tmpData, url);
			}

			// The .data test runs first, so a url holding both ".data" and ".lua" is unpacked as
			// an archive. Anything that is neither is loaded as bundle bytes.
			if(url.IndexOf(".lua") == -1)
            {
				rtype = 3;
				_abcr = AssetBundle.LoadFromMemoryAsync(tmpData);
				return;
            }

			rtype = 2;
			_bytes = tmpData;
		}
	}

	public override void initByBytes(byte[] bytes)
	{
		base.initByBytes(bytes);
		if(url.IndexOf(".data") != -1)
		{
			rtype = 1;
			_zipDic = new Dictionary<string, byte[]>();
			ZipManager.getInstance().decompress(bytes, onZipDecompress, 9999f);
			ZipManager.getInstance().onEnterFrame();
		}
		else if(url.IndexOf(".lua") != -1)
		{   
			rtype = 2;
			_bytes = bytes;
		}
		else
		{
			rtype = 3;
			_abcr = AssetBundle.LoadFromMemoryAsync(bytes);
		}
	}

	private void onZipDecompress(string name, byte[] data)
	{
		_zipDic[name] = data;
	}

	public override bool checkRes()
	{
		if(rtype == 1)
		{
			return _zipDic != null;
		}
		else if(rtype == 2)
        {
			return _bytes != null;
        }
		// Bundles count as ready only after isDone has stored _objects.
		return ab != null && _objects != null;
	}

	public override void Destroy(bool removeAll = false)
	{
		base.Destroy(removeAll);
		if(ab != null)
		{
			// Unload(true) also destroys every asset loaded from the bundle, so objects taken from
			// objects become invalid.
			ab.Unload(true);
			ab = null;
		}
		_bytes = null;
		_objects = null;
		if(_zipDic != null)
		{
			_zipDic.Clear();
			_zipDic = null;
		}
	}

	public override bool isDone
	{
		get
		{
			if(rtype == 1)
			{
				return _zipDic != null;
			}
			else if(rtype == 2)
			{
				return _bytes != null;
			}
			
			// Each poll advances one stage. Once _abcr finishes, this poll takes its bundle,
			// starts loading all assets and still returns false. A later poll returns true once
			// _abr finishes and allAssets is stored. With neither request present it returns true
			// at once.
			if(_abcr != null)
			{
                if(_abcr.isDone)
                {
					ab = _abcr.assetBundle;
					_abr = ab.LoadAllAssetsAsync();
					_abcr = null;
                }
                return false;
			}
            else if(_abr != null)
			{
                if (_abr.isDone)
				{
					_objects = _abr.allAssets;
					_abr = null;
					return true;
				}
				return false;
            }
			return true;
		}
	}

	public byte[] bytes
	{
		get
		{
			return _bytes;
		}
	}

	public Object[] objects
	{
		get
		{
			return _objects;
		}
	}

	public Dictionary<string, byte[]> zipDic
	{
		get
		{
			return _zipDic;
		}
	}
}
