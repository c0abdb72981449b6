/*
 * A mount model part. ActionState picks between two sets of model file and model id, and the model
 * reloads only when that choice changes. When loading finishes, the mount is registered with
 * AnimatorControl and given a BoxCollider sized by ThingUtil. For player owners, the shaders on
 * its skinned meshes are swapped.
 */
using UnityEngine;
/*
 *坐骑或灵骑，就一个部件
 *
 */ 
public class Mount : OtherBase
{
	private IPlayerEqu _mountData;	
	protected BoxCollider mCollider;
	private ActionState state;
	private AnimatorControl _ac;
	private string _lastFile;
	private string _lastModel;
	private MountPlayer _ownerPlayer;
	private int gender;
	public int id;
	public Mount (IPlayerEqu mountData,Transform owner,AnimatorControl ac,int gender = 1):base(owner)
	{
		_ac = ac;
		_mountData = mountData;
		// mountData is expected to be a ZhanQiHanger here; the animator gets its action offset at
		// construction.
		_ac.setMountActOffset((_mountData as ZhanQiHanger).actOffset);
		floderPath = "mounts/effects";
		this.gender = gender;
		state = new ActionState ();
        setAddEffects(mountData.exEffectList);
    }

	public int stateValue {
		get{
			return state.value;
		}
		set{
			// Setting the state calls init, which reloads the model only when the file or model
			// name changes.
			state.value = value;
			init ();
		}
	}

	public MountPlayer ownerPlayer
	{
		set
		{
			_ownerPlayer = value;
		}
	}

	public override void init ()
	{
		string MountFile = getFilePath ();
		string modelName = getModelName ();
		// Reloads only on a change. Moving between states 0 and 2 keeps the second model set, so
		// no reload happens.
		if(_lastFile != MountFile || _lastModel != modelName)
		{
			base.init ();
			_lastFile = MountFile;
			_lastModel = modelName;
		}
		else
		{
			// When nothing changed, the callback still fires with 0 and is cleared, so each
			// callback runs once.
			if(initCallback != null)
			{
				initCallback(0);
				initCallback = null;
			}
		}
	}

	public override void dispose ()
	{
		base.dispose ();
		// Clearing these makes the next init load again even if the same model is chosen.
		_lastFile = null;
		_lastModel = null;
	}

	protected override string getFilePath ()
	{
		string fileName = "";
        // States 0, 1 and 2 use the second model file and id; every other state uses the first.
        if (state.getState(0)||state.getState(2)||state.getState(1))
        {
            fileName = _mountData.getModelFile2();
        }
        else
        {
            fileName = _mountData.getModelFile();
        }
		string floder = _mountData.getFloder();
		return UrlManager.ModelPath(fileName,floder ==null? "/mounts":floder);

	}

	protected override string getModelName ()
	{
        if (state.getState(0)||state.getState(2)||state.getState(1))
        {
            return _mountData.getModelId2();
        }
        else
        {
            return _mountData.getModelId();
        }
	}
		
	protected override void loadModelComplete (LoadRequest lr, object paramObj)
	{
		// A load that finishes after dispose is ignored.
		if(_isDispose)
		{
			return;
		}
		base.loadModelComplete (lr,paramObj);
		_ac.SetMount (_go);
		initMountsCollider ();

		if (_ownerPlayer != null && _ownerPlayer.data != null && _ownerPlayer.data.kind == AnKind.PLAYER) {
			// Only direct children are checked; deeper skinned meshes keep their shaders.
			int nCount = _go.transform.childCount;
			for (int i = 0; i < nCount; i++) {
				SkinnedMeshRenderer smr = _go.transform.GetChild (i).GetComponent<SkinnedMeshRenderer> ();
				if (smr != null) {
					// Reading Renderer.material gives this renderer its own material copy, so the
					// shader change does not touch the shared asset.
					smr.material.shader = ShaderMananger.getInstance ().getShader ((_mountData as ZhanQiHanger).hideShader);
					smr.material.color = Color.white;
				}
			}
		}
	}

	protected virtual void initMountsCollider ()
	{
		if(_go == null)
		{
			return;
		}
		// A new BoxCollider is added on each completed load, centred and sized for the current
		// model name.
		mCollider = _go.AddComponent<BoxCollider>();
		mCollider.center = ThingUtil.instance.getBodilyCenter(getModelName());
		mCollider.size = ThingUtil.instance.getBodilySize(getModelName());
	}

	public void updateConfigTrans()
	{
		if(_mountData is ZhanQiHanger){
			gameObject.transform.localScale = (_mountData as ZhanQiHanger).localscale;
			gameObject.transform.localPosition = (_mountData as ZhanQiHanger).localposion;
            gameObject.transform.localRotation = (_mountData as ZhanQiHanger).localrotion;
        }
	}
	/// <summary>
	/// Only the UI scale is applied here; position and rotation stay as they are.
	/// </summary>
	public void updateConfigUITrans()
	{
        if (_mountData is ZhanQiHanger)
        {
            gameObject.transform.localScale = (_mountData as ZhanQiHanger).localUIScale;
        }
        
    }
}
