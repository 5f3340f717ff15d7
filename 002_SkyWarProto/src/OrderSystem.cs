/*
 * Keeps the player's order list in step with the game server and runs three countdowns around it:
 * refresh, new-order and airship-back. A pushed list message (handler registered in Initialize)
 * goes through InitWithData, which sets the order cap, restarts all three countdowns from absolute
 * server times and refills OrderDataMgr. When the new-order countdown ends, a generate request is
 * sent and any returned order not already stored is added. Submit and refresh requests change the
 * list, restart the related countdown and publish an event. Initialize must run first, because
 * every path uses m_orderMgr.
 */
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;

[RegisterSystem]
public class OrderSystem : TCoreSystem<OrderSystem>, IInitializeable
{
    /// <summary>
    /// Shared order store, set once in Initialize; if the manager is not registered it stays null
    /// and the problem is only logged.
    /// </summary>
    private OrderDataMgr m_orderMgr;


    #region refresh order related

    /// <summary>
    /// True once the refresh countdown has completed or was never started, since both the
    /// completion handler and a past due time set the field to null.
    /// </summary>
    public bool CanRefreshExistingOrder
    {
        get
        {
            return m_refreshExistingOrderCountDown == null;
        }
    }

    private CountDown m_refreshExistingOrderCountDown = null;

    /// <summary>
    /// Seconds to wait before retrying order generation when the list is full or the server gives
    /// no next time.
    /// </summary>
    private const float NEXT_REFRESH_TIME = 600;
    private void OnBuildingOrderListResponse(CSMsgResult result, CSMsg msg)
    {
        // On a failed result the current orders and countdowns are kept.
        if (result != CSMsgResult.Success)
        {
            return;
        }
        CSOrderGetListRsp info = msg.stBody.stOrderGetListRsp;

        List<OrderUnit> list = info.astOrderList;
        uint nextTimeWhenUserCanRefreshExistingOrder = info.uiNextRefreshTime;
        uint nextTimeWhenNewOrderGenerated = info.uiNextNewOrderTime;
        uint nextSubmitTime = info.uiNextSubmitTime;
        Debug.Log("nextSubmitTime:" + nextSubmitTime);
        Debug.Log("currentTime:" + TCoreSystem<CountdownSys>.Instance.GetCurrentTime());
        // The server's next submit time is passed as the airship-back time.
        InitWithData(list, nextTimeWhenNewOrderGenerated, nextTimeWhenUserCanRefreshExistingOrder, nextSubmitTime);
    }

    private CountDown m_generateNextOrderCountDown;
    private CountDown m_airshipBackCountDown;
    public CountDown RefreshOrderCountDown { get { return m_refreshExistingOrderCountDown; } }
    public CountDown AirShipBackCountDown { get { return m_airshipBackCountDown; } }
    public CountDown NewOrderCountDown { get { return m_generateNextOrderCountDown; } }
    /// <summary>
    /// Runs the generate step at once, as if the countdown had just ended.
    /// </summary>
    public void TriggerGenerateNextOrderCompleted()
    {
        OnComplete_GenerateNextOrder(null);
    }

    private void OnComplete_GenerateNextOrder(object context)
    {
        var orderCountNow = m_orderMgr.GetList(true).Count;
        // At or above the cap no request is sent; the countdown reference is dropped and
        // generation waits for a later trigger.
        if (orderCountNow >= MAX_ORDER_NUM)
        {
            m_generateNextOrderCountDown = null;
            return;
        }
        RequestGenerateNewOrder((bool succ, string errmsg, List<Order> newOrderList, uint nextGenerateTime) =>
        {
            if (!succ)
            {
                // On failure nextGenerateTime is 0, so the next step only schedules a retry after
                // NEXT_REFRESH_TIME.
                RefreshNextOrderGenerateCountDown(nextGenerateTime);
                return;
            }

            for (int i = 0; i < newOrderList.Count; i++)
            {
                // Orders the store already contains are skipped, so repeated server replies do not
                // add duplicates.
                if (!GetAllOrders().Contains(newOrderList[i]))
                {
                    m_orderMgr.Add(newOrderList[i]);
                }
            }

            RefreshNextOrderGenerateCountDown(nextGenerateTime);

            // Published even when every returned order was already present.
            NewOrderCreatedEvent evt = GameEvents.Get<NewOrderCreatedEvent>();
            TCoreSystem<EventSys>.Instance.Publish(evt);
        });
    }

