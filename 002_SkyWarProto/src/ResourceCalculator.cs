/*
 * Models a resource stock that grows linearly from a base count and base time up to a capacity,
 * computing the current amount on demand rather than ticking it. Two countdowns, one for reaching
 * the minimum pickable amount and one for reaching capacity, are re-registered whenever the base
 * or the rates change, and they call OnCanPickHandler and OnFullHandler when they finish. The
 * countdowns exist only after Init, Pick or Upgrade; Reset unregisters them.
 */
using UnityEngine;

public class ResourceCalculator
{
    float m_speed;
    int m_capacity = 1;
    int m_baseNum;
    uint m_baseTime;
    int m_resId;
    public int MinToPick {get;set;}

    public System.Action<ResourceCalculator> OnCanPickHandler;
    public System.Action<ResourceCalculator> OnFullHandler;

    CountDown m_canPickCountDown;
    CountDown m_fullCountDown;

    public ResourceCalculator(int resId, float increaseSpeed, int capacity)
    {
        m_resId = resId;
        m_speed = increaseSpeed;
        m_capacity = capacity;

        // The constant is read as a per-mille share of capacity: with capacity 500 and a constant
        // of 200, this gives floor(500 * 0.2) = 100.
        MinToPick = Mathf.FloorToInt(m_capacity * ConstantData.GetValue(ConstantEnum.CollectMinAmount) * 0.001f);
    }

    public int CurrentNum
    {
        get
        {
            uint time_now = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
            // A base time from the server can be ahead of this clock (whole seconds since the login's
            // server time): nothing is made before it.
            int num = m_baseNum + (time_now > m_baseTime ? Mathf.FloorToInt((time_now - m_baseTime) * m_speed) : 0);

            // Example: base 10, speed 0.5/s and 30 s elapsed give 10 + 15 = 25; with capacity 20,
            // the result is clamped to 20.
            if(num > m_capacity) {
                num = m_capacity;
            }

            return num;
        }
    }

    /// <summary>
    /// Sets a new base from an external count and time and restarts both countdowns from it.
    /// </summary>
    public void Init(int currNum, uint currTime)
    {
        m_baseNum = currNum;
        m_baseTime = currTime;
        ResetCountDowns();
    }

    /// <summary>
    /// Keeps the base time and leaves the countdowns as they are; it only reports thresholds that
    /// are already reached, through CheckNow.
    /// </summary>
    public void SetBaseNum(int num)
    {
        m_baseNum = num;
        CheckNow();
    }

    /// <summary>
    /// Folds production so far into the base, so a later rate change applies only from now on.
    /// </summary>
    private void Flash()
    {
        int num = CurrentNum;
        m_baseTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        m_baseNum = num;
    }

    /// <summary>
    /// Picking empties the stock and restarts production from the current time.
    /// </summary>
    public void Pick()
    {
        m_baseNum = 0;
        m_baseTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();

        ResetCountDowns(); // Reset count down
    }

    /// <summary>
    /// Example: 80 made at the old rate stays 80 and then grows at the new speed, toward the new
    /// capacity.
    /// </summary>
    public void Upgrade(float increaseSpeed, int capacity)
    {
        Flash();

        m_speed = increaseSpeed;
        m_capacity = capacity;
        MinToPick = Mathf.FloorToInt(m_capacity * ConstantData.GetValue(ConstantEnum.CollectMinAmount) * 0.001f);

        ResetCountDowns(); // Reset count down
    }

    public void Reset()
    {
        CountdownSys countDowns = TCoreSystem<CountdownSys>.Instance;

        if (m_canPickCountDown != null)
        {
            countDowns.UnRegister(m_canPickCountDown);
        }
        if (m_fullCountDown != null)
        {
            countDowns.UnRegister(m_fullCountDown);   
        }
    }

    private void ResetCountDowns()
    {
        ResetCanPickCountDown();
        ResetFullCountDown();
    }

    /** Start a new to-pick count-down. */
    private void ResetCanPickCountDown()
    {
        CountdownSys countDowns = TCoreSystem<CountdownSys>.Instance;

        // Unregister old countdown
        if (m_canPickCountDown != null)
        {
            countDowns.UnRegister(m_canPickCountDown);
            m_canPickCountDown = null;
        }

        // Create new count down
        int num = CurrentNum;
        if (num < MinToPick)
        {
            // Whole seconds to reach the minimum, rounded up so that it is there when the countdown
            // ends. Example: 100 needed, 40 held, 0.5/s gives 120 s.
            int seconds = Mathf.CeilToInt((MinToPick - num) / m_speed);
            m_canPickCountDown = countDowns.Register(seconds);
            m_canPickCountDown.onComplete += OnCanPickCdCompleted;
        }
    }

    /** Start a new full count-down. */
    private void ResetFullCountDown()
    {
        CountdownSys countDowns = TCoreSystem<CountdownSys>.Instance;
        // Unregister the previous countdown.
        if (m_fullCountDown != null)
        {
            countDowns.UnRegister(m_fullCountDown);
            m_fullCountDown = null;
        }

        // Start new CD
        int num = CurrentNum;
        if (num < m_capacity)
        {
            // Rounded to the nearest second rather than up: (500 - 25) / 0.3 = 1583.3 gives 1583
            // s.
            int seconds = Mathf.RoundToInt((m_capacity - num) / m_speed);
            m_fullCountDown = countDowns.Register(seconds);
            m_fullCountDown.onComplete += OnFullCdCompleted;
        }
    }

    private void OnCanPickCdCompleted(object context)
    {
        // The finished countdown is dropped, so the next reset has nothing to unregister.
        m_canPickCountDown = null;

        if (OnCanPickHandler != null)
        {
            OnCanPickHandler(this);
        }
    }

    private void OnFullCdCompleted(object context)
    {
        m_fullCountDown = null;

        if (OnFullHandler != null)
        {
            OnFullHandler(this);
        }
    }

    /// <summary>
    /// Compares the computed current amount, so it turns true over time without waiting for a
    /// countdown.
    /// </summary>
    public bool CanPick
    {
        get
        {
            return CurrentNum >= MinToPick;
        }
    }

    /// <summary>
    /// Raises the handler for each threshold already reached; every call that finds the stock at or
    /// above a threshold fires it again.
    /// </summary>
    public void CheckNow()
    {
        int num = CurrentNum;
        if(num >= m_capacity) {
            if(OnFullHandler != null) {
                OnFullHandler(this);
            }
        }

        if(num >= MinToPick) {
            if(OnCanPickHandler != null) {
                OnCanPickHandler(this);
            }
        }
    }
}
