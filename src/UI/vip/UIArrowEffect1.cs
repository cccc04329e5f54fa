/*
 * Gives the ArrowEffect1 component of the vip package a typed class exposing two transitions. They
 * are fetched by position after the base class has built the component.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.vip{
    public class UIArrowEffect1 : GComponent
    {
		public Transition t0;
		public Transition t3;
		public const string URL = "ui://b4m2ln7svzgon";

        public static UIArrowEffect1 CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIArrowEffect1).Namespace);
            return (UIArrowEffect1)UIPackage.CreateObject("vip", "ArrowEffect1");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // t0 is transition 0 and t3 is transition 1; the field names do not follow the
            // indices.
            t0 = GetTransitionAt(0);
            t3 = GetTransitionAt(1);
        }
    }
}
