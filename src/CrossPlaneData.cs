/*
 * Pairs a Cell with a position and finds where a Y-axis line through that position meets the
 * cell's plane.
 */
using UnityEngine;
using Assets.scripts.dalvanex;
public class CrossPlaneData {
	public Cell cell;
	private Vector3 _setpos;
	private Vector3 _pos;
	private Vector3 _crossPoint;
	public Vector3 foundPos;
	public CrossPlaneData(Cell cell, Vector3 pos){
		this.cell=cell;
		this._setpos = pos;
	}
	
	public Vector3 setpos{
		get{
			return _setpos;
		}
	}
	
	public Vector3 pos{
		get{
			// Returns the constructor position, the same value as setpos.
			return _setpos;
		}
	}
	
	public Vector3 getCrossPoint(){
		Vector3 v = new Vector3();
		// The crossing point is written into v through the ref argument.
		MathUtil.getLineCrossPlane(_setpos, Direction2D.Y_AXIS, cell.noremal3D,cell.pointA, ref v, true);
		return v;
	}
}
