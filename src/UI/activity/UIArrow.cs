/*
 * Wraps one loader, child 0 of the "Arrow" component in the "activity" package. CreateInstance
 * passes this namespace's name to AddPackage before creating the object.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIArrow : GComponent	{
		public GLoader arrow;
		public const string URL = "ui://t5vm5jngdrbf20";

		public static UIArrow CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIArrow).Namespace);
			return (UIArrow)UIPackage.CreateObject("activity", "Arrow");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			arrow = (GLoader)GetChildAt(0);
		}
	}
}