    private void OnComplete_AirShipBackCountDown(object context)
    {
        m_airshipBackCountDown = null;
    }

    private void OnComplete_RefreshExisitingOrderCountDown(object context)
    {
        m_refreshExistingOrderCountDown = null;
    }

    public int MaxOrdersNumber
    {
        get
        {
            return MAX_ORDER_NUM;
        }
    }

    /// <summary>
    /// Any running countdown is unregistered first, so at most one exists. Times are absolute
    /// server seconds: with nextTime 1000 and now 940, a 60-second countdown is registered.
    /// </summary>
    private void RefreshExistingOrderCountDown(uint nextTime)
    {
        if (m_refreshExistingOrderCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_refreshExistingOrderCountDown);
            m_refreshExistingOrderCountDown = null;
        }

        uint currTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        float leftTime = 0;
        // Subtracting only when currTime < nextTime keeps the uint difference from wrapping.
        if (currTime < nextTime)
        {
            leftTime = nextTime - currTime;
        }
        else
        {
            // A due time at or before now makes refreshing available immediately.
            OnComplete_RefreshExisitingOrderCountDown(null);
            return;
        }

        m_refreshExistingOrderCountDown = TCoreSystem<CountdownSys>.Instance.Register(leftTime, 1,null);
        m_refreshExistingOrderCountDown.onComplete += OnComplete_RefreshExisitingOrderCountDown;
    }

    private void RefreshNextOrderGenerateCountDown(uint nextTime)
    {
        if (m_generateNextOrderCountDown != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_generateNextOrderCountDown);
            m_generateNextOrderCountDown = null;
        }

        int orderCountNow = m_orderMgr.GetList(true).Count;
        Debug.LogError("Count:" + orderCountNow + "   nextTime:" + nextTime);
        // When the list is full or no time is given, no countdown is kept and a TimerSys callback
        // retries the generate step after NEXT_REFRESH_TIME; that step checks the cap again.
        if (orderCountNow >= MAX_ORDER_NUM||nextTime == 0)
        {
            TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
            {
                TriggerGenerateNextOrderCompleted();
            }, NEXT_REFRESH_TIME);
            return;
        }

        uint currTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        Debug.LogError("currTime:" + currTime);
        float leftTime = 0;
        if (currTime < nextTime)
        {
            leftTime = nextTime - currTime;
        }
        else
        {
            // A due time already passed runs the generate step now.
            OnComplete_GenerateNextOrder(null);
            return;
        }

        m_generateNextOrderCountDown = TCoreSystem<CountdownSys>.Instance.Register(leftTime, 1,null);
        m_generateNextOrderCountDown.onComplete += OnComplete_GenerateNextOrder;
    }
    /// <summary>
    /// Same pattern as the refresh countdown; a null AirShipBackCountDown means the airship is
    /// back.
    /// </summary>
    private void RefreshAirshipBackCountDown(uint nextTime)
    {
        if(m_airshipBackCountDown!=null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_airshipBackCountDown);
            m_airshipBackCountDown = null;
        }

        uint currTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        float leftTime = 0;
        if(currTime<nextTime)
        {
            leftTime = nextTime - currTime;
        }
        else
        {
            OnComplete_AirShipBackCountDown(null);
            return;
        }

        m_airshipBackCountDown = TCoreSystem<CountdownSys>.Instance.Register(leftTime, 1, null);
        m_airshipBackCountDown.onComplete += OnComplete_AirShipBackCountDown;

    }
    /// <summary>
    /// Remaining seconds until nextTime, or 3 when that time has already passed.
    /// </summary>
    private float GetLeftTime(float nextTime)
    {
        uint currTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        float leftTime = 0;
        if (currTime < nextTime)
        {
            leftTime = nextTime - currTime;
        }
        else
        {
            leftTime = 3;
        }
        return leftTime;
    }

    #endregion

    #region data related

    /// <summary>
    /// Static, and 0 until InitWithData reads it from constant data. With 0, every check such as 0
    /// &gt;= 0 treats the list as full.
    /// </summary>
    private static int MAX_ORDER_NUM;

    #endregion

    #region  interface functions
    public Order GetOrder(int id)
    {
        return m_orderMgr.Get(id);
    }
    public List<Order> GetAllOrders()
    {
        return m_orderMgr.GetList(true);
    }


    public void Initialize()
    {
        // The handler registered below uses m_orderMgr, so this lookup has to succeed first.
        m_orderMgr = TCoreSystem<DrivenDataSystem>.Instance.GetMgr<OrderDataMgr>(DrivenDataType.BuildingOrder);
        if (m_orderMgr == null)
        {
            Debug.LogError("OrderMgr is null, please register it first");
        }
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(410, OnBuildingOrderListResponse, NetConnectionType.GameServer);
    }


    public void UnInitialize()
    {
        // Removal needs the same message id, handler and connection type that were used to
        // register.
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(410, OnBuildingOrderListResponse, NetConnectionType.GameServer);
    }

    public void InitWithData(List<OrderUnit> orderData, uint nextTimeWhenNewOrderGenerated, uint nextTimeWhenUserCanRefreshExistingOrder,uint timeWhenAirShipBack)
    {
        if (orderData == null)
        {
            Debug.LogError("order data is null");
            return;
        }
        // The cap is read before the countdowns, because RefreshNextOrderGenerateCountDown
        // compares the order count against it.
        MAX_ORDER_NUM = ConstantData.GetValue(10404);
        Debug.Log("MAX_ORDER_NUM:" + MAX_ORDER_NUM);
        RefreshExistingOrderCountDown(nextTimeWhenUserCanRefreshExistingOrder);
        // This compares against the store as it is before it is cleared and refilled below.
        RefreshNextOrderGenerateCountDown(nextTimeWhenNewOrderGenerated);
        RefreshAirshipBackCountDown(timeWhenAirShipBack);

        // The list is replaced wholesale by the server's data.
        m_orderMgr.Clear();
        for (int i = 0; i < orderData.Count; i++)
        {
            OrderUnit unit = orderData[i];
            Order order = m_orderMgr.Create(unit.iOrderID);
            var order_list = GetAllOrders();
            // An order already in the list after Create is neither initialised again nor added a
            // second time.
            if (order_list.Contains(order))
            {
                continue;
            }
            order.InitWithData(unit);
            m_orderMgr.Add(order);
        }
    }

    /// <summary>
    /// Returns the first order whose demands are met, otherwise the first order, and null when
    /// there are none.
    /// </summary>
    public Order GetFirstSatisfiedOrder_Or_FirstOrderIfNoneSatisfied()
    {
        // Reads the manager's m_list directly rather than going through GetList.
        var order_list = m_orderMgr.m_list;
        if (order_list == null || order_list.Count == 0)
        {
            Debug.Log("order list is empty");
            return null;
        }

        for (int i = 0; i < order_list.Count; i++)
        {
            var order = order_list[i];
            if (order.IsSatisfied())
            {
                return order;
            }
        }

        return order_list[0];
    }

    /// <summary>
    /// Builds an Order for each returned unit but does not add them to the store; the caller
    /// decides. On failure the callback gets a null list and time 0.
    /// </summary>
    public void RequestGenerateNewOrder(System.Action<bool, string, List<Order>, uint> cb)
    {
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(407);
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (CSMsgResult result, CSMsg rsp) =>
        {
            if (result == CSMsgResult.Success)
            {
                var body = rsp.stBody.stOrderGetNewRsp;

                var orderList = body.astOrderList;
                var newOrderList = new List<Order>();
                for (int i = 0; i < orderList.Count; i++)
                {
                    var unit = orderList[i];
                    var newOrder = m_orderMgr.Create(unit.iOrderID);
                    newOrder.InitWithData(unit);
                    newOrderList.Add(newOrder);
                }

                if (cb != null)
                    cb(true, null, newOrderList, body.uiNextNewOrderTime);
            }
            else
            {
                if (cb != null)
                    cb(false, "error", null, 0);
            }
        }, this, NetConnectionType.GameServer);
    }

    public void RequestSubmitOrder(Order order, bool useDiamond, System.Action<bool, string, List<Goods>> cb)
    {
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(405);
        var body = msg.stBody.stOrderSubmitReq;
        body.iOrderID = order.Id;
        // useDiamond is sent as submit type 1, otherwise 0.
        body.iSubmitType = useDiamond ? 1 : 0;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (CSMsgResult result, CSMsg rsp) =>
        {
            if (result == CSMsgResult.Success)
            {
                var rspStatus = rsp.stBody.stOrderSubmitRsp.iSubmitStatus;
                // Status 0 means accepted; any other status is reported to the caller as not
                // enough material.
                if (rspStatus == 0)
                {
                    var backPackage = rsp.stBody.stOrderSubmitRsp.stOrderList;
                    var rewardInfoList = backPackage.astObjGoodList;
                    var rewardGoodsList = new List<Goods>();
                    for (int i = 0; i < rewardInfoList.Count; i++)
                    {
                        var rewardInfo = rewardInfoList[i];
                        var rewardGoods = rewardInfo.GetGoods();
                        rewardGoodsList.Add(rewardGoods);
                    }

                    Debug.Log("order Count:" + m_orderMgr.GetList(false).Count);
                    // The submitted order leaves the local store before the countdowns are
                    // restarted and the generate step runs for the freed slot.
                    m_orderMgr.Remove(order);
                    Debug.Log("order Count 2:" + m_orderMgr.GetList(false).Count);
                    var nextSubmitTime = rsp.stBody.stOrderSubmitRsp.uiNextSubmitTime;
                    RefreshAirshipBackCountDown(nextSubmitTime);

                    TriggerGenerateNextOrderCompleted();
                    // If no new-order countdown exists at this point, one is started toward the
                    // next submit time.
                    if (NewOrderCountDown == null)
                    {
                        RefreshNextOrderGenerateCountDown(nextSubmitTime);
                    }

                    OrderSubmitedEvent orderEvent = GameEvents.Get<OrderSubmitedEvent>();
                    orderEvent.NextSubmitTime = nextSubmitTime;
                    TCoreSystem<EventSys>.Instance.Publish(orderEvent);

                    // The callback runs after the event has been published.
                    if (cb != null)
                        cb(true, null, rewardGoodsList);
                }
                else
                {
                    Debug.LogError("not enough material to submit order");
                    if (cb != null)
                        cb(false, TextData.GetText(201701), null);
                }
            }
            else
            {
                if (cb != null)
                    cb(false, "error", null);
            }
        }, this, NetConnectionType.GameServer);
    }

    /// <summary>
    /// Sends the order id and, on success, rewrites the same Order instance through InitWithData,
    /// so references held elsewhere see the new demands. It then restarts the refresh countdown,
    /// calls back and publishes OrderRefreshedEvent.
    /// </summary>
    public void RequestRefreshOrder(Order order, System.Action<bool, string> cb)
    {
        var msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(403);
        var body = msg.stBody.stOrderRefreshReq;
        body.iOrderID = order.Id;
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(msg, (CSMsgResult result, CSMsg rsp) =>
        {
            if (result == CSMsgResult.Success)
            {
                var newOrderUnit = rsp.stBody.stOrderRefreshRsp.stOrder;
                var nextRefreshTime = rsp.stBody.stOrderRefreshRsp.uiNextRefreshTime;

                order.InitWithData(newOrderUnit);


                RefreshExistingOrderCountDown(nextRefreshTime);

                if (cb != null)
                    cb(true, null);

                OrderRefreshedEvent evt = GameEvents.Get<OrderRefreshedEvent>();
                evt.TheOrder = order;
                TCoreSystem<EventSys>.Instance.Publish(evt);
            }
            else
            {
                if (cb != null)
                    cb(false, "error");
            }
        }, this, NetConnectionType.GameServer);
    }
    #endregion
}
