// Stand-in for Spine.Unity.SkeletonAnimation (spine-unity): a SkeletonRenderer that plays animations. Awake sets
// `state` (so it is there right after AddComponent/Instantiate); Update advances it by Time.deltaTime * timeScale.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        public AnimationState state;
        public float timeScale = 1f;

        public AnimationState AnimationState { get { return state; } }

        internal override void Initialize()
        {
            base.Initialize();
            state = new AnimationState();
        }

        void Update()
        {
            if (state != null) state.Update(Time.deltaTime * timeScale);
        }
    }
}
