/*
 * Charge store window. On open it loads ChargeSys.m_charge_record_list into the ChargeScrollView
 * under Scroller, calls the SDK restore, and reloads the list on every ChargeSuccessEvent until
 * closed. OnCreateWindow points the Scroller's EnhancedScroller at that ChargeScrollView as its
 * delegate. Through IExecuteLastWindowFunc it publishes LastWindowOpenEvent and
 * LastWindowCloseEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using SkyWarProto;

/// <summary>
/// 充值
/// </summary>
public class HandleChargeWindow : BaseWindow, IExecuteLastWindowFunc
{


    private EnhancedScroller m_scroller;


	/// <summary>
	/// 打开页面后显示面板
	/// </summary>
	/// <param name="theParams"></param>
	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
        InitWindowData(theParams);
        InitWindowdetail();

        SGameSDKMgr.Instance.SDK_ReStore();

        // Removed in OnCloseWindow, so reloads only happen while the window is open.
        TCoreSystem<EventSys>.Instance.AddListener<ChargeSuccessEvent>(OnChargeSuccEvt);
    }

    /// <summary>
    /// Reloads from m_charge_record_list, so the rows reflect whatever ChargeSys holds at that
    /// moment.
    /// </summary>
    void OnChargeSuccEvt(ChargeSuccessEvent e)
    {
        InitScrollView();
    }

	public override void RefreshWindow (params object[] theParams)
	{
		base.RefreshWindow (theParams);
	}

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

        TCoreSystem<EventSys>.Instance.RemoveListener<ChargeSuccessEvent>(OnChargeSuccEvt);
    }

    public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		CreateScrollView ();
    }

	public override void OnDestroyWindow ()
	{
		base.OnDestroyWindow ();
		DestroyScrollView ();
	}

	private void InitWindowData(params object[] theParams)
	{
		
	}


	private void InitWindowdetail()
	{
        InitScrollView();
	}

	private void InitScrollView()
	{
		ChargeScrollView scrollView = Find ("Scroller").GetComponent<ChargeScrollView> ();
		if (scrollView != null)
		{
			// Passes the ChargeSys list itself rather than a copy, so the view reads its current
			// contents at each reload.
			scrollView.LoadData (TCoreSystem<ChargeSys>.Instance.m_charge_record_list);
		}
	}

	public override void OnPointerClick (UnityEngine.EventSystems.PointerEventData eventData, GameObject sender, object data)
	{
		string guideBtnName = sender.name;
		switch (guideBtnName)
		{
			case "background/btn_close":
				TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
				this.OnClickClose ();
				break;
		}
	}



	public override void OnClickClose ()
	{
		TCoreSystem<UISys>.Instance.CloseWindow (this);
	}

	//创建滑动列表
	private void CreateScrollView ()
	{
		Transform tran = Find ("Scroller");
		m_scroller = tran.GetComponent<EnhancedScroller> ();
		// The delegate is the ChargeScrollView on the same object, which also sets itself as
		// delegate in its Start.
		m_scroller.Delegate = tran.GetComponent<ChargeScrollView> ();
	}

	//释放滑动列表
	private void DestroyScrollView ()
	{
		m_scroller = null;
	}

	#region Interface
	//界面关闭后回调处理。BaseWindow才派发事件，解决未打开界面调用closeWindow引起的事件问题
	public void WindowOpenFunc()
	{
        LastWindowOpenEvent evt = GameEvents.Get<LastWindowOpenEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    public void WindowCloseFunc()
	{
        // Unlike BuildingWindowBase, the close event is always published here.
        LastWindowCloseEvent evt = GameEvents.Get<LastWindowCloseEvent>();
        TCoreSystem<EventSys>.Instance.Publish(evt);
    }

    #endregion
}
