/*
 * Reads named waypoints and collider boxes from the scene, then hands out walking paths and idle
 * spots to actors on the road. Init must run before any path or position query, because it fills
 * the waypoint table. Init also pushes the road colliders into MainLandMapMgr as blocked cells and
 * sets the acceptable building region. Each actor that takes an idle spot is recorded in a shared
 * object-to-slot table, so later actors try other slots; callers free a slot with UnFlagObject.
 * Uninit drops the waypoint table and all slot records.
 */
using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UltimateIsometricToolkit.physics;
using UnityEngine;

[RegisterSystem(typeof(RoadSys))]
public class RoadSys : TCoreSystem<RoadSys>
{

    #region isoRoadPoints

    /// <summary>
    /// Idle slots are the integers 2 to 8, because Random.Range with ints excludes the upper bound.
    /// That gives seven slots, each later scaled by a tenth along the line from Corner2 to Corner3.
    /// </summary>
    private const int IDLE_POS_FROM = 2;
    private const int IDLE_POS_TO = 9;
    private static class RoadPointsConstant
    {
        public static string Entry = "Entry";
        public static string Corner = "Corner";
        public static string Corner2 = "Corner2";
        public static string Corner3 = "Corner3";
        public static string Corner4 = "Corner4";
        public static string Base = "Base";
        public static string Exit = "Exit";
    }

    Vector3[] m_pointsPos;
    float[] m_pointEachPos;

    #endregion
    Dictionary<string, Vector3> m_roadPointDict;

    /// <summary>
    /// Keys are matched through the object's equality and hash, so one object holds at most one
    /// slot at a time.
    /// </summary>
    Dictionary<object, int> m_obj2posMap = new Dictionary<object, int> (); //每个物品对应的路上的位置，用于保证两个路人不会重叠，偶尔有重叠也没问题

    #region public api
    public void Init ()
    {
        Debug.Log ("road init");
        // If no object carries the RoadPoint tag, Init returns here and the colliders are not read
        // either. The waypoint table then stays unset, so GetPos calls would throw.
        GameObject roadGo = GameObject.FindGameObjectWithTag ("RoadPoint");
        if (roadGo == null) {
            Debug.LogError("no road point found");
            return;
        }
        Transform road = roadGo.transform;

        // Waypoints missing from the scene are logged and skipped, and GetPos then returns
        // Vector3.zero for them.
        InitRoadPoints(road, RoadPointsConstant.Entry, RoadPointsConstant.Corner, RoadPointsConstant.Corner2, RoadPointsConstant.Corner3, 
            RoadPointsConstant.Corner4, RoadPointsConstant.Base, RoadPointsConstant.Exit);


        // Collider cells are written into MainLandMapMgr, so its InitScene must already have run.
        InitRoadColliders();
    }


    /// <summary>
    /// Each child of the RoadColliders object needs both an IsoTransform and an IsoBoxCollider. The
    /// box's world extent is the collider centre plus the transform position, plus or minus half
    /// the size, converted to logic cells.
    /// </summary>
    private void InitRoadColliders()
    {
        GameObject holder = GameObject.FindGameObjectWithTag("RoadColliders");

        if (holder == null)
        {
            Debug.LogError("no road collider found");
            return;
        }

        Transform holderTr = holder.transform;

        for (int i = 0; i < holderTr.childCount; ++i)
        {
            Transform child = holderTr.GetChild(i);
            IsoTransform isoTr = child.GetComponent<IsoTransform>();
            IsoBoxCollider boxCollider = child.GetComponent<IsoBoxCollider>();


            Vector3 worldPos = boxCollider.Center + isoTr.Position;
            Vector3 worldSize = boxCollider.Size;

            IntVector2 min =
                GameUtils.IsoPositionToLogicPosition(worldPos - worldSize * 0.5f, 1, 1);
            IntVector2 max =
                GameUtils.IsoPositionToLogicPosition(worldPos + worldSize * 0.5f, 1, 1);

            int startPosX = Mathf.FloorToInt(min.x);
            int startPosY = Mathf.FloorToInt(min.y);
            int endPosX = Mathf.CeilToInt(max.x);
            int endPosY = Mathf.CeilToInt(max.y);

            string name = child.gameObject.name;

            // The child named AllowRegion sets the acceptable building region and is then hidden.
            // Every other child marks its cell rectangle with flag 1, which blocks building
            // placement there.
            if (name == "AllowRegion")
            {
                IntRect allowIntRect = new IntRect(startPosX, startPosY, endPosX - startPosX, endPosY - startPosY);
                Debug.Log("set allowRegion:" + allowIntRect.ToString());
                // 这里要传入去除了几个房间以后的范围，否则房间可能会被盖在障碍下面
                TCoreSystem<MainLandMapMgr>.Instance.SetAcceptableRegion(allowIntRect);

                child.gameObject.SetActive(false);
            }
            else
                TCoreSystem<MainLandMapMgr>.Instance.SetRegionFlag(startPosX, startPosY, endPosX - startPosX, endPosY - startPosY, 1);

        }
    }

    public void Uninit()
    {
        Debug.Log ("road uninit");
        m_roadPointDict = null;
        m_obj2posMap.Clear ();

    }

