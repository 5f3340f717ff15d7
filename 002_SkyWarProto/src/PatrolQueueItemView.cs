/*
 * Shows one patrol queue slot for a Troop. While the troop patrols, the view subscribes to its
 * countdown to update the remaining time and the fill mask. When the countdown completes, it
 * renders again, shows the completion effect and publishes a refresh event. Pressing the icon
 * shows a tip with the troop name and level, and clicking the reward passes the troop and this
 * transform to the listener set through SetGetRewardListener. Clean removes the countdown handlers
 * that Render adds.
 */
using zenrelin;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PatrolQueueItemView : MonoBehaviour
{
    public Image icon;                  //  出战英雄icon
    public Image mask;                  //  cd遮罩
    public GameObject completedStateObj;   // 完成状态
    public GameObject patrolStateObj;      // 巡逻状态
    public Text timeTxt;                // 剩余巡逻时间
    public Text desTxt;                 // 描述
    public GameObject completeFxObj;    // 完成特效
    public GameObject clickFxObj;       // 点击完成特效

    Troop m_troop;

    /// <summary>
    /// Optional; without it, OnClickGetReward only shows the click effect.
    /// </summary>
    Action<Troop,Transform> m_onClickGetRewardsAction;
    private GameObject itemTipViewPrefab;

    public void SetGetRewardListener(Action<Troop, Transform> cb)
    {
        m_onClickGetRewardsAction = cb;
    }

    public void Render(Troop troop)
    {
        desTxt.text = TextData.GetText(201327);
        m_troop = troop;
        // Hidden first, so only the completed branch turns the effect on.
        completeFxObj.SetActive(false);
        switch(troop.State){
            case TroopState.Patrol:
                completedStateObj.SetActive(false);
                patrolStateObj.SetActive(true);
                completeFxObj.SetActive(false);
                // set icon
                Sprite spr = troop.GetLeader().GetUIIconSprite();
                icon.sprite = spr;
                // cd
                troop.PatrolCountDown.onCountDown += OnCountDown;
                troop.PatrolCountDown.onComplete += OnCountDownCompleted;
                // Called after subscribing so that any callback it raises reaches this view.
                troop.PatrolCountDown.RefreshNow();
                break;
            case TroopState.PatrolComplete:
                completedStateObj.SetActive(true);
                patrolStateObj.SetActive(false);
                completeFxObj.SetActive(true);
                break;
            default:
                Debug.LogError("should not in this state");
                break;
        }
    }
    // Clean memory
    public void Clean()
    {
        // Guards the case where Clean runs before any Render, while m_troop is still null.
        if(m_troop != null && m_troop.PatrolCountDown != null){
            m_troop.PatrolCountDown.onComplete -= OnCountDownCompleted;
            m_troop.PatrolCountDown.onCountDown -= OnCountDown;
        }
    }

    void OnCountDown(float leftTime, float totalTime, object context)
    {
        // Rounded to whole seconds before formatting, so 29.6 shows as 30.
        timeTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(leftTime), 2);
        // The fill runs down from 1 to 0: 30 left of 120 gives 0.25.
        mask.fillAmount = leftTime / totalTime;
    }

    void OnCountDownCompleted(object context)
    {
        // Render reads troop.State again, so it shows the completed objects once the state is
        // PatrolComplete.
        Render(m_troop);
        completeFxObj.SetActive(true);

        ReFreshExploreTipEvent refreshEvent = GameEvents.Get<ReFreshExploreTipEvent>();
        TCoreSystem<EventSys>.Instance.Publish(refreshEvent);
    }


    public void OnPressDownPatrolIcon()
    {
        // 出战队伍队长信息
        if (itemTipViewPrefab == null)
        {
            itemTipViewPrefab = GameUtils.LoadResource<GameObject>("UI/Item/fuben/TipPanel/ArrayTipPanel.prefab");
        }
        GameObject go = GameUtils.InstantiateGameObject(itemTipViewPrefab);
        ResTipViewPanel resTip = go.GetComponent<ResTipViewPanel>();
        // get pve level item name
        ResHeroPveLevel level = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroPveLevelList>(m_troop.LevelId) as ResHeroPveLevel;
        resTip.Render(m_troop.Name,TextData.GetText(201307,level.Name));
        TCoreSystem<TapTipSys>.Instance.ShowTip(icon.rectTransform, go, Vector2.zero);
    }

    public void OnPressUpPatrolIcon()
    {
        TCoreSystem<TapTipSys>.Instance.CloseTip(icon.rectTransform);
    }

    public void OnClickGetReward()
    {
        // The click effect shows even when no listener is set.
        clickFxObj.SetActive(true);
        if (m_onClickGetRewardsAction != null){
            m_onClickGetRewardsAction(m_troop,transform);
        }
    }
}
