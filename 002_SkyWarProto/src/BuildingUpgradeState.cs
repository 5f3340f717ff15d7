/*
 * State object attached to the Upgrading state. Enter works out the remaining upgrade time from
 * the configured duration, a decoration buff and any recorded start time. It then registers a
 * countdown, shows the upgrade effect, binds a countdown bar to the HUD and publishes a start
 * event. If the time has already run out, it publishes completion at once instead. Countdown
 * callbacks drive the bar, and completion only publishes ClientUpgradeCompletedEvent, so the
 * transition out of Upgrading is left to whoever handles that event. Exit unregisters the
 * countdown, unbinds the HUD and hides the effect.
 */
using UnityEngine;
using zenrelin;

public class BuildingUpgradeState : BaseActorState
{
    public CountDown UpgradeCountdown { get; private set; }

    private CountDownViewComponent m_countdownComp;

    private double leftTime = 0;
    private double totalTime = 0;

    public BuildingUpgradeState( SceneActor actor):
        base(actor)
	{
	}

    public override void Enter()
    {
        base.Enter();
        Debug.LogWarning("Enter building upgrade state");

        Building building = Actor as Building;

        int cfg_id = TCoreSystem<BuildingSys> .Instance.GetUpgradeCfgID(building.Config.ID, building.Info.Level);
        var up_cfg = TCoreSystem<TableLoader> .Instance.GetEntry<ResBuildingUpgradeList>(cfg_id) as ResBuildingUpgrade;

        // The decoration buff scales the full upgrade time before elapsed time is taken off.
        double buff_factor = 1 - TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(33);

        // Calculate left time
        uint upgrade_start_time = building.Info.UpgradeStartTime;
        // A zero start time is treated as an upgrade that starts now, so the full buffed time is
        // used.
        if (upgrade_start_time > 0)
        {
            uint time_now = TCoreSystem<TimerSys> .Instance.GetCurrentDateTime();
            
            // Example: a 600 s upgrade with a 0.2 buff gives a factor of 0.8 and 480 s; started
            // 100 s ago, that leaves 380 s.
            leftTime = up_cfg.upgrade_time * buff_factor - (int)(time_now - upgrade_start_time);

            // Time already elapsed: completion is published immediately, and no countdown, effect,
            // HUD bar or start event is created.
            if (leftTime <= 0)
            {
                OnComplete(null);
                return;
            }
        } else {
            leftTime = up_cfg.upgrade_time * buff_factor;
        }

        // The bar's total is the unbuffed duration, while the countdown length is the buffed
        // remainder.
        totalTime = up_cfg.upgrade_time;

        Debug.Log("Building Start Upgrade, time:" + leftTime);

        // Start count down timer
        UpgradeCountdown = TCoreSystem<CountdownSys>.Instance.Register(Mathf.Ceil((float)leftTime)); 

        UpgradeCountdown.TotalTime = (float)totalTime;
        UpgradeCountdown.onComplete += OnComplete;
        UpgradeCountdown.onCountDown += OnCountDown;
        UpgradeCountdown.onProgress += OnProgress;


        Actor.GetActorComponent<BuildingViewComponent>().ShowUpgradingEffect();
        

        // Bind to the hud
        GameObject cdPrefab = GameUtils.InstantiateGameObject("UI/Item/CountDownBar.prefab");
        cdPrefab.SetActive(true);
        m_countdownComp = cdPrefab.GetComponent<CountDownViewComponent>();

        HudDisplaySys hud = TCoreSystem<HudDisplaySys>.Instance;
        hud.Bind(Actor.gameObject.transform, cdPrefab, HudLayerItem.buildingUpgrade,
            TCoreSystem<MainLandSys>.Instance.MainCamera);


        //manually refresh the count down immediately to avoid visible progress bar display delay.
        UpgradeCountdown.RefreshNow();

        BuildingStartUpgradeEvent evt = GameEvents.Get<BuildingStartUpgradeEvent>();
        evt.TheBuilding = building;
        evt.TheBuilding = Actor as Building;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public override void Exit()
    {
        base.Exit();

        // Stop count down timer
        TCoreSystem<CountdownSys>.Instance.UnRegister(UpgradeCountdown);

        // Unbind to the hud
        HudDisplaySys hud = TCoreSystem<HudDisplaySys>.Instance;

        hud.UnBind(Actor.gameObject.transform, true);
        
        Actor.GetActorComponent<BuildingViewComponent>().HideUpgradingEffect();
        
    }

    public void OnCountDown(float leftTime, float totalTime, object context)
    {
        m_countdownComp.Refresh((int)totalTime, (int)leftTime);
    }

    public void OnProgress(float progress, float leftTime, float totalTime, object context)
    {
        // The bar is given the complement of the countdown's progress, so it shrinks as the
        // upgrade advances.
        m_countdownComp.Progress(1.0f - progress);
        this.leftTime = leftTime;
    }

    /// <summary>
    /// Also called directly from Enter with a null context when no time remains.
    /// </summary>
    public void OnComplete(object context)
    {
        Debug.Log("Upgrade Finished");

        ClientUpgradeCompletedEvent evt = GameEvents.Get<ClientUpgradeCompletedEvent>();
        evt.TheBuilding = Actor as Building;
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }
}
