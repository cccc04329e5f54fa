/*
 * Full-screen cloud transition overlay, kept as one lazily created instance with a Spine
 * animation. Close attaches it to GRoot and plays "guan"; when that completes, the blue background
 * shows and the callback runs while the overlay stays. Open plays "kai" if the overlay is
 * attached; on completion it detaches and runs the callback and the end callback stored by Close.
 * If the overlay is not attached, Open runs both callbacks at once.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using Spine;
using Spine.Unity;

namespace UI.components
{
    public class UICloudSpineLoad : GComponent
    {
        private static UICloudSpineLoad _inst;
        private System.Action callback;
        /// <summary>
        /// Tells the shared completion handler whether the finished animation was the opening or
        /// the closing one.
        /// </summary>
        private bool opening;
        private System.Action endCallback;
        private Spine.Unity.SkeletonAnimation animation;
        public GGraph blueBg;
        public GGraph holder;
        public const string URL = "ui://p6z618ofb5yx5q";

        public static UICloudSpineLoad Inst {
            get
            {
                if (_inst == null)
                {
                    _inst = CreateInstance();
                    _inst._init();
                }
                return _inst;
            }
        }

        public static bool Exist
        {
            get
            {
                // True only while the instance exists and is attached to a parent, i.e. while the
                // overlay is on screen.
                return _inst != null && _inst.parent != null;
            }
        }

        private void _init()
        {
            // A high sorting order keeps the overlay above ordinary views.
            sortingOrder = 2101;
            this.MakeFullScreen();
            UnityEngine.GameObject cloudInstance = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("Spines/Cloud"));
            UnityEngine.Vector3 localScale = cloudInstance.transform.localScale;
            // Scales the spine by the screen size relative to 1280x720. Example: 1920x1080 scales
            // both axes by 1.5.
            UnityEngine.Vector2 vector = new UnityEngine.Vector2(GRoot.inst.width / 1280f, GRoot.inst.height / 720f);
            cloudInstance.transform.localScale = new UnityEngine.Vector3(localScale.x * vector.x, localScale.y * vector.y, localScale.z);
            cloudInstance.transform.position = new UnityEngine.Vector3(GRoot.inst.width / 2, -GRoot.inst.height / 2);
            GoWrapper go = new GoWrapper(cloudInstance);
            holder.SetNativeObject(go);
            animation = cloudInstance.GetComponent<Spine.Unity.SkeletonAnimation>();
            // Subscribed once at creation, since Inst runs _init only when it creates the
            // instance.
            animation.state.Complete += _spineCompleteEvent;
        }

        private void _spineCompleteEvent(TrackEntry trackEntry)
        {
            if (opening)
            {
                RemoveFromParent();
                if (callback != null)
                {
                    callback();
                }
                if (endCallback != null)
                {
                    // Cleared before invoking, so it runs at most once, and a Close called inside
                    // end() can store a new one without it being erased.
                    System.Action end = endCallback;
                    endCallback = null;
                    end();
                }
            }
            else
            {
                blueBg.visible = true;
                if (callback != null)
                {
                    callback();
                }
            }
        }

        public void Close(System.Action _callback, System.Action _endCallback)
        {
            MusicUtils.PlaySound("cloud_close", 1);
            callback = _callback;
            endCallback = _endCallback;
            // Attaches only when detached, so a second Close does not add the overlay twice.
            if (parent == null)
            {
                GRoot.inst.AddChild(this);
            }
            animation.state.SetAnimation(0, "guan", false);
            opening = false;
        }

        public void Open(System.Action _callback)
        {
            // The open sound is deferred with Timers.CallLater, while the animation starts right
            // away.
            Timers.inst.CallLater(delegate (object param)
            {
                MusicUtils.PlaySound("cloud_open", 1);
            });
            callback = _callback;
            if (parent != null)
            {
                blueBg.visible = false;
                animation.state.SetAnimation(0, "kai", false);
                opening = true;
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
                if (endCallback != null)
                {
                    System.Action end = endCallback;
                    endCallback = null;
                    end();
                }
            }
        }

        public static UICloudSpineLoad CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UICloudSpineLoad).Namespace);
            return (UICloudSpineLoad)UIPackage.CreateObject("components", "CloudSpineLoad");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            blueBg = (GGraph)GetChildAt(0);
            holder = (GGraph)GetChildAt(1);
        }
    }
}
