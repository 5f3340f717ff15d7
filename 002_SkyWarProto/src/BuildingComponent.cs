/*
 * Shared base for building components, covering two jobs. It answers the state machine's idle,
 * work and upgrade events by switching animations and effects, and it manages the bubble icons
 * above the building. Bubbles sit in a priority-sorted stack, and only the one returned by Peek is
 * bound to a single HUD anchor; showing or hiding any bubble reruns that choice. During an upgrade
 * that cannot yet finish for free, a countdown shows the free-upgrade bubble once the remaining
 * time reaches the free threshold. OnActorWillInst must run before the state hooks fire, since it
 * caches the view component they use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class BuildingComponent : ActorComponent
{
    protected BuildingViewComponent m_viewComp;
    private CountDown m_freeUpgradeCountDown;

    private BuildingOutputView m_outputBubbleView;
    private Transform m_outputIconAnchorTr;
    /// <summary>
    /// Bubbles currently requested for display, sorted by GetPriority; each view is held at most
    /// once.
    /// </summary>
    private ListStack<BuildingBubbleView> m_bubbleViewList;
    /// <summary>
    /// The bubble currently bound to the HUD anchor, compared with the stack's Peek to decide
    /// whether to swap.
    /// </summary>
    private BuildingBubbleView m_displayingBubbleView;
    protected BuildingBubbleView m_freeUpgradeBubbleView;
    protected BuildingBubbleView m_freeMakeSpeedUpBubbleView;

    public override void OnActorWillInst(SceneActor actor)
    {
        base.OnActorWillInst(actor);

        var fsm = actor.GetActorComponent<BuildingFsmComponent>();
        fsm.onEnterIdleState += OnEnterIdleState;
        fsm.onEnterWorkState += OnEnterWorkState;
        fsm.onEnterUpgradeState += OnEnterUpgradeState;
        fsm.onExitUpgradeState += OnExitUpgradeState;

        m_viewComp = actor.GetActorComponent<BuildingViewComponent>();
    }

    /// <summary>
    /// Unsubscribes the four handlers added in OnActorWillInst so the state machine stops calling
    /// this component, then destroys the bubbles and unregisters any pending countdown.
    /// </summary>
    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);

        var fsm = actor.GetActorComponent<BuildingFsmComponent>();
        fsm.onEnterIdleState -= OnEnterIdleState;
        fsm.onEnterWorkState -= OnEnterWorkState;
        fsm.onEnterUpgradeState -= OnEnterUpgradeState;
        fsm.onExitUpgradeState -= OnExitUpgradeState;

        DestroyBubbleViews();

        if (m_freeUpgradeCountDown != null)
        {
            m_freeUpgradeCountDown.onComplete -= OnFreeUpgradeCountDownCompleted;

            TCoreSystem<CountdownSys>.Instance.UnRegister(m_freeUpgradeCountDown);
            m_freeUpgradeCountDown.Clean();
        }
    }

    private void DestroyBubbleViews()
    {
        if (m_outputBubbleView != null)
        {
            GameObject.Destroy(m_outputBubbleView.gameObject);
        }

        if (m_freeUpgradeBubbleView != null)
        {
            GameObject.Destroy(m_freeUpgradeBubbleView.gameObject);
        }

        if (m_freeMakeSpeedUpBubbleView != null)
        {
            GameObject.Destroy(m_freeMakeSpeedUpBubbleView.gameObject);
        }
    }

    protected virtual void OnEnterIdleState()
    {
        m_viewComp.PlayAnimation("idle");
        m_viewComp.SetFxToState(BuildingState.Idle);
    }

    protected virtual void OnEnterWorkState()
    {
        m_viewComp.PlayAnimation("work");
        m_viewComp.SetFxToState(BuildingState.Working);
    }

    /// <summary>
    /// Effects switch to upgrading first; the free-upgrade bubble then appears either at once or
    /// after a countdown.
    /// </summary>
    protected virtual void OnEnterUpgradeState()
    {
        m_viewComp.SetFxToState(BuildingState.Upgrading);

        var bulding = GetOwner() as Building;
        var buildingInfo = bulding.Info;
        if (buildingInfo.CanFreeUpgrade)
        {
            // 可以直接免费升级
            DisplayFreeUpgradeBubble();
        }
        else
        {
            // 不可以直接免费升级，等到倒计时结束
            if (m_freeUpgradeCountDown != null)
            {
                Debug.LogError("m_freeUpgradeCountDown is in invalid state");
                TCoreSystem<CountdownSys>.Instance.UnRegister(m_freeUpgradeCountDown);
                m_freeUpgradeCountDown.Clean();
            }

            // A non-positive free time starts no countdown, so no bubble is scheduled.
            int time = GameUtils.GetFreeUpgradeTime();
            if (time <= 0)
            {
                return;
            }

            uint currentTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            uint startTime = buildingInfo.UpgradeStartTime;
            // Time until the remaining upgrade time drops to the free threshold: for example,
            // upgrade_time 600, 100 elapsed and a free time of 300 give 600 - 100 - 300 = 200.
            long duration = buildingInfo.GetUpgradeConfig().upgrade_time - (currentTime - startTime) - time;
            m_freeUpgradeCountDown = TCoreSystem<CountdownSys>.Instance.Register(duration, 1);
            m_freeUpgradeCountDown.onComplete += OnFreeUpgradeCountDownCompleted;
        }
    }

    /// <summary>
    /// Clearing the reference after the callback lets OnExitUpgradeState and OnActorUnInst skip
    /// unregistering a countdown that has already finished.
    /// </summary>
    private void OnFreeUpgradeCountDownCompleted(object context)
    {
        DisplayFreeUpgradeBubble();
        m_freeUpgradeCountDown.onComplete -= OnFreeUpgradeCountDownCompleted;
        m_freeUpgradeCountDown = null;
    }

    protected virtual void OnExitUpgradeState()
    {
        DisappearFreeUpgradeBubble();
        if (m_freeUpgradeCountDown != null)
        {
            m_freeUpgradeCountDown.onComplete -= OnFreeUpgradeCountDownCompleted;

            TCoreSystem<CountdownSys>.Instance.UnRegister(m_freeUpgradeCountDown);
            m_freeUpgradeCountDown.Clean();
        }
    }

    /// <summary>
    /// Plays the click-feedback animation from its start on layer 0 and drops any guide effect. It
    /// then picks a sound: config type 1 is checked first, then config ID 17, and anything else
    /// gets the generic click sound.
    /// </summary>
    public virtual void OnSelect(Building building)
    {
        //引导资源建筑隐藏引导
        var animator = this.GetOwner().gameObject.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play("fx_dianjifankui", 0, 0);
        }
        building.HideGuideEffect();
        if (building.Config.type == 1)
        {
            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.OPEN_PRODUCTION);
        }
        else if (building.Config.ID == 17)
        {
            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.OPEN_WAREHOUSE);
        }
        else
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        }
    }

    /// <summary>
    /// Reads the state machine on every access rather than caching the result.
    /// </summary>
    public bool IsUpgrading
    {
        get
        {
            var fsm = GetOwner().GetActorComponent<BuildingFsmComponent>();
            return fsm.IsUpgradeState;
        }
    }

    public virtual void InitBuildingMakeInfo(SkyWarProto.BuildingMakeInfo make_info)
    { }

    #region  气泡回调
    /// <summary>
    /// Only failure is handled here, by showing the returned error message as a tip; success takes
    /// no action in this method.
    /// </summary>
    public virtual void OnClickFreeUpgradeBubble(BuildingBubbleView v)
    {
        var building = GetOwner() as Building;
        TCoreSystem<BuildingSys>.Instance.FreeFinishUpgrade(building.m_SerialID, (bool succ, string errmsg) =>
        {
            if (succ)
            {
            }
            else
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            }
        });
    }

    public virtual void OnClickFreeMakeBubble(BuildingBubbleView v)
    { }

    /// <summary>
    /// Spawns a click effect at the bubble's position under the bubble's parent; AutoDestroy
    /// removes it with DelayTime 1. Overriding components can call this to keep the effect.
    /// </summary>
    public virtual void OnClickOutputBubble(BuildingBubbleView v)
    {
		var fx = GameUtils.InstantiateGameObject("Prefab/MainLand/fx_dianji.prefab", v.transform.parent);
		var tc = fx.transform;
		tc.position = v.transform.position;
        var ad = fx.AddComponent<AutoDestroy>();
        ad.DelayTime = 1f;
    }
    #endregion

    #region 提供bubble view接口
    /// <summary>
    /// Creates the output bubble on the first call and reuses it afterward; the icon is updated on
    /// every call, even when the bubble is already showing.
    /// </summary>
    public void DisplayOutputBubble(Sprite iconSprite)
    {

        if (m_outputBubbleView == null)
        {
            var viewObj = GameUtils.InstantiateGameObject("UI/Item/Building/building_output.prefab", null);
            m_outputBubbleView = viewObj.GetComponent<BuildingOutputView>();
            m_outputBubbleView.onClickHandler += OnClickOutputBubble;
        }

        m_outputBubbleView.UpdateInfo(iconSprite);

        this.ShowBubbleView(m_outputBubbleView);
    }

    public void DisappearOutputBubble()
    {
        if (m_outputBubbleView != null)
        {
            HideBubbleView(m_outputBubbleView);
        }
    }

    /// <summary>
    /// Created on first access as a child of the owner at local height 2.2, so every bubble appears
    /// at the same point above the building.
    /// </summary>
    private Transform BuildingOutputIconAnchorTr
    {
        get
        {
            if (m_outputIconAnchorTr == null)
            {
                var gameObj = new GameObject("output_icon_anchor");
                var tc = gameObj.transform;

                var owner = GetOwner().gameObject.transform;
                tc.SetParent(owner);
                tc.localPosition = new Vector3(0, 2.2f, 0);
                tc.localScale = Vector3.one;
                tc.localRotation = Quaternion.identity;

                m_outputIconAnchorTr = tc;
            }

            return m_outputIconAnchorTr;
        }
    }

    public void DisplayFreeUpgradeBubble()
    {
        if (m_freeUpgradeBubbleView == null)
        {
            var viewObj = GameUtils.InstantiateGameObject("UI/Item/Building/building_free_upgrade.prefab", null);
            m_freeUpgradeBubbleView = viewObj.GetComponent<FreeUpgradeBubbleView>();
            m_freeUpgradeBubbleView.onClickHandler += OnClickFreeUpgradeBubble;
        }

        ShowBubbleView(m_freeUpgradeBubbleView);
    }

    public void DisappearFreeUpgradeBubble()
    {
        if (m_freeUpgradeBubbleView != null)
        {
            HideBubbleView(m_freeUpgradeBubbleView);
        }
    }

    public void DisplayFreeMakeBubble()
    {
        if (m_freeMakeSpeedUpBubbleView == null)
        {
            var viewObj = GameUtils.InstantiateGameObject("UI/Item/Building/building_free_make.prefab", null);
            m_freeMakeSpeedUpBubbleView = viewObj.GetComponent<FreeMakeBubbleView>();
            m_freeMakeSpeedUpBubbleView.onClickHandler += OnClickFreeMakeBubble;
        }

        ShowBubbleView(m_freeMakeSpeedUpBubbleView);
    }

    public void DisappearFreeMakeBubble()
    {
        if (m_freeMakeSpeedUpBubbleView != null)
        {
            HideBubbleView(m_freeMakeSpeedUpBubbleView);
        }
    }

    /// <summary>
    /// A view already in the stack is not pushed or reordered, but the display is still rerun, so
    /// showing the displayed bubble again triggers its OnRefresh.
    /// </summary>
    public void ShowBubbleView(BuildingBubbleView v)
    {
        if (v == null)
        {
            Debug.LogError("bubble view is null");
            return;
        }

        if (m_bubbleViewList == null)
        {
            m_bubbleViewList = new ListStack<BuildingBubbleView>(5);
        }

        if (!m_bubbleViewList.Contains(v))
        {
            m_bubbleViewList.Push(v);
            // Sorted by ascending priority; whichever view Peek then returns is the one displayed.
            m_bubbleViewList.Sort((BuildingBubbleView v1, BuildingBubbleView v2) =>
                v1.GetPriority() - v2.GetPriority()
            );
        }

        OnBubbleChanged();
    }

    /// <summary>
    /// Hiding a bubble that was never shown only logs an error and leaves the display unchanged.
    /// </summary>
    public void HideBubbleView(BuildingBubbleView v)
    {
        if (m_bubbleViewList == null || m_bubbleViewList.Count == 0)
        {
            Debug.LogError("please show the bubble view first");
            return;
        }

        if (!m_bubbleViewList.Contains(v))
        {
            Debug.LogError("do not contains the bubble v");
            return;
        }

        m_bubbleViewList.Remove(v);
        OnBubbleChanged();
    }
    #endregion

    /// <summary>
    /// If the chosen view changed, the old one is unbound and hidden before the new one is bound
    /// and shown; if it is the same view, it only gets OnRefresh.
    /// </summary>
    private void OnBubbleChanged()
    {
        var top = m_bubbleViewList.Peek();
        if (m_displayingBubbleView != top)
        {
            if (m_displayingBubbleView != null)
            {
                _HideBubbleView(m_displayingBubbleView);
            }

            m_displayingBubbleView = top;
            if (top != null)
            {
                _ShowBubbleView(top);
            }
        }
        else
        {
            top.OnRefresh();
        }
    }

    private void _HideBubbleView(BuildingBubbleView v)
    {
        // Kept (not destroyed with its binding): a bubble under another one shows again when that one goes.
        TCoreSystem<HudDisplaySys>.Instance.UnBind(BuildingOutputIconAnchorTr, false);
        v.gameObject.SetActive(false);
        v.OnHide();
    }

    /// <summary>
    /// Binds the view to the shared anchor on the building output HUD layer, then activates it
    /// before calling OnShow so the hook runs on an active object.
    /// </summary>
    private void _ShowBubbleView(BuildingBubbleView v)
    {
        TCoreSystem<HudDisplaySys>.Instance.Bind(BuildingOutputIconAnchorTr, v.gameObject, HudLayerItem.buildingOutput);
        v.gameObject.SetActive(true);
        v.OnShow();
    }

}
