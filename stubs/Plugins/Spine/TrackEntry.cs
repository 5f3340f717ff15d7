// Stand-in for the Spine runtime (spine-csharp) TrackEntry: one animation playing on a track. Not Spine itself.
namespace Spine
{
    public class TrackEntry
    {
        public Animation animation;
        public float mixDuration;

        public TrackEntry(Animation animation, bool loop)
        {
            this.animation = animation;
            Loop = loop;
            TimeScale = 1f;
        }

        public bool Loop { get; set; }
        public float TimeScale { get; set; }
        public float TrackTime { get; set; }
    }
}
