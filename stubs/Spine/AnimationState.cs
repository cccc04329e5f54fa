// Stand-in for Spine.AnimationState (Spine runtime): the animations playing on a skeleton's tracks. Headless there is
// no skeleton data, so every animation lasts DefaultDuration seconds: Complete fires once that time has passed for
// a non-looping animation, and at the end of each loop for a looping one. No timeline events fire.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        internal const float DefaultDuration = 1f;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public event TrackEntryEventDelegate Event;

        // replaces what plays on the track
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animationName = animationName, loop = loop, duration = DefaultDuration };
            while (tracks.Count <= trackIndex) tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTracks() { tracks.Clear(); }

        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                entry.trackTime += delta;
                int ends = entry.loop ? (int)(entry.trackTime / entry.duration) : entry.trackTime >= entry.duration ? 1 : 0;
                // a handler may clear or replace the track
                while (entry.completions < ends && i < tracks.Count && tracks[i] == entry)
                {
                    entry.completions++;
                    if (Complete != null) Complete(entry);
                }
            }
        }
    }
}
