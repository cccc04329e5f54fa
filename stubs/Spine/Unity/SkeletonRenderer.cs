// Stand-in for Spine.Unity.SkeletonRenderer (spine-unity): the component that holds a skeleton built from its
// skeletonDataAsset. Awake builds a fresh skeleton (also on an Instantiate copy); nothing is drawn headless.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public Skeleton skeleton;

        public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

        public virtual void Awake() { Initialize(); }

        internal virtual void Initialize() { skeleton = new Skeleton(); }
    }
}
