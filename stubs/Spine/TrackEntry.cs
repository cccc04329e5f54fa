// Stand-in for Spine.TrackEntry (Spine runtime): one animation set on a track, handed to the AnimationState events.
namespace Spine
{
    public class TrackEntry
    {
        internal string animationName;
        internal bool loop;
        internal float duration, trackTime;
        internal int completions;

        public override string ToString() { return animationName; }
    }
}
