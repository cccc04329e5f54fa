/*
 * Binds the GuideItem component: a state controller, title, description and queue-full texts, a
 * type icon loader and a go button. They are read by child index after the base builds the
 * component from the main package.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIGuideItem : GComponent
    {
        public Controller stateControl;
        public GTextField tipDes;
        public GTextField tipTitle;
        public GTextField queueFullTip;
        public GLoader typeIcon;
        public GButton goButton;
        public const string URL = "ui://cw6b9otjgwo02q";

        public static UIGuideItem CreateInstance()
        {
            // The package named after this class's namespace is added before the object is
            // created, so that CreateObject can find GuideItem in the main package.
            manager.UIManager.Inst.AddPackage(typeof(UIGuideItem).Namespace);
            return (UIGuideItem)UIPackage.CreateObject("main", "GuideItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateControl = this.GetControllerAt(0);
            tipDes = (GTextField)this.GetChildAt(1);
            tipTitle = (GTextField)this.GetChildAt(2);
            queueFullTip = (GTextField)this.GetChildAt(3);
            typeIcon = (GLoader)this.GetChildAt(4);
            goButton = (GButton)this.GetChildAt(5);
        }
    }
}
