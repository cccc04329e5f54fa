/*
 * A button from the main package. ConstructFromXML binds one controller and its first three
 * children (an image, a label and a text field) by index, and CreateInstance adds the package
 * before it creates the object.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UINobilityItem : GButton
	{
		public Controller upgradeTip;
		public GImage upNobilityFlag;
		public GLabel nobilityIcon;
	    public GTextField nobilityName;
		public const string URL = "ui://cw6b9otjypaw4o";

		public UINobilityItem()
		{
		}

	    public static UINobilityItem CreateInstance()
	    {
	        UIManager.Inst.AddPackage(typeof(UINobilityItem).Namespace);
	        return (UINobilityItem)(UIPackage.CreateObject("main", "NobilityItem"));
	    }

		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);
			// Controllers and children are indexed separately, so controller 0 and child 0 are two
			// different items.
			upgradeTip = GetControllerAt(0);
			upNobilityFlag = (GImage)GetChildAt(0);
			nobilityIcon = (GLabel)GetChildAt(1);
		    nobilityName = (GTextField)GetChildAt(2);
        }
	}
}
