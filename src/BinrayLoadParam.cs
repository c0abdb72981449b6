/*
 * Holds a downloaded resource as raw bytes, decrypting it when its URL is marked encrypted and
 * saving the decrypted copy; checkRes reports the resource ready once any bytes are held.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BinrayLoadParam:LoadParam
{
	private byte[] _bys;

	protected override void _decodeRes(UnityWebRequest wwwObj)
	{
		_bys = wwwObj.downloadHandler.data;
		if (UrlManager.isEncryptUrl(wwwObj.url))
		{
			_bys = UrlManager.ResDecryptEx(_bys, url);
			UnpackFileManager.getInstance().saveEncryptResToSd(_bys, url);
		}
	}

	public override void initByBytes(byte[] bytes)
	{
		base.initByBytes(bytes);
		_bys = bytes;
	}

	public override bool checkRes()
	{
		return _bys != null;
	}

	public override void Destroy(bool removeAll = false)
	{
		base.Destroy(removeAll);
	}

	public byte[] bytes
	{
		get
		{
			return _bys;
		}
	}
}
