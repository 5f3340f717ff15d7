/*
 * Rename dialog: the player types a new name, which is sent to the game server and, on success,
 * counted as one more rename. The number of earlier renames decides the view on opening. The first
 * rename shows a message with no cost, later ones show a cost up to a configured limit, and at the
 * limit confirm is grayed out and disabled. Callbacks come from an OpenParams object passed as the
 * first open parameter. The cancel callback runs at most once, on cancel or close, and not after a
 * successful rename.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;
using zenrelin;

public class HandleConfirmWithGoodsWindow : BaseWindow
{
    /// <summary>
    /// Settings handed to OnOpenWindow as its first parameter.
    /// </summary>
    public class OpenParams
    {
        public OpenStyle Style = OpenStyle.ConfirmAndCancel;
        public string Title;
        public string Msg;
        public string Confirm;
        public string Cancel;
        public List<Goods> Goods;
        public Action ConfirmCallback;
        public Action CancelCallback;

    }

	public InputField input;
	public Text titleTxt;
	public Text msgTxt;
	public Text costTxt;
	public Image costIcon;
	public Text costNumTxt;
	public Text confirmTxt;
	public Text cancelTxt;
	public Text defaultInputTxt;

	public Transform goodsParantTr;
	public GameObject costObj;
	public GameObject confirmObj;
	public GameObject cancelObj;

	/// <summary>
	/// Input longer than this is cut to this many characters as it is typed.
	/// </summary>
	const int MAX_NAME_SIZE = 12;	
	private GameObject m_goodsItemPrefab;
	private Action m_confirmCallback;
	private Action m_cancelCallback;
	public enum OpenStyle
	{
		ConfirmOnly, 
		ConfirmAndCancel,
	}
	public static OpenParams CreateParams()
	{
		return new OpenParams();
	}


	public override void OnCreateWindow()
	{
		base.OnCreateWindow();
		m_goodsItemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/World/ConfirmWithGoods/goods_item.prefab");
		if (m_goodsItemPrefab == null)
		{
			Debug.LogError("m_goodsItemPrefab load error");
		}
		RegistBtnAction("panel/btn_confirm", OnClickConfirm);

		TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);

		confirmTxt.text = TextData.GetText(203205);
		costTxt.text = TextData.GetText(203203);

        defaultInputTxt.text = TextData.GetText(203206);
		// The cost icon comes from the resource item table row chosen by a configured constant;
		// nothing is loaded if that row is missing or is not a ResItem.
		var row = TCoreSystem<TableLoader>.Instance.GetEntry<ResItemList>(ConstantData.GetValue(11102)) as ResItem;
		if (row != null)
		{
			LoadIcon(costIcon, "ResourceItem/", row.icon);
		}
		input.onValueChanged.AddListener(OnInputValueChanged);
    }

	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
		// Missing or wrong-type parameters log an error and return before any callback or view
		// state is set.
		if(theParams.Length == 0)
        {
			Debug.LogError("invalid argument");
			return;
		}
		var setting = theParams[0] as OpenParams;
		if(setting == null)
		{
			Debug.LogError("invalid argument");
			return;
		}
		m_confirmCallback = setting.ConfirmCallback;
		m_cancelCallback = setting.CancelCallback;
		// With no earlier renames, the cost row is hidden and only a message is shown.
		if(TCoreSystem<RoleSys>.Instance.ChangeNameTime == 0)
		{
			msgTxt.text = TextData.GetText(203204);
			msgTxt.gameObject.SetActive(true);
			costObj.SetActive(false);
		}
		else if(TCoreSystem<RoleSys>.Instance.ChangeNameTime < ConstantData.GetValue(11105))
		{
			costNumTxt.text = GetEditNameCost().ToString();
			msgTxt.gameObject.SetActive(false);
			costObj.SetActive(true);
		}
		else
		{
			msgTxt.text = TextData.GetText(203202);
			confirmObj.GetComponent<Image>().color = Color.gray;
			confirmObj.GetComponent<Button>().interactable = false;
			msgTxt.gameObject.SetActive(true);
			costObj.SetActive(false);
		}
    }

	void SetTextIfNotNull(Text txt , string value )
    {
		if (!string.IsNullOrEmpty(value))
        {
			txt.text = value;
        }
    }

	public void OnClickConfirm()
	{
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Empty names and names equal to the current role name are rejected locally, before any
        // request is sent.
        if (string.IsNullOrEmpty(input.text))
		{
            TCoreSystem<UISys>.Instance.ShowTip("Please enter a new name");
            return;
		}

		if (string.Equals(TCoreSystem<RoleSys>.Instance.RoleName, input.text))
		{
		    TCoreSystem<UISys>.Instance.ShowTip("Please enter a diffrent name");
		    return;
		}
        var req = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(751);
        req.stBody.stRoleOtherChangeNameReq.szName = input.text;

        // The reply is handled asynchronously in this callback, which is registered together with
        // this window.
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req, (CSMsgResult result, CSMsg repMsg) =>
        {
            // Only a successful exchange is handled; a nonzero status is used as a text id for the
            // tip.
            if (result == CSMsgResult.Success)
            {
                var status = repMsg.stBody.stRoleOtherChangeNameRsp.istatus;
                if (status == 0)
                {
                    if (m_confirmCallback != null)
                    {
                        m_confirmCallback.Invoke();
                    }
                    // The local rename count goes up only after the server accepts, which raises
                    // the next cost.
                    TCoreSystem<RoleSys>.Instance.AddChangeNameTime();
                    var evt = GameEvents.Get<RoleInfoModifiedEvent>();
                    TCoreSystem<EventSys>.Instance.Publish(evt);
                    input.text = string.Empty;
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(203201));
                    // Cleared before closing so that OnCloseWindow does not treat a successful
                    // rename as a cancel.
                    m_cancelCallback = null;
                    TCoreSystem<UISys>.Instance.CloseWindow(this);
                }
                else
                {
                    TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(status));
                }
            }
        }, this, NetConnectionType.GameServer);
    }


	/// <summary>
	/// The cost grows linearly with earlier renames: base plus step times count. For example, base
	/// 100, step 50 and 2 renames give 200.
	/// </summary>
	int GetEditNameCost()
	{
		var baseCost = ConstantData.GetValue(11103);
		var extraCost = ConstantData.GetValue(11104) * TCoreSystem<RoleSys>.Instance.ChangeNameTime;
		return baseCost + extraCost;
	}

	private void OnInputValueChanged(string val)
	{
		// Example: a 15-character value is cut to its first 12. Setting input.text raises this
		// handler again with 12 characters, which passes.
		if (val.Length > MAX_NAME_SIZE)
		{
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(203207));
			input.text = val.Substring(0, MAX_NAME_SIZE);
			return;
		}
	}

	public void OnClickCancel()
	{
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		if(null != m_cancelCallback)
		{
			m_cancelCallback.Invoke();
			m_cancelCallback = null;
		}
		input.text = string.Empty;
		TCoreSystem<UISys>.Instance.CloseWindow(this);
	}

	public override void OnCloseWindow()
	{
		base.OnCloseWindow();
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
		// The cancel callback also runs on any other close; OnClickCancel and a confirmed rename
		// clear it first, so it runs at most once.
		if (null != m_cancelCallback)
		{
			m_cancelCallback.Invoke();
		}
		input.text = string.Empty;
		m_confirmCallback = null;
        m_cancelCallback = null;
	}

}
