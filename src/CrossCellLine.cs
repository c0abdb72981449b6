/*
 * Holds a cell list and an int-to-int map; the constructor sets neither.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.scripts.dalvanex;

public class CrossCellLine{

	public List<Cell> arr;
	public Dictionary<int,int> resetCellWall;
	
	public CrossCellLine(){
		
	}
}
