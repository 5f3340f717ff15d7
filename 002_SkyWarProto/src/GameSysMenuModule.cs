/*
 * Runs the slide-out game system menu. OnCreateModule wires the entry buttons and the switch
 * button, and subscribes to scene and tip events. OnOpenModule pulls the mail, hero, explore and
 * task tip states and sets which entries are visible. Each entry refresh stores its tip flag in
 * m_tipDict and shows that entry's own tip, then RefreshMenuTip merges all flags into one badge on
 * the switch button while the menu is hidden. The switch tweens the panel between shown and hidden
 * positions, and m_state blocks clicks while a tween runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;

public class GameSysMenuModule : BaseUIModule
{
    public enum MenuState
    {
        Showing,
        Hiding,
        Animating,
    }

    /// <summary>
    /// Width in anchored units that each active entry adds to the hidden offset in GetHidingPos.
    /// </summary>
    private const int ITEM_WIDTH = 97;
    /// <summary>
    /// Fixed base added to the hidden offset, even when no entry is active.
    /// </summary>
    private const int OFFSE_POS = 45;
    /// <summary>
    /// Tip flag per system. Keys are added the first time a refresh method assigns them. Capacity
    /// 12 is only an initial size.
    /// </summary>
    private Dictionary<GameSystemType, bool> m_tipDict;

    GameObject m_hideMenuTipObj;
    GameObject m_showMenuTipObj;
    RectTransform m_gameSysEntriesContainerTr;
    /// <summary>
    /// Starts as Showing. It becomes Animating during a tween and only takes the target state in
    /// the tween's OnComplete.
    /// </summary>
    MenuState m_state = MenuState.Showing;
    /// <summary>
    /// Captured in the editor by SetAsMenuShowingAnchoredPos. It is the tween target when showing
    /// and the snap position in SetGameSysPos.
    /// </summary>
    public Vector2 menuShowingAnchoredPos;
    /// <summary>
    /// Captured by SetAsHidingAnchoredPos. The hide tween replaces it with the offset from
    /// GetHidingPos.
    /// </summary>
    public Vector2 menuHidingAnchoredPos;
    /// <summary>
    /// Tween length in seconds for both directions.
    /// </summary>
    public float Duration = 0.3f;

    public override void OnCreateModule()
    {
        base.OnCreateModule();
        // All entry lookups and the width count in GetHidingPos are relative to this panel.
        m_gameSysEntriesContainerTr = Find("container/panel") as RectTransform;
        RectTransform rect_trans = m_gameSysEntriesContainerTr;
        Transform shopTr = rect_trans.FindChild("shop");
        Transform taskTr = rect_trans.FindChild("task");
        Transform heroTr = rect_trans.FindChild("hero");
        Transform exploreTr = rect_trans.FindChild("trade");
        Transform fubenTr = rect_trans.FindChild("fuben");
        Transform mailTr = rect_trans.FindChild("mail");

        RegistBtnAction(shopTr, OnClickShowShop);
        RegistBtnAction(taskTr, OnClickTask);
        RegistBtnAction(heroTr, OnClickHero);
        RegistBtnAction(exploreTr, OnClickShowTradeWindow);
        RegistBtnAction(fubenTr, OnClickShowLevels);
        RegistBtnAction(mailTr, OnClickMail);
        // The switch button is looked up by path from the module root, not from the panel.
        RegistBtnAction("switch_btn", OnClickSwitchMenu);

        // icon_right is shown while the menu is showing. icon_left is shown while it is hidden and
        // carries the merged badge.
        m_hideMenuTipObj = Find("switch_btn/icon_right").gameObject;
        m_showMenuTipObj = Find("switch_btn/icon_left").gameObject;

        //缓存所有的红点
        m_tipDict = new Dictionary<GameSystemType, bool>(12);

        // After a scene transition the entry visibility and the panel position are recomputed.
        TCoreSystem<SceneMgr>.Instance.onSceneDidTransition += OnDidLoadScene;
        TCoreSystem<EventSys>.Instance.AddListener<RefreshShopTipEvent>(OnRefreshShopEntrance);
        TCoreSystem<EventSys>.Instance.AddListener<RefreshHeroTipEvent>(OnRefreshHeroEntrance);
        TCoreSystem<EventSys>.Instance.AddListener<ReFreshExploreTipEvent>(OnRefreshExploreEntrance);
        TCoreSystem<EventSys>.Instance.AddListener<RefreshMailUnreadNumEvent>(OnRefreshMailUnreadNum);
        TCoreSystem<EventSys>.Instance.AddListener<GameSysUnlockEvent>(OnGameSysUnlockEvent);
        TCoreSystem<EventSys>.Instance.AddListener<TaskUpdatedEvent>(OnTaskUpdatedEvent);
    }

    void OnDidLoadScene(string frm, string to)
    {
        RefreshEntriesForCurrentScene();
    }

    public override void OnOpenModule()
    {
        base.OnOpenModule();
        RefreshMail();
        RefreshHeroEntrance();
        RefreshExploreEntrance();
        RefreshTaskEntrance();
        RefreshEntriesForCurrentScene();
    }

    /// <summary>
    /// Visibility must be set before SetGameSysPos, because the hidden offset counts active
    /// entries.
    /// </summary>
    void RefreshEntriesForCurrentScene()
    {
        RectTransform rect_trans = m_gameSysEntriesContainerTr;
        // In the world scene these five entries are hidden whether or not they are unlocked. Mail
        // keeps its current state.
        if (TCoreSystem<SceneMgr>.Instance.CurrentSceneController is WorldSceneController)
        {
            Transform heroTr = rect_trans.FindChild("hero");
            Transform tradeTr = rect_trans.FindChild("trade");
            Transform fubenTr = rect_trans.FindChild("fuben");
            Transform taskTr = rect_trans.FindChild("task");
            Transform shopTr = rect_trans.FindChild("shop");

            SetActive(heroTr, false);
            SetActive(tradeTr, false);
            SetActive(fubenTr, false);
            SetActive(taskTr, false);
            SetActive(shopTr, false);
        }
        else
        {
            // In any other scene, each entry's visibility follows its unlock state.
            ReloadGameSysEntries();
        }
        // Snaps the panel without a tween so it matches the new active count.
        SetGameSysPos();
    }

    public override void OnCloseModule()
    {
        base.OnCloseModule();
    }

    void OnGameSysUnlockEvent(GameSysUnlockEvent evt)
    {
        RefreshEntriesForCurrentScene();
    }

    void ReloadGameSysEntries()
    {
        // Every child of the panel must carry a GameSystemTagBehaviour, or reading tag.systemType
        // throws.
        int count = m_gameSysEntriesContainerTr.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = m_gameSysEntriesContainerTr.GetChild(i);
            GameSystemTagBehaviour tag = child.GetComponent<GameSystemTagBehaviour>();
            GameSystemType t = tag.systemType;
            bool active = TCoreSystem<RoleSys>.Instance.IsGameSysUnlocked(t);
            child.gameObject.SetActive(active);
        }
    }

    void OnRefreshHeroEntrance(RefreshHeroTipEvent evt)
    {
        RefreshHeroEntrance();
    }

    void OnRefreshExploreEntrance(ReFreshExploreTipEvent evt)
    {
        RefreshExploreEntrance();
    }

    void OnRefreshMailUnreadNum(RefreshMailUnreadNumEvent evt)
    {
        RefreshMail();
    }

    void OnRefreshShopEntrance(RefreshShopTipEvent evt)
    {
        RefreshShopEntrance();
    }

    void OnTaskUpdatedEvent(TaskUpdatedEvent evt)
    {
        RefreshTaskEntrance();
    }

    void RefreshMail()
    {
        // The count comes back through a callback. The tip, the flag and the merged badge update
        // only when it runs.
        TCoreSystem<MailSys>.Instance.SendGetUnreadMailCount((unread_count) =>
        {
            // Zero or a negative count hides the tip. Any positive count shows it with the number,
            // e.g. 3 shows "3".
            if (unread_count <= 0)
            {
                SetActive(Find("container/panel/mail/tip"), false);

                m_tipDict[GameSystemType.Mail] = false;
            }
            else
            {
                SetActive(Find("container/panel/mail/tip"), true);
                SetLabel(Find("container/panel/mail/tip/unread_count"), unread_count.ToString());

                m_tipDict[GameSystemType.Mail] = true;
            }

            RefreshMenuTip();
        }
       );
    }

    /// <summary>
    /// The shop, hero, explore and task refreshes share one pattern: query the owning system, store
    /// the flag, toggle the entry tip, then re-merge the badge.
    /// </summary>
    void RefreshShopEntrance()
    {
        bool tip = TCoreSystem<BuildingSys>.Instance.IsShowTip();
        m_tipDict[GameSystemType.Shop] = tip;
        SetActive(Find("container/panel/shop/tip"), tip);

        RefreshMenuTip();
    }

    void RefreshHeroEntrance()
    {
        bool tip = TCoreSystem<HeroSys>.Instance.HasTip();
        m_tipDict[GameSystemType.Hero] = tip;
        SetActive(Find("container/panel/hero/tip"), tip);

        RefreshMenuTip();
    }

    void RefreshExploreEntrance()
    {
        bool tip = TCoreSystem<PveLevelSys>.Instance.HasTip();
        m_tipDict[GameSystemType.Explore] = tip;
        SetActive(Find("container/panel/fuben/tip"), tip);

        RefreshMenuTip();
    }

    void RefreshTaskEntrance()
    {
        // The task entry's tip means at least one task is completed.
        bool hasComp = TCoreSystem<GameTaskSys>.Instance.HasCompletedTask();
        m_tipDict[GameSystemType.Task] = hasComp;
        SetActive(Find("container/panel/task/tip"), hasComp);

        RefreshMenuTip();
    }

    //详情界面打开方法
    public void OnClickShowShop()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("zhuchangjing/shopping_ui_window", true, UILayer.Dynamic);
    }

    public void OnClickMail()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("mail/mail_ui_window", true, UILayer.Dynamic);
    }

    public void OnClickTask()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("Task/Task_ui_window", true, UILayer.Dynamic);
    }

    public void OnClickShowLevels()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("fuben/fuben_window", true, UILayer.Dynamic);
    }

    public void OnClickHero()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem<UISys>.Instance.OpenWindow("hero/hero_ui_window", true, UILayer.Dynamic);
    }

    public void OnClickShowOrderWindow()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Passes the order building as the window's extra open parameter.
        TCoreSystem<UISys>.Instance.OpenWindow("Task/order_ui_window", true, UILayer.Dynamic, TCoreSystem<BuildingSys>.Instance.GetOrderBuilding());
    }

    public void OnClickShowTradeWindow()
    {
        TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_ui_window", true, UILayer.Dynamic);
    }

    public void OnClickSwitchMenu()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        Vector2 targetPos;
        // Clicks during a tween are ignored, but the click sound still plays.
        if (m_state != MenuState.Animating)
        {
            // Picks the opposite of the current state. Showing leads to Hiding, and Hiding leads
            // to Showing.
            targetPos = (m_state == MenuState.Hiding) ? menuShowingAnchoredPos : menuHidingAnchoredPos;
            MenuState targetState = m_state == MenuState.Hiding ? MenuState.Showing : MenuState.Hiding;
            // Set before the tween starts, so a second click cannot start a competing tween.
            m_state = MenuState.Animating;

            if (targetState == MenuState.Hiding)
            {
                // Hidden x comes from the active entry count, e.g. 4 active entries gives 45 + 4 ×
                // 97 = 433, with y 0.
                targetPos = new Vector2(GetHidingPos(), 0);
                m_hideMenuTipObj.SetActive(false);
                m_showMenuTipObj.SetActive(true);
                // Forced because m_state is already Animating, so the Hiding check in
                // RefreshMenuTip would skip the badge.
                RefreshMenuTip(true);
            }
            else
            {
                m_hideMenuTipObj.SetActive(true);
                m_showMenuTipObj.SetActive(false);
            }

            // The state is committed only when DOTween reports completion.
            m_gameSysEntriesContainerTr.DOAnchorPos(targetPos, Duration).OnComplete(() =>
            {
                m_state = targetState;
            });
        }
    }

    /// <summary>
    /// Counts children by activeSelf, their own flag, so an entry counts even if a parent is
    /// inactive.
    /// </summary>
    int GetHidingPos()
    {
        int addWith = 0;
        for (int i = 0; i < m_gameSysEntriesContainerTr.childCount; i++)
        {
            Transform t = m_gameSysEntriesContainerTr.GetChild(i);
            GameObject obj = t.gameObject;
            if (obj.activeSelf)
                addWith += ITEM_WIDTH;
        }
        return OFFSE_POS + addWith;
    }

    /// <summary>
    /// Animating falls into the showing branch.
    /// </summary>
    void SetGameSysPos()
    {
        var pos = menuShowingAnchoredPos;
        if (m_state == MenuState.Hiding)
        {
            pos = new Vector2(GetHidingPos(), 0f);
        }

        m_gameSysEntriesContainerTr.anchoredPosition = pos;
    }

    /// <summary>
    /// Editor context menu action. It reads the panel from transform because
    /// m_gameSysEntriesContainerTr is only set in OnCreateModule.
    /// </summary>
    [ContextMenu("SetAsMenuShowingAnchoredPos")]
    public void SetAsMenuShowingAnchoredPos()
    {
        var mCSEC_Trans = transform.FindChild("container/panel") as RectTransform;
        menuShowingAnchoredPos = mCSEC_Trans.anchoredPosition;
    }

    [ContextMenu("SetAsHidingAnchoredPos")]
    public void SetAsHidingAnchoredPos()
    {
        var mCSEC_Trans = transform.FindChild("container/panel") as RectTransform;
        menuHidingAnchoredPos = mCSEC_Trans.anchoredPosition;
    }

    //刷新菜单列表tip
    void RefreshMenuTip(bool force = false)
    {
        // While the menu is showing, each entry displays its own tip, so the merged badge is only
        // recomputed when hidden or forced.
        if (force || m_state == MenuState.Hiding)
        {
            bool hasTip = false;
            foreach (var kvp in m_tipDict)
            {
                if (kvp.Value)
                {
                    Debug.Log("key is true:" + kvp.Key);
                    hasTip = true;
                    // One true flag is enough, so the scan stops at the first.
                    break;
                }
            }

            // icon_left is the hint shown while the menu is hidden.
            SetActive("switch_btn/icon_left/tip", hasTip);
        }
    }
}
