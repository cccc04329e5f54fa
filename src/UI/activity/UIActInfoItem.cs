/*
 * A label from the "activity" package whose only bound part is the text field at child index 1,
 * exposed as desc.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIActInfoItem : GLabel	{
		public GTextField desc;
		public const string URL = "ui://t5vm5jngukmr6";

		public static UIActInfoItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIActInfoItem).Namespace);
			return (UIActInfoItem)UIPackage.CreateObject("activity", "ActInfoItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The explicit cast throws if child 1 is not a text field, so this binding depends on
			// the package keeping its child order.
			desc = (GTextField)GetChildAt(1);
		}
	}
}
