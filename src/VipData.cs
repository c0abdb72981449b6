/*
 * Holds a VIP level and a type that starts at -1.
 */
using UnityEngine;

public class VipData{
	public int viplv;
	int _vipType=- 1;
	public int vipType{
		set{
			_vipType=value;
		}
		get{
			return _vipType;
		}
	}
	public static int getVipLv(int vipType){
		if(vipType<100){
			return 0;
		}
		// Types below 100 map to level 0; 105 gives 5 + 1 = 6.
		return vipType%100+1;
	}
}
