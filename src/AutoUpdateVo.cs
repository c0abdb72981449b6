/*
 * Holds one update entry's path, md5, size and flags, and builds a save line from path and md5
 * that is cached until any setter runs.
 */
using System;
using UnityEngine;

public class AutoUpdateVo{
    private string _md5;
    private int _size;
    private short _isModel;
    private short _loadLv;
    private string _path;
    private string _str;
	
	public float loadedProccess = 0;
	public UInt32 loadErrNum =0;

	public string md5
	{
        get { return this._md5; }
        // Clearing _str makes the next genSaveStr call rebuild the line instead of returning stale
        // text.
        set { this._str = null; this._md5 = value; }
    }

	public int size
	{
        get { return this._size; }
        set { this._str = null; this._size = value; }
    }

	public short isModel
	{
        get { return this._isModel; }
        set { this._str = null; this._isModel = value; }
    }

	public short loadLv
	{
        get { return this._loadLv; }
        set { this._str = null; this._loadLv = value; }
    }

	public string path {
        get { return this._path; }
        set { this._str = null; this._path = value; }
    }

    public string genSaveStr() {
        if (this._str == null) {
            // For path "a/b" and md5 "x" this gives "a/b,x,\n"; size, isModel and loadLv are not
            // written.
            this._str = this.path + "," + this.md5 + ",\n";
        }
        return this._str;
    }
}
