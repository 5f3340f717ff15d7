/// <summary>
/// Accuracy argument of GameUtils.FormatLeftTimeStr: 1 day, 2 hour, 3 minute, 4 second.
/// </summary>
public static class TimeFormat
{
    public const int HOUR_MIN_SEC = 4;
}
