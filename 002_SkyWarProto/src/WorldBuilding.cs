/*
 * Models a city on the world map whose name and other values come from integer and string
 * attributes looked up by numeric key. Handlers registered in NotifyInst either update the name
 * label directly or flag the shield timing as modified. OnPropertyUpdated then refreshes the city
 * show state every time, refreshes the shield only when flagged, and publishes a shield event for
 * the player's own city. Position and all visuals go through the attached
 * WorldBuildingViewComponent.
 */
using UltimateIsometricToolkit.physics;
using UnityEngine;
using UnityEngine;

public class WorldBuilding : WorldEntity
{
    /// <summary>
    /// Mirrors the last result of RefreshShield; false until InitFromAttributes or a flagged update
    /// runs it.
    /// </summary>
    private bool m_isInProtection = false;
    public string Name
    {
        get
        {
            return this.mActorAttribute.GetStringAttribute(15005);
        }
    }

    public int HeadId
    {
        get
        {
            return this.mActorAttribute.GetIntAttribute(14015);
        }
    }
    public bool IsInProtection
    {
        get
        {
            return m_isInProtection;
        }
    }

    public override Vector2 Position
    {
        get
        {
            return ViewComponent.IsoPosition;
        }
        set
        {
            ViewComponent.IsoPosition = value;
        }
    }

    public int CE
    {
        get
        {
            return this.mActorAttribute.GetIntAttribute(14012);
        }
    }

    public override ActorType GetSceneActorType()
    {
        return ActorType.WorldBuilding;
    }

    public override void RegisterActorComponent()
    {
        base.RegisterActorComponent();
        this.AddActorComponent(new WorldBuildingViewComponent());
    }

    public WorldBuildingViewComponent ViewComponent
    {
        get
        {
            return this.GetActorComponent<WorldBuildingViewComponent>();
        }
    }

    /// <summary>
    /// Only the two shield timing keys set the flag; the refresh waits for OnPropertyUpdated, so
    /// changing both keys in one update refreshes only once.
    /// </summary>
    private void OnIntAttributeChanged(int key, int oldVal, int newVal)
    {
        if(key == 14006)
        {
            Debug.Log("start time changed");
            m_isProtectionTimeModified = true;
        }
        if (key == 14007)
        {
            Debug.Log("abs time changed");
            m_isProtectionTimeModified = true;
        }
    }

    private bool m_isProtectionTimeModified = false;

    private void OnStringAttributeChanged(int key, string oldVal, string newVal)
    {
        if (key == 15005)
        {
            ViewComponent.SetName(newVal);
        }
    }

    public override void OnPropertyUpdated()
    {
        base.OnPropertyUpdated();
        RefreshCityShowState();

        // 护盾时间有修改，需要重新刷新
        if (m_isProtectionTimeModified)
        {
            RefreshShield();
            m_isProtectionTimeModified = false;
            // Only the local player's city publishes the event; both timing attributes are cast to
            // uint for it.
            if(TCoreSystem<WorldSys>.Instance.MyCityInfo.Id == this.Id)
            {
                var evt = GameEvents.Get<WorldCityShieldChangedEvent>();
                evt.ShieldStartTime = (uint)this.mActorAttribute.GetIntAttribute(14006);
                evt.ShieldDurationTime = (uint)this.mActorAttribute.GetIntAttribute(14007);
                TCoreSystem<EventSys>.Instance.Publish(evt);
            }
        }
    }

    public override void NotifyInst(object actor_data)
    {
        base.NotifyInst(actor_data);
        // Paired with the unregister calls in NotifyUnInst so the handlers do not outlive the
        // instance.
        this.mActorAttribute.OnModifyIntAttributeEvent.RegisterHandler(OnIntAttributeChanged);
        this.mActorAttribute.OnModifyStringAttributeEvent.RegisterHandler(OnStringAttributeChanged);

        // 碰撞盒调整
        var collider = this.gameObject.GetComponent<IsoBoxCollider>();
        // A flat box 1 by 0.1 by 1, centred 0.2 below the origin.
        collider.Size = new Vector3(1, 0.1F, 1);
        collider.Center = new Vector3(0, -0.2F, 0);
    }
    
    public override void NotifyUnInst()
    {
        base.NotifyUnInst();
        this.mActorAttribute.OnModifyIntAttributeEvent.UnregisterHandler(OnIntAttributeChanged);
        this.mActorAttribute.OnModifyStringAttributeEvent.UnregisterHandler(OnStringAttributeChanged);
    }

    public override SceneActorPrefabInfo GetSceneActorPrefabInfo(int id)
    {
        var info = new SceneActorPrefabInfo();
        // Every id maps to the same city prefab.
        info.m_ResourcePath = "Assets/XGame/Resources/Prefab/World/City/City.prefab";
        return info;
    }

    public override void InitFromAttributes()
    {
        base.InitFromAttributes();
        RefreshShield();
        RefreshCityShowState();
    }

    private void RefreshShield()
    {
        int startTime = this.mActorAttribute.GetIntAttribute(14006);
        int abstime = this.mActorAttribute.GetIntAttribute(14007);

        uint curTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        // The shield shows while now is before start plus duration; for example with start 1000
        // and duration 300 it shows at 1200 and not at 1300.
        bool is_show_shield = curTime < startTime + abstime;
        ViewComponent.SetShowShield(is_show_shield);

        m_isInProtection = is_show_shield;
    }

    private void RefreshCityShowState()
    {
        int state = this.mActorAttribute.GetIntAttribute(14013);
        int startTime = this.mActorAttribute.GetIntAttribute(14014);
        // The state and its start time go to SetCityShowState, which decides whether smoke or fire
        // shows.
        ViewComponent.SetCityShowState(state, startTime);
    }
}
