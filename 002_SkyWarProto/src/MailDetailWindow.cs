/*
 * Shows one mail with its sender, topic, send time, content and up to five attachment slots, plus
 * a pick button. OnOpenWindow takes the brief at index 0 and the detail at index 1;
 * InitWindowdetail renders only when both are present. Clicks are routed by the sender object's
 * name. Picking calls MailSys.SendPickItems with a callback that plays collect effects from the
 * reward slots, re-evaluates the reward panel and button from the brief's flags, plays a sound and
 * publishes RefreshHeroTipEvent. On close, a RefreshMainMailWindowEvent is published when MailSys
 * reports m_none_showed_change.
 */
using UnityEngine;
using System;
using SkyWarProto;
using zenrelin;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MailDetailWindow : BaseWindow
{
	/// <summary>
	/// Both fields are assigned only when at least two parameters arrive, so they keep earlier
	/// values otherwise. A parameter of the wrong type becomes null and stops rendering.
	/// </summary>
	private CSMailBriefInfo m_brief;
	private CSMailInfo m_detail;

	#region basic func
	public MailDetailWindow() : base()
	{

	}

	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
		InitData (theParams);
		InitWindowdetail ();
	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
		if (TCoreSystem<MailSys>.Instance.m_none_showed_change)
		{
			RefreshMainMailWindowEvent evt = GameEvents.Get<RefreshMainMailWindowEvent>();
			TCoreSystem<EventSys>.Instance.Publish(evt);
		}
	}

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		InitStaticText ();
		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
	}

	public override void OnDestroyWindow ()
	{
		base.OnDestroyWindow ();
	}

	/// <summary>
	/// theParams is not re-read here; the window re-renders from the brief and detail stored at
	/// opening.
	/// </summary>
	public override void RefreshWindow (params object[] theParams)
	{
		base.RefreshWindow (theParams);
		InitWindowdetail ();
	}
    #endregion

    #region init
    private void InitWindowdetail ()
	{
		if (m_detail == null || m_brief == null) {
			return;
		}
		InitContent ();
		RefreshBtn ();
	}

	private void InitData(params object[] theParams)
	{
		if (theParams.Length > 1) {
			m_brief = theParams [0] as CSMailBriefInfo;
			m_detail = theParams [1] as CSMailInfo;
		}
	}

	private void RefreshBtn ()
	{
		// The pick button is visible only when the mail has attachments and uiisextracted is not
		// 1.
		bool show = (m_brief.uiisextracted != 1 && m_brief.ihasattach > 0);
		SetActive (Find ("panel/btn_pick"), show);
	}

	private void InitStaticText ()
	{
		SetLabel (Find ("panel/head_line/text_name"), TextData.GetText (202112));
		SetLabel (Find ("panel/head_line/text_theme"), TextData.GetText (202113));
		SetLabel (Find ("panel/head_line/text_time"), TextData.GetText (202114));
		SetLabel (Find ("panel/bg/label"), TextData.GetText (202116));
		SetLabel (Find ("panel/Reward/label"), TextData.GetText (202115));
		SetLabel (Find ("panel/btn_pick/Text"), TextData.GetText (202117));
	}
	#endregion

	#region event handle
	public override void OnPointerClick (PointerEventData eventData, GameObject sender, object data)
	{
		string name = sender.name;
		// Dispatch uses the GameObject name, so the buttons must be named "btn_close" and
		// "btn_pick"; any other name is ignored.
		switch(name)
		{
		case "btn_close":
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
            OnClickClose (); break;
		case "btn_pick":
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
            OnPickItems (); break;
		}
	}

	public override void OnClickClose ()
	{
		TCoreSystem<UISys>.Instance.CloseWindow (this);
	}

	public void OnPickItems()
	{
        // The callback runs after SendPickItems is done with it, so the effects start from the
        // slots before InitRewards rebuilds or hides the reward panel.
        Action onResOperate = () =>
        {
            var resSys = TCoreSystem<ResourceCollectSys>.Instance;
            if (m_detail.astrewarditems != null)
            {
                Transform resRoot = Find("panel/Reward/items");
                for (int i = 0; i < m_detail.astrewarditems.Count; i++)
                {
                    Transform itemRoot = resRoot.Find("item_" + i);
                    int id = m_detail.astrewarditems[i].iCfgID;
                    int count = m_detail.astrewarditems[i].iCount;
                    Goods temp = new Goods(id, count);
                    // Only ids that resolve to an item or an equipment get a collect effect, which
                    // flies from that slot's transform.
                    if (temp.Item != null || temp.Equip != null)
                    {
                        var resType = resSys.GetResTypeByID(id);
                        TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(resType, itemRoot, count,
                            temp.GetIcon());
                    }
                }
            }


            // Panel and button are recomputed from the brief's current flags rather than hidden
            // outright.
            InitRewards();
            RefreshBtn();
            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.MAIL_SUCCESS);

            RefreshHeroTipEvent ee = GameEvents.Get<RefreshHeroTipEvent>();
            TCoreSystem<EventSys>.Instance.Publish(ee);
        };
		TCoreSystem<MailSys>.Instance.SendPickItems(m_brief, onResOperate);
	}
	#endregion

	#region view handle

	private void InitContent ()
	{
		MailText mail_text = MailContentHelper.GetMailContent(m_detail, m_brief);
		SetLabel (Find ("panel/mail/sender"), mail_text.m_sender);
		SetLabel (Find ("panel/mail/topic"), mail_text.m_title);
		SetLabel (Find ("panel/mail/time_str"), TCoreSystem<TimerSys>.Instance.GetTimeStrByTimeStamp (m_brief.uisendtime));
		SetLabel (Find ("panel/mail/content"), mail_text.m_content);
		InitRewards ();
	}

	private void InitRewards()
	{
		// The reward panel shows only when the mail has attachments and uiisextracted is exactly
		// 0.
		if (m_brief.ihasattach > 0 && m_brief.uiisextracted == 0) {
			SetActive (Find ("panel/Reward"), true);
			InitRewardsDetail ();
		} else {
			SetActive (Find ("panel/Reward"), false);
		}
	}

	private void InitRewardsDetail()
	{
		Transform root = Find ("panel/Reward/items");
		Transform child = null;
		// There are five fixed slots, item_0 to item_4. With three rewards, slots 0–2 are filled
		// and 3–4 are hidden; rewards past the fifth are not shown.
		for (int index = 0; index < 5; ++index) {
			child = root.Find ("item_" + index);
			if (m_detail.astrewarditems.Count > index) {
				SetActive (child, true);
				InitSingleReward (child, m_detail.astrewarditems[index].iCfgID, m_detail.astrewarditems[index].iCount);
			} else {
				SetActive (child, false);
			}
		}
	}

	private void InitSingleReward(Transform root, int id, int count)
	{
		Goods temp = new Goods (id, count);
		LoadIcon (root.Find ("ico"), temp.GetIcon ());
		SetLabel (root.Find ("bg/num"), count.ToString());

        UIUtility.SetQualityFrame(root.Find("quality"), temp.GetQuality());

		// Only equipment rewards get the glow, tinted with the equipment's quality colour and
		// matched by its Outline; other rewards hide it.
		Image img = root.Find ("ico_glow").GetComponent<Image> ();
		if (temp.Equip != null) {
			img.gameObject.SetActive(true);
			img.sprite = temp.GetIcon();
			Color c = temp.Equip.Equip.GetQualityColor();
			img.color = c;
			Outline ol = img.GetComponent<Outline>();
			ol.effectColor = c;
		} else {
			img.gameObject.SetActive(false);
		}
	}
	#endregion
}
