// Stand-in for Spine.Unity.SkeletonDataAsset (spine-unity): the imported skeleton data a Spine prefab points at.
// Headless it holds nothing; its presence is what callers check.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }
}
