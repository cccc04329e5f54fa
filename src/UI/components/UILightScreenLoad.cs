/*
 * A lazily created full-screen overlay that plays a Spine transition. Open plays animation "1" and
 * runs its two callbacks when it completes; Close plays "2", then hides and runs its callback. The
 * Spine object is built once in _init and reused, and each run subscribes its own Complete
 * handler, which removes itself when it fires.
 */
using System;

using Spine.Unity;
using Spine;
using FairyGUI;

using UnityEngine;
using UnityEngine.Events;


using config;
using manager;


namespace UI.components
{
	public class UILightScreenLoad : GComponent
	{
		private static UILightScreenLoad _inst;

		private Action openCallback1;
		private Action openCallback2;
		private Action closeCallback;

		private SkeletonAnimation animation;

		private GameObject spine;

		public GGraph holder;

		public const string URL = "ui://p6z618ofdc2h4f";

		public UILightScreenLoad()
		{

		}

		public static UILightScreenLoad Inst
		{
			get
			{
				if (null == _inst)
				{
					_inst = UILightScreenLoad.CreateInstance();
					_inst._init();
				}
                
				return _inst;
			}
		}

		private void _init()
		{
			this.sortingOrder = 2101;
			this.MakeFullScreen();

			this.spine = UnityEngine.GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Spines/SceneKnife"));
			Vector3 sScale = spine.transform.localScale;
			// Scales the Spine object by the root size relative to 1280x720, so a 1920x1080 root
			// gives 1.5 on both axes.
			Vector2 ratio = new Vector2(GRoot.inst.width / 1280f, GRoot.inst.height / 720f);
			spine.transform.localScale = new Vector3(sScale.x * ratio.x, sScale.y * ratio.y, sScale.z);
			spine.transform.localPosition = new Vector3(99.4f, -27.7f, 0f);

			GoWrapper spineWrapper = new GoWrapper(this.spine);
			this.holder.SetNativeObject(spineWrapper);

			this.animation = this.spine.GetComponent<SkeletonAnimation>();
		}

		private void _openSpineCompleteEvent(TrackEntry trackEntry)
		{
			// Unsubscribing first keeps a later close animation from rerunning the open callbacks.
			// The callbacks then run in order, each skipped if null.
			this.animation.state.Complete -= new Spine.AnimationState.TrackEntryDelegate(this._openSpineCompleteEvent);
			if (this.openCallback1 != null)
			{
				this.openCallback1();	
			}
			if (this.openCallback2 != null)
			{
				this.openCallback2();
			}
		}

		private void _closeSpineCompleteEvent(TrackEntry trackEntry)
		{
			this.animation.state.Complete -= new Spine.AnimationState.TrackEntryDelegate(this._closeSpineCompleteEvent);
			// Hides the component and deactivates the Spine object before the close callback runs.
			this.visible = false;
			this.spine.SetActive(false);

			if (this.closeCallback != null)
			{
				this.closeCallback();	
			}
		}

		public void Close(Action _callback)
		{
			this.animation.state.Complete += new Spine.AnimationState.TrackEntryDelegate (this._closeSpineCompleteEvent);
			this.closeCallback = _callback;
            this.animation.state.SetAnimation(0, "2", false);
		}

		public void Open(Action _callback, Action _endCallback)
		{
			this.visible = true;
			this.spine.SetActive(true);
			// Drops any pending close handler so it cannot fire when the open animation completes.
			// Delegates compare by target and method, so the new instance removes the subscribed
			// one.
			this.animation.state.Complete -= new Spine.AnimationState.TrackEntryDelegate (this._closeSpineCompleteEvent);
			this.animation.state.Complete += new Spine.AnimationState.TrackEntryDelegate (this._openSpineCompleteEvent);
			// The overlay is added to GRoot only while it has no parent; later runs reuse it in
			// place.
			if (this.parent == null) {
				GRoot.inst.AddChild (this);
			}
			this.openCallback1 = _callback;
			this.openCallback2 = _endCallback;
			this.animation.state.SetAnimation (0, "1", false);
		}

		public static new UILightScreenLoad CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UILightScreenLoad).Namespace);
            return (UILightScreenLoad)(UIPackage.CreateObject("components", "LightScreenLoad"));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

            this.holder = (GGraph)(this.GetChildAt(0));
		}
	}
}
