/*
 * A progress bar from the main package that binds its first controller after construction.
 * CreateInstance adds the package before it creates the object.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIProgressWarBlood : GProgressBar
	{
		public Controller whoAmI;
		public const string URL = "ui://cw6b9otjmd9n6x";

		public UIProgressWarBlood()
		{
		}
		public static UIProgressWarBlood CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIProgressWarBlood).Namespace);
			return (UIProgressWarBlood)(UIPackage.CreateObject("main", "ProgressWarBlood"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Only a controller is bound here; the bar's own parts come from the base class.
			whoAmI = GetControllerAt(0);
		}
	}
}
