/*
 * Loads a wing's extra effect model and hangs it on a bone of the owner transform. Local scale,
 * position and rotation come from the ZhanQiHanger data.
 */
using UnityEngine;

/*
 * 翅膀的外部光效，对应一个节点,  主要是资源加载逻辑，层次是在角色和坐骑上面
 * 
 */
public class ExternalEffect : OtherBase
{
	private IPlayerEqu _wingData;
	public ExternalEffect (IPlayerEqu wingData, Transform owner) : base(owner)
	{
		_wingData = wingData;
	}
	
	protected override string getFilePath ()
	{
		string fileName = _wingData.getModelFile();
		string floder = _wingData.getFloder();
		// Uses the "/mounts" folder when the data names no folder.
		return UrlManager.ModelPath(fileName,floder ==null? "/mounts":floder);
	}
	
	protected override string getModelName ()
	{
		return _wingData.getModelId();
	}
	
	protected override void loadModelComplete (LoadRequest lr,object paramObj)
	{
		base.loadModelComplete (lr,paramObj);

		string bone = _wingData.getNormalHangPoint (1);
        Transform t = null;

        // With no owner there is nothing to attach to, so the loaded part is disposed.
        if (_owner == null)
        {
    		dispose ();

			return;
		}
        // The hang point "base" means the owner transform itself, not a named bone.
        if (bone == "base")
        {
            t = _owner;
        }
        else {
            t = ContainerUtil.findBoneTransform(_owner, bone, "mount_point");
        }
       
        if (_go == null || t == null)
        {
            dispose();
            return;
        }
		
		_go.transform.parent = t;

		this.updateConfigTrans ();
	}

    public void updateConfigTrans()
    {
        // These casts expect _wingData to be a ZhanQiHanger; for any other type the as-cast yields
        // null.
        _go.transform.localScale = (_wingData as ZhanQiHanger).localscale;
        _go.transform.localPosition = (_wingData as ZhanQiHanger).localposion;
        _go.transform.localRotation = (_wingData as ZhanQiHanger).localrotion;       
    }
}
