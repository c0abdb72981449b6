/*
 * Rebuilds a 2D BSP tree from a byte stream and uses it to find which navigation cells may contain
 * a point. decode reads nodes in pre-order: a 16-bit cell id, an 8-bit side index whose side of
 * that NavMesh cell becomes the splitting line, an 8-bit count of contained cell ids, and then a
 * flag byte before each of the left and right subtrees, which are present only when the flag is
 * nonzero. findPoints returns containCell when a node has one and otherwise descends by
 * line2d.classifyPoint.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.scripts.dalvanex;
using dalvanex.geom;

public class Bsp2dTreeNode
{
	public int cellid;							// 叶子节点cell的id
	public int lineid;							// 叶子节点cell中相应边的索引
    public Bsp2dTreeNode leftNode;				// 负半空间的子节点
    public Bsp2dTreeNode rightNode;				// 正半空间的子节点
	
    // 叶子节点的包含的单元
	public List<int> containCell;
	public Line2D line2d;

    public void decode(ByteArray ba, NavMesh nav){
    	cellid = ba.readInt16();
    	lineid = ba.readInt8();
    	line2d = nav.getCell(cellid).getSide(lineid);

    	int len = ba.readInt8();
    	if(len > 0)	{
     		containCell = new List<int>();
    		for(int i=0; i<len; i++){
				containCell.Add(ba.readInt16());
    		}
    	}
    	if(ba.readInt8() != 0){
    		leftNode = new Bsp2dTreeNode();
	    	leftNode.decode(ba, nav);
    	}
    	if(ba.readInt8() != 0){
    		rightNode = new Bsp2dTreeNode();
	    	rightNode.decode(ba, nav);
    	}
    }

	public List<int> findPoints(Vector3 vec)
	{
		if(containCell != null)	{
			return containCell;
		}
		int retn = line2d.classifyPoint(vec, 0.000001f);
		if(retn == 1)
		{
			if(rightNode != null) {
				return rightNode.findPoints(vec);
			}
		}
		else if(retn == 2)
		{
			if(leftNode != null) {
				return leftNode.findPoints(vec);
			}
		}
		else
		{
			// Classification results other than 1 and 2 search both children and join their lists,
			// left first. A missing child or a null result adds nothing, so the returned list can
			// be empty.
			List<int> ret = new List<int>();
    		if(leftNode != null){
    			List<int> tmp = leftNode.findPoints(vec);
    			if(tmp != null){
    				ret.AddRange(tmp);
    			}
    		}
    		if(rightNode != null){
    			List<int> tmp = rightNode.findPoints(vec);
    			if(tmp != null){
    				ret.AddRange(tmp);
    			}
    		}
    		return ret;
		}
		return null;
	}
}
