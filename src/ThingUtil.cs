/*
 * Builds and tracks the objects of the current scene. One lazily created ThingUtil owns a
 * ThingMap, and every add, lookup and remove call goes through it. initSceneConfigObject reads the
 * current scene's map config and creates NPCs, exits, jump points, effects, walls, safe-area
 * markers and teleport points, each in its own roleId range. hideList holds hidden player ids, and
 * showPlayer, addUser and addPet consult it so hidden players and their followers stay inactive
 * even when created later. Other methods forward target and pickup queries to Lua functions,
 * broadcast name and shield refreshes over all things, and keep one camera effect per cid, while
 * CamEffectItemWrap exposes CamEffectItem to tolua.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
public class ThingUtil {
        public ThingUtil() { }
        // 添加场景中所有对象ID
        public List<long> getThingIds()
        {
                return _map.thingIds;
        }

        public Dictionary<long, ThingPlayer> getAllThings()
        {
                return _map.thingDic;
        }

        /// <summary>
        /// The single store behind add, getThingById, removeThing, onMouseDown and the eachValue
        /// broadcasts; it is created together with its ThingUtil, so each instance has its own map.
        /// </summary>
        private ThingMap _map = new ThingMap();
        private static ThingUtil _instance;

        /// <summary>
        /// Created on first access. The public constructor still allows other instances, each with
        /// its own map and hideList, while warnEffectIndex is static and shared by all of them.
        /// </summary>
        public static ThingUtil instance {
                get {
                        if (_instance == null) {
                                _instance = new ThingUtil();
                        }
                        return _instance;
                }
        }
        /// <summary>
        /// 初始化场景配置的东西
        /// </summary>
        public void initSceneConfigObject()
        {
                // Scene effects are added before the safe-area markers, which number on after
                // them in the same 70000 range.
                genrateSound();
                initNpcs();
                initExits();
                initJumpPoints();
                initSceneEffect();
                initWalls();
                initSafeEffect();
                initTeleportPoints();
        }

        private void genrateSound()
        {
                // With music configured it is played, then allMusicDownTo is called with first
                // argument 0 and then 1, differing in the last flag. Without music only the call
                // with first argument 0 is made, with the last flag true.
                string music = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).music;
                if (music != null) {
                        AudioManager.play(music);
                        AudioManager.allMusicDownTo(0, 1, false, false);
                        AudioManager.allMusicDownTo(1, 1, false, true);
                } else {
                        AudioManager.allMusicDownTo(0, 1, false, true);
                }
        }

        // 隐藏开启界面时的玩家对象信息，以及玩家的关联信息，如玩家的宠物
        private List<long> hideList = new List<long>();
        /// <summary>
        /// Deactivates the thing's root and, for players and users, the roots of its pet and wing,
        /// leaving all of them in the map.
        /// </summary>
        public void hidePlayer(long rid)
        {
                // The id is recorded before the lookup, so a rid with no thing yet is still hidden
                // when addUser or addPet creates it later.
                if (hideList.IndexOf(rid) == -1)
                        hideList.Add(rid);
                ThingPlayer player = getThingById(rid);
                if (player != null) {
                        player.root.SetActive(false);
                } else {
                        return;
                }
                // Only players and users have followers, and their data is cast to UsData. The pet
                // is found by pet_id and the wing at roleId + 10000000000, e.g. role 12345 gives
                // 10000012345. Followers that aren't loaded are skipped.
                if (player.data.kind == AnKind.PLAYER || player.data.kind == AnKind.USER) {
                        long pet_roleId = ((UsData)player.data).pet_id;
                        long wing_roleId = ((UsData)player.data).roleId + 10000000000L;
                        player = getThingById(pet_roleId);
                        if (player != null)
                                player.root.SetActive(false);
                        player = getThingById(wing_roleId);
                        if (player != null)
                                player.root.SetActive(false);
                }
        }
        
        /// <summary>
        /// Reverses hidePlayer for one rid: the id leaves hideList, and the thing and its pet and
        /// wing are activated again.
        /// </summary>
        public void showPlayer(long rid)
        {
                int indexToHide = hideList.IndexOf(rid);
                if (indexToHide != -1)
                        hideList.RemoveAt(indexToHide);
                ThingPlayer player = getThingById(rid);
                if (player != null) {
                        player.root.SetActive(true);
                } else {
                        return;
                }
                if (player.data.kind == AnKind.PLAYER || player.data.kind == AnKind.USER) {
                        long pet_roleId = ((UsData)player.data).pet_id;
                        long wing_roleId = ((UsData)player.data).roleId + 10000000000L;
                        player = getThingById(pet_roleId);
                        if (player != null)
                                player.root.SetActive(true);
                        player = getThingById(wing_roleId);
                        if (player != null)
                                player.root.SetActive(true);
                }
                // Activating a follower can show a thing whose own id is still in hideList, so
                // every listed id is deactivated again at the end. This loop touches only those
                // ids' own things, not their followers.
                for (int i = 0; i < hideList.Count; i++) {
                        player = getThingById(hideList[i]);
                        if (player != null)
                                player.root.SetActive(false);
                }
        }

        /// <summary>
        /// 玩家静止不动
        /// </summary>
        public void lockControl()
        {
                // Sets action state 11 on the local player, found by roleId. cancelLockControl
                // disables the same state, so both must use the same number. Nothing happens if
                // the local player is missing or isn't a RolePlayer.
                RolePlayer player = getThingById(PlayerData.getInstance().data.roleId) as RolePlayer;
                if (player != null)
                        player.ac.setActionState(11, false, false, false, false, false, false, false, -1f);
        }

        public void cancelLockControl()
        {
                RolePlayer player = getThingById(PlayerData.getInstance().data.roleId) as RolePlayer;
                if (player != null)
                        player.ac.disableActionState(11);
        }

        /// <summary>
        /// A linear search of hideList; addUser and addPet use it to keep new things hidden.
        /// </summary>
        public bool isHidingItem(long rid)
        {
                return hideList.IndexOf(rid) != -1;
        }

        /// <summary>
        /// 加载NPC
        /// </summary>
        private void initNpcs()
        {
                List<NpcSceneConfigData> npcs = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).npcs;
                // Each configured NPC becomes a MonsterData that takes the config id for both
                // constructor ids, with hp and maxHp fixed at 1. talkFaceTarget stays true unless
                // noTurn is exactly 1.
                for (int i = 0; i < npcs.Count; i++) {
                        MonsterData data = new MonsterData(npcs[i].id, npcs[i].id);
                        data.kind = AnKind.NPC;
                        data.hp = data.maxHp = 1;
                        data.px = npcs[i].posX;
                        data.py = npcs[i].posY;
                        data.pz = npcs[i].posZ;
                        data.dir = npcs[i].dir;
                        data.talkFaceTarget = npcs[i].noTurn != 1;
                        addNpc(data);
                }
        }
        /// <summary>
        /// 初始化传送点
        /// </summary>
        private void initExits()
        {
                List<ExitsSceneConfigData> exits = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).exits;
                // The exit's list index becomes its roleId offset, so exits get 50000, 50001 and
                // so on.
                for (int i = 0; i < exits.Count; i++) {
                        ExitData data = createExitData(i, exits[i].targetScene, exits[i].posX, exits[i].posY, exits[i].posZ, exits[i].targetPosX, exits[i].targetPosY, exits[i].targetPosZ);
                        addExit(data);
                }
        }

        /// <summary>
        /// 初始化场景中的墙
        /// </summary>
        private void initWalls()
        {
                List<TempWallData> walls = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).wallList;
                for (int i = 0; i < walls.Count; i++) {
                        addWall(walls[i]);
                }
        }

        /// <summary>
        /// The roleId is 50000 + idx, so the caller's idx picks the slot in the exit range. Exits
        /// are never named, shadowed or clickable.
        /// </summary>
        public ExitData createExitData(int idx, int targetScene, int posX, int posY, int posZ, int targetPosX, int targetPosY, int targetPosZ)
        {
                ExitData data = new ExitData();
                data.kind = AnKind.EXIT;
                data.roleId = 50000 + idx;
                data.targetScene = targetScene;
                data.px = posX;
                data.py = posY;
                data.pz = posZ;
                data.targetX = targetPosX;
                data.targetY = targetPosY;
                data.targetZ = targetPosZ;
                data.isShowName = false;
                data.showShadow = false;
                data.canBeClick = false;
                return data;
        }

        /// <summary>
        /// 初始化跳转点
        /// </summary>
        private void initJumpPoints()
        {
                List<JumpPoint> jumpPs = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).jumpList;
                // The id is incremented before use, so the first jump point is 80001. Mid points
                // share the counter: a first jump with two mid points gets 80001, its mids 80002
                // and 80003, and the next jump 80004.
                long jumpPBaseId = 80000L;
                // Collects every position already shown by a jump point or mid point in this
                // scene, so only the first thing at a position shows its body.
                List<Vector3> tmidPList = new List<Vector3>();
                for (int i = 0; i < jumpPs.Count; i++) {
                        JumpData data = new JumpData();
                        data.kind = AnKind.JUMP_POINT;
                        data.isShowName = false;
                        data.showShadow = false;
                        data.canBeClick = false;
                        jumpPBaseId++;
                        data.roleId = jumpPBaseId;
                        data.px = jumpPs[i].posX;
                        data.py = jumpPs[i].posY;
                        data.pz = jumpPs[i].posZ;
                        data.targetX = jumpPs[i].targetX;
                        data.targetY = jumpPs[i].targetY;
                        data.targetZ = jumpPs[i].targetZ;
                        data.radius = jumpPs[i].r;
                        data.midPoints = jumpPs[i].midPoints;
                        
                        // hideStart hides this body whatever the duplicate check finds, but a new
                        // position is still recorded, so later things at the same spot are hidden
                        // too.
                        if (jumpPs[i].hideStart)
                                data.showBody = false;
                        
                        if (haveSameCoordJumpInScene(tmidPList, data.px, data.py, data.pz))
                                data.showBody = false; //坐标重复时，特效会错乱，现先隐藏重复坐标的特效
                        else
                                tmidPList.Add(new Vector3(data.px, data.py, data.pz));
                        
                        addJump(data);
                        //生成中途特效
                        for (int cnt = 0; cnt < jumpPs[i].midPoints.Count; cnt++) {
                                // Each mid point becomes its own JumpData flagged isMidPoint. It
                                // gets no target or radius, so only the main jump point carries
                                // where the jump leads.
                                Vector3 tvc3 = jumpPs[i].midPoints[cnt];
                                bool haveSameCoord = haveSameCoordJumpInScene(tmidPList, tvc3.x, tvc3.y, tvc3.z);
                                JumpData tdata = new JumpData();
                                if (haveSameCoord)
                                        tdata.showBody = false; //坐标重复时，特效会错乱，现先隐藏重复坐标的特效
                                else
                                        tmidPList.Add(tvc3);
                                
                                tdata.kind = AnKind.JUMP_POINT;
                                jumpPBaseId++;
                                tdata.roleId = jumpPBaseId;
                                tdata.px = tvc3.x;
                                tdata.py = tvc3.y;
                                tdata.pz = tvc3.z;
                                tdata.isShowName = false;
                                tdata.showShadow = false;
                                tdata.canBeClick = false;
                                tdata.isMidPoint = true;
                                // hideMid hides every mid point of this jump, including ones whose
                                // position was first seen here.
                                if (jumpPs[i].hideMid)
                                        tdata.showBody = false;
                                addJump(tdata);
                        }
                }
        }

        /// <summary>
        /// Compares each axis with exact ==, so positions that differ by any float rounding count
        /// as distinct. The cost grows with the number of recorded positions.
        /// </summary>
        private bool haveSameCoordJumpInScene(List<Vector3> tmidPList, float tx, float ty, float tz)
        {
                bool retVal = false;
                for (int i = 0; i < tmidPList.Count; i++) {
                        if ((tmidPList[i].x == tx) && (tmidPList[i].y == ty) && (tmidPList[i].z == tz)) {
                                retVal = true;
                                break;
                        }
                }
                return retVal;
        }

        /// <summary>
        /// 初始化随机传送的采集点
        /// </summary>
        private void initTeleportPoints()
        {
                // Teleport ids start at 180001 because the base is incremented before each use.
                // Unlike jump points, these show a name, taken from the config's name field.
                long teleportBaseId = 180000L;
                List<TeleportPoint> teleportPs = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).teleportList;
                for (int i = 0; i < teleportPs.Count; i++) {
                        TeleportData data = new TeleportData();
                        data.kind = AnKind.TELEPORT_POINT;
                        data.isShowName = true;
                        data.showShadow = false;
                        data.canBeClick = false;
                        teleportBaseId++;
                        data.roleId = teleportBaseId;
                        data.px = teleportPs[i].posX;
                        data.py = teleportPs[i].posY;
                        data.pz = teleportPs[i].posZ;
                        data.targetX = teleportPs[i].targetX;
                        data.targetY = teleportPs[i].targetY;
                        data.targetZ = teleportPs[i].targetZ;
                        data.radius = teleportPs[i].r;
                        data.nickname = teleportPs[i].name;
                        addTeleport(data);
                }
        }

        /// <summary>
        /// 初始化场景特效
        /// </summary>
        private void initSceneEffect()
        {
                List<EffectSceneConfigData> effects = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).sceneEffects;
                for (int i = 0; i < effects.Count; i++) {
                        SceneEffectData data = new SceneEffectData();
                        data.kind = AnKind.SCENE_EFFECT;
                        // Scene effects use 70000 + list index; addSafeAreaEff continues the same
                        // range from the first index after these.
                        data.roleId = 70000 + i;
                        data.px = effects[i].posX;
                        data.py = effects[i].posY;
                        data.pz = effects[i].posZ;
                        data.rotX = effects[i].rotX;
                        data.rotY = effects[i].rotY;
                        data.rotZ = effects[i].rotZ;
                        data.scaX = effects[i].scaX;
                        data.scaY = effects[i].scaY;
                        data.scaZ = effects[i].scaZ;
                        data.canBeClick = false;
                        data.effectFile = effects[i].effectFile;
                        data.effectName = effects[i].effectName;
                        data.showShadow = false;
                        addSceneEffect(data);
                }
        }

        /// <summary>
        /// 初始化安全区
        /// </summary>
        private void initSafeEffect()
        {
                List<SafeAreaData> safeAreaList = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).safeAreaList;
                // idx starts after the configured scene effects and keeps counting across all safe
                // areas, so every marker gets its own roleId of 70000 + idx.
                int idx = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).sceneEffects.Count;
                for (int i = 0; i < safeAreaList.Count; i++) {
                        SafeAreaData info = safeAreaList[i];
                        // Areas with no markers are skipped. An area that is neither circular nor
                        // rectangular places none and leaves idx unchanged.
                        if (info.effectNum <= 0) {
                                continue;
                        }
                        if (info.isCircular) {
                                for (int j = 0; j < info.effectNum; j++) {
                                        // Markers are spread evenly around the circle in the x/z
                                        // plane at the centre's height. With 4 markers and radius
                                        // 2, j=0 gives (cx, cz+2) and j=1 gives (cx+2, cz), since
                                        // sin is 1 and cos is 0 at a quarter turn.
                                        float rang = (float)(2 * System.Math.PI * j / info.effectNum);
                                        Vector3 tPos = new Vector3();
                                        tPos.x = info.center.x + (float)System.Math.Sin(rang) * info.radius;
                                        tPos.y = info.center.y;
                                        tPos.z = info.center.z + (float)System.Math.Cos(rang) * info.radius;
                                        addSafeAreaEff(idx, tPos);
                                        idx++;
                                }  
                        } else if (info.isRectangle) {
                                // The target spacing is the area's distance over the marker count.
                                // With distance 20 and 10 markers, singleDis is 2.
                                float singleDis = info.distance / info.effectNum;
                                int cnt = info.vertexList.Count;
                                for (int j = 0; j < cnt; j++) {
                                        Vector3 startP, endP;
                                        // Edge j runs from the previous vertex to vertex j, and
                                        // edge 0 runs from the last vertex, which closes the
                                        // outline. Every vertex is therefore a start point exactly
                                        // once.
                                        if (j > 0) {
                                                startP = info.vertexList[j - 1];
                                                endP = info.vertexList[j];
                                        } else {
                                                startP = info.vertexList[cnt - 1];
                                                endP = info.vertexList[j];
                                        }
                                        float temDistance = Vector3.Distance(startP, endP);
                                        
                                        // The number of markers on this edge is its length over
                                        // the target spacing, rounded. With spacing 2, an edge of
                                        // 7.2 gives round(3.6) = 4.
                                        double tcnt = System.Math.Round(temDistance / singleDis);

                                        // The edge length is split into tcnt equal steps, so 7.2
                                        // over 4 places markers at 0, 1.8, 3.6 and 5.4 from
                                        // startP. endP is left out because it starts the next
                                        // edge. An edge that rounds to one step or fewer gets a
                                        // single marker at its start.
                                        if (tcnt > 1) {
                                                temDistance /= (int)tcnt;
                                                Vector3 normalVector = endP - startP;
                                                normalVector.Normalize();
                                                for (int idde = 0; idde < tcnt; idde++) {
                                                        Vector3 tPos = startP + normalVector * temDistance * idde;
                                                        addSafeAreaEff(idx, tPos);
                                                        idx++;
                                                }
                                        } else {
                                                addSafeAreaEff(idx, startP);
                                                idx++;
                                        }
                                }
                        }
                }
        }

        /// <summary>
        /// The roleId 70000 + idx shares its range with the configured scene effects, which use
        /// 70000 + i; initSafeEffect passes the indexes after theirs.
        /// </summary>
        public ThingPlayer addSafeAreaEff(int idx, Vector3 pos)
        {
                SceneEffectData data = new SceneEffectData();
                data.kind = AnKind.SCENE_EFFECT;
                data.roleId = 70000 + idx;
                data.px = pos.x;
                data.py = pos.y;
                data.pz = pos.z;
                data.canBeClick = false;
                // Every marker uses the same effect file and name and sets no rotation or scale;
                // only the position differs.
                data.effectFile = "safe_area";
                data.effectName = "safe_area";
                data.showShadow = false;
                return addSceneEffect(data);
        }

        //添加警告特效
        private static int warnEffectIndex = 0;

        public Vector3 getBodilySize(String cid)
        {
                // Looks up cid in the "bodily" config. Without an entry, the shared AnConst
                // default is returned instead of null.
                BodilyConfigStruct bodilyConfig = ((BodilyConfigData)ConfigManager.getInstance().getConfig("bodily")).getConfig(cid);
                if (bodilyConfig == null) {
                        return AnConst.BASE_SIZE;
                } else {
                        return bodilyConfig.size;
                }
        }

        public Vector3 getBodilyCenter(String cid)
        {
                BodilyConfigStruct bodilyConfig = ((BodilyConfigData)ConfigManager.getInstance().getConfig("bodily")).getConfig(cid);
                if (bodilyConfig == null) {
                        return AnConst.BASE_CENTER;
                } else {
                        return bodilyConfig.center;
                }
        }

        public ThingPlayer onMouseDown(Vector3 position)
        {
                string clickedThingId = null;
                // When the camera state is off, clicks select nothing.
                if (!CameraControl.Instance.camState) {
                        return null;
                }
                Ray ray = Camera.main.ScreenPointToRay (position);
                RaycastHit hitinfo;
                // The ray reaches at most 25 units, and mask 512 lets it hit only layer 9. The hit
                // object's name is the lookup key, so only objects named by a key in the map
                // return a thing.
                if (Physics.Raycast (ray, out hitinfo, 25f, 512)) {
                        GameObject clickedGO = hitinfo.collider.gameObject;
                        if (clickedGO != null) {
                                clickedThingId = clickedGO.name;
                                ThingPlayer ttResult = _map.get(clickedThingId);
                                if (ttResult != null) {
                                        return ttResult;
                                }
                        }
                }
                return null;
        }

        /// <summary>
        /// Each add method wraps the data in its own player type, assigns data before calling add,
        /// and returns the new player.
        /// </summary>
        public ExitPlayer addExit(ExitData data)
        {
                ExitPlayer player = new ExitPlayer();
                player.data = data;
                add(player);
                return player;
        }

        public WallPlayer addWall(TempWallData data)
        {
                WallPlayer player = new WallPlayer();
                player.data = data;
                add(player);
                return player;
        }

        /// <summary>
        /// Kept out of the Lua bindings; Lua uses the LuaTable overload below.
        /// </summary>
        [NoToLua]
        public WarnEffect addWarnEffect(float px, float py, float pz, int outsideR, int insideR, float lt, int speed = 18, string outAtlas = "warningEffect", string outSprite = "out_ring", string insideAtlas = "warningEffect", string insideSprite = "inside_ring")
        {
                WarnEffectData data = new WarnEffectData();
                // Warn effects number 60000, 60001 and so on from a static counter that nothing
                // shown here resets.
                data.roleId = 60000 + warnEffectIndex;
                warnEffectIndex++;
                data.px = px;
                data.py = py;
                data.pz = pz;
                data.outAtlas = outAtlas;
                data.outSprite = outSprite;
                data.insideAtlas = insideAtlas;
                data.insideSprite = insideSprite;
                // lastTime is stored as an absolute time: a duration of 3 requested at
                // realtimeSinceStartup 100 gives 103.
                data.lastTime = lt + Time.realtimeSinceStartup;
                data.spd = speed;
                data.outside_r = outsideR;
                data.inside_r = insideR;
                WarnEffect player = new WarnEffect();
                player.data = data;
                add(player);
                return player;
        }

        public WarnEffect addWarnEffect(LuaTable lt)
        {
                // Numeric fields are read through ToString and Parse, so a missing key or text
                // that isn't a number throws here.
                float px = float.Parse(lt["px"].ToString());
                float py = float.Parse(lt["py"].ToString());
                float pz = float.Parse(lt["pz"].ToString());
                int outsideR = int.Parse(lt["outsideR"].ToString());
                int insideR = int.Parse(lt["insideR"].ToString());
                float lastT = float.Parse(lt["lt"].ToString());
                int speed = int.Parse(lt["speed"].ToString());
                // The sprite fields are cast directly, so a missing key passes null instead of the
                // other overload's default names.
                WarnEffect warnEffet = addWarnEffect(px, py, pz, outsideR, insideR, lastT, speed, (string)lt["outAtlas"], (string)lt["outSprite"], (string)lt["insideAtlas"], (string)lt["insideSprite"]);
                // The table is disposed once read, so this call consumes the caller's reference.
                lt.Dispose();
                return warnEffet;
        }

        public MouseClickEffect addMouseEffect(MouseClickData data)
        {
                MouseClickEffect player = new MouseClickEffect();
                player.data = data;
                add(player);
                return player;
        }

        public JumpPlayer addJump(JumpData data)
        {
                JumpPlayer player = new JumpPlayer();
                player.data = data;
                add(player);
                return player;
        }

        public TeleportPlayer addTeleport(TeleportData data)
        {
                TeleportPlayer player = new TeleportPlayer();
                player.data = data;
                add(player);
                return player;
        }

        public ThingPlayer addSceneEffect(ThingData data)
        {
                SceneEffect player = new SceneEffect();
                player.data = data;
                add(player);
                return player;
        }

        public NpcPlayer addNpc(AnData data)
        {
                NpcPlayer player = new NpcPlayer();
                player.data = data;
                add(player);
                return player;
        }

        public AnimalPlayer addAnimal(AnData data)
        {
                AnimalPlayer player = new AnimalPlayer();
                player.data = data;
                add(player);
                return player;
        }

        public UserPlayer addUser(UsData data)
        {
                UserPlayer player = new UserPlayer();
                player.data = data;
                add(player);
                // A user who is already gathering starts in the collect state as soon as it is
                // added.
                if (data.gather_state > 0)
                        player.startCollectState();
                // The hide check runs after add, so a user hidden before it loaded is created
                // inactive.
                if (isHidingItem(data.roleId))
                        player.root.SetActive(false);
                return player;
        }

        /// <summary>
        /// 添加精灵
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public AnimalPlayer addPet(IFollower data)
        {
                AnimalPlayer player = null;
                // followType picks the follower class: 1 is a Pet, 2 a FaQiObject and 3 a Car.
                if (data.followType == 1) {
                        player = new Pet(250, 370);
                } else if (data.followType == 2) {
                        player = new FaQiObject();
                } else if (data.followType == 3) {
                        player = new Car(160, 200);
                }
                player.data = data as AnData;
                add(player);
                // The follower is hidden by its master's id, so a pet created for a hidden player
                // stays hidden.
                if (isHidingItem(data.master_id))
                        player.root.SetActive(false);
                return player;
        }

        /// <summary>
        /// 增加协力坐骑
        /// </summary>
        /// <returns></returns>
        public CooperateMount addCoMount(CooperateMountData data)
        {
                CooperateMount mount = new CooperateMount();
                mount.data = data;
                add(mount);
                return mount;
        }

        public DropItemThing addDropThing(DropItemData data)
        {
                DropItemThing dropItem = new DropItemThing();
                dropItem.data = data;
                // Drop items load their body before being added to the map, unlike the other add
                // methods.
                dropItem.loadBody();
                add(dropItem);
                return dropItem;
        }

        public void add(ThingPlayer thing)
        {
                _map.add(thing);
        }

        public ThingPlayer getThingByObjId(int id)
        {
                return _map.getThingByObjId(id);
        }

        public ThingPlayer getThingById(long id)
        {
                return _map.get(id);
        }

        /// <summary>
        /// Removes by object; the overload below removes by roleId. Both defer to ThingMap.
        /// </summary>
        public void removeThing(ThingPlayer thing)
        {
                _map.remove(thing);
        }

        public void removeThing(long id)
        {
                _map.remove(id);
        }

        /// <summary>
        /// Holds at most one camera effect per cid; addCamEffect and removeCamEffect keep it that
        /// way.
        /// </summary>
        private Dictionary<int,CamEffectItem> camEffectDic = new Dictionary<int, CamEffectItem>();

        public void updateFaceTitle()
        {
                // Makes every thing in the map face the camera.
                _map.eachValue(eachThingFaceTitle);
        }

        private void eachThingFaceTitle(ThingPlayer thing)
        {
                thing.faceToCam();
        }

        /// <summary>
        /// 移除场景中所有Thing
        /// </summary>
        /// removeType为1的为默认去除，为2的不重置human导致因为部分特效重复播放的问题
        public void removeAll(int removeType = 1)
        {
                // Clears every thing from the map; removeType is passed to ThingMap unchanged.
                _map.disposeAllThing(removeType);
        }

        /// <summary>
        /// 设置场景显示和隐藏
        /// </summary>
        /// <param name="val"></param>
        public void setScenceShowHide(bool val)
        {
                // Shows or hides the "Thing" container and the camera together, so both follow the
                // same flag.
                ContainerUtil.getConainer("Thing").SetActive(val);
                CameraControl.Instance.setCameraEnable(val);
        }

        /// <summary>
        /// 寻找目标对象
        /// </summary>
        /// <param name="isAuto"></param>
        /// <returns></returns>
        public long findTarget(bool isAuto)
        {
                // Fetches the Lua function on each call and disposes it afterwards. The returned
                // string must be a whole number, or long.Parse throws.
                LuaFunction f = LuaManager.getInstance().getFuntion("c_findTarget");
                string targetRId = f.Invoke<bool, string>(isAuto);
                f.Dispose();
                return long.Parse(targetRId);
        }

        /// <summary>
        /// 目标是否适合
        /// </summary>
        /// <param name="targetId"></param>
        /// <param name="isAuto"></param>
        /// <returns></returns>
        public bool isTargetSuit(long targetId, bool isAuto)
        {
                LuaFunction f = LuaManager.getInstance().getFuntion("c_isTargetSuit");
                // The id goes to Lua as a string, matching the string findTarget gets back.
                bool isSuit = f.Invoke<string, bool, bool>(targetId.ToString(), isAuto);
                f.Dispose();
                return isSuit;
        }

        /// <summary>
        /// 调整目标朝向
        /// </summary>
        /// <param name="rid"></param>
        /// <param name="dir"></param>
        public void resetTargetDir(string rid, int dir)
        {
                // rid arrives as a string and must parse as a long. An id with no loaded thing is
                // ignored.
                long targetId = long.Parse(rid);
                ThingPlayer player = getThingById(targetId);
                if (player != null) {
                        player.direction = dir;
                }
        }

        public int getFairyPickUpRage(int itemType = -1)
        {
                LuaFunction f = LuaManager.getInstance().getFuntion("c_getFairyPickUpRage");
                // The default item type of -1 is passed to Lua unchanged.
                int fairyPickUpRage = f.Invoke<int, int>(itemType);
                f.Dispose();
                return fairyPickUpRage;
        }

        public void updateNameState()
        {
                _map.eachValue(checkNameState);
        }

        private void checkNameState(ThingPlayer thing)
        {
                // With uiShowState 1, doLoadComplete runs on each thing; any other state hides
                // every name.
                if (PlayerData.getInstance().uiShowState == 1)
                        thing.doLoadComplete();
                else
                        thing.hideName();
        }

        public void updateShieldState()
        {
                _map.eachValue(checkShieldState);
        }

        private void checkShieldState(ThingPlayer thing)
        {
                // Hides every thing's shield, with no state check.
                thing.hideShield();
        }

        public void addCamEffect(CamEffectItem cei)
        {
                // A different item already stored under this cid is disposed before being
                // replaced. Adding the same instance again leaves it alive.
                if (camEffectDic.ContainsKey(cei.cid) && camEffectDic[cei.cid] != cei) {
                        camEffectDic[cei.cid].dispose();
                        camEffectDic[cei.cid] = null;
                }
                camEffectDic[cei.cid] = cei;
        }

        public void removeCamEffect(int cid)
        {
                // Disposes the item and drops its entry; an unknown cid does nothing.
                if (camEffectDic.ContainsKey(cid)) {
                        camEffectDic[cid].dispose();
                        camEffectDic.Remove(cid);
                }
        }
}
/// <summary>
/// Binds CamEffectItem for tolua. Each callback reads its arguments from the Lua stack, returns how
/// many values it pushed, and turns C# exceptions into Lua errors.
/// </summary>
public class CamEffectItemWrap {
	public static void Register(LuaState L)
	{
		// Must be called while the LuaState is open for registration; it adds New, setPos,
		// loadEffect, dispose, __tostring and the cid property.
		L.BeginClass(typeof(CamEffectItem), typeof(object));
		L.RegFunction("setPos", new LuaCSFunction(setPos));
		L.RegFunction("loadEffect", new LuaCSFunction(loadEffect));
		L.RegFunction("dispose", new LuaCSFunction(dispose));
		L.RegFunction("New", new LuaCSFunction(_CreateCamEffectItem));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("cid", new LuaCSFunction(get_cid), new LuaCSFunction(set_cid));
		L.EndClass();
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCamEffectItem(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
	
			// Only a call with no arguments builds an item; any argument raises a Lua error.
			if (count == 0)
			{
				CamEffectItem obj = new CamEffectItem();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CamEffectItem.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setPos(IntPtr L)
	{
		try
		{
			// Needs exactly the item and a Vector3. A wrong count or a value that isn't a
			// CamEffectItem raises a Lua error before setPos runs.
			ToLua.CheckArgsCount(L, 2);
			CamEffectItem obj = (CamEffectItem)ToLua.CheckObject<CamEffectItem>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.setPos(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int loadEffect(IntPtr L)
	{
		try
		{
			// Takes the item and two strings, passed to loadEffect in order.
			ToLua.CheckArgsCount(L, 3);
			CamEffectItem obj = (CamEffectItem)ToLua.CheckObject<CamEffectItem>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.loadEffect(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int dispose(IntPtr L)
	{
		try
		{
			// Lua code can dispose an item directly, which does not remove it from ThingUtil's
			// camEffectDic.
			ToLua.CheckArgsCount(L, 1);
			CamEffectItem obj = (CamEffectItem)ToLua.CheckObject<CamEffectItem>(L, 1);
			obj.dispose();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_cid(IntPtr L)
	{
		object o = null;
	
		try
		{
			// o is declared outside the try so the error message can report a nil receiver.
			o = ToLua.ToObject(L, 1);
			CamEffectItem obj = (CamEffectItem)o;
			int ret = obj.cid;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cid on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_cid(IntPtr L)
	{
		object o = null;
	
		try
		{
			o = ToLua.ToObject(L, 1);
			CamEffectItem obj = (CamEffectItem)o;
			// The Lua number is truncated to an int, so 3.7 becomes 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.cid = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cid on a nil value");
		}
	}
}
