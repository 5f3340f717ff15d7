/*
 * Static helpers used across the game. They convert between logic grid cells, iso map positions,
 * world space and the screen, with every map conversion offset by the map origin read from
 * MainLandMapMgr. They also load resources through ResourceManager under fixed path prefixes,
 * format values as text, and compute config-driven values such as the diamond cost of finishing a
 * queue. Screen-to-logic conversion chains ScreenPositionToIsoPosition into
 * IsoPositionToLogicPosition, while iso-to-screen runs through the isometric projection and then
 * the main camera. The cost, distance and speed helpers read their factors from ConstantData on
 * every call.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using GenericPool;
using zenrelin;

public static class GameUtils
{
    /// <summary>
    /// Prefix shared by LoadUISprite and GetEquipmentIconPath; callers pass paths relative to it,
    /// without the extension in LoadUISprite's case.
    /// </summary>
    public const string UISpritesRefPath = "Assets/XGame/Resources/UI/Icons/";
    /// <summary>
    /// Prefix added by InstantiateGameObject(string) and LoadResource, so their callers pass paths
    /// relative to the Resources folder.
    /// </summary>
    public const string ResourceRefPath = "Assets/XGame/Resources/";

    /// <summary>
    /// 将(Map)IsoPosition转换为逻辑坐标(以横竖占用的格子数计算,自己先画个图)
    /// </summary>
    /// <param name="width">[Visible in Editor]长度(算法偷懒,仅支持方形)</param>
    /// <param name="length">[Visible in Editor]宽度(算法偷懒,仅支持方形)</param>
    /// ex: gameObject.position = GameUtils.LogicPositionToIsoPosition(new IntVector2(0, 0), 2, 2) ;
    public static IntVector2 IsoPositionToLogicPosition(Vector3 isoPos, int width, int length)
    {
        // The map origin is read on every call, so results follow any change to it.
        Vector3 mapOrign = MainLandMapMgr.Instance.m_MapOrgin;
        // Subtracting (width - 1) / 2 moves from the centre of a multi-cell footprint back to its
        // corner cell: with width 2, origin x 0 and iso x 5.5, this gives 5.5 - 0.5 = 5.
        int logicX = Mathf.RoundToInt(isoPos.x - (width - 1) * 0.5f - mapOrign.x);
        int logicY = Mathf.RoundToInt(isoPos.z - (length - 1) * 0.5f - mapOrign.z);
        return new IntVector2(logicX, logicY);
    }

    /// <summary>
    ///  将IntVector类的逻辑坐标转换为(Map)IsoPosition
    /// </summary>
    /// <param name="width">[Visible in Editor]长度(算法偷懒,仅支持方形)</param>
    /// <param name="length">[Visible in Editor]宽度(算法偷懒,仅支持方形)</param>
    public static Vector3 LogicPositionToIsoPosition(IntVector2 logicPos, int width, int length, float yOffset = 0)
    {
        // Inverse of IsoPositionToLogicPosition: cell 5 with width 2 is centred at 5 + 0.5 = 5.5,
        // then shifted by the map origin; logic y maps onto iso z.
        Vector3 isoPos = new Vector3(logicPos.x + (width - 1) * 0.5f, yOffset, logicPos.y + (length - 1) * 0.5f) + MainLandMapMgr.Instance.m_MapOrgin;
        return isoPos;
    }

    /// <summary>
    /// 将Vector2类的逻辑坐标转换为(Map)IsoPosition
    /// </summary>
    public static Vector3 LogicPositionToIsoPoisiton(Vector2 logicPos, float yOffset = 0)
    {
        // Unlike the IntVector2 overload, no footprint centring is applied, so fractional logic
        // positions map straight onto iso x and z.
        Vector3 isoPos = new Vector3(logicPos.x, yOffset, logicPos.y) + MainLandMapMgr.Instance.m_MapOrgin;
        return isoPos;
    }

    /// <summary>
    /// 将屏幕坐标（解除触屏锁定后）转化为逻辑坐标
    /// </summary>
    public static IntVector2 ScreenPositionToLogicPosition(Vector2 screenPos, int width, int length)
    {
        // The screen point is projected onto the ground plane at height 0 before being snapped to
        // a cell.
        Vector3 isoPos = ScreenPositionToIsoPosition(screenPos, 0f);
        return IsoPositionToLogicPosition(isoPos, width, length);
    }

    /// <summary>
    /// 将屏幕坐标（解除触屏锁定后）转化为世界坐标
    /// </summary>
    public static Vector3 ScreenPositionToIsoPosition(Vector2 screenPos, float yOffset = 0)
    {
        return Isometric.ScreenToIsoPoint(screenPos, yOffset);
    }

    /// <summary>
    /// 将Map中的IsoPosition转换为世界坐标
    /// </summary>
    public static Vector3 MapIsoPositionToWorldPosition(Vector3 isoPos)
    {
        return Isometric.IsoToScreen(isoPos);
    }

    /// <summary>
    /// 将Map中的IsoPosition转换为屏幕坐标
    /// </summary>
    public static Vector3 IsoPositionToScreenPosition(Vector3 isoPos)
    {
        // Goes through Isometric.IsoToScreen and then Camera.main, so a main camera must exist.
        Vector3 worldPos = MapIsoPositionToWorldPosition(isoPos);
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
        return screenPos;
    }

    //移除所有子节点（不含自己）
    public static void RemoveChildren(this Transform parent, Action<GameObject> OnWillDestroy = null, bool immediately = false)
    {
        // A null parent is ignored instead of throwing.
        if(parent == null)
        {
            return;
        }
        int count = parent.childCount;
        for (int i = 0; i < count; i++)
        {
            // DestroyImmediate detaches the child at once, so the remaining children shift down
            // and index 0 always names the next one; Destroy is deferred, so the children keep
            // their indices during the loop and i is used.
            var gameObject = parent.GetChild(immediately ? 0 : i).gameObject;
            if(OnWillDestroy != null)
            {
                // The callback runs before each child is destroyed, while it is still intact.
                OnWillDestroy(gameObject);
            }
            if(immediately)
            {
                GameObject.DestroyImmediate(gameObject);
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// With a parent, the object is re-parented and then its local position, rotation and scale are
    /// reset, so it sits at the parent's origin; without one, it keeps the prefab's transform.
    /// </summary>
    public static GameObject InstantiateGameObject(GameObject prefab, Transform parent = null)
    {
        var go = GameObject.Instantiate(prefab);
        if(parent != null)
        {
            var trans = go.transform;
            trans.SetParent(parent, true);
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            trans.localRotation = Quaternion.identity;
        }
        return go;
    }

    /// <summary>
    /// Make a GameObject and handle the prefab cache
    /// </summary>
    public static GameObject InstantiateGameObject(string prefabPrefabPath, Transform parent = null)
    {
        // The path is the Resources prefix plus the caller's path, so callers include the
        // extension themselves.
        var path = ResourceRefPath + prefabPrefabPath;
        var prefab = (TCoreSystem<ResourceManager>.Instance.LoadResource(path, typeof(GameObject), null, null) as GameObject);
        if (prefab == null)
        {
            // A failed load is logged and yields null rather than an exception.
            Debug.LogError("prefab at path is null:" + path);
            return null;
        }
        return InstantiateGameObject(prefab, parent);
    }

    /// <summary>
    /// 将剩余时间（单位：秒）转换为字符串
    /// </summary>
    /// <param name="accuracy">1:天、2:小时、3:分钟、4:秒</param>
    public static string FormatLeftTimeStr(int leftTime, int accuracy = 2)
    {
        // Builds "[Nd ]HH:MM:SS" with hours, minutes and seconds zero-padded to two digits; 90061
        // seconds gives "1d 01:01:01". Days are only shown when positive.
        TimeSpan ts = new TimeSpan(0, 0, leftTime);
        var poolManager = PoolManager.Instance;
        // The builder comes from the shared pool and is cleared before it is handed back, so it
        // returns to the pool empty.
        var sb = poolManager.GetObject<StringBuilder>();
        if (ts.Days > 0)
        {
            sb.Append(ts.Days);
            sb.Append("d ");
        }

        if (ts.Hours > 9)
            sb.Append(ts.Hours);
        else
        {
            sb.Append(0);
            sb.Append(ts.Hours);
        }
        sb.Append(':');

        if (ts.Minutes > 9)
            sb.Append(ts.Minutes);
        else
        {
            sb.Append(0);
            sb.Append(ts.Minutes);
        }
        sb.Append(':');

        if (ts.Seconds > 9)
        {
            sb.Append(ts.Seconds);
        }
        else
        {
            sb.Append(0);
            sb.Append(ts.Seconds);
        }

        var result = sb.ToString();
        sb.Clear();
        poolManager.ReturnObject<StringBuilder>(sb);
        return result;
    }

    /// <summary>
    /// 加载或获取从资源管理器中缓存的ui图标
    /// </summary>
    public static Sprite LoadUISprite(string path)
    {
        // The icon is stored as a prefab, and the sprite is taken from its Image component; a
        // missing prefab or Image yields null.
        var relaPath = UISpritesRefPath + path + ".prefab";
        var prefab = (TCoreSystem<ResourceManager>.Instance.LoadResource(relaPath, typeof(GameObject), null, null) as GameObject);
        if (prefab == null)
        {
            return null;
        }
        var image = prefab.GetComponent<UnityEngine.UI.Image>();
        if (image == null)
        {
            return null;
        }
        return image.sprite;
    }

    /// <summary>
    /// 装备对应的ui图标的路径（原始路径）
    /// </summary>
    public static string GetEquipmentIconPath(ResEquipment equip)
    {
        // Builds the same location that LoadEquipmentIcon loads, but as the full asset path with
        // the extension.
        var result = UISpritesRefPath + "EquipmentIcons/" + equip.GetIconRelativePath() + ".prefab";
        return result;
    }

    /// <summary>
    /// 装备对应的ui图标
    /// </summary>
    public static Sprite LoadEquipmentIcon(ResEquipment equip)
    {
        var path = "EquipmentIcons/" + equip.GetIconRelativePath();
        return LoadUISprite(path);
    }

    public static string GetHeroModelPath(ResHero hero)
    {
        // The prefix is written out rather than built from ResourceRefPath, so a change to that
        // constant does not reach this path.
        var path = "Assets/XGame/Resources/UI/Model/Characters/" + hero.Model + ".prefab";
        return path;
    }

    public static T LoadResource<T>(string relativePath) where T : UnityEngine.Object
    {
        // The result is null when nothing loads or the asset is not of type T.
        return (TCoreSystem<ResourceManager>.Instance.LoadResource(ResourceRefPath + relativePath, typeof(T), null, null) as T);
    }

    public static List<T> Clone<T>(this List<T> list)
    {
        // Shallow copy: it is a new list, but reference-type elements are shared with the source.
        // A null list throws on Count.
        List<T> cloneList = new List<T>();
        for(int i = 0; i < list.Count; i++)
        {
            cloneList.Add(list[i]);
        }

        return cloneList;
    }

    public static string FormatCoordinate(IntVector2 coordinate)
    {
        return "X:" + coordinate.x + " Y:" + coordinate.y;
    }

    public static string FormatCoordinate(Vector2 coordinate)
    {
        // Components are rounded to the nearest integer so the text matches the IntVector2
        // overload.
        return "X:" + Mathf.RoundToInt(coordinate.x) + " Y:" + Mathf.RoundToInt(coordinate.y);
    }
    /// <summary>
    /// 将坐标格子(即TroopCoordinate或世界坐标)间距转换为实际距离,单位 米
    /// </summary>
    public static float GetMapDistance(Vector2 coord1, Vector2 coord2)
    {
        var distance = Vector2.Distance(coord1, coord2);
        // Scales the grid distance by the configured constant 10702; GetTroopSpeedInIsoCoordinate
        // divides by the same constant, so the two convert in opposite directions.
        return distance * ConstantData.GetValue(10702);
    }

    /// <summary>
    /// 将兵种的速度转化为ios地图中的速度 
    /// </summary>
    public static float GetTroopSpeedInIsoCoordinate(float troopSpeed)
    {
        return troopSpeed / ConstantData.GetValue(10702);
    }

    /// <summary>
    /// 将距离(单位 米)格式化到字符串 
    /// </summary>
    public static string FormatMapDistance(float distance)
    {
        // Rounded to the nearest whole metre.
        return Mathf.RoundToInt(distance).ToString();
    }

    /// <summary>
    /// 格式化兵种速度的到字符串
    /// </summary>
    public static string FormatTroopSpeed(int speed)
    {
        return speed.ToString();
    }

    /// <summary>
    /// 格式化兵种负重的到字符串
    /// </summary>
    public static string FormatTroopLoad(int load)
    {
        return load.ToString();
    }

    public static string FormatLevel(int level)
    {
        // Text entry 202508 is filled with the level as its argument.
        return TextData.GetText(202508, level.ToString());
    }

    /// <summary>
    /// 获取免费时间
    /// </summary>
    public static int GetFreeUpgradeTime()
    {
        return ConstantData.GetValue(10018);
    }

    /// <summary>
    /// 获取免费时间
    /// </summary>
    public static int GetFreeMakeTime()
    {
        return ConstantData.GetValue(10017);
    }

    /// <summary>
    /// 计算立即完成队列所需要花费的钻石数量(参数单位 秒)
    /// </summary>
    public static int CalculateFinishCost(int left_time)
    {
        // Piecewise-linear cost. Any time above 0 and up to 60 s costs lv1. From 60 s to an hour
        // it rises from lv1 towards lv2, from an hour to a day towards lv3, and from a day to a
        // week towards lv4. Past a week the cost is proportional, at lv4 per week.
        int lv1 = ConstantData.GetValue(10005);
        int lv2 = ConstantData.GetValue(10006);
        int lv3 = ConstantData.GetValue(10007);
        int lv4 = ConstantData.GetValue(10008);
        const int minu = 60;
        const int hour = 3600;
        const int day = 24 * hour;
        const int week = 7 * day;

        if (left_time > week)
        {
            return CalculateLinear((float)lv4 / week, left_time, 0);
        }

        // Each band is measured from its own lower bound: two days gives lv3 + ceil((lv4 - lv3) *
        // 86400 / 518400), one sixth of the way from lv3 to lv4.
        if (left_time > day)
        {
            return CalculateLinear((float)(lv4 - lv3) / (week - day), left_time - day, lv3);
        }

        if (left_time > hour)
        {
            return CalculateLinear((float)(lv3 - lv2) / (day - hour), left_time - hour, lv2);
        }

        if (left_time > minu)
        {
            // 1830 s is halfway through this band (1770 of 3540 s), so it costs lv1 plus half of
            // (lv2 - lv1), rounded up.
            return CalculateLinear((float)(lv2 - lv1) / (hour - minu), left_time - minu, lv1);
        }

        if (left_time > 0)
        {
            return lv1;
        }

        // Zero or negative time falls through every band to this fixed large value.
        return 999999999;
    }

    /// <summary>
    /// 计算需要花费钻石的整数一元一次函数
    /// </summary>
    private static int CalculateLinear(float a, int x, int b)
    {
        // Rounds up, so any fraction of a diamond costs a whole one.
        return Mathf.CeilToInt(a * x) + b;
    }

    /// <summary>
    /// 取消不消耗次数时间（单位:秒）
    /// </summary>
    public static int GetTimeCannotCancel()
    {
        // Fixed at 3 seconds rather than read from config.
        return 3;
    }
}
