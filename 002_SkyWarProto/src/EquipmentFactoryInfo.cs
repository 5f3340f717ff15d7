/*
 * Tracks one building's equipment production queue on the client. Only the head of the queue has a
 * running countdown: Enqueue starts it for the first item and Dequeue starts it for the next.
 * While it counts down, the building fires onFreeBuildAvailable once the remaining time drops
 * within the free-make window. It fires onFreeBuildDisappear when that state is cleared, and
 * onBuildCompleted when the countdown reaches zero.
 */
using System.Collections.Generic;
using SkyWarProto;
using UnityEngine;
using zenrelin;

public class BuildInfo
{
    public ResEquipment Equip { get; set; }
    public int UID;
    public int Quality { get { return 1; } }
}

public class EquipmentFactoryInfo
{
    public delegate void BuildingEventHandler(EquipmentFactoryInfo facInfo);

    public int BuildingID;

    List<UserEquipment> m_producedEquips;

    ListQueue<BuildInfo> m_buildQueue;
    public int MaxBuildQueue;

    /// <summary>
    /// Set once the free-make event has fired for the current item. It makes the event fire only
    /// once, and is undone alongside onFreeBuildDisappear.
    /// </summary>
    bool m_hasCallbackCanFreeMake = false;

    CountDown m_buildCD;
    public CountDown BuildCountDown { get { return m_buildCD; } }

    public event BuildingEventHandler onBuildCompleted;

    public event BuildingEventHandler onFreeBuildAvailable;

    public event BuildingEventHandler onFreeBuildDisappear;

    public List<UserEquipment> ProducedEquips { get { return m_producedEquips; } }

    public ListQueue<BuildInfo> BuildQueue { get { return m_buildQueue; } }

    public EquipmentFactoryInfo()
    {
        m_buildQueue = new ListQueue<BuildInfo>();

        m_producedEquips = new List<UserEquipment>(8);
    }

    public void Reset()
    {
        if(m_hasCallbackCanFreeMake)
        {
            if(onFreeBuildDisappear != null)
            {
                onFreeBuildDisappear(this);
            }
            m_hasCallbackCanFreeMake = false;
        }

        if(m_buildCD != null)
        {
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_buildCD);
        }

        m_producedEquips.Clear();
        m_buildQueue.Clear();
    }

    public void Enqueue(BuildInfo buildInfo, int alreadyBuiltTime = 0)
    {
        m_buildQueue.Enqueue(buildInfo);

        // Only an item entering an empty queue starts a timer; later items wait for Dequeue.
        if(m_buildQueue.Count == 1)
        {
            UpdateCountDown(buildInfo, alreadyBuiltTime);
        }
    }

    void UpdateCountDown(BuildInfo info, int alreadyBuiltTime)
    {
        int createTime = info.Equip.createTime;
        // Example: a createTime of 60 with 15 already built leaves 45, while TotalTime stays 60 so
        // progress covers the full build.
        int remainingTime = createTime - alreadyBuiltTime;

        // A running timer is unregistered before being replaced, so only one countdown drives the
        // building.
        if (m_buildCD != null) {
            Debug.LogWarning("buildCD is not null, now cancel and refresh to new");
            TCoreSystem<CountdownSys>.Instance.UnRegister(m_buildCD);
        }

        m_buildCD = TCoreSystem<CountdownSys>.Instance.Register(remainingTime, 1, this);
        m_buildCD.TotalTime = createTime;
        m_buildCD.onCountDown += OnBuildCountDown;
        m_buildCD.onComplete += OnBuildCompleted;
    }

    void OnBuildCompleted(object context)
    {
        Debug.Log("client build completed.");
        if (onBuildCompleted != null)
        {
            onBuildCompleted(this);
        }
    }

    void OnBuildCountDown(float lefttime, float total, object context)
    {
        // The remaining time is compared with the free-make window on each tick; once it falls
        // within it, the event fires a single time.
        if (!m_hasCallbackCanFreeMake && lefttime <= GameUtils.GetFreeMakeTime())
        {
            m_hasCallbackCanFreeMake = true;
            if (onFreeBuildAvailable != null)
            {
                onFreeBuildAvailable(this);
            }
        }
    }

    public BuildInfo Dequeue()
    {
        BuildInfo info = m_buildQueue.Dequeue();
        if (m_buildQueue.Count > 0)
        {
            BuildInfo peek = m_buildQueue.Peek();
            // The next item always starts from zero elapsed time.
            UpdateCountDown(peek, 0);
        }
        return info;
    }

    public bool IsMaking(BuildInfo b)
    {
        // True only for the queue head, the item whose countdown is running.
        return m_buildQueue.Peek() == b;
    }

    public void RemoveBuildInfo(BuildInfo b)
    {
        if (IsMaking(b))
        {
            // The head's timer is cancelled before Dequeue starts one for the next item.
            CleanCurrentMakeingInfo();
            Dequeue();
        }
        else
        {
            m_buildQueue.Remove(b);
        }
    }

    void CleanCurrentMakeingInfo()
    {
        TCoreSystem<CountdownSys>.Instance.UnRegister(m_buildCD);
        m_buildCD = null;

        if (m_hasCallbackCanFreeMake)
        {
            if (onFreeBuildDisappear != null)
            {
                onFreeBuildDisappear(this);
            }
            m_hasCallbackCanFreeMake = false;
        }
    }
}
