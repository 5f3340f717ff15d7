/*
 * Wraps a timer's callbacks. Four delegate fields back public events whose add and remove
 * accessors are marked Synchronized, so subscription changes on one instance are serialized by
 * locking that instance. The On... methods raise the matching event only when it has subscribers,
 * so a driver can call them unconditionally. TotalTime and LeftTime are plain settable properties
 * updated from outside, because this class does no timing of its own. Subclasses report live
 * remaining time through GetCurrentLeftTime.
 */
using UnityEngine;

public class CountDown : ICountdownable, ICountDown
{
    public delegate void OnCountDownHandler(float leftTime, float totalTime, object context);
    /// <summary>
    /// The progress value is whatever the caller passes; this class never computes it.
    /// </summary>
    public delegate void OnProgressHandler(float progress, float leftTime, float totalTime, object context);
    public delegate void OnCompleteHandler(object context);
    public delegate void OnCanceledHandler(object context);

    private OnCountDownHandler m_OnCountDown;
    private OnProgressHandler m_OnProgress;
    private OnCompleteHandler m_OnComplete;
    private OnCanceledHandler m_OnCanceled;

    public event OnCountDownHandler onCountDown
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { m_OnCountDown += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { m_OnCountDown -= value; }
    }

    public event OnProgressHandler onProgress
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { m_OnProgress += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { m_OnProgress -= value; }
    }

    public event OnCompleteHandler onComplete
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { m_OnComplete += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { m_OnComplete -= value; }
    }

    public event OnCanceledHandler onCanceled
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { m_OnCanceled += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { m_OnCanceled -= value; }
    }

    public float TotalTime
    {
        get;
        set;
    }

    public float LeftTime
    {
        get;
        set;
    }

    public void OnCountDown(float leftTime, float totalTime, object context)
    {
        if (m_OnCountDown != null)
        {
            m_OnCountDown(leftTime, totalTime, context);
        }
    }

    public void OnComplete(object context)
    {
        if (m_OnComplete != null)
        {
            m_OnComplete(context);
        }
    }

    public void OnCanceled(object context)
    {
        if (m_OnCanceled != null)
        {
            m_OnCanceled(context);
        }
    }

    public void OnProgress(float progress, float leftTime, float totalTime, object context)
    {
        if (m_OnProgress != null)
        {
            m_OnProgress(progress, leftTime, totalTime, context);
        }
    }

    /// <summary>
    /// The base version always returns 0. Subclasses that track time override it to report their
    /// own remaining time.
    /// </summary>
    public virtual float GetCurrentLeftTime()
    {
        return 0.0f;
    }

    public virtual float GetTotalTime()
    {
        return TotalTime;
    }

    /// <summary>
    /// Pushes the current LeftTime and TotalTime to count-down and progress subscribers at once,
    /// without waiting for a tick. Progress is always reported as 0 and context as null here,
    /// whatever the timer's state.
    /// </summary>
    public void RefreshNow()
    {
        OnCountDown(LeftTime, TotalTime, null);
        OnProgress(0.0f, LeftTime, TotalTime, null);
    }

    /// <summary>
    /// Detaches subscribers by nulling only the complete and count-down delegates; onProgress and
    /// onCanceled keep theirs.
    /// </summary>
    public void Clean()
    {
        m_OnComplete = null;
        m_OnCountDown = null;
    }
} // class CountDown
