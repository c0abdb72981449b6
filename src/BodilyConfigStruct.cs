/*
 * Holds one node's optional center and size, and each getter returns its AnConst default unless
 * its flag is exactly 1.
 */
using UnityEngine;

public class BodilyConfigStruct
{
    public int hasCenter;//0或者1，如果值为0，那么center使用AnConst.BASE_CENTER
    public int hasSize;//0或者1，如果值为0，那么size使用AnConst.BASE_SIZE

    protected Vector3 _center;
    protected Vector3 _size;
    public Vector3 center
    {
        get 
        {
            if(hasCenter == 1)
            {
                return _center;
            }
            return AnConst.BASE_CENTER; 
        }
        // The setter always stores the value, but the getter shows it only once hasCenter is 1.
        set { _center = value; }
    }
    public Vector3 size 
    { 
        get 
        {
            if (hasSize == 1)
            {
                return _size;
            }
            return AnConst.BASE_SIZE;
        } 
        set { _size = value; } 
    }
}
