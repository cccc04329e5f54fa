/*
 * Wraps the embassy package's Embassy component. CreateInstance registers the package and builds
 * the object, and FairyGUI then calls ConstructFromXML. That call caches the state controller and
 * the used children into public fields, which stay null until construction completes.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.embassy;

namespace UI.embassy
{
    public class UIEmbassy : GComponent
    {
        public Controller stateControl;

        public const string URL = "ui://a3v2d00scsay0";
        /// <summary>
        /// The cast succeeds only when embassyBinder.BindAll has already mapped URL to this class;
        /// otherwise CreateObject yields a plain GComponent.
        /// </summary>
        public static UIEmbassy CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.embassy.UIEmbassy).Namespace);
			return (UIEmbassy)UIPackage.CreateObject("embassy", "Embassy");
}
        public GButton closeButton;
        public GLabel backImg;
        public GTextField armyLimitLabel;
        public GButton sendBackAllBtn;
        public GButton reinforceButton;
        public GList troopList;
        public GGroup center;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			stateControl = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			backImg = (GLabel)GetChildAt(3);
			armyLimitLabel = (GTextField)GetChildAt(5);
			sendBackAllBtn = (GButton)GetChildAt(6);
			reinforceButton = (GButton)GetChildAt(7);
			troopList = (GList)GetChildAt(10);
			center = (GGroup)GetChildAt(11);
}
	}
}
