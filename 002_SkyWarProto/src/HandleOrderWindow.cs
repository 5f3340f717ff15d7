/*
 * Shows the order board inside a building window: a scroll list of order cells, the selected
 * order's demands and rewards, and submit and refresh buttons whose state follows the OrderSystem
 * countdowns. Opening the window reloads the list, subscribes to the shared refresh and
 * airship-return countdowns and to new-order and equipment-picked events, and closing removes each
 * of these subscriptions and clears the selection. Picking a cell goes through OnSelectOrderCell
 * into _SelectOrder, which rebuilds the demand list, resets the diamond toggle and recomputes both
 * button states. Submitting or refreshing sends a request to OrderSystem, and its callback reloads
 * the affected views and re-registers the matching countdown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using SGame;

public class HandleOrderWindow : BuildingWindowBase
{
    public ScrollRect m_orderScrollView;
    public Transform m_orderDemandsParentTr;
    public Toggle useDiamondsToggle;
    public GameObject useDiamondSubmitTipObj;
    public Text useDiamondSubmitTipTxt;
    public Text orderNameTxt;
    public Button submitBtn;
    public Button refreshBtn;

    protected override bool IsNeedMoveCamera { get { return false; } }
    protected override bool NeedShowUpgradePanel { get { return false; } }

    /// <summary>
    /// Cell prefabs loaded once in OnCreateWindow; LayoutOrders instantiates order cells from the
    /// first and _SelectOrder instantiates demand cells from the second.
    /// </summary>
    GameObject m_orderCellPrefab;
    GameObject m_demandCellPrefab;
    public DemandMenuPanel demandMenuPanel;

    /// <summary>
    /// Icon transforms that the coin and exp collect effects start from after a successful submit.
    /// </summary>
    Transform m_goldCollectStartTr;
    Transform m_expCollectStartTr;

    //测试代码
    public void Debug_OnClickRefreshData()
    {
        TCoreSystem<OrderSystem>.Instance.TriggerGenerateNextOrderCompleted();
    }

    public GameObject submitBg;
    public GameObject countDownBg;
    public GameObject shipdisableBg;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        m_orderCellPrefab = GameUtils.LoadResource<GameObject>("UI/Item/Order/OrderItemView.prefab");
        m_demandCellPrefab = GameUtils.LoadResource<GameObject>("UI/Item/Order/OrderDemandItem.prefab");
        SetLabel(Find("panel/title/Text"), TextData.GetText(201702));
        SetLabel(Find("panel/refresh/Text"), TextData.GetText(201703));
        SetLabel(Find("panel/submit/Text"), TextData.GetText(201704));

        // Every change of the toggle goes through OnToggleUseDiamonds, including changes made from
        // code such as the reset in _SelectOrder.
        useDiamondsToggle.onValueChanged.AddListener(OnToggleUseDiamonds);
        useDiamondSubmitTipObj.SetActive(false);

        m_goldCollectStartTr = Find("panel/reward/coin/ico");
        m_expCollectStartTr = Find("panel/reward/exp/ico");

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    void OnToggleUseDiamonds(bool val)
    {
        // With diamond payment chosen, UpdateSubmitButtonState can enable submit even when the
        // selected order's demands are not met.
        m_useDiamonds = val;
        UpdateSubmitButtonState();

        // m_isWindowOpen is cleared by OnClickClose and set when _SelectOrder picks an unsatisfied
        // order, so toggle changes outside that state play no click sound.
        if(m_isWindowOpen)
            TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
    }


    /// <summary>
    /// Whether the next submit pays diamonds for the missing demands; passed to RequestSubmitOrder.
    /// </summary>
    bool m_useDiamonds;
    bool m_isWindowOpen;

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        _ReloadOrders();

        _RegisterRefreshOrderCountDown();
        _RegisterSubmitOrderCountDown();

        // Both events only call _ReloadOrders, which rebuilds the cells and the selection from
        // OrderSystem.
        TCoreSystem<EventSys>.Instance.AddListener<NewOrderCreatedEvent>(OnNewOrderCreatedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<UserEquipmentPickedEvent>(OnUserEquipmentPickedEvent);
    }

    void _RegisterRefreshOrderCountDown()
    {
        // A null countdown means no refresh cooldown is running, so nothing is subscribed and
        // UpdateRefreshButtonState alone reflects that state.
        CountDown cd = TCoreSystem<OrderSystem>.Instance.RefreshOrderCountDown;
        if (cd != null)
        {
            // Removing before adding keeps a single subscription per handler even when this runs
            // several times on the same countdown, as it does after each refresh request.
            cd.onCountDown -= OnCountDown_RefreshOrder;
            cd.onComplete -= OnComplete_RefreshOrder;
            cd.onCountDown += OnCountDown_RefreshOrder;
            cd.onComplete += OnComplete_RefreshOrder;
            cd.RefreshNow();
        }
    }

    void _UnRegisterRefreshOrderCountDown()
    {
        CountDown cd = TCoreSystem<OrderSystem>.Instance.RefreshOrderCountDown;
        if (cd != null)
        {
            cd.onCountDown -= OnCountDown_RefreshOrder;
            cd.onComplete -= OnComplete_RefreshOrder;
        }
    }

    void _RegisterSubmitOrderCountDown()
    {
        // While this countdown exists, UpdateSubmitButtonState keeps the submit button disabled.
        CountDown cd = TCoreSystem<OrderSystem>.Instance.AirShipBackCountDown;
        if (cd != null)
        {
            cd.onCountDown -= OnCountDown_SubmitOrder;
            cd.onComplete -= OnComplete_SubmitOrder;
            cd.onCountDown += OnCountDown_SubmitOrder;
            cd.onComplete += OnComplete_SubmitOrder;
            cd.RefreshNow();
        }
    }

    void _UnRegisterSubmitOrderCountDown()
    {
        CountDown cd = TCoreSystem<OrderSystem>.Instance.AirShipBackCountDown;
        if (cd != null)
        {
            cd.onCountDown -= OnCountDown_SubmitOrder;
            cd.onComplete -= OnComplete_SubmitOrder;
        }
    }

    void OnCountDown_RefreshOrder(float left, float total, object context)
    {
        // Remaining seconds are rounded to a whole number before formatting, e.g. 59.6 becomes 60.
        refreshCountDownTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(left), 2);
    }

    void OnComplete_RefreshOrder(object context)
    {
        // On completion only the button state is recomputed; it reads the OrderSystem countdown
        // property again rather than this countdown.
        UpdateRefreshButtonState();
    }

    void OnCountDown_SubmitOrder(float left, float total, object context)
    {
        submitCountDownTxt.text = GameUtils.FormatLeftTimeStr(Mathf.RoundToInt(left), 2);
    }

    void OnComplete_SubmitOrder(object context)
    {
        UpdateSubmitButtonState();
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

        // The event system and the countdowns belong to shared system instances and would
        // otherwise keep calling into this window after it closes.
        TCoreSystem<EventSys>.Instance.RemoveListener<NewOrderCreatedEvent>(OnNewOrderCreatedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<UserEquipmentPickedEvent>(OnUserEquipmentPickedEvent);

        m_selectedOrder = null;
        m_selectedOrderItemView = null;
        _UnRegisterRefreshOrderCountDown();
        _UnRegisterSubmitOrderCountDown();
    }

    void _ReloadOrders()
    {

        // The selected order is the first satisfied one, or else the first order, and is null when
        // there are no orders.
        List<Order> orders = TCoreSystem<OrderSystem>.Instance.GetAllOrders();

        Order selectedOrder = TCoreSystem<OrderSystem>.Instance.GetFirstSatisfiedOrder_Or_FirstOrderIfNoneSatisfied();
        LayoutOrders(orders, selectedOrder);
        // A null selection matches no cell in LayoutOrders, so _SelectOrder never runs and the
        // refresh button must be updated here.
        if(selectedOrder == null)
            UpdateRefreshButtonState();

        // Any open demand menu refers to the old demand cells, so it is hidden.
        demandMenuPanel.Hide();
    }

    void OnNewOrderCreatedEvent(NewOrderCreatedEvent evt)
    {
        _ReloadOrders();
    }

    void OnUserEquipmentPickedEvent(UserEquipmentPickedEvent evt)
    {
        _ReloadOrders();
    }


    void LayoutOrders(List<Order> orderList, Order selectedOrder = null)
    {
        // Each old cell runs Clean before removal, dropping the handlers it may have added to the
        // new-order countdown in Render.
        GameUtils.RemoveChildren(m_orderScrollView.content, delegate(GameObject go)
        {
            var view = go.GetComponent<OrderItemView>();
            view.Clean();
        });

        for (int i = 0; i < orderList.Count; i++)
        {
            Order o = orderList[i];
            GameObject cellGo = GameUtils.InstantiateGameObject(m_orderCellPrefab, m_orderScrollView.content);
            var view = cellGo.GetComponent<OrderItemView>();
            view.Render(o, null);
            view.SetOnSelectListener(OnSelectOrderCell);

            // Only the cell whose order equals the chosen one gets OnSelect; with a null selection
            // no cell is selected.
            if (selectedOrder == o)
            {
                view.OnSelect();
            }
        }

        // At most one placeholder cell is appended after the orders, showing the new-order
        // countdown, and only while the list is below MaxOrdersNumber; e.g. with a maximum of 4
        // and 3 orders the list shows 4 cells.
        if (orderList.Count < TCoreSystem<OrderSystem>.Instance.MaxOrdersNumber)
        {
            if (TCoreSystem<OrderSystem>.Instance.NewOrderCountDown != null)
            {
                GameObject cellGo = GameUtils.InstantiateGameObject(m_orderCellPrefab, m_orderScrollView.content);
                var view = cellGo.GetComponent<OrderItemView>();
                view.Render(null, TCoreSystem<OrderSystem>.Instance.NewOrderCountDown);
                view.SetOnSelectListener(OnSelectOrderCell);
            }
        }
        else
        {
            // A full list is expected to have no new-order countdown; a mismatch is only logged.
            if (TCoreSystem<OrderSystem>.Instance.NewOrderCountDown != null)
            {
                Debug.LogError("queue fulled, but countdown is not null");
            }
        }
    }

    void _SelectOrder(Order o)
    {
        // Stored first because UpdateSubmitButtonState and UpdateRefreshButtonState both read
        // m_selectedOrder.
        m_selectedOrder = o;
        // Demand cells are rebuilt from scratch for each selection, one per Goods entry in
        // DemandsList.
        GameUtils.RemoveChildren(m_orderDemandsParentTr);

        List<Goods> demandsList = o.DemandsList;
        for (int i = 0; i < demandsList.Count; i++)
        {
            Goods g = demandsList[i];
            GameObject cellGo = GameUtils.InstantiateGameObject(m_demandCellPrefab, m_orderDemandsParentTr);
            var view = cellGo.GetComponent<OrderDemandItemView>();
            view.Render(g);
            view.SetOnSelectListener(OnSelectOrderDemandCell);
        }

        SetLabel(Find("panel/reward/coin/label"), o.RewardCoin.ToString());
        SetLabel(Find("panel/reward/exp/label"), o.RewardExp.ToString());

        // A satisfied order hides the diamond tip; otherwise the tip shows the diamond price for
        // the demands still missing.
        if (o.IsSatisfied())
        {
            useDiamondSubmitTipObj.SetActive(false);
        }
        else
        {
            useDiamondSubmitTipObj.SetActive(true);
            useDiamondSubmitTipTxt.text = TextData.GetText(201705, o.GetDiamondsPriceToSatisfyLeftDemands().ToString());
            m_useDiamonds = false;

            m_isWindowOpen = true;
        }
        // Setting isOn to false raises onValueChanged only when the toggle was on, which calls
        // OnToggleUseDiamonds and clears m_useDiamonds; when it was already off, no event fires
        // and m_useDiamonds keeps its current value.
        useDiamondsToggle.isOn = false;

        UpdateSubmitButtonState();
        UpdateRefreshButtonState();

        orderNameTxt.text = o.Name;
    }

    /// <summary>
    /// Exactly one of submitBg, shipdisableBg and countDownBg ends up active: countDownBg while the
    /// airship countdown exists, submitBg when none exists and diamonds are chosen or the order is
    /// satisfied, and shipdisableBg otherwise.
    /// </summary>
    void UpdateSubmitButtonState()
    {
        Order o = m_selectedOrder;
        if (o == null)
            submitBtn.interactable = false;

        var b = TCoreSystem<OrderSystem>.Instance.AirShipBackCountDown == null;
        if (b)
        {
            if (m_useDiamonds || (o != null && o.IsSatisfied()))
            {
                submitBtn.interactable = true;
                submitBg.SetActive(true);
                countDownBg.SetActive(false);
                shipdisableBg.SetActive(false);
            }
            else
            {
                submitBg.SetActive(false);
                countDownBg.SetActive(false);
                shipdisableBg.SetActive(true);
            }
        }
        else
        {
            submitBtn.interactable = false;
            submitBg.SetActive(false);
            countDownBg.SetActive(true);
            shipdisableBg.SetActive(false);
        }
        // The countdown text and the submit title swap places, so the title shows only when no
        // airship countdown is running.
        var isCountingDown = !b;

        submitCountDownTxt.gameObject.SetActive(isCountingDown);
        submitTitleTxt.gameObject.SetActive(!isCountingDown);
    }

    void UpdateRefreshButtonState()
    {
        Debug.Log("UPDATE REFRESH BUTTON STATE");
        // Refresh is clickable only with a selected order and no refresh countdown; the icon shows
        // when no countdown exists, and the countdown text replaces it otherwise.
        var isRefreshedCount0 = TCoreSystem<OrderSystem>.Instance.RefreshOrderCountDown == null;
        if (m_selectedOrder == null || !isRefreshedCount0)
            refreshBtn.interactable = false;
        else
            refreshBtn.interactable = true;

        if (isRefreshedCount0)
        {
            refreshCountDownTxt.gameObject.SetActive(false);
            refreshIcon.gameObject.SetActive(true);
        }
        else
        {
            refreshCountDownTxt.gameObject.SetActive(true);
            refreshIcon.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// The selected order and its highlighted cell, both cleared in OnCloseWindow.
    /// </summary>
    Order m_selectedOrder;
    OrderItemView m_selectedOrderItemView;
    public Text submitCountDownTxt;
    public Text submitTitleTxt;
    public Text refreshCountDownTxt;
    public Image refreshIcon;

    void OnSelectOrderCell(BaseSelectableCellView<Order> cell, Order data)
    {
        // LayoutOrders registers this listener only on OrderItemView cells, so the cast is
        // expected to succeed.
        OrderItemView realCell = cell as OrderItemView;

        // The previous cell loses its highlight before the new one gains it, so at most one cell
        // shows the selected background.
        if (m_selectedOrderItemView != null)
        {
            m_selectedOrderItemView.SetSelected(false);
        }

        _SelectOrder(data);
        realCell.SetSelected(true);
        m_selectedOrderItemView = realCell;
    }

    void OnSelectOrderDemandCell(BaseSelectableCellView<Goods> cell, Goods data)
    {
        // The demand menu opens at the clicked cell's world position.
        Vector3 pos = cell.transform.position;
        demandMenuPanel.Show(data, pos);
    }

    void _DoSubmit()
    {
        // The callback may run after the window has closed, so the code checks whether the
        // window still exists before touching the UI.
        TCoreSystem<OrderSystem>.Instance.RequestSubmitOrder(m_selectedOrder, m_useDiamonds, delegate (bool succ, string errmsg, List<Goods> rewards)
        {
            // The failure tip comes before the this == null check, so it appears even when the
            // window is gone.
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip("ERROR:" + errmsg);
                return;
            }
            if (this == null)
            {
                return;
            }
            // The list and the airship countdown subscription are refreshed before closing, since
            // a successful submit can change both the order set and the airship countdown.
            _ReloadOrders();
            _RegisterSubmitOrderCountDown();
            UpdateSubmitButtonState();
            OnClickClose();
            int expRewards = 0, coinRewards = 0;
            // Rewards need at least two entries, coin and exp in either order; e.g. [exp 20, coin
            // 100] takes the else branch and gives exp 20 and coin 100. With fewer entries no
            // collect effect plays, but the sound and the event below still run.
            if (rewards.Count < 2)
            {
                Debug.LogError("invalid reward data, need coin、exp");
            }
            else
            {
                if (rewards[0].IsCoin)
                {
                    coinRewards = rewards[0].Count;
                    expRewards = rewards[1].Count;
                }
                else
                {
                    expRewards = rewards[0].Count;
                    coinRewards = rewards[1].Count;
                }
                TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(ResourceCollectSys.ResType.RoleExp, m_expCollectStartTr, expRewards, ResourceCollectSys.IconType.Exp);
                TCoreSystem<ResourceCollectSys>.Instance.ShowCollectEffect(ResourceCollectSys.ResType.Gold, m_goldCollectStartTr, coinRewards, ResourceCollectSys.IconType.Gold);
            }
            AppsFlyerMgr.AFEvent(AppsFlyerEvent.order);

            TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.ORDER_SUCCESS);

            // Listeners of RefreshHeroTipEvent are notified after every successful submit.
            RefreshHeroTipEvent evt = GameEvents.Get<RefreshHeroTipEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evt);
        });
    }

    //Button Listener
    public void OnClickSubmit()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Paying with diamonds for a selected order always asks for confirmation with the price; a
        // satisfied order submits directly.
        if (m_useDiamonds && m_selectedOrder != null)
        {
            string msg = TextData.GetText(201707, m_selectedOrder.GetDiamondsPriceToSatisfyLeftDemands().ToString());
            TCoreSystem<UISys>.Instance.ShowConfirm(msg, delegate
            {
                _DoSubmit();
            }, null, "Common/confirm_ui_window", true);
        }
        else if (m_selectedOrder != null && m_selectedOrder.IsSatisfied())
        {
            _DoSubmit();
        }
    }
    /// <summary>
    /// Scans the list's children in order for the cell whose data equals o, returning null when no
    /// cell matches.
    /// </summary>
    OrderItemView GetOrderItemViewWithOrder(Order o)
    {
        int n = m_orderScrollView.content.childCount;
        for(int i = 0; i < n; i++)
        {
            Transform tr = m_orderScrollView.content.GetChild(i);
            OrderItemView cell = tr.GetComponent<OrderItemView>();
            if (cell.GetData() == o)
            {
                return cell;
            }
        }
        return null;
    }

    public void OnClickRefresh()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        if (m_selectedOrder == null)
            return;

        // The refresh request is sent only after the player confirms the dialog.
        string msg = TextData.GetText(201720);
        TCoreSystem<UISys>.Instance.ShowConfirm(msg, delegate
        {
            TCoreSystem<OrderSystem>.Instance.RequestRefreshOrder(m_selectedOrder, delegate (bool succ, string errmsg)
            {
                // The callback re-renders the selected order's cell, rebuilds the demand panel and
                // subscribes to whichever refresh countdown OrderSystem now holds.
                OrderItemView view = GetOrderItemViewWithOrder(m_selectedOrder);
                view.Render(m_selectedOrder, null);
                _SelectOrder(m_selectedOrder);
                _RegisterRefreshOrderCountDown();
                UpdateRefreshButtonState();
            });
        }, null, "Common/confirm_ui_window", true);
    }

    public override void OnClickClose()
    {
        base.OnClickClose();
        // Clearing the flag makes later toggle changes, such as the reset in _SelectOrder, skip
        // the click sound until the flag is set again.
        m_isWindowOpen = false;
    }
}
