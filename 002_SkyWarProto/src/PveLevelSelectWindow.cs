/*
 * Lets the player pick a troop for a PVE level and then either challenge the level or patrol it;
 * the file also holds the reward, troop-cell and ranking-collect views this uses. Opening reads
 * the level, chooses the stamina cost by whether a challenge is needed, lays out drop rewards and
 * rebuilds the troop cells. Each TroopItemView reports selection to OnSelectTroopCell, which moves
 * the highlight, stores the troop in m_selectedTroop and updates the consume label. The patrol and
 * challenge handlers check that troop's map, patrol and member state before sending a request. A
 * successful challenge opens the result window, publishes a victory event and rebuilds the troop
 * list.
 */
using EnhancedUI.EnhancedScroller;
using zenrelin;
using SkyWarProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择關卡队伍窗口
/// </summary>
public class HandlePveLevelSelectTroopWindow : BaseWindow,IStackableWindow
{
    /// <summary>
    /// Both prefabs are loaded once in OnCreateWindow and instantiated for each reward and troop on
    /// every open.
    /// </summary>
    private GameObject rewardItemPrefab;
    public Transform rewardParentTr;

    private GameObject troopItemPrefab;
    public ScrollRect troopsScrollView;
    public Color allowPatrolColor = Color.green;
    public Color forbbidenPatrolColor = Color.red;

    public GameObject noTroopsTipGameObj;


    //button_challenge : 征戰 ; button2_patrol :巡邏
    public GameObject challengeButton;
    public GameObject patrolButton;

    //当前的关卡
    ResHeroPveLevel m_level;

    //巡逻按鈕上的時間
    public Text patrolTimeTxt;

    /// <summary>
    /// The cost is kept as a string for display. UpdateConsume parses it back to compare, so it
    /// must be set before any troop is rendered.
    /// </summary>
    string costVIT; //消耗

    //选择的队伍
    Troop m_selectedTroop;

    Text titleTxt;//标题
    Text consumeTxt;//消耗
    Text suggestCETxt;//建议战力

    Text challengeTxt;//征戰
    Text patrolTxt;//巡邏   剩余時間    木鹏星 00:30:00

    //队伍Item的选中统一管理
    BaseSelectableCellView <Troop> m_selectedCell;

    /// <summary>
    /// True when this level's ID is at least the latest level's ID. With a latest ID of 105, level
    /// 105 needs a challenge and level 104 allows a patrol. This value decides the cost, which
    /// button is visible and whether patrol is interactable.
    /// </summary>
    bool m_needChallenge
    {
        get
        {
            return m_level.ID >= TCoreSystem<PveLevelSys>.Instance.GetLatestLevel().ID;
        }
    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        rewardItemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/fuben/RewardItemView.prefab");
        troopItemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/fuben/TroopItemView.prefab");

        titleTxt = GetComponentFromChild<Text>("panel/title/label");
        consumeTxt = GetComponentFromChild<Text>("panel/troops/label2");
        suggestCETxt = GetComponentFromChild<Text>("panel/recommend_zdl/label2");

        // The button labels are cached once; both buttons must have a child named "Text".
        challengeTxt = challengeButton.transform.Find("Text").GetComponent<Text>();
        patrolTxt = patrolButton.transform.Find("Text").GetComponent<Text>();

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        // Requires theParams[0] to be a ResHeroPveLevel, because m_level is used on the next line.
        m_level = theParams[0] as ResHeroPveLevel;
        titleTxt.text = m_level.Name;
        suggestCETxt.text = m_level.Score.ToString();

        // The two constant keys are read as numbers and stored as text; which key is used depends
        // only on m_needChallenge.
        if (m_needChallenge)
        {
            costVIT = ConstantData.GetValue(11001).ToString();
        }
        else
        {
            costVIT = ConstantData.GetValue(11002).ToString();
        }

        // Rewards are laid out before the troops, and costVIT is already set by this point for
        // UpdateConsume.
        LayoutDropItems(m_level);
        RefreshLevelData();
    }

