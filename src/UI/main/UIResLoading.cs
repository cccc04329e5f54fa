/*
 * The resource-loading screen. ConstructFromXML binds a background loader, a content holder, a
 * progress bar, text fields, yes and no buttons and a group by child index. SetContent then puts a
 * 3D prefab from Resources into the content holder. SetContent reads contentHolder, so it must run
 * after ConstructFromXML.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UI.main
{
	public class UIResLoading : GComponent
	{
		public GLoader bgLoader;
		public GGraph contentHolder;
		public GProgressBar loadingBar;
		public GTextField textTip;
		public GTextField message;
		public GButton yesBtn;
		public GButton noBtn;
		public GGroup loadFailGp;
		public const string URL = "ui://cw6b9otji2tnubr";

		public UIResLoading()
		{
		}
		public static UIResLoading CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIResLoading).Namespace);
			return (UIResLoading)(UIPackage.CreateObject("main", "ResLoading"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			bgLoader = (GLoader)GetChildAt(0);
			contentHolder = (GGraph)GetChildAt(1);
			loadingBar = (GProgressBar)GetChildAt(2);
			textTip = (GTextField)GetChildAt(3);
			// Children 4 and 6 are not bound, so message, yesBtn and noBtn sit at indexes 5, 7 and
			// 8.
			message = (GTextField)GetChildAt(5);
			yesBtn = (GButton)GetChildAt(7);
			noBtn = (GButton)GetChildAt(8);
			loadFailGp = (GGroup)GetChildAt(9);
		}
        /// <summary>
        /// Loads one fixed prefab path from Resources, clones it, places the clone, and hands it to
        /// contentHolder inside a GoWrapper. Each call makes a new clone.
        /// </summary>
        public void SetContent()
        {
            string dragonPath = "Prefabs/Dragons/70000003/70000003";
            var dragonRes = Resources.Load<GameObject>(dragonPath);

            // If the prefab is not found, nothing is created and the holder is left as it was.
            if (dragonRes == null)
            {
                return;
            }

            var dragon = Object.Instantiate(dragonRes) as GameObject;
            // Rotation, scale and position are fixed numbers for this one prefab path. They are
            // set on the clone before it is wrapped.
            dragon.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            dragon.transform.localScale = new Vector3(160f, 160f, 160f);
            dragon.transform.localPosition = new Vector3(180f, -300, 1000f);

            var wrapper = new GoWrapper(dragon);
            // Stencil support is turned on for the wrapped object before it is attached to the
            // holder.
            wrapper.supportStencil = true;
            contentHolder.SetNativeObject(wrapper);
        }

    }
}
