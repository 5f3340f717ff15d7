/*
 * Result popup after a charge. It expects a Charge and a GoodInfo as its first two open parameters
 * and shows the charge's ResDiamond icon and the granted count. It stays open across scene
 * transitions.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;
using zenrelin;

public class HandleChargeResultWindow : BaseWindow, INeedCloseWhenSceneTransition
{
	/// <summary>
	/// 充值
	/// </summary>
	private Charge m_data;
    private GoodInfo m_good;
    private Image icon;

	public bool IsNeedCloseWhenSceneTransition(string fromScene, string toScene)
	{
		return false;
	}
        

	/// <summary>
	/// 打开页面后显示面板
	/// </summary>
	/// <param name="theParams"></param>
	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
        InitWindowData(theParams);
        InitWindowdetail();
	}

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();

        icon = this.GetComponentFromChild<Image>("Panel/success/diamond");
		RegistBtnAction ("Panel/btn_close" , OnClickClose);

    }

	private void InitWindowData(params object[] theParams)
	{
		// With fewer than two parameters, both fields keep their previous values.
		if (theParams != null && theParams.Length > 1)
		{
			this.m_data = (Charge)theParams[0];
            this.m_good = (GoodInfo)theParams[1];
        }
	}


	private void InitWindowdetail()
	{
        // Without a Charge, the error is logged and the icon and count are left unchanged.
        if(m_data == null)
        {
            Debug.LogError("HanldeHeroFightWindow get null data!!!");
            return;
        }

        int cfgId = m_data.iid;
        // The icon comes from the ResDiamond entry whose id is the charge's iid.
        ResDiamond resDiamond = TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResDiamondList>(cfgId) as zenrelin.ResDiamond;

        icon.sprite = GameUtils.LoadUISprite("Gems/" + resDiamond.icon);
        icon.SetNativeSize();

        SetLabel(Find("Panel/success/reward/num"), this.m_good.iCount.ToString());
    }

}
