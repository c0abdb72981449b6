/*
 * Static geometry helpers: angles from point pairs via Atan2, converted to degrees, plus
 * distances, tolerance-based equality, stepping an angle toward a target the shorter way round, an
 * XZ-plane line normal and a line-plane intersection. Degree results lie in (-180, 180]. The
 * direction helpers truncate them toward zero to int.
 */
using UnityEngine;
using System;

public class MathUtil
{
	public const float PRECISION = 0.00001f;
	/// <summary>
	/// Degrees per radian, about 57.2958.
	/// </summary>
	public static double ONE_RADIANS = 180 / System.Math.PI;
	private static Vector3 temp = new Vector2();

	public static double getRadiansByPoint( Vector2 p1, Vector2 p2 )
	{
		return System.Math.Atan2( p2.y - p1.y, p2.x - p1.x );
	}


	public static double getAngle( double radians )
	{
		return radians * ONE_RADIANS;
	}


	public static double getRadiansByXY( float x1, float y1, float x2, float y2 )
	{
		return System.Math.Atan2( y2 - y1, x2 - x1 );
	}


	public static double getDistanceByTwoPoint( Vector2 p1, Vector2 p2 )
	{
		return Mathf.Sqrt( ( p2.y - p1.y ) * ( p2.y - p1.y ) + ( p2.x - p1.x ) * ( p2.x - p1.x ) );
	}


	public static double getDistanceByTwoPoint( float ax, float ay, float bx, float by )
	{
		return Mathf.Sqrt( ( ay - by ) * ( ay - by ) + ( ax - bx ) * ( ax - bx ) );
	}

	/**
	     * 获取按照 直接向 指定角度逼近的角度
	     * @param startAn		起始角度
	     * @param targetAn		目标角度
	     * @param interval		角度差
	     */
	public static int getAngleApproach( int startAn, int targetAn, int interval )
	{
		// Within 180 degrees the angle steps straight toward the target. For start 10, target 40,
		// interval 15 the result is 25, and the Min/Max clamp stops at the target instead of
		// overshooting it.
		if ( Mathf.Abs( targetAn - startAn ) <= 180 )
		{
			if ( startAn > targetAn )
			{
				startAn -= interval;

				return Mathf.Max( startAn, targetAn );
			}
			else
			{
				startAn += interval;

				return Mathf.Min( startAn, targetAn );
			}
		}
		else
		{
			// Otherwise the shorter way wraps around, so start is shifted by 360 and the step is
			// retried. For start 350, target 10, interval 15, start becomes -10 and the result is
			// 5, which can lie outside 0..360.
			if ( startAn < targetAn )
			{
				return getAngleApproach( startAn + 360, targetAn, interval );
			}
			else
			{
				return getAngleApproach( startAn - 360, targetAn, interval );
			}
		}
	}


	/** 获取两点2d线段 垂直法线
	 * 不考虑Y轴
	 **/
	public static Vector3 getLineNormal( Vector3 p1, Vector3 p2 )
	{
		temp.Set( p2.x - p1.x, 0, p2.z - p1.z );

		// The result works out to the unit vector (-dz, 0, dx)/length, the segment direction
		// turned 90 degrees in XZ. p1=(0,0,0), p2=(1,0,0) gives (0,0,1), as does p1 equal to p2,
		// since Atan2(0,0) is 0.
		double radians = System.Math.Atan2( -temp.z, temp.x );

		temp.Set( ( float )System.Math.Sin( radians ), 0, ( float )System.Math.Cos( radians ) );

		return temp;
	}


	/** 点积，夹角越小点积越大 */
	public static float dotVector2( Vector2 p1, Vector2 p2 )
	{
		return p1.x * p2.x + p1.y * p2.y;
	}

	public static bool equalsVector2( float fx, float fy, float sx, float sy, float epsilon = 0.000001f )
	{
		return System.Math.Abs( fx - sx ) < epsilon && System.Math.Abs( fy - sy ) < epsilon;
	}


	public static bool equalsVector2( Vector2 p1, Vector2 p2, float epsilon = 0.000001f )
	{
		return System.Math.Abs( p1.x - p2.x ) < epsilon && System.Math.Abs( p1.y - p2.y ) < epsilon;
	}


	public static bool equalsVector3( Vector3 p1, Vector3 p2, float epsilon = 0.000001f )
	{
		return System.Math.Abs( p1.x - p2.x ) < epsilon
			&& System.Math.Abs( p1.y - p2.y ) < epsilon
			&& System.Math.Abs( p1.z - p2.z ) < epsilon;
	}


	/**
     * 获取p1到p2的方向值（角度），以XZ平面计算。
     */
	public static int getDirectionByPoint( Vector3 p1, Vector3 p2 )
	{
		return getDirectionByXY( p1.x, p1.z, p2.x, p2.z );
	}


	public static int getDirectionByXY( float x1, float y1, float x2, float y2 )
	{
		return getDirectionByRadians( getRadiansByXY( x1, y1, x2, y2 ) );
	}


	public static int getDirectionByRadians( double radians )
	{
		return ( int )getAngle( radians );
	}


	/**是否为同一个点;默认精度 0.001*/
	public static bool isSamePoint( Vector3 v1, Vector3 v2, float epsilon = 1e-3f )
	{
		// Sums the absolute differences rather than taking a Euclidean distance. Offsets of 0.0004
		// on each axis sum to 0.0012, so the points fail the default 0.001 tolerance.
		return Math.Abs( v1.x - v2.x ) +
				Math.Abs( v1.y - v2.y ) +
				Math.Abs( v1.z - v2.z ) < epsilon;
	}

	//outPos-直线与平面相交点	平面方程常数项 d = -A*x0 - B*y0 - C*z0
	public static bool getLineCrossPlane( Vector3 lineStart, Vector3 lineDir, Vector3 planeNormal, Vector3 planePoint, ref Vector3 outPos, bool dirCheck = false )
	{
		// Solves n·(start + t·dir) = n·point for t. A direction parallel to the plane makes the
		// denominator zero, so t becomes infinite or NaN.
		var t = ( Vector3.Dot( planeNormal, planePoint ) - Vector3.Dot( planeNormal, lineStart ) ) / Vector3.Dot( planeNormal, lineDir );
		// Without dirCheck, only hits at or ahead of lineStart count. dirCheck also accepts points
		// behind it.
		if ( t >= 0 | dirCheck )
		{
			outPos.Set( lineStart.x + lineDir.x * t, lineStart.y + lineDir.y * t, lineStart.z + lineDir.z * t );
			return true;
		}
		return false;
	}
}
