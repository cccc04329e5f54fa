/*
 * Wraps the embassy Member component, creating it through its package and binding its close
 * button, member group list and centre group by child index once FairyGUI constructs it.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.embassy;

namespace UI.embassy
{
    public class UIMember : GComponent
    {

        public const string URL = "ui://a3v2d00scsay1";
        public static UIMember CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.embassy.UIMember).Namespace);
			return (UIMember)UIPackage.CreateObject("embassy", "Member");
}
        public GButton closeButton;
        public GList memberGroupList;
        public GGroup center;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices are positions in the full child list; children 0 and 3 are not bound, and
			// reordering the layout breaks these casts.
			closeButton = (GButton)GetChildAt(1);
			memberGroupList = (GList)GetChildAt(2);
			center = (GGroup)GetChildAt(4);
}
	}
}
