/*
 * Drives registered countdowns from a coroutine on GameRoot. The coroutine wakes at the end of
 * every frame and advances each node by the real time elapsed since that node's previous tick.
 * Register returns a node whose Target is itself, so progress, count-down, completion and cancel
 * calls raise that node's own CountDown events. Separately, the class keeps a server clock by
 * pairing the last synced server second with the realtime at which it arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class CountdownNode : CountDown
{
    public float Interval;
    public ICountdownable Target;
    public object Context;
    public float PreviousOnProgressCallbackRealtime;
    public float PreviousOnCountDownCallbackRealtime;

    public override float GetCurrentLeftTime()
    {
        return LeftTime;
    }
}

[RegisterSystem(typeof(CountdownSys))]
public class CountdownSys : TCoreSystem<CountdownSys>, IInitializeable
{
    /// <summary>
    /// 系统计算数据的频率
    /// </summary>
    const float sysInterval = 0.02f;

    uint m_serverTime = 0; //秒级的UTC

    float realTimeWhenLastSyncServerTime = 0;

    List<CountdownNode> _countdownList;
    Coroutine _coroutine;

    public void SetServerTime(uint serverTime)
    {
        m_serverTime = serverTime;
        realTimeWhenLastSyncServerTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Adds the whole seconds of realtime elapsed since the last sync. If synced to 1000 at
    /// realtime 5.0, a call at 8.7 returns 1000 + floor(3.7) = 1003.
    /// </summary>
    public uint GetCurrentTime()
    {
        return (uint)Mathf.FloorToInt(Time.realtimeSinceStartup - realTimeWhenLastSyncServerTime) + m_serverTime;
    }
    public void Initialize()
    {
        _countdownList = new List<CountdownNode>();
        _coroutine = GameRoot.Instance.StartCoroutine(CountDown());
    }

    public void UnInitialize()
    {
        GameRoot.Instance.StopCoroutine(_coroutine);
        _countdownList = null;
    }
    IEnumerator CountDown()
    {
        //倒数计时
        while (true)
        {
            yield return new WaitForEndOfFrame();

            DoCountDown();
        }
    }

    private void DoCountDown()
    {
        for (int i = 0; i < _countdownList.Count; i++)
        {
            CountdownNode node = _countdownList[i];
            // Register sets this to -1 to mark a fresh node; stamping the current time here makes
            // the node's first tick subtract 0.
            if (node.PreviousOnProgressCallbackRealtime < 0)
            {
                node.PreviousOnProgressCallbackRealtime = Time.realtimeSinceStartup;
            }
            float interval = Time.realtimeSinceStartup - node.PreviousOnProgressCallbackRealtime;
            if (node.LeftTime > 0)
            {
                node.LeftTime -= interval;
                // Progress is the remaining fraction clamped to 0..1, so 3 s total with 1.2 s left
                // gives 0.4. On the tick where time runs out, LeftTime can go negative, and
                // handlers see that negative value.
                node.Target.OnProgress(Mathf.Clamp01(node.LeftTime / node.TotalTime), node.LeftTime, node.TotalTime, node.Context);
                node.PreviousOnProgressCallbackRealtime = Time.realtimeSinceStartup;

                // PreviousOnCountDownCallbackRealtime starts at 0, so the first check measures
                // time since startup and usually fires at once. After that, with Interval 1,
                // OnCountDown fires on the first frame more than one second after the previous
                // call.
                interval = Time.realtimeSinceStartup - node.PreviousOnCountDownCallbackRealtime;
                if (interval > node.Interval)
                {
                    node.Target.OnCountDown(node.LeftTime, node.TotalTime, node.Context);
                    node.PreviousOnCountDownCallbackRealtime = Time.realtimeSinceStartup;
                }
            }
            else
            {
                // Completion is detected on the tick after LeftTime reaches 0. Because LeftTime is
                // not positive here, UnRegister removes the node without firing OnCanceled, and
                // OnComplete follows.
                this.UnRegister(node);
                node.Target.OnComplete(node.Context);
            }
        }
    }

    public void UnRegister(ICountDown countdown)
    {
        if (countdown == null)
        {
            return;
        }

        CountdownNode node = countdown as CountdownNode;
        if (node.LeftTime > 0)
        {
            node.Target.OnCanceled(node.Context);
        }

        _countdownList.Remove(node);
    }

    /// <summary>
    /// countdownTime seeds both LeftTime and TotalTime. A value of 0 or less completes on the first
    /// tick without any progress call.
    /// </summary>
    public CountDown Register(float countdownTime, float interval = 1.0f, object context = null)
    {
        CountdownNode node = GetFreshNode();
        node.Target = node;
        node.Context = context;
        node.LeftTime = countdownTime;
        node.TotalTime = countdownTime;
        node.Interval = interval;
        node.PreviousOnProgressCallbackRealtime = -1;
        _countdownList.Add(node);

        return node;
    }

    CountdownNode GetFreshNode()
    {
        return new CountdownNode();
    }
}
