// Stand-in for Spine.Unity.SkeletonRenderer (spine-unity): the component that holds a skeleton built from its
// skeletonDataAsset. Awake builds a fresh skeleton (also on an Instantiate copy); nothing is drawn headless.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        // a Spine prefab always points at its imported data; headless that is a blank asset
        public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
        public Skeleton skeleton;

        public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

        public virtual void Awake() { Initialize(); }

        internal virtual void Initialize() { skeleton = new Skeleton(); }
    }
}
