/*
 * Drives a follower that circles the player it follows, once per frame. When it is more than 1.1
 * times the orbit radius away, or the player is collecting or striking, it heads for the nearest
 * point on the circle and faces the player. Otherwise it advances its orbit angle. Both branches
 * move through moveToPoint, which covers a fixed fraction of the remaining distance on each call.
 */
using UnityEngine;

public class FaQiObject : Follower
{
    private const float RATE = 0.1f;
    private float _angle;
    private float _radius = 100;
    private float _roundSpeed = 60;
    public FaQiObject()
    {
        // These config values replace the field defaults of 100 and 60; _roundSpeed is in degrees
        // per unit of deltaTime, as used in frameScript.
        _radius = CommonConfig.getJinglingRadius();
        _roundSpeed = CommonConfig.getJinglingRotSpeed();
    }

    public override ThingData data
    {
        get
        {
            return base.data;
        }
        set
        {
            base.data = value;
        }
    }

    public override void frameScript(float deltaTime = 0)
    {
        base.frameScript(0);
        ThingPlayer player = getFollowTarget();
        if (player != null)
        {
            // With a radius of 100, the catch-up branch starts once the follower is more than 110
            // away in the x-z plane.
            if ((MathUtil.getDistanceByTwoPoint(player.currentPoint.x, player.currentPoint.z, currentPoint.x, currentPoint.z) > _radius * 1.1f) || (player as MountPlayer).ac.isDoingAction(ACTION_TYPE.COLLECT)
                || (player as MountPlayer).ac.isDoingAction(ACTION_TYPE.STRIKE))
            {
                Vector2 vec = new Vector2(currentPoint.x - player.currentPoint.x, currentPoint.z - player.currentPoint.z);
                vec.Normalize();
                vec = vec * _radius;
                Vector3 sp = new Vector3(player.currentPoint.x + vec.x, player.currentPoint.y, player.currentPoint.z + vec.y);
                this.moveToPoint(sp);
                float newdir = MathUtil.getDirectionByXY(currentPoint.x, currentPoint.z, player.currentPoint.x, player.currentPoint.z);
                this.direction = newdir;
                _angle = newdir + 180;
            }
            else
            {
                // For example, a speed of 60 and a deltaTime of 0.5 advance the angle by 30
                // degrees; the modulo keeps positive angles below 360.
                _angle += _roundSpeed * deltaTime;
                _angle = _angle % 360;
                Vector3 p = new Vector3();
                p.x = player.currentPoint.x + Mathf.Cos(_angle * Mathf.Deg2Rad) * _radius;
                p.y = player.currentPoint.y;
                p.z = player.currentPoint.z + Mathf.Sin(_angle * Mathf.Deg2Rad) * _radius;
                this.moveToPoint(p);
                this.direction = _angle + 90;
            }
        }
    }

    private void moveToPoint(Vector3 tp)
    {
        Vector3 distance = tp - this.currentPoint;
        // Moves 10% of the remaining gap per call, so a target 50 away is approached by 5 now,
        // leaving 45 for the next frame.
        distance = distance * RATE;
        this.setPosPoint(currentPoint.x + distance.x, currentPoint.y + distance.y, currentPoint.z + distance.z, true);
        this.forceUpdate(ACTION_TYPE.RUN);
    }

    protected override float getGroundY()
    {
        return MapUtil.GetGroundY(_currentPoint * 0.01f, RATE);
    }

    public override void attack(AttackVO vo)
    {
        base.attack(vo);
        ac.setActionState(ACTION_TYPE.ATTACK, false, true, false, false, false, false, true);
    }
}
