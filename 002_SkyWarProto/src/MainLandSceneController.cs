/*
 * Controls the MainLand scene. During async setup it prewarms three UI windows while reporting
 * progress, then waits until server game data is ready. On load it initialises the HUD and
 * main-land systems and announces entry with an event. The first load also starts background
 * caching of frequently used windows and of shop and hero models, and a static flag stops later
 * loads from repeating it. Unloading shuts those systems down and clears building and hero actors.
 * SceneBound reads the tagged BoxCollider2D bounds once and caches them.
 */
using HedgehogTeam.EasyTouch;
using System.Collections;
using System.Collections.Generic;
using zenrelin;
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using Assets.UltimateIsometricToolkit.Scripts.physics;
using UnityEngine;

public class MainLandSceneController: SceneController
{
    /// <summary>
    /// Static, so the value survives scene reloads and caching starts only once while the field
    /// keeps its value.
    /// </summary>
    static bool m_hasStartedCacheFrequentResource = false;

    static readonly string[] FrequentWindows =
    {
        "building_window_base",
        "Common/BuildAnim",
        "Common/CloseAnim",
        "Common/OpenAnim",
        "Common/ShopAnim",
        "zhuchangjing/TopBarWindow",
        "cangku/MaterialStore_ui_window",
        "cangku/equipment_cangku_ui_window",
        "chongzhi/charge_ui_window",
        "fuben/fuben_window",
        "hero/hero_ui_window",
        "mail/mail_ui_window",
        "Ranking/ranking_ui_window",
        "ResBuildingWindow/ResBuilding_ui_window",
        "Role/role_levelup_window",
        "Task/Task_ui_window",
        "zuozhanzhongxin/fight_ui_window",
    };

    public override string SceneName
    {
        get
        {
            return "MainLand";
        }
    }
    

    /// <summary>
    /// Coroutine. Each yield return null gives the preceding prewarm its own frame. Progress
    /// reaches 0.8 after the three prewarms and 1 only after the data check passes.
    /// </summary>
    public override IEnumerator SetupAsync(SetupProgressHandler progressHandler)
    {
		TCoreSystem<UISys>.Instance.PreWarm ("zhizao/zhizao_window");
        progressHandler.Invoke(0.3f, true);
        yield return null;

        TCoreSystem<UISys>.Instance.PreWarm("zhuchangjing/major_interface_window");
        progressHandler.Invoke(0.5f, true);
        yield return null;

        TCoreSystem<UISys>.Instance.PreWarm("zhuchangjing/shopping_ui_window");
        progressHandler.Invoke(0.8f, true);
        yield return null;

        // Polls every 0.1 seconds with no time limit, so setup waits for as long as the data is
        // not ready.
        while (TCoreSystem<GameDataMgr>.Instance.IsDataReady == false)
        {
            Debug.Log("Waitng for Server data, GameDataMgr not ready");
            yield return new WaitForSeconds(0.1f);
        }

        progressHandler.Invoke(1f, true);
    }

    public override void OnSceneLoaded()
    {
        base.OnSceneLoaded();
        // The HUD is initialised before MainLandSys.OnEnterGame runs and before the enter event is
        // published.
        TCoreSystem<HudDisplaySys>.Instance.Init(TCoreSystem<UISys>.Instance.UICamera, GameObject.Find("HudPanel"));
        TCoreSystem<MainLandSys>.Instance.OnEnterGame();
        EnterMainLandSceneEvent evt = GameEvents.Get<EnterMainLandSceneEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);

        if (m_hasStartedCacheFrequentResource == false)
        {
            m_hasStartedCacheFrequentResource = true;
            StartCacheResource();
        }
    }

    /// <summary>
    /// Queues async caching for every frequent window path and for every model path in the shop and
    /// hero tables. A table that is not a List of the expected type gives null and is skipped.
    /// </summary>
    void StartCacheResource()
    {
        var cacheMgr = TCoreSystem<ResourceCacheManager>.Instance;
        foreach (var windowName in FrequentWindows)
        {
            cacheMgr.CacheAsync(UISys.GetWindowPath(windowName));
        }

        var shopList = TCoreSystem<TableLoader>.Instance.GetTableList<ResBuildingShopList>() as List<ResBuildingShop>;
        if (shopList != null)
        {
            foreach (var shopItem in shopList)
            {
                cacheMgr.CacheAsync(ShoppingItemViewComponent.GetModelPath(shopItem.initModel));
            }
        }

        var heroList = TCoreSystem<TableLoader>.Instance.GetTableList<ResHeroList>() as List<ResHero>;
        if (heroList != null)
        {
            foreach (var hero in heroList)
            {
                cacheMgr.CacheAsync(UIUtility.GetHeroModelPath(hero.Model));
            }
        }
    }

    public override void OnUnloadScene()
    {
        base.OnUnloadScene();
        TCoreSystem<MainLandSys>.Instance.OnLeaveGame();
        TCoreSystem<HudDisplaySys>.Instance.UnInit();
        ActorFactory<Building>.Instance.ClearAll(false);
        ActorFactory<HeroActor>.Instance.ClearAll(false);
    }

    bool m_isSceneBoundInit = false;
    Bounds m_sceneBound;
    /// <summary>
    /// On first access this looks for the object tagged SceneBound. If none exists, an error is
    /// logged and a default zero-size Bounds is returned without caching, so later reads search
    /// again. Collider bounds are in world space.
    /// </summary>
    public Bounds SceneBound
    {
        get
        {
            if (m_isSceneBoundInit == false)
            {
                var obj = GameObject.FindGameObjectWithTag("SceneBound");
                if (obj == null)
                {
                    Debug.LogError("SceneBound obj not found");
                    return new Bounds();
                }
                var collider = obj.GetComponent<BoxCollider2D>();
                m_sceneBound = collider.bounds;
                m_isSceneBoundInit = true;
            }

            return m_sceneBound;
        }
    }
}
