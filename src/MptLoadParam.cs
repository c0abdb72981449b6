/*
 * Loads map data. Bytes come from a web request or are passed in, are decrypted when the URL is
 * marked encrypted, and are parsed into a MapData. checkRes reports whether parsing produced one.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MptLoadParam : LoadParam
{

	private byte[] _bys;
	private MapData _md;
	
	protected override void _decodeRes(UnityWebRequest wwwObj)
	{
		_bys = wwwObj.downloadHandler.data;

		if(UrlManager.isEncryptUrl(wwwObj.url))
		{
			// The decrypted bytes are also handed to UnpackFileManager for storage before parsing.
			_bys = UrlManager.ResDecryptEx(_bys,url);
			UnpackFileManager.getInstance ().saveEncryptResToSd (_bys,url);
		}

		_md = new MapData();

		_md.read(_bys);
	}

	public override void initByBytes(byte[] bytes)
	{
		base.initByBytes(bytes);
		_bys = bytes;
		_md = new MapData();
		_md.read(_bys);
	}


	public override void Destroy(bool removeAll = false)
	{
		base.Destroy(removeAll);
		_md = null;
		_bys = null;
	}

	public override bool checkRes()
	{
		return _md != null;
	}


	public MapData mapData
	{
		get
		{
			return _md;
		}
	}

}