    void RefreshLevelData()
    {
        // Also runs after a won challenge, so the troop list and button states are rebuilt from
        // current troop data.
        ReloadTroops();
        if (m_needChallenge)
        {
            challengeButton.SetActive(true);
            patrolButton.SetActive(false);
        }
        else
        {
            challengeButton.SetActive(false);
            patrolButton.SetActive(true);
        }
        // The level time is rounded to a whole number before formatting, so 1799.6 becomes 1800.
        patrolTimeTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(m_level.Time), 2);
    }

    //布局掉落奖励
    void LayoutDropItems(ResHeroPveLevel level)
    {
        // Old reward cells are removed first so reopening the window does not stack duplicates.
        GameUtils.RemoveChildren(rewardParentTr);
        var rew = level.DropItem;
        for (int i = 0; i < rew.Count; i++)
        {
            var l = rew[i];
            // A drop entry with Id 0 produces no cell.
            if(l.Id == 0)
            {
                continue;
            }
            GameObject cell = GameUtils.InstantiateGameObject(rewardItemPrefab, rewardParentTr);
            RewardItemView v = cell.GetComponent<RewardItemView>();
            // The table entry is cast to ResItem and paired with the drop count in a Goods, which
            // RewardItemView renders.
            var r = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResItemList>(l.Id) as ResItem;
            var goods = new Goods(r, l.Num);
            v.Render(goods);
        }
    }

    void ReloadTroops()
    {
        // With no troops, the list is hidden, a tip is shown, and both buttons are disabled and
        // tinted black.
        var troops = TCoreSystem<TroopSys>.Instance.GetNotEmptyTroops();
        if (troops == null || troops.Count == 0)
        {
            troopsScrollView.gameObject.SetActive(false);
            noTroopsTipGameObj.SetActive(true);
            var tip = noTroopsTipGameObj.GetComponentInChildren<Text>();
            tip.text = TextData.GetText(201322);

            challengeButton.GetComponent<Button>().interactable = false;
            patrolButton.GetComponent<Button>().interactable = false;

            challengeButton.GetComponent<Image>().color = Color.black;
            patrolButton.GetComponent<Image>().color = Color.black;
        }
        else
        {
            troopsScrollView.gameObject.SetActive(true);
            noTroopsTipGameObj.SetActive(false);

            challengeButton.GetComponent<Button>().interactable = true;
            patrolButton.GetComponent<Button>().interactable = true;

            challengeButton.GetComponent<Image>().color = Color.white;
            patrolButton.GetComponent<Image>().color = Color.white;


            // Each old cell runs Clean before removal, which detaches its countdown handlers and
            // its patrol-start listener.
            var troopsParent = (Transform)troopsScrollView.content;
            GameUtils.RemoveChildren(troopsParent, (go) =>
             {
                //清理数据和事件
                TroopItemView vv = go.GetComponent<TroopItemView>();
                 vv.Clean();
             });

            for (int i = 0; i < troops.Count; i++)
            {
                var tp = troops[i];
                GameObject cell = GameUtils.InstantiateGameObject(troopItemPrefab, troopsScrollView.content);
                TroopItemView v = cell.GetComponent<TroopItemView>();
                // Must come before Render, because Render colours the CE text against this value.
                v.SendSuggestCE(m_level.Score);
                v.Render(tp);

                v.SetOnSelectListener(OnSelectTroopCell);

                // The first troop is auto-selected only when no cell is selected. m_selectedCell
                // is cleared on close and after a won challenge, so both cases start again from
                // the first troop.
                if (i == 0 && m_selectedCell == null)
                {
                    //默认选择第一支队伍作为出征队伍
                    v.OnSelect();
                    // The consume label is updated here directly for the default troop.
                    UpdateConsume(troops[i].GetTroopVIT());
                }
            }
        }
    }

    void OnSelectTroopCell(BaseSelectableCellView<Troop> cell,Troop data)
    {
        // Clicking the cell that is already selected does nothing.
        if (m_selectedCell == cell)
        {
            return;
        }
        if (m_selectedCell != null)
        {
            m_selectedCell.OnDeselect();
        }
        // m_selectedCell is assigned last, after the previous cell is deselected and the troop is
        // stored.
        OnSelectTroop(data);
        UpdateConsume(data.GetTroopVIT());
        m_selectedCell = cell;
    }

    void UpdateConsume(int vit)
    {
        string vitText = vit.ToString();
        // If costVIT is "10", a troop with 6 shows a formatted text built from "6" followed by
        // "/10", and a troop with 12 shows "12/10".
        if (vit < int.Parse(costVIT)) {
            vitText = TextData.GetText(100081, new string[] {vit.ToString()});
        }
        consumeTxt.text = vitText + "/" + costVIT;
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        // Clearing these makes the next open start without a selection, so ReloadTroops selects
        // the first troop again.
        m_selectedCell = null;
        m_selectedTroop = null;
    }

    public void OnClickPatrol()
    {
        // m_selectedTroop stays null until a troop is selected through OnSelectTroop.
        if (m_selectedTroop == null)
        {
            return;
        }        
        // A patrol needs total CE of at least the level's Score. A troop with 900 against a Score
        // of 1000 gets a tip and no request.
        if(m_selectedTroop.GetTotalCE()< m_level.Score)
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201337));//战斗力低于巡逻标准
            return;
        }



        // A map assignment is checked first. Mining gets one tip and any other map state gets
        // another.
        if (m_selectedTroop.MapState != MapTroopState.None)
        {
            //在地图上被其他建筑指派了状态
            if (m_selectedTroop.MapState == MapTroopState.Mineing)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1654));//该队伍被派往星球，无法执行该操作
            }
            else
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1655));//该队伍被指派了城市职能，无法执行该操作
            }
            return;
        }


        // A troop that is not free is blocked only in Patrol or PatrolComplete. Member fatigue and
        // wounds are checked only for free troops.
        if (m_selectedTroop.State != TroopState.Free)
        {
            //在巡逻或   巡逻完毕
            if (m_selectedTroop.State == TroopState.Patrol || m_selectedTroop.State == TroopState.PatrolComplete)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1653));//队伍正在巡逻任务中
                return;
            }
        }
        else
        {
            var mstate = m_selectedTroop.GetMemberState();
            if (mstate == TroopMemberState.Tired)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1651));//该队伍没有《活体VIT》，无法执行该操作
                return;
            }
            if (mstate == TroopMemberState.Wounded)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1652));//该队伍没有健康成员，无法执行该操作
                return;
            }
        }


        //开始执行巡逻
        TCoreSystem<PveLevelSys>.Instance.RequestPatrol(m_level, m_selectedTroop, (bool succ,string errmsg) => {
            // Unity's overloaded == treats a destroyed window as null, so a reply that arrives
            // after close is ignored.
            if (this == null)
            {
                //用户手动关闭窗口
                return;
            }
            if (succ == false)
            {
                Debug.LogError(errmsg);
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            }
            else
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201334));
                TCoreSystem<UISys>.Instance.CloseWindow(this);
            }
        });
    }

    public void OnClickChallenge()
    {
        // The click sound plays before any check, even with no troop selected.
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (m_selectedTroop == null)
        {
            return;
        }        
        // These are the same state checks as the patrol handler, without the CE gate.
        if (m_selectedTroop.MapState != MapTroopState.None)
        {
            //在地图上被其他建筑指派了状态
            if (m_selectedTroop.MapState == MapTroopState.Mineing)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1654));//该队伍被派往星球，无法执行该操作
            }
            else
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1655));//该队伍被指派了城市职能，无法执行该操作
            }
            return;
        }

        if (m_selectedTroop.State != TroopState.Free)
        {
            //在巡逻或   巡逻完毕
            if (m_selectedTroop.State == TroopState.Patrol || m_selectedTroop.State == TroopState.PatrolComplete)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1653));//队伍正在巡逻任务中
                return;
            }
        }
        else
        {
            var mstate = m_selectedTroop.GetMemberState();
            if (mstate == TroopMemberState.Tired)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1651));//该队伍没有《活体VIT》，无法执行该操作
                return;
            }
            if (mstate == TroopMemberState.Wounded)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(1652));//该队伍没有健康成员，无法执行该操作
                return;
            }
        }

        TCoreSystem<PveLevelSys>.Instance.RequestChallenge(m_level, m_selectedTroop, (bool succ,string errmsg,LevelResult challengeResult,List<Goods> rewardList)=>
        {
            if (this == null)
            {
                //用户手动关闭窗口
                return;
            }
            if (succ == false)
            {
                Debug.LogError(errmsg);
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            }
            else
            {
                // The result window receives the challenge result and the reward list as its
                // parameters.
                TCoreSystem<UISys>.Instance.OpenWindow("fuben/jiesuan_window", true, UILayer.Dynamic, challengeResult, rewardList);

                //发出通关事件
                LevelChallengeVictoryEvent e = GameEvents.Get<LevelChallengeVictoryEvent>();
                e.Level = m_level;

                TCoreSystem<EventSys>.Instance.Publish(e);

                // Resetting the cell lets RefreshLevelData auto-select the first remaining troop.
                m_selectedCell = null;

                //重建下ui,去除出征中的队伍
                RefreshLevelData();
            }          
        });
    }

    public void OnclickTroopEdit()
    {
        // Only the first building with this config id is passed to the opened window. If none
        // exists, a tip is shown and nothing opens.
        var buildings = TCoreSystem<BuildingSys>.Instance.GetExistingBuildingsByCfgId(18);
        if (buildings.Count <= 0)
        {
            TCoreSystem<UISys>.Instance.ShowTip("there is no CommandCenter");
            return;
        }

        // Opens the troop editor, then closes this window and clears the stacked entries for it.
        TCoreSystem<UISys>.Instance.OpenWindow("zuozhanzhongxin/fight_ui_window",true,UILayer.Dynamic, buildings[0]);
        TCoreSystem<UISys>.Instance.CloseWindow(this);
        TCoreSystem<UISys>.Instance.ClearStackedPlugin(this);
    }


    private void OnSelectTroop(Troop tp)
    {
        // A null troop disables both buttons without changing m_selectedTroop.
        var selectPatrol = patrolButton.GetComponent<Button>();
        if (tp == null)
        {
            var challengeBtn = challengeButton.GetComponent<Button>();
            selectPatrol.interactable = false;
            challengeBtn.interactable = false;
            return;
        }

        m_selectedTroop = tp;
        // Patrol stays disabled on levels that still need a challenge, matching which button
        // RefreshLevelData shows.
        if (m_needChallenge)
        {
            selectPatrol.interactable = false;
        }
        else
        {
            selectPatrol.interactable = true;
        }
    }

    /// <summary>
    /// Windows with this key are treated as one stack group.
    /// </summary>
    public string GetStackKey()
    {
        return "PveLevelWindow";
    }
}


