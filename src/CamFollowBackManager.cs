using UnityEngine;

/// <summary>
/// Turns the camera back behind the local player while he walks, once he has walked
/// checkFollowDistance from where the walk started. It turns once per walk; after the player has
/// dragged the camera, resetAutoToBack (the end of the AUTOTOBACK_RESET wait) lets it turn again.
/// Off while isFollBack is false (a click on the ground) or while fighting. The tilt and distance
/// it turns to are autoToBackTiltAngle and autoToBackDistance; 9999 keeps the current one.
/// </summary>
public class CamFollowBackManager
{
    private static CamFollowBackManager _instance;
    public bool isFollBack = true;
    public float checkFollowDistance = 0;
    public float autoToBackTiltAngle = 9999f;
    public float autoToBackDistance = 9999f;
    private bool moving;
    private bool turned;
    private Vector3 startPoint;

    public static CamFollowBackManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new CamFollowBackManager();
        }
        return _instance;
    }

    public void checkStartMove(bool isMove)
    {
        if (isMove && !moving)
        {
            ThingPlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId);
            startPoint = player != null ? player.currentPoint : Vector3.zero;
            turned = false;
        }
        moving = isMove;
    }

    public void onCheckStartCamMove(bool isFight = false)
    {
        if (!isFollBack || !moving || turned || isFight || CameraControl.Instance == null)
        {
            return;
        }
        ThingPlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId);
        if (player == null || Vector3.Distance(player.currentPoint, startPoint) < checkFollowDistance)
        {
            return;
        }
        // The avatar's yaw is 90 - direction (ThingPlayer.direction); the camera looks along it.
        CameraControl.Instance.rotCamTo(90f - player.direction, autoToBackTiltAngle, autoToBackDistance);
        turned = true;
    }

    public void resetAutoToBack()
    {
        turned = false;
    }
}
