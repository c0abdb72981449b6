/*
 * Shared map and direction constants: scale factors, view range margins and fixed rotations.
 */
using UnityEngine;


public class Direction2D
{
    public const int OFFSET_HEIGHT = 500;
    public const int OFFSET_HEIGHT_2 = 5;
    /// <summary>
    /// MAP_RATE and MAP_RATE_MUL are reciprocals (0.01 * 100 = 1), so scaling by one and then the
    /// other gives back the original value.
    /// </summary>
    public const float MAP_RATE = 0.01f;
    public const int MAP_RATE_MUL = 100;

    public const int OUT_VIEW_ADD_RANG = 75;
    public const int MIN_OUT_VIEW_ADD_RANG = -75;

    /// <summary>
    /// Built with the (x, y, z, w) constructor, so ZERO has all four components at 0 and is not
    /// Quaternion.identity, whose w is 1.
    /// </summary>
    public static readonly Quaternion ZERO = new Quaternion(0, 0, 0, 0);
    public static readonly Quaternion BACK = new Quaternion(1, 0, 0, 0);
    public static readonly Quaternion RIGHT_UP = new Quaternion(0.9f, 0, 0.4f, 0);
    public static readonly Quaternion RIGHT = new Quaternion(0.7f, 0, 0.7f, 0);
    public static readonly Quaternion RIGHT_DOWN = new Quaternion(0.4f, 0, 0.9f, 0);
    public static readonly Quaternion FRONT = new Quaternion(0, 0, 1, 0);
    public static readonly Quaternion LEFT_DOWN = new Quaternion(0.4f, 0, -0.9f, 0);
    public static readonly Quaternion LEFT = new Quaternion(0.7f, 0, -0.7f, 0);
    public static readonly Quaternion LEFT_UP = new Quaternion(0.9f, 0, -0.4f, 0);

    public static readonly Quaternion TITLE_RATATION = new Quaternion(0.9f, 0f, 0, -0.3f);

    public static readonly Vector3 Y_AXIS = new Vector3(0, -1, 0);
}