public class RewardItemView : MonoBehaviour, IResItemDataSoure
{
    public Image icon;
    public Image quality;
    public Text numTxt;
    public Text nameTxt;
    IDisplayableItem m_item;

    /// <summary>
    /// Requires item to be a Goods, because the casts below assume it for the ID and quality.
    /// </summary>
    public void Render(IDisplayableItem item)
    {
        m_item = item;
        icon.sprite = item.GetIcon();
        if (nameTxt != null)
        {
            nameTxt.text = item.GetName();
        }
        if (numTxt != null)
        {
            // This one item's count is scaled by 1 plus a decoration buff. A count of 100 with a
            // buff value of 1 shows "x200".
            if (((Goods)item).Item.ID == 10028)
            {
                numTxt.text = "x" + (item.GetCount() * (1 + TCoreSystem<BuildingSys>.Instance.GetDecorationBuff(34)));
            }
            else
            {
                numTxt.text = "x" + item.GetCount();
            }
        }
        //品质边框
        int resQid = ((Goods)item).Item.qualityID - 1;
        var name = "quality_bg_condidates/quality_bg_" + resQid;
        var q = this.transform.GetComponentFromChild<Image>(name);
        quality.sprite = q.sprite;
    }

    public IDisplayableItem GetDisplayableItem()
    {
        return m_item;
    }
}


