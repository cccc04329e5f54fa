/*
 * Gives the UnionTechRank component a typed class exposing one controller and one loader. Both are
 * fetched after the base class has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionTechRank : GComponent
    {
		public Controller rankState;
		public GLoader groupIcon;
		public const string URL = "ui://ndxf9vu1ghcz5v";

        public static UIUnionTechRank CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionTechRank).Namespace);
            return (UIUnionTechRank)UIPackage.CreateObject("union", "UnionTechRank");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            rankState = GetControllerAt(0);
            // Children and controllers are numbered separately, so child 0 is the first child,
            // independent of controller 0.
            groupIcon = (GLoader)GetChildAt(0);
        }
    }
}
