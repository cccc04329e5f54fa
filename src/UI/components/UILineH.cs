/*
 * A line component that binds only its light controller from the package. This class never sets or
 * reads asSlide and isLeft; they are plain public fields for callers to use.
 */
using FairyGUI;
using UnityEngine;


namespace UI.components
{
    public class UILineH : GComponent
    {
        public const string URL = "ui://p6z618ofs1rv1v";

        public GComponent asSlide;
        public bool isLeft;
        public Controller light;

        public static UILineH CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UILineH).Namespace);
            return (UILineH)UIPackage.CreateObject("components", "LineH");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            light = GetControllerAt(0);
        }
    }
}
