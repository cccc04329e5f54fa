/*
 * Binds the city buff panel's close button, buff list and centre group, after loading the "main"
 * package in CreateInstance.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using nornera.proto;
using config;
using manager;

namespace UI.main
{
	public class UICityBuff : GComponent
	{
		public GButton closeButton;
		public GList buffList;
		public GGroup center;

		public const string URL = "ui://cw6b9otjqal81s";

		public static UICityBuff CreateInstance()
		{
			// load package
			UIManager.Inst.AddPackage(typeof(UICityBuff).Namespace);
			return (UICityBuff)UIPackage.CreateObject("main", "CityBuff");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Fields are taken by child index, so they depend on the order of children in the
			// package.
			closeButton = (GButton)this.GetChildAt(1);
			buffList = (GList)this.GetChildAt(3);
			center = (GGroup)this.GetChildAt(4);
		}
	}
}
