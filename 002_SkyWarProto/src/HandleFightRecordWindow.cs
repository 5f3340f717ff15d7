/*
 * Window that shows a battle log as a scrolling fight record and can replay the battle.
 * OnCreateWindow wires the scroller to its FightRecordScrollView and copies the common UI
 * animator. OnOpenWindow takes the log from the first open parameter and loads it into the scroll
 * view. Closing publishes a mail-window refresh event when the mail system flags unshown changes.
 */
using System;
using EnhancedUI.EnhancedScroller;
using EZFun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandleFightRecordWindow : BaseWindow
{
    private SkyWarProto.BattleLogSnapshoot m_data;
    private EnhancedScroller m_scroller;
    public HandleFightRecordWindow() : base()
    {

    }

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        InitWindowData(theParams);
        InitWindowdetail();
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

        if (TCoreSystem<MailSys>.Instance.m_none_showed_change)
        {
            var mail_windowevent = GameEvents.Get<RefreshMainMailWindowEvent>();
            TCoreSystem<EventSys>.Instance.Publish(mail_windowevent);
        }
    }

    public override void RefreshWindow(params object[] theParams)
    {
        base.RefreshWindow(theParams);
    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        CreateScrollView();
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnDestroyWindow()
    {
        base.OnDestroyWindow();
        DestroyScrollView();
    }

    private void InitWindowData(params object[] theParams)
    {
        if (theParams != null && theParams.Length > 0)
        {
            // The cast throws if the first parameter is not a battle log; with no parameters,
            // m_data keeps its previous value.
            m_data = (SkyWarProto.BattleLogSnapshoot)theParams[0];
        }
    }

    private void InitWindowdetail()
    {
        if (m_data == null)
        {
            Debug.LogError("HanldeHeroFightWindow get null data!!!");
            return;
        }
        InitScrollView();
    }

    private void InitScrollView()
    {
        var scrollview = Find("panel/Scroller").GetComponent<FightRecordScrollView>();
        if (scrollview != null)
        {
            scrollview.LoadData(m_data);
        }
    }

    /// <summary>
    /// Buttons are matched by object name. The close button plays the close sound, and every other
    /// click plays the general click sound, including names that trigger no action.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        var obj_name = sender.name;
        switch (obj_name)
        {
            case "btn_close":
                OnClickClose();
                break;
            case "btn_replay":
                OnClickReplay();
                break;
            case " btn_location":
                break;
            case " btn_statistics":
                break;
            case " btn_share":
                break;
        }
        if (obj_name == "btn_close")
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        }
        else
        {
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        }
    }

    public override void OnClickClose()
    {
        TCoreSystem<UISys>.Instance.CloseWindow(this, true, WindowFlag.None);
    }

    /// <summary>
    /// Hands the log to a new display manager together with a callback that loads the main scene.
    /// The manager is stored on the fighting state before the arena scene load starts.
    /// </summary>
    public void OnClickReplay()
    {
        System.Action callback = () => {
            TCoreSystem<SceneMgr>.Instance.LoadSceneAsync("MainLand", "loading_ui_window");
        };
        FightDisplayMgr fight_display = new FightDisplayMgr(m_data, callback);
        FightingState state = FightingState.Instance;
        state.SetFightDisplayMgr(fight_display);
        TCoreSystem<SceneMgr>.Instance.LoadSceneAsync("Arena01", "loading_ui_window");
    }

    #region CreateScrollView
    /// <summary>
    /// Sets the scroll view as the scroller's delegate, as the scroll view also does in its own
    /// Start.
    /// </summary>
    private void CreateScrollView()
    {
        var root = Find("panel/Scroller");
        m_scroller = root.GetComponent<EnhancedScroller>();
        m_scroller.Delegate = root.GetComponent<FightRecordScrollView>();
    }
    #endregion

    #region DestroyScrollView
    private void DestroyScrollView()
    {
        m_scroller = null;
    }
    #endregion
}