public class TroopItemView:BaseSelectableCellView<Troop>
{
    public Text nameTxt;
    public Text CETxt;//战斗力
    public Transform characterParentTr;

    public GameObject selectedBgObj;

    public GameObject patrolStateObj;

    public Text patrolTxt;//巡逻
    public Text patrolTimeTxt;//巡逻計時
    public Text completeTxt;
    public Text stateTxt;

    /// <summary>
    /// Stays 0 until SendSuggestCE is called, and then every troop's CE shows green.
    /// </summary>
    int levelCE;

    TroopMemberState troopState;

    public GameObject raceBuffObj;
    public GameObject homeBuffObj;
    public GameObject relationBuffObj;

    protected override void OnCreat()
    {
        base.OnCreat();
        patrolTxt.text = TextData.GetText(201306);
        completeTxt.text = TextData.GetText(201308);
    }


    public override void Render(Troop data)
    {
        base.Render(data);
        nameTxt.text = data.Name;
        CETxt.text = data.GetTotalCE().ToString();
        // Red when the troop's CE is below the level's suggested score, green otherwise.
        CETxt.color = data.GetTotalCE() < levelCE ? Color.red : Color.green;
        
        var character = data.GetLeader();

        character.LoadUIModel(characterParentTr);
        RenderBuff(data);

        //先检查是否被锁定在地图上
        if (data.MapState != MapTroopState.None)
        {
            patrolStateObj.SetActive(false);
            stateTxt.transform.parent.gameObject.SetActive(true);
            if (data.MapState == MapTroopState.Mineing) 
            {   //采矿中
                stateTxt.text = TextData.GetText(203518);
            }
            else 
            {   //建造资源地中
                stateTxt.text = TextData.GetText(203517);
            }
            
        }
        else if (data.State != TroopState.Free)
        {
            patrolStateObj.SetActive(true);

            if(data.State == TroopState.Patrol)//正在巡逻
            {
                patrolTxt.gameObject.SetActive(true);
                patrolTimeTxt.gameObject.SetActive(true);

                completeTxt.transform.parent.gameObject.SetActive(false);

                // These handlers update the countdown label and are removed again in Clean.
                data.PatrolCountDown.onCountDown += OnPatrolCountDown;
                data.PatrolCountDown.onComplete += OnPatrolCompleted;
                data.PatrolCountDown.RefreshNow();
            }
            else//巡逻完毕
            {
                completeTxt.transform.parent.gameObject.SetActive(true);

                patrolTxt.gameObject.SetActive(false);
                patrolTimeTxt.gameObject.SetActive(false);
            }
        }
        else
        {
            patrolStateObj.SetActive(false);
            troopState = data.GetMemberState();
            switch(troopState)
            {
                case TroopMemberState.Tired:
                    {
                        stateTxt.transform.parent.gameObject.SetActive(true);
                        stateTxt.text = TextData.GetText(201003);
                    } break;
                case TroopMemberState.Wounded:
                    {
                        stateTxt.transform.parent.gameObject.SetActive(true);
                        stateTxt.text = TextData.GetText(201004);

                    } break;
                default:
                    {
                        stateTxt.transform.parent.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        // The listener lets a troop that starts patrolling later switch to the countdown view;
        // Clean removes it.
        TCoreSystem<EventSys>.Instance.AddListener<TroopStartPatrolEvent>(OnTroopStartPatrolEvent);
    }

    public void SendSuggestCE(int value)
    {
        levelCE = value;
    }

    void RenderBuff(Troop troop)
    {
        bool raceBuff = false;
        bool homeBuff = false;
        bool relationBuff = false;
        TCoreSystem<HeroCombineSys>.Instance.GetTroopCombinationFlags(troop, out raceBuff, out homeBuff, out relationBuff);
        SetBuffAppear(raceBuffObj, raceBuff);
        SetBuffAppear(homeBuffObj, homeBuff);
        SetBuffAppear(relationBuffObj, relationBuff);
    }

    void SetBuffAppear(GameObject go, bool appear)
    {
        Image buffImg = go.GetComponent<Image>();
        if(appear)
        {
            buffImg.color = Color.white;
        }
        else
        {
            buffImg.color = Color.gray;
        }
    }

    void OnTroopStartPatrolEvent(TroopStartPatrolEvent evt)
    {
        // The listener reacts only when the event's troop is the one this cell renders.
        if(evt.TheTroop==m_data)
        {
            patrolStateObj.SetActive(true);
            patrolTimeTxt.gameObject.SetActive(true);
            m_data.PatrolCountDown.onCountDown += OnPatrolCountDown;
            m_data.PatrolCountDown.onComplete += OnPatrolCompleted;
            m_data.PatrolCountDown.RefreshNow();
        }
    }

    public override void OnSelect()
    {
        base.OnSelect();
        selectedBgObj.SetActive(true);
    }

    public override void OnClick()
    {
        base.OnClick();
        // Clicking shows the same highlight as OnSelect. Only OnDeselect hides it.
        selectedBgObj.SetActive(true);

    }

    public override void OnDeselect()
    {
        base.OnDeselect();
        selectedBgObj.SetActive(false);
    }

    void OnPatrolCountDown(float leftTime, float totalTime, object context)
    {
        // The remaining time is rounded before formatting, just like the level time in the window.
        patrolTimeTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime), 2);
    }

    void OnPatrolCompleted(object context)
    {
        //nothing to do anymore
    }

    public void Clean()
    {
        // Countdown handlers are removed only when a countdown exists, but the event listener is
        // removed in every case.
        if (m_data.PatrolCountDown != null)
        {
            m_data.PatrolCountDown.onCountDown -= OnPatrolCountDown;
            m_data.PatrolCountDown.onComplete -= OnPatrolCompleted;
        }
        TCoreSystem<EventSys>.Instance.RemoveListener<TroopStartPatrolEvent>(OnTroopStartPatrolEvent);
    }

}


/// <summary>
/// Registers itself with ResourceCollectSys while enabled and shows current prosperity, animating
/// the number when a rank resource arrives.
/// </summary>
public class RankResourceCollectHandle : MonoBehaviour ,IResourceCollectTarget
{
    Transform m_collectRankEffectToTr;
    NumberChangeEffect m_changeEffect;

