/*
 * Loads one extra model for an owner transform. init starts an asset load for the path from
 * getFilePath, and the completion is put off through DelayManager. loadModelComplete then takes
 * the GameObject named by getModelName from the loaded resource, parents it under effectParent,
 * fires initCallback and attaches one ExternalEffect per name given to setAddEffects. Subclasses
 * supply the path, model name and parent by overriding the virtual members. clearRes and dispose
 * undo these steps, and the _isDispose flag makes a late completion do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * 加载其他一些对像
 */
public class OtherBase
{
    public InitCallback initCallback;
	public int ptype;
	protected Transform _owner;
	protected Transform _avatar;

	protected GameObject _go;

	protected string floderPath;   //物件文件文件夹路径

	protected string bodyPath; //几何体文件路径
	protected U3dLoadParam bodyRes;

	protected bool _isLoaded;

	protected bool _isDispose;

	public int playerType; // 只是调用这个透明度类确保与其它类型玩家一致

    private List<string> effectNameList;
    //附属特效播放列表
    private List<ExternalEffect> effectList;
    public OtherBase(Transform owner, Transform avatar = null)
	{
		_owner = owner;
		_avatar = avatar;
        effectList = new List<ExternalEffect>();
	}

    /// <summary>
    /// Only names set before loading completes are used, because effects are created in
    /// loadModelComplete. The list is kept by reference, not copied.
    /// </summary>
    public void setAddEffects(List<string> effectName)
    {
        effectNameList = effectName;
    }

    protected virtual string getModelName()
	{
		return "";
	}
	protected virtual string getFilePath()
	{
		return "";
	}

	public GameObject gameObject
	{
		get
		{
			return _go;
		}
	}
	public virtual void init()
	{
		// Calling init again first tears down any earlier load, model and effects.
		dispose();

		_isDispose = false;
		bodyPath = getFilePath();

		_isLoaded = false;

		if (!_isDispose)
		{
            LoadManager.getInstance().LoadSceneUnity3d(bodyPath, preLoadBodyComplete, null, loadModelError, null,
                50, 60f, false, false);

        }
    }

	private void preLoadBodyComplete(LoadRequest lr, object obj)
	{
		bodyRes = LoadManager.getInstance().getResource(lr, "OtherBase") as U3dLoadParam;

		//延时一帧因为几何body会延时一帧加载。。。
		DelayManager.getInstance().addDelayCall(2, aDoLoadBodyComplete);
	}

	private void aDoLoadBodyComplete()
	{
		loadModelComplete(null, null);
	}

	protected virtual void loadModelComplete(LoadRequest lr, object paramObj)
	{
		if (_isDispose)
			return;
		_isLoaded = true;

		_go = bodyRes.getGameObject(getModelName());
		if (_go == null)
		{
			// A missing model releases the resource and returns before initCallback or any effect
			// is created, though isLoaded already reads true.
			clearRes();
			return;
		}

		_go.transform.parent = effectParent;
		_go.transform.localPosition = Vector3.zero;
		_go.transform.localEulerAngles = Vector3.zero;

		EffectUitl.resetShader(_go.transform);

       if (null != initCallback)
        {
            initCallback(ptype);
            // Cleared after use, so each assigned callback fires at most once.
            initCallback = null;
        }

        if (effectNameList != null)
        {
            for (int i = 0; i < effectNameList.Count; ++i)
            {
                ExternalEffect externalEff = new ExternalEffect(new ZhanQiHanger(effectNameList[i], 1, 0) { putOnType = 90 }, _go.transform);
                externalEff.ptype = 90;
                externalEff.init();
                
                effectList.Add(externalEff);
            }
        }
    }

    /**
     * 检查，部分玩家资料到来先于NPC
     */
    public bool isLoaded
	{
		get
		{
			return _isLoaded;
		}
	}
 
    protected virtual Transform effectParent
	{
		get
		{
			return _owner;
		}
	}
    
	protected virtual void loadModelError(LoadRequest request)
	{
		if (_isDispose)
			return;
    }

    protected virtual void clearRes()
	{
		DelayManager.getInstance().removeDelayCall(2, aDoLoadBodyComplete);
		if (bodyRes != null)
		{
            LoadManager.getInstance().returnResource(bodyRes, "OtherBase", false);
			bodyRes = null;
		}
		if (bodyPath != null)
		{
			LoadManager.getInstance().removeLoad(bodyPath, preLoadBodyComplete);
			bodyPath = null;
		}
        
        //附加特效的卸载
        for (int i = 0; i < effectList.Count; ++i)
        {
            effectList[i].dispose();
        }
        effectList.Clear();
	}

	/**
	 * 资源销毁
	 */
	public virtual void dispose()
	{
		clearRes();

		if (_go != null)
		{
            EffectUitl.disposeMaterial(_go.transform);
			UnityEngine.Object.Destroy(_go);
		}
		_go = null;

		_isDispose = true;
	}

    public delegate void InitCallback(int ptype);  //完成Avatar (Body)加载后的交互回调函数
}
