/*
 * A button type from the "activity" package that exposes a label and a text field. Both are bound
 * from child indexes 2 and 3 after the base button is constructed.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIButtonWheelCoin : GButton	{
		public GLabel wheelIcon;
		public GTextField value;
		public const string URL = "ui://t5vm5jngixoym";

		public static UIButtonWheelCoin CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIButtonWheelCoin).Namespace);
			return (UIButtonWheelCoin)UIPackage.CreateObject("activity", "ButtonWheelCoin");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			wheelIcon = (GLabel)GetChildAt(2);
			value = (GTextField)GetChildAt(3);
		}
	}
}
