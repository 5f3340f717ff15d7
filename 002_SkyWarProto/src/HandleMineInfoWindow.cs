/*
 * Shows a world mine's name, resource, amount and owner, and offers Collect or Attack depending on
 * who holds it. The window draws once from the local WorldMine and again when the detail reply
 * arrives, which supplies the owner's name and amount base. Both buttons close this window and
 * open the troop selection window with this object as the argument. This window then answers it
 * through its IHandleWorldTroopSelectWindowDelegate members: GetTargetPos, GetSelectButtonText,
 * OnSelectTroop and IsAttackBehaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleMineInfoWindow : BaseWindow, IUniqueWindow, IHandleWorldTroopSelectWindowDelegate {

    /// <summary>
    /// Chosen in RefreshUI from the local mine's owner checks, not from the server reply.
    /// </summary>
    enum OccupyState
    {
        None = 0,
        OwnToMe = 1,
        OwnToOthers = 2
    }

	private Text titleTxt;
    private Image resIcon;
    private Text ammountTxt;
    private Text coordXTxt;
    private Text coordYTxt;

    private GameObject noOwnerInfoObj;


    private GameObject ownerInfoObj;
    private Text ownerTitleTxt;
    private Text ownerNameTxt;


	private Text occupyTxt;
	private GameObject attackBtn;
	private GameObject collectBtn;



    private WorldMine m_mine;
    private MineDetailInfo m_detailInfo;
    /// <summary>
    /// Zero until the detail reply arrives, so the first RefreshUI computes the amount from a zero
    /// base and start time.
    /// </summary>
    private int m_baseCount;
    private uint m_currStateStartTime;

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
        titleTxt            = this.GetComponentFromChild<Text>("panel/bg/label");
        resIcon             = this.GetComponentFromChild<Image>("panel/ziyuan/Image");
        ammountTxt          = this.GetComponentFromChild<Text>("panel/ziyuan/num");
        coordXTxt           = this.GetComponentFromChild<Text>("panel/normal state/x/num");
        coordYTxt           = this.GetComponentFromChild<Text>("panel/normal state/y/num");

        ownerInfoObj        = Find("panel/owner").gameObject;
        ownerTitleTxt       = this.GetComponentFromChild<Text>("panel/owner/title");
        ownerNameTxt        = this.GetComponentFromChild<Text>("panel/owner/text_name");
        noOwnerInfoObj      = Find("panel/no_owner").gameObject;

        SetLabel("panel/no_owner/des", TextData.GetText(203505));
        SetLabel("panel/Attack/Text",  TextData.GetText(203503));
        SetLabel("panel/Collect/Text", TextData.GetText(203501));


		collectBtn = Find ("panel/Collect").gameObject;
		attackBtn = Find ("panel/Attack").gameObject;

		RegistBtnAction ("panel/close_btn", OnClickClose);
		RegistBtnAction ("panel/Collect", OnClickOccupy);
		RegistBtnAction ("panel/Attack", OnClickAttack);
        RegistBtnAction("panel/hint/Image", OnClickHelp);
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
	}

	
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        m_mine = theParams[0] as WorldMine;
        // A wrong parameter logs an error and leaves the window showing its previous contents.
        if (m_mine == null)
        {
            Debug.LogError("bad parameter, expect WorldMine");
            return;
        }
        titleTxt.text = m_mine.Name;
        resIcon.sprite = m_mine.GetResIconSprite();
        Vector2 pos = m_mine.Position;
        coordXTxt.text = Mathf.RoundToInt(pos.x).ToString();
        coordYTxt.text = Mathf.RoundToInt(pos.y).ToString();

        // First draw before the reply. In the OwnToOthers case the owner name stays blank until
        // m_detailInfo is set.
        RefreshUI();

        TCoreSystem<WorldSys>.Instance.RequestMineDetailInfo(m_mine.Id, (bool succ, string errmsg, MineDetailInfo info) =>
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
                return;
            }
            m_detailInfo = info;
            m_baseCount = info.Ammount;
            m_currStateStartTime = info.CurrentStateStartTime;
            RefreshUI();
        });
    }
	void RefreshUI(){
        ammountTxt.text = m_mine.GetCurrentAmmount(m_baseCount, m_currStateStartTime).ToString();

        // Order matters: an unowned mine is checked first, then ownership by the player; anything
        // else counts as another player's mine.
        if (!m_mine.HasOwner())
        {
            SetDetail(OccupyState.None);
        }
        else if(m_mine.IsOwnToMe())
        {
            SetDetail(OccupyState.OwnToMe);
            
        }else
        {
            SetDetail(OccupyState.OwnToOthers);
        }
	}


    /// <summary>
    /// OwnToMe hides both buttons and the owner panel.
    /// </summary>
    void SetDetail(OccupyState s)
    {
        switch (s)
        {
            case OccupyState.None:
                collectBtn.SetActive(true);
                attackBtn.SetActive(false);
                ownerInfoObj.SetActive(false);
                break;
            case OccupyState.OwnToOthers:
                collectBtn.SetActive(false);
                attackBtn.SetActive(true);
                ownerInfoObj.SetActive(true);
                ownerTitleTxt.text = TextData.GetText(203504);
                // Null before the detail reply arrives, so the name is cleared rather than read.
                if (m_detailInfo == null)
                {
                    ownerNameTxt.text = string.Empty;
                }
                else
                {
                    ownerNameTxt.text = m_detailInfo.Data.stArmySnapshoot.szName;
                }
                break;
            case OccupyState.OwnToMe:
                collectBtn.SetActive(false);
                attackBtn.SetActive(false);
                ownerInfoObj.SetActive(false);
                break;

        }
    }


    /// <summary>
    /// Attack and Collect open the same troop selection; the button text from GetSelectButtonText
    /// is what tells them apart.
    /// </summary>
    private void OnClickAttack()
    {
        OnClickOccupy();
    }

    private void OnClickHelp()
    {
        TCoreSystem<UISys>.Instance.ShowMsg(TextData.GetText(203508));
    }
	private void OnClickOccupy()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Closes this window first, then opens the troop window with this window passed as its
        // last argument.
        TCoreSystem<UISys>.Instance.CloseWindow(this, true);
        TCoreSystem<UISys>.Instance.OpenWindow("world/world_troops_window", true, UILayer.Dynamic, this);
    }

	public Vector2 GetTargetPos ()
	{
		return m_mine.Position;
	}

	public string GetSelectButtonText ()
	{
		// A mine held by another player gets the attack label; a free mine or one the player owns
		// gets the collect label.
		if (m_mine.IsOwnByOthers ()) {
			return TextData.GetText (202026);
		} else {
			return TextData.GetText (203501);
		}
	}

	public bool OnSelectTroop(Troop t)
	{
		CityInfo myCityInfo = TCoreSystem<WorldSys>.Instance.MyCityInfo;
		// Marching on another player's mine while the city is protected needs confirmation. The
		// march is requested only from the confirm callback, and the cancel callback is null.
		if (m_mine.IsOwnByOthers () && myCityInfo.IsInProtection) {
			TCoreSystem<UISys>.Instance.ShowConfirm (TextData.GetText (202022),
				()=>{ 
					RequestMarchToMind(t);
				}, 
				null, 
				"Common/confirm_ui_window");
		}
		else {
            RequestMarchToMind(t);
		}
		// Returns true whether or not a march is sent, including while the confirm dialog is still
		// open.
		return true;
    }

    private void RequestMarchToMind(Troop t)
    {
        // On failure the server's error text is shown as a tip; success changes nothing here.
        TCoreSystem<WorldSys>.Instance.RequestMarchToMind(t.UID, m_mine.Id, (bool succ, string errmsg) =>
        {
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            }
        });
    }

	/// <summary>
	/// Always false, even for a mine held by another player.
	/// </summary>
	public bool IsAttackBehaviour()
	{
		return  false;
	}
    public string GetUniqueWindowKey()
    {
        return "WorldPopUp";
    }
}
