using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delayed calls, by seconds of game time or by frames, and the server clock. Each call gets a
/// sequence number from 1 up, so 0 and -1 can stand for "no timer"; removing a number that is not
/// pending does nothing. A call runs once, on the first Update at or after its time.
/// </summary>
[RegisterSystem(typeof(TimerSys))]
public class TimerSys : TCoreSystem<TimerSys>, IUpdateable
{
    private class TimerEvent
    {
        public int Seq;
        public Action Callback;
        public bool ByFrame;
        public float DueTime;
        public int DueFrame;
    }

    private static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private readonly List<TimerEvent> m_events = new List<TimerEvent>();
    private int m_lastSeq;
    private int m_frame;

    /// <summary>
    /// Server time minus local time, in seconds; 0 until the server has told its time.
    /// </summary>
    private long m_serverTimeOffset;

    public int AddTimerEventByLeftTime(Action callback, float leftTime)
    {
        return Add(new TimerEvent { Callback = callback, DueTime = Time.time + leftTime });
    }

    public int AddFrameEvtByLeftFrame(Action callback, int leftFrame)
    {
        return Add(new TimerEvent { Callback = callback, ByFrame = true, DueFrame = m_frame + leftFrame });
    }

    private int Add(TimerEvent evt)
    {
        evt.Seq = ++m_lastSeq;
        m_events.Add(evt);
        return evt.Seq;
    }

    public void RemoveTimerEvt(int seq)
    {
        m_events.RemoveAll(e => e.Seq == seq);
    }

    public void Update()
    {
        m_frame++;
        float now = Time.time;
        TimerEvent[] events = m_events.ToArray();
        for (int i = 0; i < events.Length; i++)
        {
            TimerEvent evt = events[i];
            bool due = evt.ByFrame ? evt.DueFrame <= m_frame : evt.DueTime <= now;
            // A call removed by an earlier call of this pass does not run.
            if (due && m_events.Remove(evt))
            {
                evt.Callback();
            }
        }
    }

    /// <summary>
    /// Sets the server clock from the server's current time (seconds since 1970, UTC).
    /// </summary>
    public void UpdateCurrentDataTime(uint serverTime)
    {
        m_serverTimeOffset = serverTime - LocalUtcSeconds();
    }

    /// <summary>
    /// The server's current time in seconds since 1970 (UTC).
    /// </summary>
    public uint GetCurrentDateTime()
    {
        return (uint)(LocalUtcSeconds() + m_serverTimeOffset);
    }

    public DateTime GetCurrentDate()
    {
        return GetDateByUtcTime((int)GetCurrentDateTime());
    }

    /// <summary>
    /// The local date and time of a server time stamp.
    /// </summary>
    public DateTime GetDateByUtcTime(int utcSeconds)
    {
        return s_epoch.AddSeconds(utcSeconds).ToLocalTime();
    }

    public string GetTimeStrByTimeStamp(uint utcSeconds)
    {
        return GetDateByUtcTime((int)utcSeconds).ToString("yyyy-MM-dd HH:mm");
    }

    private static long LocalUtcSeconds()
    {
        return (long)(DateTime.UtcNow - s_epoch).TotalSeconds;
    }
}
