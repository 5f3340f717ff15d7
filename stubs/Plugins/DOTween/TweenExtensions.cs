// Stand-in for the DOTween asset (DG.Tweening.TweenExtensions): control of a running tween. Not DOTween itself.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        /// <summary>With complete, the tween first jumps to its end (calling OnComplete); OnKill runs last.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
        }

        /// <summary>Rewinds to the recorded start values and plays again.</summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            t.Restart(includeDelay, changeDelayTo);
        }
    }
}
