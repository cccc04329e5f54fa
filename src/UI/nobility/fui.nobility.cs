/*
 * Binds the "nobility" package's components to typed fields by controller and child position, and
 * adds data hookups for the buff popup and the nobility rank items. UIBuffPop and UINobilityItem
 * call back into the current MainNobilityView, which fills buff lists and handles item clicks.
 * When that view is not current, the buff list is left untouched and a click does nothing.
 * UINobilityItem compares the player's nobility with its own by position in
 * MainNobilityView.nidList to set its upgrade state and the line's light state.
 */
namespace UI.nobility
{
    public class UIBuffPop : FairyGUI.GComponent
    {
        public FairyGUI.GList buffList;
        public const string URL = "ui://mpwycza9u0dkl";

        public static UI.nobility.UIBuffPop CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.nobility.UIBuffPop).Namespace);
            return (UI.nobility.UIBuffPop)FairyGUI.UIPackage.CreateObject("nobility", "BuffPop");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.buffList = (FairyGUI.GList)this.GetChildAt(0);
        }
        /// <summary>
        /// Leaves buffList untouched unless MainNobilityView is the current view, in which case
        /// that view fills it for nid.
        /// </summary>
        public void InitData(string nid)
        {
            UI.nobility.MainNobilityView nobilityView = manager.UIManager.Inst.GetCurrentView<UI.nobility.MainNobilityView>();
            if (nobilityView != null)
            {
                nobilityView.InitBuffList(nid, this.buffList);
            }
        }
    }
    public class UIMainNobility : FairyGUI.GComponent
    {
        public FairyGUI.Controller ShowState;
        public FairyGUI.Controller notch;
        public FairyGUI.GLabel backImg;
        public FairyGUI.GTextField nobilityName;
        public UI.nobility.UINobilityItem currentNobilityItem;
        public FairyGUI.GButton giftButton;
        public FairyGUI.GList resRequireList;
        public FairyGUI.GButton upgradeButton;
        public FairyGUI.GList buffList;
        public FairyGUI.GGraph upgradeEffect;
        public FairyGUI.GGroup right;
        public FairyGUI.GList nobilityList;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GGraph upgradeEffect2;
        public FairyGUI.GGraph tipEffect;
        public const string URL = "ui://mpwycza9b9930";
        public static UI.nobility.UIMainNobility CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.nobility.UIMainNobility).Namespace);
            return (UI.nobility.UIMainNobility)FairyGUI.UIPackage.CreateObject("nobility", "MainNobility");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.ShowState = this.GetControllerAt(0);
            this.notch = this.GetControllerAt(1);
            this.backImg = (FairyGUI.GLabel)this.GetChildAt(1);
            this.nobilityName = (FairyGUI.GTextField)this.GetChildAt(5);
            // This child is cast to UINobilityItem, so it must be built as that class for the
            // binding to succeed.
            this.currentNobilityItem = (UI.nobility.UINobilityItem)this.GetChildAt(7);
            this.giftButton = (FairyGUI.GButton)this.GetChildAt(8);
            this.resRequireList = (FairyGUI.GList)this.GetChildAt(10);
            this.upgradeButton = (FairyGUI.GButton)this.GetChildAt(11);
            this.buffList = (FairyGUI.GList)this.GetChildAt(13);
            this.upgradeEffect = (FairyGUI.GGraph)this.GetChildAt(16);
            this.right = (FairyGUI.GGroup)this.GetChildAt(17);
            this.nobilityList = (FairyGUI.GList)this.GetChildAt(18);
            this.closeButton = (FairyGUI.GButton)this.GetChildAt(19);
            this.upgradeEffect2 = (FairyGUI.GGraph)this.GetChildAt(20);
            this.tipEffect = (FairyGUI.GGraph)this.GetChildAt(21);
        }
    }
    public class UINobilityBuffItem : FairyGUI.GComponent
    {
        public FairyGUI.Controller wordState;
        public FairyGUI.GTextField buffNameTxt;
        public FairyGUI.GTextField buffValueTxt;
        public const string URL = "ui://mpwycza9b9934";
        public static UI.nobility.UINobilityBuffItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.nobility.UINobilityBuffItem).Namespace);
            return (UI.nobility.UINobilityBuffItem)FairyGUI.UIPackage.CreateObject("nobility", "NobilityBuffItem");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.wordState = this.GetControllerAt(0);
            this.buffNameTxt = (FairyGUI.GTextField)this.GetChildAt(0);
            this.buffValueTxt = (FairyGUI.GTextField)this.GetChildAt(1);
        }
    }
    public class UINobilityItem : FairyGUI.GButton
    {
        public FairyGUI.Controller State;
        public FairyGUI.Controller upgradeState;
        public FairyGUI.Controller lineState;
        public FairyGUI.Controller tipState;
        public UI.nobility.UIUpGradeLine upgradeLine;
        public FairyGUI.GLabel nobilityIcon;
        public const string URL = "ui://mpwycza9b9937";
        public System.String nid;
        public static UI.nobility.UINobilityItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.nobility.UINobilityItem).Namespace);
            return (UI.nobility.UINobilityItem)FairyGUI.UIPackage.CreateObject("nobility", "NobilityItem");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.State = this.GetControllerAt(0);
            this.upgradeState = this.GetControllerAt(1);
            this.lineState = this.GetControllerAt(2);
            this.tipState = this.GetControllerAt(3);
            // InitData sets lightState on this child, so child 0 must be a UIUpGradeLine.
            this.upgradeLine = (UI.nobility.UIUpGradeLine)this.GetChildAt(0);
            this.nobilityIcon = (FairyGUI.GLabel)this.GetChildAt(4);
        }
        /// <summary>
        /// Sets nid, the icon and the upgrade pages, then replaces the click handler. When
        /// showRedDot is true it also runs the upgrade check and sets the tip page.
        /// </summary>
        public void InitData(string nid, bool showRedDot = true)
        {
            this.nid = nid;
            config.Nobility nobilityConfig = config.Config.Inst.NobilityHash[nid];
            // The icon and upgrade pages are set only when a config entry is found. The click
            // handler and tip step below run either way.
            if (nobilityConfig != null)
            {
                (this.nobilityIcon as UI.UINobilityIcon).InitWithNobility(nid);
                // Decides "reached" by position in MainNobilityView.nidList: the result is yes
                // when the player's index is at or past this item's index. With the list [n1, n2,
                // n3] and the player at n2, n1 and n2 get yes and n3 gets no. IndexOf returns -1
                // for an id that is not in the list.
                if (UI.nobility.MainNobilityView.nidList.IndexOf(global::data.Data.Inst.User.nobility) >= UI.nobility.MainNobilityView.nidList.IndexOf(nid))
                {
                    this.upgradeState.SetSelectedPage("yes");
                    this.upgradeLine.lightState.SetSelectedPage("yes");
                }
                else
                {
                    this.upgradeState.SetSelectedPage("no");
                    this.upgradeLine.lightState.SetSelectedPage("no");
                }
            }
            // Set replaces any earlier handler, so calling InitData again on a reused item does
            // not stack clicks. StopPropagation keeps the click from reaching parent objects.
            this.onClick.Set((FairyGUI.EventContext context) =>
            {
                context.StopPropagation();
                UI.nobility.MainNobilityView nobilityView = manager.UIManager.Inst.GetCurrentView<UI.nobility.MainNobilityView>();
                if (nobilityView != null)
                {
                    nobilityView.OnclickCallBack(this);
                }
            });
            // With showRedDot, the upgrade check is called and tipState is set to "false". Without
            // it, tipState keeps whatever page it already had.
            if (showRedDot)
            {
                UI.role.RoleCommon.Inst.CanUpgradeNoblity(nid);
                this.tipState.SetSelectedPage("false");
            }
        }
    }
    public class UINobilityRequireItem : FairyGUI.GComponent
    {
        public FairyGUI.Controller ButtonState;
        public FairyGUI.Controller colorState;
        public FairyGUI.Controller iconState;
        public FairyGUI.GLoader specialIcon;
        public FairyGUI.GLabel needValueTxt;
        public FairyGUI.GButton moreButton;
        public FairyGUI.GLabel thingIcon;
        public FairyGUI.GLabel haveValueTxt;
        public FairyGUI.GTextField thingName;
        public const string URL = "ui://mpwycza9b9935";
        public static UI.nobility.UINobilityRequireItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.nobility.UINobilityRequireItem).Namespace);
            return (UI.nobility.UINobilityRequireItem)FairyGUI.UIPackage.CreateObject("nobility", "NobilityRequireItem");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.ButtonState = this.GetControllerAt(0);
            this.colorState = this.GetControllerAt(1);
            this.iconState = this.GetControllerAt(2);
            this.specialIcon = (FairyGUI.GLoader)this.GetChildAt(0);
            this.needValueTxt = (FairyGUI.GLabel)this.GetChildAt(1);
            this.moreButton = (FairyGUI.GButton)this.GetChildAt(2);
            this.thingIcon = (FairyGUI.GLabel)this.GetChildAt(3);
            this.haveValueTxt = (FairyGUI.GLabel)this.GetChildAt(4);
            this.thingName = (FairyGUI.GTextField)this.GetChildAt(6);
        }
    }
    public class UIUpGradeLine : FairyGUI.GComponent
    {
        public FairyGUI.Controller lightState;
        public FairyGUI.Controller showState;
        public const string URL = "ui://mpwycza9oymyk";
        public static UI.nobility.UIUpGradeLine CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.nobility.UIUpGradeLine).Namespace);
            return (UI.nobility.UIUpGradeLine)FairyGUI.UIPackage.CreateObject("nobility", "UpGradeLine");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // lightState is driven by UINobilityItem.InitData with the pages "yes" and "no".
            this.lightState = this.GetControllerAt(0);
            this.showState = this.GetControllerAt(1);
        }
    }
}
