/*
 * Runs position, rotation and scale tweens on Unity transforms, driven by onEnterFrame, which the
 * caller must invoke every frame. Each target gets one TweenStruct in list, found by matching
 * either its GameObject or its Transform. Every addTween call appends a TweenStateStruct with its
 * own duration, delay and targets. onEnterFrame moves each transform toward its targets, snaps it
 * on completion, gathers finished states and only afterwards runs their Lua or C# callbacks. Both
 * record types are recycled through idle lists, and targets carrying a pooled PoolConnect have
 * isTweenState set while they are tweened.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class TweenUtil
{
    /// <summary>
    /// Creates the single instance when the type is first used; because the constructor is private,
    /// getInstance is the only way to reach it.
    /// </summary>
    static TweenUtil()
    {
        _instance = new TweenUtil();
    }
    private static TweenUtil _instance;

    public static TweenUtil getInstance()
    {
        return _instance;
    }


    /// <summary>
    /// States that finished during the current onEnterFrame pass, held until the pass over list
    /// ends so that their callbacks run after all transforms have been updated.
    /// </summary>
    private List<TweenStateStruct> completeTweenStateList = new List<TweenStateStruct>();
    /// <summary>
    /// Recycled state records: getIdleTweenStateStruct takes from the end of this list, and
    /// returnTweenStateStruct clears each record before appending it.
    /// </summary>
    private List<TweenStateStruct> idleTweenStateStructList = new List<TweenStateStruct>();
    private List<TweenStruct> idleTweenStructList = new List<TweenStruct>();
    /// <summary>
    /// Active entries. The add paths reuse an existing entry for the same object instead of adding
    /// a second one.
    /// </summary>
    private List<TweenStruct> list = new List<TweenStruct>();

    private TweenUtil( )
    {
    }

    /// <summary>
    /// Variant that takes a C# callback to run on completion. It leaves offect at 0 and records no
    /// start values, so motion uses the plain per-frame approach path, and it does not touch
    /// PoolConnect.
    /// </summary>
    [NoToLua]
    public void addTween( GameObject go, float time, float delay, Vector3? targetPos = null, Quaternion? targetRot = null, Vector3? targetScale = null, VoidCallback callFun = null )
    {
        // A tween with no target at all is ignored and creates no entry.
        if ( !targetPos.HasValue && !targetRot.HasValue && !targetScale.HasValue )
        {
            return;
        }

        int id = getTweenStruct( go );
        TweenStruct ttd;
        if ( id == -1 )
        {
            ttd = getIdleTweenStruct();
            ttd.go = go;
            // startTime is set only when the entry is created, so later tweens on the same object
            // measure their delay from this moment, not from their own add time. For example, if
            // the entry was created at 10 s and a second tween is added at 12 s with delay 0 and
            // time 1, that tween is already past its end and snaps on the next frame.
            ttd.startTime = Time.realtimeSinceStartup;
            list.Add( ttd );
        }
        else
        {
            ttd = list[id];
        }
        TweenStateStruct ttsd = getIdleTweenStateStruct();
        ttsd.time = time;
        ttsd.delay = delay;
        ttsd.targetPos = targetPos;
        ttsd.targetRot = targetRot;
        ttsd.targetScale = targetScale;
        ttsd.callFun = callFun;

        ttd.states.Add( ttsd );

    }

    /// <summary>
    /// Transform-based variant without callbacks. It shares entries with the GameObject variants
    /// because getTweenStruct matches either form.
    /// </summary>
    public void addTween(Transform tf, float time, float delay, Vector3? targetPos, Quaternion? targetRot, Vector3? targetScale)
    {
        if (!targetPos.HasValue && !targetRot.HasValue && !targetScale.HasValue)
        {
            return;
        }

        int id = getTweenStruct(tf);
        TweenStruct ttd;
        if (id == -1)
        {
            ttd = getIdleTweenStruct();
            ttd.tf = tf;
            ttd.startTime = Time.realtimeSinceStartup;
            list.Add(ttd);

            // Marks the pooled owner as tweening; TweenStruct.setNull clears the flag again when
            // the entry is recycled.
            PoolConnect connect = tf.GetComponent<PoolConnect>( );
            if( connect != null && connect.isPool )
            {
                connect.poolTarget.isTweenState = true;
            }
        }
        else
        {
            ttd = list[id];
        }
        TweenStateStruct ttsd = getIdleTweenStateStruct();
        ttsd.time = time;
        ttsd.delay = delay;
        ttsd.targetPos = targetPos;
        ttsd.targetRot = targetRot;
        ttsd.targetScale = targetScale;

        ttd.states.Add(ttsd);

    }


    /// <summary>
    /// The wrappers below build targets from separate components and forward to the full
    /// 11-argument overload, with callParam 0 and no callback unless a Lua table and function are
    /// passed.
    /// </summary>
    public void addTweenTargetPos( GameObject go, float time, float delay, float tx, float ty, float tz,float offect,bool delayShow )
    {

        addTween( go, time, delay, new Vector3( tx, ty, tz ), null, null,null,null,offect,delayShow,0 );

    }

    public void addTweenTargetPos(GameObject go, float time, float delay, float tx, float ty, float tz, LuaTable table, LuaFunction fun, float offect, bool delayShow)
    {

        addTween(go, time, delay, new Vector3(tx, ty, tz), null, null,table,fun,offect, delayShow,0);

    }

    public void addTweenTargetPos(GameObject go, float time, float delay, float tx, float ty, float tz, LuaTable table, LuaFunction fun, float offect, bool delayShow,float callParam)
    {

        addTween(go, time, delay, new Vector3(tx, ty, tz), null, null, table, fun, offect, delayShow,callParam);

    }


    public void addTweenTargetScale( GameObject go, float time, float delay, float sx, float sy, float sz, float offect, bool delayShow )
    {

        addTween( go, time, delay, null, null, new Vector3( sx, sy, sz ), null, null, offect, delayShow, 0 );

    }


    public void addTweenTargetScale(GameObject go, float time, float delay, float sx, float sy, float sz,LuaTable table,LuaFunction fun, float offect, bool delayShow)
    {

        addTween(go, time, delay, null, null, new Vector3(sx, sy, sz),table,fun, offect, delayShow, 0);

    }



    /// <summary>
    /// The Euler angles are in degrees and are converted to a quaternion once here; the tween then
    /// blends toward that quaternion.
    /// </summary>
    public void addTweenTargetRot( GameObject go, float time, float delay, float rx, float ry, float rz, float offect, bool delayShow )
    {

        addTween( go, time, delay, null, Quaternion.Euler( rx, ry, rz ), null, null, null, offect, delayShow, 0 );

    }


    public void addTweenTargetRot(GameObject go, float time, float delay, float rx, float ry, float rz,LuaTable table,LuaFunction fun, float offect, bool delayShow)
    {

        addTween(go, time, delay, null, Quaternion.Euler(rx, ry, rz), null, table,fun, offect, delayShow, 0);

    }



    public void addTween(GameObject go, float time, float delay, float tx, float ty, float tz, float rx, float ry, float rz, float sx, float sy, float sz, float offect, bool delayShow )
    {

        addTween( go, time, delay, new Vector3( tx, ty, tz ), Quaternion.Euler( rx, ry, rz ), new Vector3( sx, sy, sz ), null, null, offect, delayShow, 0 );

    }

    public void addTween(GameObject go, float time, float delay, float tx, float ty, float tz, float rx, float ry, float rz, float sx, float sy, float sz,LuaTable table,LuaFunction fun, float offect, bool delayShow)
    {

        addTween(go, time, delay, new Vector3(tx, ty, tz), Quaternion.Euler(rx, ry, rz), new Vector3(sx, sy, sz), table,fun, offect, delayShow, 0);

    }


    /// <summary>
    /// These overloads supply offect 0, delayShow false and callParam 0 as defaults for the full
    /// overload.
    /// </summary>
    public void addTween(GameObject go, float time, float delay, Vector3? targetPos, Quaternion? targetRot, Vector3? targetScale)
    {
        addTween(go,time,delay,targetPos,targetRot,targetScale,null,null);
    }

    public void addTween(GameObject go, float time, float delay, Vector3? targetPos, Quaternion? targetRot, Vector3? targetScale,LuaTable table,LuaFunction fun )
    {
        addTween(go, time, delay, targetPos, targetRot, targetScale, table, fun, 0, false,0);
    }

    public void addTween(GameObject go, float time, float delay, Vector3? targetPos, Quaternion? targetRot, Vector3? targetScale, LuaTable table, LuaFunction fun, float offect)
    {
        addTween(go, time, delay, targetPos, targetRot, targetScale, table, fun, offect, false, 0);
    }


    /// <summary>
    /// An offect other than 0 switches position and scale to a curve that runs from the recorded
    /// start value; for positive values it overshoots the target before settling. delayShow
    /// activates the object when its delay elapses. On completion, fun receives table and
    /// callParam.
    /// </summary>
    public void addTween(GameObject go, float time, float delay, Vector3? targetPos, Quaternion? targetRot, Vector3? targetScale,LuaTable table,LuaFunction fun,float offect,bool delayShow,float callParam)
    {
        if (!targetPos.HasValue && !targetRot.HasValue && !targetScale.HasValue)
        {
            return;
        }

        int id = getTweenStruct(go);
        TweenStruct ttd;
        if (id == -1)
        {
            ttd = getIdleTweenStruct();
            ttd.go = go;
            ttd.startTime = Time.realtimeSinceStartup;
            list.Add(ttd);

            PoolConnect connect = go.GetComponent<PoolConnect>( );
            if( connect != null && connect.isPool )
            {
                connect.poolTarget.isTweenState = true;
            }
        }
        else
        {
            ttd = list[id];
        }
        TweenStateStruct ttsd = getIdleTweenStateStruct();
        ttsd.time = time;
        ttsd.delay = delay;
        ttsd.targetPos = targetPos;
        ttsd.targetRot = targetRot;
        ttsd.targetScale = targetScale;

        ttsd.table = table;
        ttsd.offect = offect;
        ttsd.delayShow = delayShow;

        // Start values are read now, at add time rather than when the delay ends, so the curved
        // path starts from where the object was when the tween was queued.
        ttsd.startPos = go.transform.localPosition;
        ttsd.startScale = go.transform.localScale;



        ttsd.fun = fun;
        ttsd.callParam = callParam;

        ttd.states.Add( ttsd );

    }


    /// <summary>
    /// With seven arguments, this call resolves to the VoidCallback overload with a null callback,
    /// so no start values or pool flag are recorded.
    /// </summary>
    public void addTransTween( GameObject go, float time, float delay,  Vector3 targetPos )
    {
        addTween( go, time, delay, targetPos, null, null, null);
    }




    /// <summary>
    /// Advances every tween using Time.realtimeSinceStartup, so timing is not affected by
    /// Time.timeScale.
    /// </summary>
    [NoToLua]
    public void onEnterFrame( float deltaTime = 0 )
    {
        int len = list.Count;

        // Walks list backwards so that RemoveAt(len) never shifts entries that are still to be
        // visited.
        while ( len-- > 0 )
        {
            
            TweenStruct ttd = list[len];
            TweenStateStruct ttsd;

            Transform tf = null;
            // Unity's overloaded null check treats destroyed objects as null, so entries whose
            // target has been destroyed are recycled below.
            if ( ttd.go != null )
            {
                tf = ttd.go.transform;
            }
            else if ( ttd.tf != null )
            {
                tf = ttd.tf;
            }

            if ( tf == null )
            {
                returnTweenStruct( ttd );
                list.RemoveAt( len );
            }
            else
            {
                
                int num = ttd.states.Count;

                // Elapsed time since the entry was created; every state on the entry is timed from
                // this single clock.
                float currentTime = Time.realtimeSinceStartup - ttd.startTime;

                // States are also visited from the end, so removing a finished one is safe. When
                // two active states write the same property, the earlier-added one runs last and
                // wins for that frame.
                while ( num > 0 )
                {
                    num--;
                    ttsd = ttd.states[num];

                    

                    // A finished state snaps to its exact targets and is queued for callbacks. A
                    // time of 0 always lands here once the delay has passed, so the division by
                    // ttsd.time below never sees zero.
                    if ( currentTime >= ttsd.delay + ttsd.time )
                    {
                        // delayShow activates the object once, on the first frame its state is
                        // past the delay, and then clears itself.
                        if (ttsd.delayShow)
                        {
                            ttsd.delayShow = false;
                            tf.gameObject.SetActive(true);
                        }
                        if ( ttsd.targetPos != null )
                        {
                            tf.localPosition = ttsd.targetPos.Value;
                        }
                        if (ttsd.targetRot != null)
                        {
                            tf.localRotation = ttsd.targetRot.Value;
                        }
                        if (ttsd.targetScale != null)
                        {
                            tf.localScale = ttsd.targetScale.Value;
                        }
                        completeTweenStateList.Add(ttsd);
                        ttd.states.RemoveAt( num );
                    }
                    else if ( currentTime >= ttsd.delay )
                    {
                        if (ttsd.delayShow)
                        {
                            ttsd.delayShow = false;
                            tf.gameObject.SetActive(true);
                        }

                        // fac is the elapsed fraction of the duration, which lies in [0, 1) on
                        // this branch.
                        float fac = ( currentTime - ttsd.delay ) / ttsd.time;

                        if( ttsd.targetPos != null )
                        {
                            if (ttsd.offect != 0)
                            {

                                // Curve with offect s: t runs from -1 to 0, and the factor
                                // t²((s+1)t+s)+1 rises from 0 to 1. For example, with s = 2 at
                                // half time, t = -0.5 and 0.25·(3·-0.5+2)+1 = 1.125, so the object
                                // is 12.5% past the target before easing back.
                                float t = (currentTime - ttsd.delay) / ttsd.time - 1;

                                Vector3 p = ttsd.targetPos.Value;
                                Vector3 sp = ttsd.startPos.Value;
                                Vector3 c = (p - sp) * (t * t * ((ttsd.offect + 1) * t + ttsd.offect) + 1) + sp;

                                tf.localPosition = c;

                            }
                            else
                            {
                                // The plain path moves the current position by fac of the
                                // remaining gap each frame, rather than interpolating from a fixed
                                // start. For example, at 1 heading to 3 with fac 0.5, the new
                                // position is 2.
                                tf.localPosition = tf.localPosition + ( ttsd.targetPos.Value - tf.localPosition ) * fac;

                            }



                        }

                        if ( ttsd.targetRot != null )
                        {
                            // Rotation blends each of x, y, z and w from the current rotation
                            // toward the target by fac, with no start value and no curve.
                            Quaternion sq = tf.localRotation;
                            Quaternion eq = ttsd.targetRot.Value;

                            float x = sq.x + ( eq.x - sq.x ) * fac;
                            float y = sq.y + ( eq.y - sq.y ) * fac;
                            float z = sq.z + ( eq.z - sq.z ) * fac;
                            float w = sq.w + ( eq.w - sq.w ) * fac;
                            tf.localRotation = new Quaternion( x, y, z, w );
                        }

                        if (ttsd.targetScale != null)
                        {

                            if (ttsd.offect != 0)
                            {

                                // Same curve as for position, applied between the scale recorded
                                // at add time and the target scale.
                                float t = (currentTime - ttsd.delay) / ttsd.time - 1;
                                Vector3 p = ttsd.targetScale.Value;
                                Vector3 sp = ttsd.startScale.Value;
                                Vector3 c = (p - sp) * (t * t * ((ttsd.offect + 1) * t + ttsd.offect) + 1) + sp;

                                tf.localScale = c;
                            }
                            else
                            {
                                // Plain scale path, which approaches the target from the current
                                // scale in the same way as position.
                                tf.localScale = tf.localScale + (ttsd.targetScale.Value - tf.localScale) * fac;

                            }
                        }

                        
                        

                    }

                }

                // An entry with no states left is recycled, which also clears its target's
                // isTweenState flag.
                if ( ttd.states.Count <= 0 )
                {
                    returnTweenStruct( ttd );
                    list.RemoveAt( len );
                }

            }

        }

        // Callbacks run only after every entry has been updated, so a callback can call addTween
        // or stop without disturbing the pass over list.
        len = completeTweenStateList.Count;

        while ( len-- > 0 )
        {
            TweenStateStruct ttsd = completeTweenStateList[len];
            // The Lua function is called only when both table and function are set, with the table
            // and callParam as its arguments. Both references are dropped before the record is
            // recycled.
            if ( ttsd.table != null && ttsd.fun != null )
            {
                ttsd.fun.Call<LuaTable,float>(ttsd.table,ttsd.callParam);
                ttsd.table = null;
                ttsd.fun = null;
            }
            if(ttsd.callFun != null)
            {
                ttsd.callFun();
                ttsd.callFun = null;
            }
            // Each completed state goes back to the idle list after its callbacks have run.
            returnTweenStateStruct(ttsd);
            completeTweenStateList.RemoveAt( len );
        }

    }



    /// <summary>
    /// Cancels all pending states on the object without snapping to targets or running callbacks.
    /// States already queued as completed in this frame are not affected.
    /// </summary>
    public void stop( GameObject go )
    {
        int id = getTweenStruct(go);
        if( id != -1 )
        {
            returnTweenStruct(list[id]);
            list.RemoveAt(id);
        }
    }

    /// <summary>
    /// Queued completed states are recycled without their callbacks, then every entry and its
    /// states are recycled.
    /// </summary>
    public void dispose( )
    {

        for( int i = completeTweenStateList.Count - 1; i >= 0; --i )
        {
            returnTweenStateStruct( completeTweenStateList[i] );
            completeTweenStateList.RemoveAt( i );
        }

        // list.Clear follows so that the recycled entries are no longer treated as active.
        returnTweenStruct( list );
        list.Clear( );

    }

    /// <summary>
    /// Finds the entry for go either by its GameObject or by an entry stored under its Transform,
    /// so both add forms land on one entry. Returns -1 for null or when there is no match.
    /// </summary>
    private int getTweenStruct( GameObject go )
    {

        if ( go == null )
        {
            return -1;
        }

        for( int i = 0; i < list.Count; ++i )
        {
            if( list[i].go == go || ( list[i].tf != null && list[i].tf == go.transform ) )
            {
                return i;
            }
        }

        return -1;

    }

    /// <summary>
    /// Mirror of the GameObject lookup: matches by Transform, or by the transform of a stored
    /// GameObject.
    /// </summary>
    private int getTweenStruct(Transform tf)
    {

        if (tf == null)
        {
            return -1;
        }

        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].tf == tf || (list[i].go != null && list[i].go.transform == tf))
            {
                return i;
            }
        }

        return -1;

    }



    /// <summary>
    /// Reuses the most recently recycled entry, or allocates a new one when the idle list is empty.
    /// </summary>
    private TweenStruct getIdleTweenStruct()
    {

        int num = idleTweenStructList.Count - 1;

        if ( num >= 0 )
        {
            TweenStruct ttd = idleTweenStructList[num];
            idleTweenStructList.RemoveAt( num );
            return ttd;
        }

        return new TweenStruct();

    }

    private void returnTweenStruct( TweenStruct ttd )
    {
        // States are recycled before setNull, because setNull clears the states list; in the other
        // order they would never reach the idle pool.
        returnTweenStateStruct( ttd.states );
        ttd.setNull( );
        idleTweenStructList.Add( ttd );
    }

    /// <summary>
    /// Batch form used by dispose. It does not clear the passed list, so the caller must do that.
    /// </summary>
    private void returnTweenStruct( List<TweenStruct> ttds )
    {

        for ( int i = 0; i < ttds.Count; ++i )
        {
            returnTweenStateStruct( ttds[i].states );
            ttds[i].setNull( );
            idleTweenStructList.Add( ttds[i] );
        }

    }





    /// <summary>
    /// Uses the same take-from-the-end reuse as getIdleTweenStruct, for state records.
    /// </summary>
    private TweenStateStruct getIdleTweenStateStruct()
    {

        int num = idleTweenStateStructList.Count - 1;

        if ( num >= 0 )
        {
            TweenStateStruct ttd = idleTweenStateStructList[num];
            idleTweenStateStructList.RemoveAt( num );
            return ttd;
        }

        return new TweenStateStruct();

    }

    private void returnTweenStateStruct( TweenStateStruct ttd )
    {

        ttd.setNull();
        idleTweenStateStructList.Add( ttd );

    }

    /// <summary>
    /// Clears and recycles each state but leaves the list itself untouched; returnTweenStruct then
    /// empties it through setNull.
    /// </summary>
    private void returnTweenStateStruct( List<TweenStateStruct> ttds )
    {

        for ( int i = 0; i < ttds.Count; ++i )
        {
            ttds[i].setNull();
            idleTweenStateStructList.Add( ttds[i] );
        }

    }



}


/// <summary>
/// One tweened target: the add paths set either tf or go, together with the entry's start time and
/// the states queued on it.
/// </summary>
public class TweenStruct
{

    public float startTime = 0;
    public Transform tf = null;
    public GameObject go = null;
    
    
    /// <summary>
    /// Pending states in insertion order; onEnterFrame removes them as they finish.
    /// </summary>
    public List<TweenStateStruct> states = new List<TweenStateStruct>();

    /// <summary>
    /// Clears the pooled owner's isTweenState flag, checking tf first and go only if tf is null,
    /// then empties the entry for reuse.
    /// </summary>
    public void setNull()
    {

        if( tf != null )
        {
            PoolConnect connect = tf.GetComponent<PoolConnect>( );
            if( connect != null && connect.isPool )
            {
                connect.poolTarget.isTweenState = false;
            }
        }
        else if( go != null )
        {
            PoolConnect connect = go.GetComponent<PoolConnect>( );
            if( connect != null && connect.isPool )
            {
                connect.poolTarget.isTweenState = false;
            }
        }
        tf = null;
        go = null;
        states.Clear();
    }

}

/// <summary>
/// One queued tween: duration and delay in seconds, optional targets, and the callbacks to run when
/// it completes.
/// </summary>
public class TweenStateStruct
{
    
    public float time = 0;
    public float delay = 0;
    /// <summary>
    /// A non-zero value selects the overshoot curve for position and scale, and its size sets how
    /// far past the target the motion goes.
    /// </summary>
    public float offect = 0;
    public bool delayShow = false;

    /// <summary>
    /// Captured at add time by the full overload. The curve reads them through .Value, so they must
    /// be set whenever offect is non-zero.
    /// </summary>
    public Vector3? startPos = null;
    public Vector3? startScale = null;

    public Vector3? targetPos = null;
    public Quaternion? targetRot = null;
    public Vector3? targetScale = null;

    public LuaTable table;
    public LuaFunction fun;
    public float callParam;

    /// <summary>
    /// C# callback, set only by the NoToLua GameObject overload.
    /// </summary>
    public VoidCallback callFun;


    /// <summary>
    /// Resets every field, delayShow included, so a pooled state starts clean.
    /// </summary>
    public void setNull()
    {
        time = 0;
        delay = 0;
        offect = 0;
        delayShow = false;

        startPos = null;
        startScale = null;

        targetPos = null;
        targetRot = null;
        targetScale = null;

        table = null;
        fun = null;
        callParam = 0;
        callFun = null;
    }

}
