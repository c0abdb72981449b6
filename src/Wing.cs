/*
 * Wing model part. It is registered with AnimatorControl only when putOnType is 1, and removed
 * from it on dispose under the same condition. Its local transform comes from WingHangerData
 * first, then ZhanQiHanger, and stays as it is for any other data type.
 */
using UnityEngine;

/*
 * 翅膀，一个部件
 * 
 */
public class Wing : OtherBase
{
	private IPlayerEqu _wingData;
	private AnimatorControl _ac;
	public Wing (IPlayerEqu wingData,Transform owner, AnimatorControl ac) : base(owner)
	{
		_wingData = wingData;
		this.setAddEffects(wingData.exEffectList);
		_ac = ac;
	}
	
	protected override string getFilePath ()
	{
		string fileName = _wingData.getModelFile();
		string floder = _wingData.getFloder();
		return UrlManager.ModelPath(fileName, floder ==null? "/mounts":floder);
	}
	
	protected override string getModelName ()
	{
		return _wingData.getModelId();
	}

	protected override void loadModelComplete (LoadRequest lr,object paramObj)
	{
		base.loadModelComplete (lr, paramObj);
		// Only putOnType 1 registers the wing with the animator. Other wings just stay attached to
		// the owner transform.
		if (_ac != null&&_wingData.putOnType==1) {
			_ac.SetWing (_go);

		}

	}

	public override void dispose ()
	{
		// Same condition as the registration, so only a wing the animator holds is removed from
		// it.
		if (_wingData.putOnType==1&&_ac != null) {
			_ac.removeWing ();
		}
		base.dispose ();
	}

    public void updateConfigTrans ()
    {
        // WingHangerData is checked first. Data that is neither type leaves the transform
        // unchanged.
        var hanger = (_wingData as WingHangerData);
        if (hanger != null)
        {
            gameObject.transform.localScale = (_wingData as WingHangerData).localscale;
            gameObject.transform.localPosition = (_wingData as WingHangerData).localposion;
            gameObject.transform.localRotation = (_wingData as WingHangerData).localrotion;
        }
        else
        {
            var zhanqi = (_wingData as ZhanQiHanger);
            if (zhanqi != null)
            {
                gameObject.transform.localScale = (_wingData as ZhanQiHanger).localscale;
                gameObject.transform.localPosition = (_wingData as ZhanQiHanger).localposion;
                gameObject.transform.localRotation = (_wingData as ZhanQiHanger).localrotion;
            }
        }
    }

}
