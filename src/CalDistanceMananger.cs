/*
 * Measures the distance between two picked points and shows a radius ring around the player.
 * startDis(true) subscribes to SHOW_CIRCLE and CIRCLE_CHANGE; startDis(false) destroys the markers
 * and ring and unsubscribes. setPos alternates between start and end using checkNum. The first
 * call records the start point, and the second reports both points and their distance as
 * POINT_DIS. Positions and distances are in hundredths of a world unit.
 */
using UnityEngine;

public class CalDistanceMananger
{

    private static CalDistanceMananger _instance;

    /// <summary>
    /// 1起点 2终点
    /// </summary>
    private int checkNum;
    /// <summary>
    /// Start point scaled by 100 and truncated to whole numbers.
    /// </summary>
    private Vector3 lp;

    private GameObject startObj;
    private GameObject endObj;

    private GameObject circleObj;
    public static CalDistanceMananger getInstance()
    {
        if (_instance == null)
        {
            _instance = new CalDistanceMananger();
        }
        return _instance;
    }

    /// <summary>
    /// 开始计算
    /// </summary>
    public void startDis(bool val) {
        // Resetting checkNum makes the next setPos call set a start point.
        checkNum = 0;
        if (!val) {
            if (startObj != null)
            {
                GameObject.Destroy(startObj);
                startObj = null;
            }
            if (endObj != null)
            {
                GameObject.Destroy(endObj);
                endObj = null;
            }
            if (circleObj != null) {
                GameObject.Destroy(circleObj);
                circleObj = null;
            }

            MsgUtil.removeEventListener("SHOW_CIRCLE",onShowCircle);
            MsgUtil.removeEventListener("CIRCLE_CHANGE",onCircleChange);

            return;
        }
            MsgUtil.addEventListener("SHOW_CIRCLE", onShowCircle);
        MsgUtil.addEventListener("CIRCLE_CHANGE",onCircleChange);
            
    }

    private void onShowCircle(object o) {
        // The payload's text must parse as a bool, such as "True" or "False", or bool.Parse
        // throws.
        if (bool.Parse(o.ToString()))
        {
            if (circleObj == null)
            {
                circleObj = ceateCircle();
            }
            circleObj.SetActive(true);

        } else {
            if (circleObj != null)
            {
                circleObj.SetActive(false);
            }
        }
    }


    private void onCircleChange(object o) {
        if (circleObj != null) {
            // A default cylinder is one unit across, so the value v becomes a radius of v/100
            // world units. For example, 50 gives an x and z scale of 1.0 and a radius of 0.5,
            // matching the ×100 units that setPos reports.
            int sss = 2 * int.Parse(o.ToString());
            circleObj.transform.localScale = new Vector3(sss/100f,0.02f ,sss/100f);
        }
    }

    public void setPos(Vector3 t2)
    {

        // For example, (1.234, 0, 2.5) becomes (123.4, 0, 250) and is reported as "123, 0, 250".
        t2 = t2 * 100;
        if (checkNum == 0)
        {
            lp.Set((int)t2.x, (int)t2.y, (int)t2.z);
            checkNum++;
            MsgUtil.callFunc("START_POINT", ((int)t2.x) + ", " + ((int)t2.y) + ", " + ((int)t2.z));

            if (startObj == null)
            {
                startObj = ceateCube();
            }
            startObj.SetActive(true);
            startObj.transform.localPosition = t2 / 100;
            if (endObj != null)
            {
                endObj.SetActive(false);
            }
        }
        else
        {

            checkNum = 0;
            MsgUtil.callFunc("END_POINT", ((int)t2.x) + ", " + ((int)t2.y) + ", " + ((int)t2.z));
            // The end point keeps its fractions while the start point was truncated. A start at
            // the origin and an end at x 1.234 give a distance of 123.
            int dis = (int)Vector3.Distance(t2, lp);
            MsgUtil.callFunc("POINT_DIS", dis);
            if (endObj == null)
            {
                endObj = ceateCube();
            }
            endObj.SetActive(true);
            endObj.transform.localPosition = t2 / 100;
        }
    }


    private GameObject ceateCube()
    {
        GameObject cu = GameObject.CreatePrimitive(PrimitiveType.Cube);
        GameObject par = ContainerUtil.getConainer("Thing");
        cu.transform.parent = par.transform;
        cu.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        return cu;
    }
    private GameObject ceateCircle() {

        GameObject cu = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        // The cylinder is parented to the player role, so the ring follows that character.
        ThingPlayer tp = ThingUtil.instance.getThingById(GlobalVar.roleId);
        cu.transform.parent = tp.root.transform;
        cu.transform.localPosition = new Vector3(0,1,0);
        cu.transform.localScale = new Vector3(1, 0.02f, 1);
        return cu;
    }
}
