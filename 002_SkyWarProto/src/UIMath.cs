using System;
using UnityEngine;
public static class UIMath
{
    /// <summary>
    /// 阻力
    /// </summary>
    /// <param name="velocity"></param>
    /// <param name="strength"></param>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    public static Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
    {
        // Factor 1 − strength/1000, applied once per whole millisecond. Strength must lie strictly
        // between 0 and 1000 so the log is nonzero. With strength 1 and 16 ms, velocity keeps
        // 0.984 and the return is about 0.95 × velocity.
        if (deltaTime > 1f) deltaTime = 1f;

        float dampeningFactor = 1f - strength * 0.001f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float dampeningFrameRateDependent = Mathf.Pow(dampeningFactor, ms);

        Vector2 totalForce = velocity * ((dampeningFrameRateDependent - 1f) / Mathf.Log(dampeningFactor));
        velocity = velocity * dampeningFrameRateDependent;
        return totalForce * 0.06f;
    }

    /// <summary>
    /// Framerate-independent interpolation that accounts for large Time.deltaTime values, gradually slowing things down as deltaTime increases.
    /// 
    /// Version that takes strength instead of factor returns interpolated value.
    /// </summary>
    /// <param name="strength">Strength in the [0 .. 1000] range. Higher values will result in faster movement.</param>
    /// <param name="deltaTime">Time delta. Usually Time.deltaTime or Time.unscaledDeltaTime.</param>
    /// <returns>A value between 0 and 1 to use as a Lerp.</returns>
    public static float SpringLerp(float strength, float deltaTime)
    {
        // deltaTime is capped at 1 s, so at most 1000 steps run.
        if (deltaTime > 1) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        // From here on, deltaTime holds the per-millisecond lerp factor, not a time.
        deltaTime = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; ++i)
        {
            cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
        }
        return cumulative;
    }

    /// <summary>
    /// Framerate-independent interpolation that accounts for large Time.deltaTime values, gradually slowing things down as deltaTime increases.
    /// 
    /// Version that takes strength instead of factor and does the actual spring interpolation as well.
    /// </summary>
    /// <param name="strength">Strength in the [0 .. 1000] range. Higher values will result in faster movement.</param>
    /// <param name="deltaTime">Time delta. Usually Time.deltaTime or Time.unscaledDeltaTime.</param>
    /// <returns>A value between 0 and 1 to use as a Lerp.</returns>
    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        if (deltaTime > 1) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        deltaTime = 0.001f * strength;
        for (int i = 0; i < ms; ++i)
        {
            from = Mathf.Lerp(from, to, deltaTime);
        }
        return from;
    }

    /// <summary>
    /// 阻力
    /// </summary>
    /// <param name="velocity"></param>
    /// <param name="strength"></param>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;

        float dampeningFactor = 1f - strength * 0.001f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float dampeningFrameRateDependent = Mathf.Pow(dampeningFactor, ms);

        Vector3 totalForce = velocity * ((dampeningFrameRateDependent - 1f) / Mathf.Log(dampeningFactor));
        velocity = velocity * dampeningFrameRateDependent;
        return totalForce * 0.06f;
    }
}
