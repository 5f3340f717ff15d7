/*
 * Plays the effect of collected resources flying to their HUD target. UI targets register by
 * ResType and one displayer is set. ShowCollectEffect looks both up, tells the target that
 * collection started, and has the displayer animate from a screen point to the target's end
 * position. The amount is credited to the target when the displayer's callback runs. Helpers map
 * item ids to ResType and icon types to item icons.
 */
using UnityEngine;
using System.Collections.Generic;

[RegisterSystem (typeof(ResourceCollectSys))]
public class ResourceCollectSys : TCoreSystem<ResourceCollectSys>
{
    public enum ResType : int
    {
        Null = 0,
        Gold = 1,
        Diamond = 2,
        Crystal = 3,
        Iron = 4,
        Oil = 5,
        /// <summary>
        /// Members from Equip onward take the implicit values 6 to 9.
        /// </summary>
        Equip,   //装备
        RoleExp, //角色经验
        Resource, //材料
        Rank,//段位
    }
    public enum IconType : int
    {
        Gold,
        Diamond,
        Exp,
    }

    public ResourceCollectSys()
    {
    }

    public void SetCollectDisplayer(IResourceCollectDisplayer displayer)
    {
        m_collectDisplayer = displayer;
    }

    /// <summary>
    /// 资源收集效果，屏幕居中
    /// </summary>
    public void ShowCollectEffect(ResType type, Transform fromTr, int ammount, Sprite icon = null)
    {
        // The transform is turned into a screen position, then the call goes to the Vector2
        // overload.
        UnityEngine.Vector2 fromScreenPos = UIUtility.GetScreenPos(fromTr);

        ShowCollectEffect(type, fromScreenPos, ammount, icon);
    }

    /// <summary>
    /// 通过IconType配置的图标显示
    /// 资源收集效果，屏幕居中
    /// </summary>
    public void ShowCollectEffect(ResType type, Transform fromTr, int ammount, IconType iconType)
    {
        UnityEngine.Vector2 fromScreenPos = UIUtility.GetScreenPos(fromTr);
        // The icon comes from the fixed item mapping in GetIcon.
        Sprite icon = GetIcon(iconType);
        ShowCollectEffect(type, fromScreenPos, ammount, icon);
    }

    /// <summary>
    /// 获取配置图标
    /// </summary>
    public Sprite GetIcon(IconType type)
    {
        switch (type)
        {
            case IconType.Gold:
                return UIUtility.GetItemIcon(10000);
            case IconType.Diamond:
                return UIUtility.GetItemIcon(10020);
            case IconType.Exp:
                return UIUtility.GetItemIcon(10029);
        }
        return null;
    }

    /// <summary>
    /// 资源收集效果，内部起始点在屏幕中心
    /// </summary>
    public void ShowCollectEffect(ResType type, Vector2 fromScreenPos, int ammount, Sprite icon = null)
    {
        // A Null type, which is also what unknown item ids map to, gets no effect.
        if (type == ResType.Null)
        {
            Debug.LogError("This item doesn't have collect effect");
            return;
        }
        if (m_collectDisplayer == null)
        {
            Debug.LogError("no collectDisplayer configured");
            return;
        }

        IResourceCollectTarget target = null;
        if (!m_targetDict.TryGetValue(type, out target))
        {
            Debug.LogError("cannot find a target for type:" + type);
            return;
        }

        // The target is notified before the animation starts, but the amount is credited only in
        // the displayer's completion callback.
        target.OnResourceCollectStart(icon);
        Vector2 targetScreenPos = target.GetEndScreenPosition();
        m_collectDisplayer.ShowCollect(type, fromScreenPos, targetScreenPos, ammount, icon, () =>
         {
             target.OnResourceCollected(ammount);
         });

    }

    public void RegisterCollectTarget(IResourceCollectTarget target)
    {
        ResType targetType = target.GetCollectType();
        // A second target for a type already registered is ignored; the first one stays.
        if (m_targetDict.ContainsKey(targetType)) return;
        m_targetDict.Add(targetType, target);
    }

    public void UnRegisterCollectTarget(IResourceCollectTarget target)
    {
        ResType targetType = target.GetCollectType();
        // Removal is by type, so it removes whichever target holds that type, even if it is a
        // different instance.
        m_targetDict.Remove(targetType);
    }

    private Dictionary<ResType, IResourceCollectTarget> m_targetDict = new Dictionary<ResType, IResourceCollectTarget>();

    private IResourceCollectDisplayer m_collectDisplayer;


    /// <summary>
    /// Built on the first lookup and kept after that.
    /// </summary>
    private Dictionary<int, ResType> m_itemId2ResType;
    public ResType ResTypeFromItemID(int itemId)
    {
        if (m_itemId2ResType == null)
        {
            m_itemId2ResType = new Dictionary<int, ResType>(10);

            m_itemId2ResType.Add(10000, ResType.Gold);
            m_itemId2ResType.Add(10003, ResType.Crystal);
            m_itemId2ResType.Add(10002, ResType.Iron);
            m_itemId2ResType.Add(10001, ResType.Oil);
            m_itemId2ResType.Add(10020, ResType.Diamond);
            m_itemId2ResType.Add(10029, ResType.RoleExp);

            //材料
            m_itemId2ResType.Add(10007, ResType.Resource);
            m_itemId2ResType.Add(10008, ResType.Resource);
            m_itemId2ResType.Add(10009, ResType.Resource);
            m_itemId2ResType.Add(10010, ResType.Resource);
            m_itemId2ResType.Add(10011, ResType.Resource);
            m_itemId2ResType.Add(10012, ResType.Resource);
            m_itemId2ResType.Add(10013, ResType.Resource);
            m_itemId2ResType.Add(10014, ResType.Resource);
            m_itemId2ResType.Add(10015, ResType.Resource);
            m_itemId2ResType.Add(10016, ResType.Resource);
        }
        if (!m_itemId2ResType.ContainsKey(itemId))
        {
            Debug.LogError("no itemid exist:" + itemId);
            // Unknown ids give Null, which ShowCollectEffect rejects.
            return ResType.Null;
        }

        return m_itemId2ResType[itemId];
    }

    /// <summary>
    /// 通过道具ID获取类型
    /// 以算法来计算
    /// </summary>
    public ResType GetResTypeByID(int id)
    {
        // Ids below 10000 or from 100000 up count as Equip; ids in between use the table. Example:
        // 5000 → Equip, 10000 → Gold, 10050 → Null.
        if (id < 10000)
        {
            return ResType.Equip;
        }

        if (id < 100000)
        {
            return ResTypeFromItemID(id);
        }

        return ResType.Equip;
    }
}
