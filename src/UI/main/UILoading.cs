/*
 * Binds the Loading component by child index, with no controllers: network and help tips, a
 * background label, a holder graph, a progress bar, a tip text and a version text.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UILoading : GComponent
    {
        public GTextField networkTip;
        public GTextField gameHelpTips;
        public GLabel bgJpg;
        public GGraph holder;
        public GProgressBar loading;
        public GTextField textTip;
        public GTextField versionTxt;
        public const string URL = "ui://cw6b9otjlym90";

        public static UILoading CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UILoading).Namespace);
            return (UILoading)UIPackage.CreateObject("main", "Loading");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            networkTip = (GTextField)this.GetChildAt(0);
            gameHelpTips = (GTextField)this.GetChildAt(1);
            bgJpg = (GLabel)this.GetChildAt(2);
            holder = (GGraph)this.GetChildAt(3);
            loading = (GProgressBar)this.GetChildAt(4);
            // Child 5 is skipped, so textTip and versionTxt sit at 6 and 7. Moving or inserting
            // children in the layout shifts these indices and breaks the casts.
            textTip = (GTextField)this.GetChildAt(6);
            versionTxt = (GTextField)this.GetChildAt(7);
        }
    }
}
