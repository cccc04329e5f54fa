/*
 * Places Spine skeleton animations inside FairyGUI graphs through one lazily created shared
 * instance. AddSpine2UI loads a prefab from Resources and checks that its SkeletonAnimation has
 * data. It then clones the prefab, sets rotation, scale and position, and installs a GoWrapper
 * around the clone as the holder's native object. CheckSpineAsset runs the same data check on a
 * prefab that is already loaded, showing an alert tip and returning false when the check fails.
 */
using FairyGUI;
using UnityEngine;
using Spine.Unity;

namespace UI
{
    public class SpineManager
    {
        static SpineManager _instance;
        private SpineManager() { }
        public static SpineManager Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SpineManager();
                }
                return _instance;
            }
        }

        public GoWrapper AddSpine2UI(GGraph holder, string spineUrl, Vector3 scale, Vector3 localPositon)
        {
            if (holder == null)
                return null;
            // Resources.Load returns null when nothing is found at spineUrl, and this path returns
            // null without showing a tip.
            var cachSpinePrefab = Resources.Load<GameObject>(spineUrl);
            if(cachSpinePrefab == null)
            {
                return null;
            }
            var cachSpine = cachSpinePrefab.GetComponent<SkeletonAnimation>();
            var cachAssetData = cachSpine.SkeletonDataAsset;
            if (cachAssetData == null)
            {
                // Missing skeleton data is shown as an alert tip that names the URL.
                GameTips.PlainTips("No Asset Data " + spineUrl, GameTips.TIPSICON.ALERT, "", 0);
                return null;
            }

            var spineGO = Object.Instantiate(cachSpinePrefab);
            var cacheOriginScale = spineGO.transform.localScale;
            // Rotation is zeroed, and the prefab's own scale is replaced by the argument rather
            // than multiplied by it.
            spineGO.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            spineGO.transform.localScale = scale;
            spineGO.transform.localPosition = localPositon;
            GoWrapper _goWrapper = new GoWrapper(spineGO);
            holder.SetNativeObject(_goWrapper);
            var cachMeshRenderer = spineGO.GetComponent<SkeletonAnimation>().gameObject.GetComponent<MeshRenderer>();
            // A sorting order of 1000 draws the skeleton's mesh above renderers with a lower order
            // in its sorting layer.
            cachMeshRenderer.sortingOrder = 1000;
            return _goWrapper;
        }

        public bool CheckSpineAsset(GameObject spinePrefab)
        {
            if (spinePrefab == null)
            {
                GameTips.PlainTips("SpinePrefab is null", GameTips.TIPSICON.ALERT, "", 0);
                return false;
            }
            var cachSpine = spinePrefab.GetComponent<SkeletonAnimation>();
            var cachAssetData = cachSpine.SkeletonDataAsset;
            if (cachAssetData == null)
            {
                GameTips.PlainTips("No Asset Data", GameTips.TIPSICON.ALERT, "", 0);
                return false;
            }
            return true;
        }
    }

}
