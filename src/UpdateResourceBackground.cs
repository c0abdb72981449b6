/*
 * Downloads a queue of update files in the background, one at a time. init hands over the list and
 * the total size. startLoad starts the chain and a watchdog timer, and each finish or error
 * callback bumps _currentIndex and calls beginUpdate for the next file. Progress and kb/s speed
 * come from the bytes of finished files plus the fraction of the current one. Files are saved
 * either directly in the callback or, with threadSave, queued in writeList for a low-priority
 * worker thread that does the final saves once everything has loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class UpdateResourceBackground {
	public static UpdateResourceBackground _instance = null;

	/// <summary>
	/// Stays -1 until init gets a non-null list; completion is only detected while it is positive,
	/// so a missing or empty list never reaches loadOver.
	/// </summary>
	int _endIndex = -1;
	bool _isLoading = false;
	/// <summary>
	/// Counts processed files, whether downloaded, skipped as current, or errored.
	/// </summary>
	int _currentIndex = 0;
	int _curLoadedSize = 0;
	int _totalSize = 0;
	int _loadSpeed = 0;//下载速度 kb/s

	float _startLoadTime = 0f;
	/// <summary>
	/// Bytes of the file now downloading that have arrived so far; they are added to the finished
	/// sizes in currentProgress.
	/// </summary>
	int _loadingSize = 0;
	int _lastLoaded = 0;//之前正在下载的文件的大小当前下了多么
	int _timeIntervalSize = 0;//1秒内已经下载的大小

	AutoUpdateVo _curLoadingData = null;
	
	List<AutoUpdateVo> _backGroundDownList = null;//下载的单个的对象

	Thread thread;
	/// <summary>
	/// Filled by onDownLoadEnd and drained by the worker thread in threadWriteFile.
	/// </summary>
	List<ThreadWriteFile> writeList = new List<ThreadWriteFile> ();
	bool isAllLoaded = false;
	/// <summary>
	/// Selects queued saving on the worker thread over saving inside the download callback.
	/// </summary>
	bool threadSave = false;
	/// <summary>
	/// Creates the single instance lazily on first call.
	/// </summary>
	public static UpdateResourceBackground getInstance() {
		if (_instance == null) {
			_instance = new UpdateResourceBackground ();
		}

		return _instance;
	}

	public bool isLoading{
		get{
			return _isLoading;
		}
	}

	/// <summary>
	/// The early return keeps repeated calls from registering the timer twice.
	/// </summary>
	public void startLoad() {
		if (_isLoading)
			return;
		
		_isLoading = true;
		_startLoadTime = Time.realtimeSinceStartup;

		if (threadSave && thread == null) {
			thread = new Thread (new ParameterizedThreadStart (threadWriteFile));	
			thread.Priority = System.Threading.ThreadPriority.Lowest;
			thread.Start ();
		}

		// checkLoadingState runs on this timer until stopLoad or loadOver removes it.
		FrameTimerManager.getInstance().add("updateBg", 0.1f, checkLoadingState, -1, null, 10);
		beginUpdate();
	}

	/// <summary>
	/// Leaves _curLoadingData set, so after a later startLoad beginUpdate waits until that file's
	/// callback arrives or checkLoadingState requests it again.
	/// </summary>
	public void stopLoad() {
		_isLoading = false;
		_startLoadTime = 0f;

		FrameTimerManager.getInstance().removeCallback(checkLoadingState);
	}

	void checkLoadingState(float dt) {
		if (_curLoadingData == null)
			return;
	
		// Requests the current file again when LoadManager no longer reports it as loading.
		if (LoadManager.getInstance ().isLoading(_curLoadingData.path, onDownLoadEnd) == false) {
			LoadManager.getInstance ().LoadBackGround(_curLoadingData.path, onDownLoadEnd, _curLoadingData, loadItemErrorHandler, loadingProcessHandler, 0, false, -1);
		}
		
	}

	public int getSpeed() {
		if (!_isLoading) {
			return 0;
		}
		
		return _loadSpeed;
	}

	/// <summary>
	/// The list is consumed in place by beginUpdate through RemoveAt(0); _curLoadedSize is not
	/// reset here.
	/// </summary>
	public void init(List<AutoUpdateVo> backGroundDownList, int totalSize) {
		_backGroundDownList = backGroundDownList;
		if (_backGroundDownList != null)
			_endIndex = _backGroundDownList.Count;

		_totalSize = totalSize;

		_currentIndex = 0;
	}

	/// <summary>
	/// _startLoadTime also marks the start of the speed window; e.g. 307200 bytes over 1.5 s gives
	/// 307200/1.5/1024 = 200 kb/s, after which the window restarts at now with a byte count of 0.
	/// </summary>
	void genLoadSpeed() {
		if (_startLoadTime == 0f) {
			_loadSpeed = 0;
		}
		
		//每间隔1秒计算一下速度
		if (Time.realtimeSinceStartup - _startLoadTime > 1) {
			float intervalTime = Time.realtimeSinceStartup - _startLoadTime ;
			_loadSpeed = (int)(_timeIntervalSize/intervalTime/1024);//得到的是kb/s
			_timeIntervalSize = 0;//每秒钟计算过一次了都需要重置为0
			_startLoadTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Background downloading runs only on wifi; on other networks it is stopped.
	/// </summary>
	public void initDefaultState() {
		if (SDKInfo.isWifi()) {
			startLoad();
		}else {
			stopLoad();
		}
	}

	void beginUpdate() {
		if (!_isLoading)
			return;

		// Completion is reached when the index passes the end; without threadSave the final saves
		// and the BACKGROUND_DOWNLOAD_END call happen here.
		if (_endIndex >0 && _currentIndex >= _endIndex) {
			loadOver ();
			isAllLoaded = true;
			if (!threadSave) {
				AutoUpdateManager.getInstance().saveFileToLocalAfterBgLoaded ();
				AutoUpdateManager.getInstance().saveLocalResVersion();
				MsgUtil.callFunc("BACKGROUND_DOWNLOAD_END");
			}
			return;
		}else if (!threadSave && _currentIndex % 30 == 29) {//保存一次
			AutoUpdateManager.getInstance().saveFileToLocalAfterBgLoaded ();
		}

		if (_backGroundDownList == null || _backGroundDownList.Count <= 0) {
			return ;
		}

		// Only one file downloads at a time; the next one is taken when the callback clears
		// _curLoadingData.
		if (_curLoadingData != null) {
			return ;
		}

		_curLoadingData = _backGroundDownList [0];
		_backGroundDownList.RemoveAt (0);

		// A file for which isNewestFileInInlay does not return 2 counts as loaded at full size,
		// and the next one is taken at once.
		if (UrlManager.isNewestFileInInlay (_curLoadingData.path) != 2) {
			_curLoadedSize += _curLoadingData.size;
			_loadingSize = 0;
			_currentIndex ++;
			beginUpdate ();
			return;
		}
		LoadManager.getInstance().LoadBackGround(_curLoadingData.path, onDownLoadEnd, _curLoadingData, loadItemErrorHandler, loadingProcessHandler, 0, false, -1);
	}

	/// <summary>
	/// per is the fraction of the file; e.g. a 2000-byte file at 0.5 gives 1000, and if 400 were
	/// seen last time, 600 is added to the window count.
	/// </summary>
	void loadingProcessHandler(LoadRequest lr, float per) {
		if (_curLoadingData == null)
			return;
		int curSize = (int)(_curLoadingData.size * per) ;
		_loadingSize = curSize;

		_timeIntervalSize += curSize - _lastLoaded;

		_lastLoaded = curSize;

		genLoadSpeed ();
	}

	/// <summary>
	/// Setting both sizes to 1 makes currentProgress read 100 from now on.
	/// </summary>
	void loadOver() {
		FrameTimerManager.getInstance().removeCallback(checkLoadingState);
		_isLoading = false;
		_curLoadingData = null;
		_curLoadedSize = _totalSize = 1;
	}



	/// <summary>
	/// The index advances even when no resource is returned, but then the file's size is not added
	/// to the loaded total.
	/// </summary>
	void onDownLoadEnd(LoadRequest param, object paramObj) {
		LoadParam lp = LoadManager.getInstance ().getResource (param, "UpdateResourceBackground");
		_currentIndex ++;
		if (lp != null) {
			AutoUpdateVo auv = (AutoUpdateVo)paramObj;
			_curLoadedSize += auv.size;
			_loadingSize = 0;
			_lastLoaded = 0;

			genLoadSpeed();

			// Only binary results are saved and handed back to LoadManager.
			if (lp is BinrayLoadParam ) {
				if (!threadSave) {
					AutoUpdateManager.getInstance ().saveFileToLocale (UrlManager.ResourcesRootPath () + auv.path, (lp as BinrayLoadParam).bytes);

					//保存更新本地的文件信息
					AutoUpdateManager.getInstance().updateLocalFileParam (auv);
				} else {

					ThreadWriteFile twf = new ThreadWriteFile ();
					twf.auv = auv;
					twf.bytes = (lp as BinrayLoadParam).bytes;
					writeList.Add (twf);
				}

				LoadManager.getInstance ().returnResource (lp, "UpdateResourceBackground", true);

			} 
		}

		_curLoadingData = null;//单个文件只在文件全都加载完了才会进行下一个
		beginUpdate();
	}

	void loadItemErrorHandler(LoadRequest error) {
		// Timeouts skip the file without a log line; other errors log the URL.
		if (!error.isTimeOut) {
			LogManager.getInstance ().showLog ("UpdateResourceBackground error=" + error.requestURl);
		}

		// An errored file is skipped: beginUpdate takes the next one.
		_currentIndex ++;
		_curLoadingData = null;
		beginUpdate();
	}

	/// <summary>
	/// Percent from 0 to 100, and 100 when no total is set; e.g. 3000 loaded plus 500 in progress
	/// of 10000 gives 35.
	/// </summary>
	public float currentProgress{
		get{
			if (_totalSize == 0) {
				return 100;
			}

			float ret = 100f * (_curLoadedSize + _loadingSize) / (_totalSize == 0 ? 1 : _totalSize);
			if (ret >= 100) ret = 100;
			return ret;
		}
	}


	/// <summary>
	/// Polls writeList every 30 ms and saves the oldest entry each pass. After all files are loaded
	/// and the queue is empty, it does the final saves, calls BACKGROUND_DOWNLOAD_END and aborts
	/// its own thread.
	/// </summary>
	void threadWriteFile(object obj) {
		int num = 0;

		while (true) {

			if (writeList.Count > 0) {
				
				ThreadWriteFile twf = writeList [0];

				writeList.RemoveAt (0);

				AutoUpdateManager.getInstance ().saveFileToLocale (UrlManager.ResourcesRootPath () + twf.auv.path, twf.bytes);
				
				//保存更新本地的文件信息
				AutoUpdateManager.getInstance().updateLocalFileParam (twf.auv);

				num ++;

			}

			if (num % 30 == 29) {
				AutoUpdateManager.getInstance ().saveFileToLocalAfterBgLoaded ();
			}

			if (writeList.Count == 0 && isAllLoaded && thread != null) {
				AutoUpdateManager.getInstance ().saveFileToLocalAfterBgLoaded ();
				AutoUpdateManager.getInstance().saveLocalResVersion();
				MsgUtil.callFunc("BACKGROUND_DOWNLOAD_END");
				thread.Abort ();
				thread = null;
			}

			System.Threading.Thread.Sleep (30);
		}

	}

}

/// <summary>
/// One queued save: the file entry and its downloaded bytes; dispose drops the byte reference.
/// </summary>
public class ThreadWriteFile {
	public AutoUpdateVo auv;
	public byte[] bytes;

	public void dispose() {
		bytes = null;
	}
}
