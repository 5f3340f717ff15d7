// Stand-in for the Spine runtime (spine-csharp) AnimationState: tracks play named animations of a fixed placeholder length and raise Start/Interrupt/End/Dispose/Complete. Not Spine itself.
using System;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        public event TrackEntryDelegate Start, Interrupt, End, Dispose, Complete;
        /// <summary>Raised for keyed animation events; placeholder animations have none.</summary>
#pragma warning disable 67
        public event TrackEntryEventDelegate Event;
#pragma warning restore 67

        readonly ExposedList<TrackEntry> tracks = new ExposedList<TrackEntry>();

        public float TimeScale { get; set; }

        public AnimationState() { TimeScale = 1f; }

        /// <summary>Replaces what the track plays: the old entry is interrupted, ended and disposed, then the new one starts.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null)
                throw new ArgumentNullException("animationName");
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            var current = tracks.Items[trackIndex];
            var entry = new TrackEntry(new Animation(animationName, Animation.PlaceholderDuration), loop);
            tracks.Items[trackIndex] = entry;
            if (current != null)
            {
                Raise(Interrupt, current);
                Raise(End, current);
                Raise(Dispose, current);
            }
            Raise(Start, entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            var current = trackIndex < tracks.Count ? tracks.Items[trackIndex] : null;
            if (current == null)
                return;
            tracks.Items[trackIndex] = null;
            Raise(End, current);
            Raise(Dispose, current);
        }

        /// <summary>Advances every track; Complete is raised each time an entry reaches the end of its animation (every loop when looping).</summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks.Items[i];
                if (entry == null)
                    continue;
                float duration = entry.animation.Duration;
                float before = entry.TrackTime;
                entry.TrackTime += delta * entry.TimeScale;
                if (duration <= 0)
                    continue;
                int loopsBefore = (int)(before / duration), loopsAfter = (int)(entry.TrackTime / duration);
                if (entry.Loop ? loopsAfter > loopsBefore : before < duration && entry.TrackTime >= duration)
                    Raise(Complete, entry);
            }
        }

        void Raise(TrackEntryDelegate handler, TrackEntry entry)
        {
            if (handler != null)
                handler(entry);
        }
    }
}
