/*
 * A list row from the "activity" package with a single text field, bound from child index 0 when
 * the component is built. CreateInstance registers the package before creating it.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIRecordItem : GComponent	{
		public GTextField descTxt;
		public const string URL = "ui://t5vm5jnggnzsp";

		public static UIRecordItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRecordItem).Namespace);
			return (UIRecordItem)UIPackage.CreateObject("activity", "RecordItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			descTxt = (GTextField)GetChildAt(0);
		}
	}
}
