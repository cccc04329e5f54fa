/*
 * A button from the main package that binds one group child after construction. CreateInstance
 * adds the package first.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIReliefSupply : GButton
	{
		public GGroup content;
		public const string URL = "ui://cw6b9otjlh4v39";

		public UIReliefSupply()
		{
		}
		public static UIReliefSupply CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIReliefSupply).Namespace);
			return (UIReliefSupply)(UIPackage.CreateObject("main", "ReliefSupply"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Only child 2 is bound; the indexes below it are not bound.
			content = (GGroup)GetChildAt(2);
		}
	}
}