    private void Start()
    {
        // Cached in Start because RefreshPower needs it. RefreshPower must not run before Start.
        m_changeEffect = transform.Find("power/text").GetComponent<NumberChangeEffect>();

        SetLabel("power/title", TextData.GetText(203402)); // "战力"
    }

    public void Refresh()
    {
        // Sets the text directly. RefreshPower goes through NumberChangeEffect instead.
        SetLabel("power/text", TCoreSystem<BuildingSys>.Instance.GetCurrentProsperity().ToString());   
    }


    private void OnEnable()
    {
        // Registration follows enable state, so a disabled handle receives no collect callbacks.
        TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget(this);
    }

    private void OnDisable()
    {
        TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget(this);
    }



    void RefreshPower()
    {
        m_changeEffect.EnableEffect(TCoreSystem<BuildingSys>.Instance.GetCurrentProsperity());
    }

    void SetLabel(string path, string text)
    {
        Text t = transform.Find(path).GetComponent<Text>();
        t.text = text;
    }


    //====================资源收集相关
    //以下两个方法必须要返回固定的值，因为h在游戏过程中可以创建多个，且动画过程中可能会被删除
    public ResourceCollectSys.ResType GetCollectType()
    {
        return ResourceCollectSys.ResType.Rank;
    }

    public Vector2 GetEndScreenPosition()
    {
        // The target transform is looked up once and cached.
        if(m_collectRankEffectToTr==null)
        {
            m_collectRankEffectToTr = transform.Find("power");
        }
        return UIUtility.GetScreenPos(m_collectRankEffectToTr);
    }


    public void OnResourceCollected(int ammount)
    {
        // The collected amount is only logged. The display animates to the current prosperity,
        // whatever the amount.
        RefreshPower();

        Debug.Log("rank collected:" + ammount);
    }

    public void OnResourceCollectStart(Sprite icon)
    {
    }
}
