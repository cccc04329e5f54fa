/*
 * Binds the controls of the union help dialog: a state controller, two lists (the player's own
 * help requests and allies' requests), a union-coin bar and icon, and the help-all, detail and
 * close buttons. The class holds no logic; callers fill the lists and switch the state.
 */
using FairyGUI;

namespace UI.union
{
    /// <summary>
    /// 帮助
    /// </summary>
    public class UIUnionHelp : FairyGUI.GComponent
    {
        /// <summary>
        /// Controller whose pages are switched by callers; its page names are defined in the
        /// editor.
        /// </summary>
        public FairyGUI.Controller state;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel unionCoinIcon;
        public FairyGUI.GList myHelpList;
        public FairyGUI.GProgressBar unionCoinsPb;
        public FairyGUI.GList allyHelpList;
        public FairyGUI.GButton detailButton;
        public FairyGUI.GButton helpAllButton;
        public FairyGUI.GLabel emptyTip;
        public FairyGUI.GGroup center;

        public const string URL = "ui://ndxf9vu1pdwzo";

        public static UIUnionHelp CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionHelp).Namespace);
            return (UIUnionHelp)FairyGUI.UIPackage.CreateObject("union", "UnionHelp");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by layout position; skipped indices are decorative children.
            state = GetControllerAt(0);
            closeButton = (FairyGUI.GButton)GetChildAt(2);
            unionCoinIcon = (FairyGUI.GLabel)GetChildAt(3);
            myHelpList = (FairyGUI.GList)GetChildAt(4);
            unionCoinsPb = (FairyGUI.GProgressBar)GetChildAt(5);
            allyHelpList = (FairyGUI.GList)GetChildAt(6);
            detailButton = (FairyGUI.GButton)GetChildAt(7);
            helpAllButton = (FairyGUI.GButton)GetChildAt(8);
            emptyTip = (FairyGUI.GLabel)GetChildAt(9);
            center = (FairyGUI.GGroup)GetChildAt(12);
        }
    }
}
