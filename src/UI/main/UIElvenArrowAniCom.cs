/*
 * Binds the crit controller and the two arrow labels of the elven arrow animation component by
 * index, after loading the "main" package.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
	public class UIElvenArrowAniCom : GComponent
	{

		public Controller isCrit;
		public GLabel arrow1;
		public GLabel arrow2;

		public const string URL = "ui://cw6b9otj9axlam";

		public static UIElvenArrowAniCom CreateInstance()
		{
			// load package
			manager.UIManager.Inst.AddPackage(typeof(UIElvenArrowAniCom).Namespace);
			return (UIElvenArrowAniCom)UIPackage.CreateObject("main", "ElvenArrowAniCom");
		}


		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			isCrit = GetControllerAt(0);
			arrow1 = (GLabel)this.GetChildAt(0);
			arrow2 = (GLabel)this.GetChildAt(1);
		}
	}
}
