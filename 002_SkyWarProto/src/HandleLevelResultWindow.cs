/*
 * Shows the outcome of a level. The first parameter is a LevelResult and the second is the reward
 * list. Victory and PatrolVictory show a title, reward cells and the win sound. PickMail shows the
 * same layout with an empty title. Any other result hides the rewards, shows the failure tip and
 * plays the lose sound. Closing invokes a static callback after the window is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HandleLevelResultWindow : BaseWindow {

    /// <summary>
    /// This callback is static, so it is shared by every instance and stays set after the window
    /// closes.
    /// </summary>
    public static Action m_on_close_callback;

    public Transform rewardListTr;
    private GameObject m_rewardCellPrefab;

    private List<Goods> m_rewardList;
    public GameObject failureTipPanel;
    public GameObject victory_bg;
    public GameObject defeated_bg;

    public UnityEngine.UI.Text titleTxt;

    public override void OnOpenWindow(params object[] theParams) {
        base.OnOpenWindow(theParams);

        LevelResult res = (LevelResult)theParams[0];
        // The win and PickMail branches iterate this list, so it must not be null in those cases.
        m_rewardList = theParams[1] as List<Goods>;

        m_rewardCellPrefab = GameUtils.LoadResource<GameObject>("UI/Item/fuben/RewardCell.prefab");

        if (res == LevelResult.Victory || res == LevelResult.PatrolVictory)
        {
            // Victory and PatrolVictory use different title texts but otherwise share the same
            // layout.
            titleTxt.text = (res == LevelResult.Victory) ? TextData.GetText(201320) : TextData.GetText(201323);
            rewardListTr.gameObject.SetActive(true);
            failureTipPanel.SetActive(false);
            victory_bg.SetActive(true);
            defeated_bg.SetActive(false);

            LayoutRewardCells();
            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BATTLE_VICTORY, 1f);
        }
        else if (res == LevelResult.PickMail)
        {
            titleTxt.text = string.Empty;
            rewardListTr.gameObject.SetActive(true);
            failureTipPanel.SetActive(false);
            victory_bg.SetActive(true);
            defeated_bg.SetActive(false);

            LayoutRewardCells();
            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BATTLE_VICTORY, 1f);
        }
        else
        {
            titleTxt.text = TextData.GetText(201321);
            rewardListTr.gameObject.SetActive(false);
            failureTipPanel.SetActive(true);
            victory_bg.SetActive(false);
            defeated_bg.SetActive(true);

            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BATTLE_LOSE, 1f);
        }
    }

    private void LayoutRewardCells()
    {
        // Old cells are removed first, so reopening does not stack rewards from a previous result.
        GameUtils.RemoveChildren(rewardListTr);

        for (int i = 0; i < m_rewardList.Count; ++i)
        {
            Goods reward = m_rewardList[i];
            GameObject cell = GameUtils.InstantiateGameObject(m_rewardCellPrefab, rewardListTr);
            RewardItemView itemView = cell.GetComponent<RewardItemView>();
            itemView.Render(reward);
        }
    }

    public override void OnClickClose() {
        TCoreSystem<UISys>.Instance.CloseWindow(this);

        if(m_on_close_callback != null) {
            // Runs after the close request, and only when a caller has assigned the callback.
            m_on_close_callback.Invoke();
        }

        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
    }

    public void OnClickRecord() {
        TCoreSystem<UISys>.Instance.ShowTip("Record not supported now.");
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }
}
