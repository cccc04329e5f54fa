/*
 * A skills panel holding a title label, a close button, a skills list, a description field, an
 * activate button and a centre group. ConstructFromXML binds them by index.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UISkillsActive : GComponent
	{
		public GLabel windowTitle;
		public GButton closeButton;
		public GList skillsList;
		public GTextField descLabel;
		public GButton activeButton;
		public GGroup center;
		public const string URL = "ui://cw6b9otj9p1y25";

		public UISkillsActive()
		{
		}
		public static UISkillsActive CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UISkillsActive).Namespace);
			return (UISkillsActive)(UIPackage.CreateObject("main", "SkillsActive"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Child 0 and child 4 are not bound; the fields start at index 1.
			windowTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			skillsList = (GList)GetChildAt(3);
			descLabel = (GTextField)GetChildAt(5);
			activeButton = (GButton)GetChildAt(6);
			center = (GGroup)GetChildAt(7);
		}
	}
}
