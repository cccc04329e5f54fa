/*
 * Wraps the embassy PublishRequirement component, which holds five resource entries, a close
 * button and a publish button. CreateInstance loads the package and creates the item.
 * ConstructFromXML then binds the children by index.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.embassy;

namespace UI.embassy
{
    public class UIPublishRequirement : GComponent
    {

        public const string URL = "ui://a3v2d00scsay8";
        public static UIPublishRequirement CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.embassy.UIPublishRequirement).Namespace);
			return (UIPublishRequirement)UIPackage.CreateObject("embassy", "PublishRequirement");
}
        public GButton closeButton;
        public UIResPublishItem foodLabel;
        public UIResPublishItem woodLabel;
        public UIResPublishItem rockLabel;
        public UIResPublishItem ironLabel;
        public UIResPublishItem crystalLabel;
        public GButton publishButton;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(2);
			// These five casts need UIResPublishItem registered for its item URL before this
			// component is created, which embassyBinder.BindAll does. The entries sit at
			// consecutive indices 4 to 8, so inserting a child among them shifts every later
			// binding.
			foodLabel = (UIResPublishItem)GetChildAt(4);
			woodLabel = (UIResPublishItem)GetChildAt(5);
			rockLabel = (UIResPublishItem)GetChildAt(6);
			ironLabel = (UIResPublishItem)GetChildAt(7);
			crystalLabel = (UIResPublishItem)GetChildAt(8);
			publishButton = (GButton)GetChildAt(9);
}
	}
}
