/*
 * Plain data record holding a list of Vector3 points, an int, a bool and three floats.
 */
using System.Collections.Generic;
using UnityEngine;


public class BlockPlayerMove
{
    public List<Vector3> pointArr;
    public int toward;
    public bool isEnd;
    public float lsatX;
    public float lsatY;
    public float lsatZ;
}
