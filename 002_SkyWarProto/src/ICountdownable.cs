/// <summary>
/// CountDown回调函数
/// </summary>
public interface ICountdownable
{
    /// <summary>
    /// Gets the fraction done together with time left and total time, plus the caller's context.
    /// </summary>
    void OnProgress(float progress, float leftTime, float totalTime,  object context);

    void OnCountDown(float leftTime, float totalTime, object context);

    /// <summary>
    /// Completion and cancellation receive only the context.
    /// </summary>
    void OnComplete(object context);

    void OnCanceled(object context);
}
