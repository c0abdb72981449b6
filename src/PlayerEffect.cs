using UnityEngine;

/// <summary>
/// One hanger effect of an AnimalPlayer: loads the PlayerEffectData model (through OtherBase) and
/// hangs it on the root or on a bone of the avatar. updateState re-hangs it when the ride state
/// changes, since the avatar may have moved onto a mount or been rebuilt.
/// </summary>
public class PlayerEffect : OtherBase
{
    public PlayerEffectData data;
    private int rideState;

    public PlayerEffect(PlayerEffectData data, Transform root, Transform avatar) : base(root, avatar)
    {
        this.data = data;
    }

    protected override string getFilePath()
    {
        return data.filePath;
    }

    protected override string getModelName()
    {
        return data.path;
    }

    protected override void loadModelComplete(LoadRequest lr, object paramObj)
    {
        base.loadModelComplete(lr, paramObj);
        updateState(rideState);
    }

    /// <summary>
    /// Remembers the state and, once the model is there, parents it to the matching bone (the root
    /// when the bone is "base", missing, or there is no avatar).
    /// </summary>
    public void updateState(int rideState)
    {
        this.rideState = rideState;
        if (_go == null)
        {
            return;
        }
        string bone = data.getPosData(rideState).bone;
        Transform parent = null;
        if (bone != PlayerEffectData.BASE_BONE && _avatar != null)
        {
            parent = ContainerUtil.findBoneTransform(_avatar, bone, "mount_point");
        }
        if (parent == null)
        {
            parent = _owner;
        }
        _go.transform.parent = parent;
        _go.transform.localPosition = Vector3.zero;
        _go.transform.localRotation = Direction2D.ZERO;
        _go.transform.localScale = Vector3.one;
    }
}
