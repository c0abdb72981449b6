/*
 * Player-specific role state built on UsData. readFromServer copies one server message into the
 * inherited fields and into exp, marks the player kind, and writes the server flag and role id
 * into global settings. A list of wall ids tracks which walls have been cleared; clearWall empties
 * it and addClearWall raises a WALL_CLEAR message the first time each id is added.
 */
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
public class RoleData : UsData {
    public double exp;
	public int chatScene;
    public int last_scene;
    public long collectId;  // 采集时把采集物配置中的uniqueId给赋给角色
    public MoneyData moneyData = new MoneyData();
    private List<long> _clearWall = new List<long>();
    public RoleData() {
      
    }


    public void readFromServer(Proto80400101 msg) {
    	kind = AnKind.PLAYER;
        roleId = msg.role_id;
        nickname = msg.name;
        career = msg.career;
        lvl = msg.level;
        gender = msg.sex;
        scene_id = msg.scene_id;
        px = msg.coord.pixel_x;
        py = msg.coord.pixel_y;
        pz = msg.coord.pixel_z;
        dir = msg.toward;
        hp = msg.blood;
        maxHp = msg.max_blood;
        mp = msg.magic;
        maxMp = msg.max_magic;
        pk_state = msg.pk_state;
        exp = msg.experience;
        spd = msg.speed;
        space_id = msg.space_id;
        // Writes to global state outside this object, as GlobalVar.roleId does at the end.
        ServerConfig.sign = msg.server_flag;
        fighting = msg.force;
        // A camp id of 0 in the message leaves the existing camp_id unchanged.
        if (msg.camp_id != 0) {
        camp_id = msg.camp_id;
    	}
        weapon_id = msg.shape_info.weapon;
        clothes_id = msg.shape_info.clothes;
        league_id = msg.league_id;
        league_name = msg.league_name;
        wingId = msg.shape_info.wing;
        fairyId = msg.shape_info.fairy_shape;
    	mount_id = msg.shape_info.mount_shape;
        faqiId = msg.shape_info.mw_shape;
        spoorId = msg.shape_info.spoor_shape;
        fashion_weapon_id = msg.shape_info.fashion_weapon_id;
        fashion_clothes_id = msg.shape_info.fashion_clothes_id;
        fashionHeadId = msg.shape_info.fashion_headdress_id;
        longmaiId = msg.shape_info.longmai_shape;
        jinglingId = msg.shape_info.fairy_id;
       	transId = msg.model_id;
        // State slot 4 is set to true when a mount shape is present and false otherwise.
        if (mount_id!=0) {
			curState.setState(4, true);
		}else {
            curState.setState(4, false);
        }
        vipType = msg.vip_type;
	profession = msg.profession;
        GlobalVar.roleId = msg.role_id;
    }

    
    public bool isMyEnemy(long id) {
        // Returns false for every id.
        return false;
    }

    public override bool canBeClick {
        get {
        	return false;
        }
    }

	// 进主流程后清除
	public void clearWall() {
		_clearWall.Clear();
	}
	// 敲墙后加入已清除
	public void addClearWall(long wallId) {
		// Duplicate ids are ignored and do not trigger the message; IndexOf is a linear scan of
		// the list.
		if (_clearWall.IndexOf(wallId) == -1) {
			_clearWall.Add(wallId);
			MsgUtil.callFunc("WALL_CLEAR");
		}
	}
	// 是否已清除墙
	public bool isWallClear(long wallId) {
		return _clearWall.IndexOf(wallId) != -1;
	}
}
