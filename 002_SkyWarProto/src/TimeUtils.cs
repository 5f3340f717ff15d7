/// <summary>
/// Time helpers over CountdownSys's unsigned clock that avoid uint underflow: GetCurrentTimeClamp
/// gives progress from 0 to 1 (start 100, end 200, now 150 gives 0.5), and GetDeltaTime returns 0
/// unless future is after start.
/// </summary>
public static class TimeUtils
{
    public static float GetCurrentTimeClamp(uint start, uint end)
    {
        uint cur = TCoreSystem<CountdownSys>.Instance.GetCurrentTime();
        if (cur <= start)
        {
            return 0.0f;
        }
        if(cur >= end)
        {
            return 1.0f;
        }
        // The checks above guarantee start < cur < end here, so total is never zero.
        uint total = end - start;
        uint segment_cur = cur - start;
        return (float)segment_cur / (float)total;
    }

    public static uint GetDeltaTime(uint start, uint future)
    {
        if (start >= future)
        {
            return 0;
        }
        return future - start;
    }
}