    /// <summary>
    /// Rebuilds the table from scratch each time; Dictionary.Add throws if the same name is passed
    /// twice.
    /// </summary>
    void InitRoadPoints (Transform parentTr, params string[] pointNames)
    {
        m_roadPointDict = new Dictionary<string, Vector3> ();
        for (int i = 0; i < pointNames.Length; ++i) {
            string pointName = pointNames [i];

            Transform pointTr = parentTr.FindChild (pointName);
            if (pointTr == null) {
                Debug.LogError ("cannot find road point with name:" + pointName);
                continue;
            }

            IsoTransform isoTr = pointTr.GetComponent<IsoTransform>();
            if (isoTr == null) {
                Debug.LogError ("cannot get a IsoTransform");
                continue;
            }

            Vector3 pos = isoTr.Position;

            m_roadPointDict.Add (pointName, pos);
        }
    }

    /// <summary>
    /// The path in is Corner, Corner2 and then an idle spot. Taking the idle spot also records obj
    /// in the slot table, so each call holds a slot until UnFlagObject frees it.
    /// </summary>
    public List<Vector3> GetAppearPathAndFlag (object obj) //角色来的路径
    {
        Vector3 corner = GetPos (RoadPointsConstant.Corner);
        Vector3 corner2 = GetPos (RoadPointsConstant.Corner2);
        Vector3 lastPos = GetAnIdlePositionAndFlag (obj);

        var vs = new List<Vector3> ();
        vs.Add (corner);
        vs.Add (corner2);
        vs.Add (lastPos);

        return vs;
    }

    public Vector3 GetEntryPos ()
    {
        return GetPos (RoadPointsConstant.Entry);
    }

    public Vector3 GetExitPos ()
    {
        return GetPos (RoadPointsConstant.Exit);
    }

    /// <summary>
    /// An unknown name leaves pos at its default, so the result is Vector3.zero rather than an
    /// error.
    /// </summary>
    Vector3 GetPos (string pointName)
    {
        Vector3 pos = new Vector3 ();
        m_roadPointDict.TryGetValue (pointName, out pos);

        return pos;
    }

    /// <summary>
    /// Satisfied actors go back through Corner2, Corner and Entry; the others go on through Corner3
    /// and Corner4 to Exit. Neither path frees the actor's idle slot.
    /// </summary>
    public List<Vector3> GetDisAppearPath (bool satisfied) //角色去的路径
    {
        var vs = new List<Vector3> ();
        if (satisfied) {
            Vector3 pos1 = GetPos (RoadPointsConstant.Corner2);
            Vector3 pos2 = GetPos (RoadPointsConstant.Corner);
            Vector3 pos3 = GetPos (RoadPointsConstant.Entry);

            vs.Add (pos1);
            vs.Add (pos2);
            vs.Add (pos3);
        } else {
            Vector3 pos1 = GetPos (RoadPointsConstant.Corner3);
            Vector3 pos2 = GetPos (RoadPointsConstant.Corner4);
            Vector3 pos3 = GetPos (RoadPointsConstant.Exit);

            vs.Add (pos1);
            vs.Add (pos2);
            vs.Add (pos3);
        }

        return vs;
    }

    /// <summary>
    /// An object that is already present keeps its first slot; the new roadPos is dropped after an
    /// error is logged.
    /// </summary>
    public void FlagObject (object o, int roadPos)
    {
        Debug.Log("flag obj:" + o.GetHashCode());
        if (m_obj2posMap.ContainsKey (o)) {
            Debug.LogError ("flagged obj:" + o);
            return;
        }

        m_obj2posMap.Add (o, roadPos);
    }

    public void UnFlagObject (object o)
    {
        m_obj2posMap.Remove (o);
    }

    /// <summary>
    /// Picks a random slot, then steps forward past taken slots and wraps round from the end to the
    /// start. The loop stops once the table holds seven or more objects, which lets slots be
    /// shared. Example: start at 8 with 8 and 2 taken, so 8 becomes 9, wraps to 2, then 3; slot 3
    /// gives pct 0.3, which is 30% of the way from Corner2 to Corner3.
    /// </summary>
    public Vector3 GetAnIdlePositionAndFlag (object o) //周游的空闲位置，7个中随机一个，尽量不相撞
    {
        Vector3 posCorner2 = GetPos (RoadPointsConstant.Corner2);
        Vector3 posCorner3 = GetPos (RoadPointsConstant.Corner3);

        int posNum = UnityEngine.Random.Range (IDLE_POS_FROM, IDLE_POS_TO);

        while (m_obj2posMap.ContainsValue (posNum) && m_obj2posMap.Count < (IDLE_POS_TO - IDLE_POS_FROM)) {
            posNum++;

            if (posNum >= IDLE_POS_TO) {
                posNum = IDLE_POS_FROM;
            }
        }

        // If o was already flagged, its old slot stays recorded, but the position returned is
        // still the one for the newly picked slot.
        FlagObject (o, posNum);
        float pct = posNum / 10.0f;

        Vector3 pos = Vector3.Lerp (posCorner2, posCorner3, pct);
        return pos;
    }
    #endregion
}
