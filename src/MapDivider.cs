/*
 * Finds a route between areas of the current scene by breadth-first search over its teleport and
 * jump links. findPath seeds a FIFO open list with the start, and doFindPath expands one node at a
 * time, marking its area visited and queuing a LinkStruct for each unvisited link target until a
 * link reaches the goal. The goal node's parent chain is then unrolled into the hop list. The link
 * lists are re-read from the config of the player's scene_id on every access, and both search
 * lists are shared instance state, so searches must not overlap.
 */
using System.Collections.Generic;

public class MapDivider {
    private static MapDivider _instance;

    public static MapDivider instance {
        get {
            if (_instance == null) {
                _instance = new MapDivider();
            }

            return _instance;
        }
    }

    private List<int> closeArea = new List<int>();
    private List<LinkStruct> openArea = new List<LinkStruct>();

    private List<JumpPoint> jumpList {
        get { return MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).jumpList; }
    }

    private List<TeleportPoint> teleportList {
        get { return MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).teleportList; }
    }

    public List<LinkStruct> findPath(int startA, int endA) {
        // Same start and end gives null, as does an unreachable end.
        if (startA == endA) {
            return null;
        }

        LinkStruct rs = null;

        LinkStruct start = new LinkStruct();
        start.curData = startA;

        closeArea.Clear();
        openArea.Clear();

        openArea.Add(start);

        while (openArea.Count != 0) {
            LinkStruct ls = openArea[0];
            openArea.RemoveAt(0);
            rs = this.doFindPath(ls, endA);
            if (rs != null && rs.rs) {
                break;
            }
        }

        // rs is non-null here only when a node reached the goal, because doFindPath returns null
        // otherwise. Example: teleport 7 links 1→2 and jump 9 links 2→3; findPath(1,3) gives [area
        // 2 via teleport 7, area 3 via jump 9], with the start excluded.
        if (rs != null) {
            List<LinkStruct> parents = new List<LinkStruct>();
            while (rs.parent != null) {
                parents.Add(rs);
                rs = rs.parent;
            }
            parents.Reverse();
            return parents;
        }

        return null;
    }

    public JumpPoint getJumpPointData(int key) {
        // Linear scan; the first link with a matching id wins, and null means none matched.
        for (int i = 0; i < jumpList.Count; i++) {
            JumpPoint jp = jumpList[i];
            if (jp.id == key) {
                return jp;
            }
        }
        return null;
    }

    public TeleportPoint getTeleportPointData(int key) {
        for (int i = 0; i < teleportList.Count; i++) {
            TeleportPoint tp = teleportList[i];
            if (tp.id == key) {
                return tp;
            }
        }
        return null;
    }

    private LinkStruct doFindPath(LinkStruct ls, int endA) {
        int curData = ls.curData;
        // An area queued twice is expanded only the first time.
        if (closeArea.IndexOf(curData) == -1) {
            closeArea.Add(curData);

            // Teleports are tried before jumps, so when both reach the goal from one area, the
            // teleport is the returned hop.
            for (int i = 0; i < teleportList.Count; i++) {
                TeleportPoint tp = teleportList[i];
                if (tp.from == curData && closeArea.IndexOf(tp.jumpTo) == -1) {
                    LinkStruct parent = new LinkStruct();
                    parent.curData = tp.jumpTo;
                    parent.jumpPointKey = tp.id;
                    parent.parent = ls;
                    parent.type = 2;

                    // 是终点吗
                    if (tp.jumpTo == endA) {
                        parent.rs = true;
                        return parent;
                    }
                    openArea.Add(parent);
                }
            }

            for (int i = 0; i < jumpList.Count; i++) {
                JumpPoint jp = jumpList[i];
                if (jp.from == curData && closeArea.IndexOf(jp.jumpTo) == -1) {
                    LinkStruct parent = new LinkStruct();
                    parent.curData = jp.jumpTo;
                    parent.jumpPointKey = jp.id;
                    parent.parent = ls;

                    // 是终点吗
                    if (jp.jumpTo == endA) {
                        parent.rs = true;
                        return parent;
                    }
                    openArea.Add(parent);
                }
            }
        }

        return null;
    }
}

public class LinkStruct {
    public int curData;
    public int jumpPointKey;
    public bool rs;
    public LinkStruct parent;
    /// <summary>
    /// 1 for a jump link, 2 for a teleport; jumpPointKey holds the id from the matching list.
    /// </summary>
    public int type = 1;
}
