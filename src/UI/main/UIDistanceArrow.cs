/*
 * Binds an arrow image and a hidden title field inside a button component from the "main" package,
 * looked up by child index.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
	public class UIDistanceArrow : FairyGUI.GButton
	{
		public FairyGUI.GImage arrow;
		public FairyGUI.GTextField hideTitle;

		public const string URL = "ui://cw6b9otjn3t357";

		public static UIDistanceArrow CreateInstance()
		{
			// load package
			manager.UIManager.Inst.AddPackage(typeof(UIDistanceArrow).Namespace);
			return (UIDistanceArrow)UIPackage.CreateObject("main", "DistanceArrow");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			arrow = (GImage)this.GetChildAt(0);
			hideTitle = (GTextField)this.GetChildAt(2);
		}
	}
}
