/*
 * A scene-switch button from the main package that binds its first controller after construction.
 * CreateInstance registers the package first.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UISceneSwich : GButton
	{
		public Controller placeControl;
		public const string URL = "ui://cw6b9otjegsw3x";

		public UISceneSwich()
		{
		}
		public static UISceneSwich CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UISceneSwich).Namespace);
			return (UISceneSwich)(UIPackage.CreateObject("main", "SceneSwich"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Only the controller is bound; the button's own parts come from GButton.
			placeControl = GetControllerAt(0);
		}
	}
}
