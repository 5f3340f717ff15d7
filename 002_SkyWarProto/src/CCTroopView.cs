/*
 * Shows one troop slot in a list as one of three panels, only one of which is active: a locked
 * panel, an empty-slot tip, or the troop's details. The owning window sets IsUnlocked,
 * NameWhenTroopIsEmpty and, for locked slots, LockedTipDes before calling Render, because Render
 * reads them to choose the panel. For a filled slot, Render loads the leader model and fills in
 * power, member count, HP and a state tip, then tints three combination buff icons. Render also
 * subscribes to troop rename events, and Clean removes that subscription. OnCellHide hides the
 * model parent, and Render shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCTroopView : BaseSelectableCellView<Troop>
{
    public Text nameTxt;
    public Text CETxt;
    public Text memterCountTxt;

    public GameObject stateTipObj;
    public Text stateTxt;
    public ProgressBar troopHpProgressBar;
    public Text hpTxt;
    /// <summary>
    /// Default colour of the state text; it is replaced with green only for a completed patrol.
    /// </summary>
    public Color red = new Color(1.0f, 0.21960784f, 0.039215688f);
    public Color green = new Color(0.3019608f, 0.8627451f, 0.13333334f);

    public Transform leaderModelParentTr;
    public bool IsUnlocked { get; set; }
    public string LockedTipDes { get; set; }
    public string NameWhenTroopIsEmpty { get; set; }

    public GameObject lockedObj;
    public GameObject troopObj;
    public GameObject emptyTipObj;

    public GameObject raceBuffObj;
    public GameObject homeBuffObj;
    public GameObject relationBuffObj;
    public Text clickToAddTxt;
    private void Awake()
    {
        clickToAddTxt.text = TextData.GetText(201027);
    }
    /// <summary>
    /// Hides the leader model parent, for example when the owning window closes; the next Render
    /// reactivates it.
    /// </summary>
    public void OnCellHide()
    {
        leaderModelParentTr.gameObject.SetActive(false);
    }
    public override void Render(Troop data)
    {
        base.Render(data);
        leaderModelParentTr.gameObject.SetActive(true);
        TCoreSystem<EventSys>.Instance.AddListener<TroopNameUpdateEvent>(OnTroopNameUpdateEvent);
        // A locked slot shows only the default name and the locked tip, written into the first
        // Text found under lockedObj.
        if (!IsUnlocked)
        {
            nameTxt.text = NameWhenTroopIsEmpty;
            var lockedTxt = lockedObj.GetComponentInChildren<Text>();
            lockedTxt.text = LockedTipDes;
            lockedObj.SetActive(true);
            troopObj.SetActive(false);
            emptyTipObj.SetActive(false);
        }
        else
        {
            // A null troop and a troop with zero members both count as empty, so both show the
            // empty-slot tip.
            if (data == null || data.GetMemberCount() == 0)
            {
                nameTxt.text = NameWhenTroopIsEmpty;
                lockedObj.SetActive(false);
                troopObj.SetActive(false);
                emptyTipObj.SetActive(true);

            }
            else
            {
                lockedObj.SetActive(false);
                troopObj.SetActive(true);
                emptyTipObj.SetActive(false);
                var leader = data.GetLeader();
                leader.LoadUIModel(leaderModelParentTr);
                nameTxt.text = data.Name;
                CETxt.text = data.GetTotalCE().ToString();
                // The member count reads as count/limit, e.g. 3 members with a limit of 5 shows
                // "3/5"; the limit comes from the troop system, not from the troop.
                memterCountTxt.text = EZFunTools.LinkStr(data.GetMemberCount(), "/", TCoreSystem<TroopSys>.Instance.GetCurrentMaxMember());
                var allHp = data.GetTotalHp();

                // A total HP of zero would divide by zero, so that case shows an empty bar and 0%.
                if (allHp > 0)
                {
                    var currHp = data.GetCurrentTotalHp();
                    Debug.Log("allHp:" + allHp);
                    Debug.Log("currHp:" + currHp);
                    troopHpProgressBar.Value = currHp / (float)allHp;
                    // The percentage is truncated, not rounded: 37 of 40 HP gives 0.925, shown as
                    // 92%.
                    var hp = (int)(currHp / (float)allHp * 100);
                    hpTxt.text = EZFunTools.LinkStr("HP:", hp, "%");
                }
                else
                {
                    troopHpProgressBar.Value = 0f;
                    hpTxt.text = EZFunTools.LinkStr("HP:", 0, "%");
                }

                // The tip starts visible and red. Map state takes priority over troop state, which
                // takes priority over member state, and the branches below may hide the tip again.
                stateTipObj.SetActive(true);
                stateTxt.color = red;
                if (data.MapState != MapTroopState.None)
                {
                    switch (data.MapState)
                    {
                        // Any map state other than None and Mineing falls to the default branch
                        // and shows the same text as Marching.
                        case MapTroopState.Marching:
                        default:
                            Debug.Log("State Marching");

                            stateTxt.text = TextData.GetText(203517);
                            break;

                        case MapTroopState.Mineing:
                            Debug.Log("State Mining");

                            stateTxt.text = TextData.GetText(203518);
                            break;
                    }
                }
                else
                {
                    // Troop states other than Patrol and PatrolComplete hide the tip.
                    if (data.State != TroopState.None)
                    {
                        if (data.State == TroopState.Patrol)
                            stateTxt.text = TextData.GetText(201005);
                        else if (data.State == TroopState.PatrolComplete)
                        {
                            stateTxt.text = TextData.GetText(1656);
                            stateTxt.color = green;
                        }
                        else
                        {
                            stateTipObj.SetActive(false);
                        }
                    }
                    else
                    {
                        // With neither a map state nor a troop state, the tip reflects the
                        // members' state; only Tired and Wounded keep it visible.
                        var teamState = data.GetMemberState();
                        switch (teamState)
                        {
                            case TroopMemberState.Tired:
                                stateTipObj.SetActive(true);
                                stateTxt.text = TextData.GetText(201003);
                                break;
                            case TroopMemberState.Wounded:
                                stateTipObj.SetActive(true);
                                stateTxt.text = TextData.GetText(201004);
                                break;

                            default:
                                stateTipObj.SetActive(false);
                                break;
                        }
                    }
                }
                // Buff icons are refreshed only for filled slots; locked and empty slots keep
                // whatever tint they had before.
                RenderBuff(m_data);
            }
        }
    }
    /// <summary>
    /// Asks the hero combination system which of three shared traits the troop's heroes have, and
    /// tints the matching icon for each.
    /// </summary>
    void RenderBuff(Troop troop)
    {
        bool isSameRace = false;
        bool isSameHome = false;
        bool isSameRelationShip = false;
        TCoreSystem<HeroCombineSys>.Instance.GetTroopCombinationFlags(troop, out isSameRace, out isSameHome,
            out isSameRelationShip);

        SetBuffAppear(raceBuffObj, isSameRace);
        SetBuffAppear(homeBuffObj, isSameHome);
        SetBuffAppear(relationBuffObj, isSameRelationShip);
    }

    /// <summary>
    /// Only the Image colour changes: white when the buff applies, gray otherwise. The icon object
    /// itself stays active.
    /// </summary>
    void SetBuffAppear(GameObject go, bool appear)
    {
        go.GetComponent<Image>().color = appear == false ? Color.gray : Color.white;
    }
    /// <summary>
    /// Removes the rename subscription that Render adds.
    /// </summary>
    public void Clean()
    {
        TCoreSystem<EventSys>.Instance.RemoveListener<TroopNameUpdateEvent>(OnTroopNameUpdateEvent);
    }

    private void OnTroopNameUpdateEvent(TroopNameUpdateEvent evt)
    {
        // Renames of other troops are ignored: the event's troop is compared with m_data.
        if (evt.theTroop == m_data)
        {
            nameTxt.text = evt.theTroop.Name;
        }
    }

}
