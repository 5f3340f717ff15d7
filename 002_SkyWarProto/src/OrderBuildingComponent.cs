/*
 * Order building component. It mirrors the order list on a "board" child of the model and plays a
 * ship departure, cruise and return animation while the building works. Submitting an order stamps
 * the building's work start and finish times from the airship return countdown and sends
 * StartWork. Entering the work state starts a coroutine that picks the animation phase from those
 * times and sends WorkFinished at the end. On reinstantiation the work state is restored if the
 * stored finish time is still ahead. Order events are listened to only while the actor is
 * instantiated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SkyWarProto;
using SGame;

public class OrderBuildingComponent : BuildingComponent
{
    /// <summary>
    /// Parent with one child per board slot, found by the name "board" on instantiation; null if
    /// the model has no such child.
    /// </summary>
    private Transform m_boardTr;
    private Building m_building;
    /// <summary>
    /// Handle of the running work animation, kept so it can be stopped when the actor is
    /// uninstantiated.
    /// </summary>
    private Coroutine m_workAnimCoroutine;

    /// <summary>
    /// Seconds of the departure clip "work" before the looping "work02". shipInAnimDuration is the
    /// time reserved for the return clip "work03" at the end.
    /// </summary>
    private float shipOutAnimDuration = 10.4f;
    private float shipInAnimDuration = 9.5f;
    public OrderBuildingComponent() : base() { }

    public override void OnSelect(Building building)
    {
        base.OnSelect(building);

        TCoreSystem<UISys>.Instance.OpenWindow("Task/order_ui_window", true, UILayer.Dynamic, GetOwner());
    }

    public override void Initialize()
    {
        base.Initialize();
        Debug.Log("OrderBuilding INIT");
        // Cached here because the work-state code reads the Info times from it.
        m_building = GetOwner() as Building;
    }

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        Debug.Log("OrderBuilding Inst");
        this.m_boardTr = actor.gameObject.transform.Find("board");

        RefreshBoard();
        TCoreSystem<EventSys>.Instance.AddListener<NewOrderCreatedEvent>(OnNewOrderCreatedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<OrderRefreshedEvent>(OnOrderRefreshedEvent);
        TCoreSystem<EventSys>.Instance.AddListener<OrderSubmitedEvent>(OnOrderSubmitedEvent);
    }

    /// <summary>
    /// 状态恢复
    /// </summary>
    /// <param name="actor"></param>
    public override void OnActorDidInst(SceneActor actor)
    {
        base.OnActorDidInst(actor);
        uint currTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        uint finishTime = m_building.Info.WorkFinishTime;
        Debug.Log("CurrTime:" + currTime);
        Debug.Log("finishTime:" + finishTime);
        // Times are whole-second values from CountdownSys; a finish time equal to now counts as
        // finished.
        if(currTime < finishTime)
        {
            BuildingFsmEvent bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
            bevt.Event = BuildingEvent.StartWork;
            actor.SendActorComponentEvent(bevt);
        }
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);

        TCoreSystem<EventSys>.Instance.RemoveListener<NewOrderCreatedEvent>(OnNewOrderCreatedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<OrderRefreshedEvent>(OnOrderRefreshedEvent);
        TCoreSystem<EventSys>.Instance.RemoveListener<OrderSubmitedEvent>(OnOrderSubmitedEvent);

        if (m_workAnimCoroutine != null) {
            GameRoot.StopMonoCoroutine(m_workAnimCoroutine);
        }
    }

    void OnOrderSubmitedEvent(OrderSubmitedEvent evt)
    {
        //进入工作状态，使星舰飞出
        CountDown cd = TCoreSystem<OrderSystem>.Instance.AirShipBackCountDown;
        if (cd != null) {
            Building owner = GetOwner() as Building;
            //修改建筑数据
            uint curr_time = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            // The countdown's fractional seconds round up: 30.2 s left at time 1000 gives a finish
            // time of 1031.
            uint finish_time = (uint)Mathf.CeilToInt(cd.LeftTime) + curr_time;
            owner.Info.WorkStartTime = curr_time;
            owner.Info.WorkFinishTime = finish_time;

            //发送状态转换消息
            BuildingFsmEvent bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
            bevt.Event = BuildingEvent.StartWork;
            owner.SendActorComponentEvent(bevt);
        }
    }

    void OnNewOrderCreatedEvent(NewOrderCreatedEvent evt)
    {
        RefreshBoard();
    }

    void OnOrderRefreshedEvent(OrderRefreshedEvent evt)
    {
        RefreshBoard();
    }

    void RefreshBoard()
    {
        var orderList = TCoreSystem<OrderSystem>.Instance.GetAllOrders();
        if (orderList == null)
        {
            return;
        }

        if (this.m_boardTr == null)
        {
            Debug.LogWarning("Order Building has no m_boardTr");
            return;
        }
        // Slot i shows order i. Slots beyond the order count are hidden, and orders beyond the
        // slot count are not shown. The "ok" mark follows IsSatisfied.
        for (int i = 0; i < this.m_boardTr.childCount; ++i)
        {
            var child = m_boardTr.GetChild(i);
            if (i < orderList.Count)
            {
                var order = orderList[i];
                child.gameObject.SetActive(true);

                var okIcon = child.Find("ok");
                if (okIcon == null)
                {
                    Debug.LogError("no ok obj");
                    // A slot without its "ok" child stays active and only skips the mark.
                    continue;
                }
                okIcon.gameObject.SetActive(order.IsSatisfied());
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }


    protected override void OnEnterWorkState()
    {
        ShowAnimationIfNeeds();
    }


    void ShowAnimationIfNeeds()
    {
        uint currTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        uint startTime = m_building.Info.WorkStartTime;
        uint finishTime = m_building.Info.WorkFinishTime;

        Debug.Log("currTime:" + currTime);
        Debug.Log("startTime:" + startTime);
        Debug.Log("finishTime:" + finishTime);

        // Work already past its finish time plays nothing and sends no WorkFinished from here.
        if (finishTime < currTime) {
            return;
        }
        if (m_workAnimCoroutine != null)
        {
            Debug.LogError("m_workCoroutine is not null");
        }
        m_workAnimCoroutine = GameRoot.StartMonoCoroutine(_PlayWorkAnim(currTime, startTime, finishTime));
    }

    /// <summary>
    /// Chooses where to join the cycle from elapsed and remaining time. Example: with start 1000
    /// and finish 1060, now 1000 plays "work" for 10.4 s, then "work02" for 60 − 9.5 − 10.4 = 40.1
    /// s, then "work03". Now 1030 instead goes straight to "work02" for 20.5 s. Joining
    /// mid-departure also starts at the loop, and less than 9.5 s left goes straight to "work03".
    /// </summary>
    IEnumerator _PlayWorkAnim(uint currTime, uint startTime, uint finishTime)
    {
        if((finishTime - currTime) < shipInAnimDuration) {
            m_viewComp.PlayAnimation("work03", false);
            m_viewComp.SetFxToState(BuildingState.Working_Finish);
        } else if ((currTime - startTime) > shipOutAnimDuration) {
            m_viewComp.PlayAnimation("work02", true);
            m_viewComp.SetFxToState(BuildingState.Working);
            yield return new WaitForSeconds(finishTime - currTime - shipInAnimDuration);
            m_viewComp.PlayAnimation("work03", false);
            m_viewComp.SetFxToState(BuildingState.Working_Finish);
        } else if (currTime == startTime) {
            m_viewComp.PlayAnimation("work", false);
            m_viewComp.SetFxToState(BuildingState.Working_Start);
            yield return new WaitForSeconds(shipOutAnimDuration);
            m_viewComp.PlayAnimation("work02", true);
            m_viewComp.SetFxToState(BuildingState.Working);
            yield return new WaitForSeconds(finishTime - currTime - shipInAnimDuration - shipOutAnimDuration);
            m_viewComp.PlayAnimation("work03", false);
            m_viewComp.SetFxToState(BuildingState.Working_Finish);
        } else {
            m_viewComp.PlayAnimation("work02", true);
            m_viewComp.SetFxToState(BuildingState.Working);
            yield return new WaitForSeconds(finishTime - currTime - shipInAnimDuration);
            m_viewComp.PlayAnimation("work03", false);
            m_viewComp.SetFxToState(BuildingState.Working_Finish);
        }

        //等待完成
        yield return new WaitForSeconds(shipInAnimDuration);

        //转换状态
        BuildingFsmEvent bevt = TActorComponentEvent<BuildingFsmEvent>.Default;
        // Every branch reaches this point after the return clip starts. WorkFinished follows a
        // full 9.5 s wait, even when less time remained.
        bevt.Event = BuildingEvent.WorkFinished;
        m_building.SendActorComponentEvent(bevt);
    }
}
