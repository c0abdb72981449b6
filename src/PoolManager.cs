/*
 * Static object pool that keeps IPoolable instances on a stack per Type, so the most recently
 * returned object is handed out first. A type must be registered with a capacity before
 * returnPoolObject will keep its objects. An object is disposed instead of stacked when its type
 * is unregistered, its stack is full, or it is flagged isPoolDispose. The doWhenGetOutPool and
 * doWhenReturnPool hooks run as objects leave and enter a stack.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PoolManager
{

    private static Dictionary<Type, Stack<IPoolable>> objectPoolDic = new Dictionary<Type, Stack<IPoolable>>();
    private static Dictionary<Type, int> objectPoolSizeDic = new Dictionary<Type, int>();

    /// <summary>
    /// Registering a type again is ignored, so the first poolSize given stays in force.
    /// </summary>
    public static void registPoolableType( Type type, int poolSize )
    {
        if( !objectPoolDic.ContainsKey( type ) )
        {
            objectPoolDic[type] = new Stack<IPoolable>();
            objectPoolSizeDic[type] = poolSize;
        }
    }

    public static bool hasPoolObject( Type type )
    {
        return objectPoolDic.ContainsKey( type ) && objectPoolDic[type].Count > 0;
    }

    public static IPoolable getPoolObject( Type type )
    {
        if( objectPoolDic.ContainsKey( type ) &&  objectPoolDic[type].Count > 0 )
        {
            IPoolable obj = objectPoolDic[type].Pop();
            // Objects flagged isPoolDispose whose checkGetInternval is true are popped and dropped
            // here. The loop stops when only one object has been left to pop.
            while( objectPoolDic[type].Count > 0 && ( obj.isPoolDispose && obj.checkGetInternval() ) ) 
            {
                
                obj = objectPoolDic[type].Pop();

            }
            // An object still flagged at this point has already been taken off the stack when null
            // is returned.
            if ( obj.isPoolDispose )
            {
                return null;
            }
            obj.doWhenGetOutPool();
            return obj;
        }
        return null;
    }

    public static bool returnPoolObject( IPoolable obj )
    {
        if(obj.isPoolDispose)
        {
            obj.dispose();
            return false;
        }
        Type type = obj.getPoolType();
        if (!objectPoolDic.ContainsKey( type ) || objectPoolDic[type].Count >= objectPoolSizeDic[type] )
        {
            obj.dispose( );
            return false;
        }
        // The hook and the return time are set before the push, so an object is never on the stack
        // in an unprepared state.
        obj.doWhenReturnPool();
        obj.setReturnTime();
        objectPoolDic[type].Push( obj );
        return true;
    }


    public static void showInfo()
    {

        foreach( KeyValuePair<Type, Stack<IPoolable>> obj in objectPoolDic )
        {

            Debug.Log( "pool:" + obj.Key + "   " + obj.Value.Count );

        }

    }

}
