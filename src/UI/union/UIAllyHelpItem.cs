/*
 * Shows one alliance help request: the requester's avatar, name and union position, what is being
 * built or researched, and how many members have helped out of the maximum. InitWithHelp fills
 * everything from the help record and binds the help button. The button sends a help command for
 * this single request and plays a coin effect when the help view is current.
 */
using data;
using config;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.union
{
    public class UIAllyHelpItem : GComponent
    {
        public Controller wordState;
        public GProgressBar helpPb;
        public GButton helpButton;
        public GLabel positionIcon;
        public GTextField userNameLabel;
        public GTextField helpContentLabel;
        public GLabel player;
        public GTextField pbTitle;
        public Transition t0;
        public Transition t3;
        public const string URL = "ui://ndxf9vu1pdwzq";

        public static UIAllyHelpItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIAllyHelpItem).Namespace);
            return (UIAllyHelpItem)UIPackage.CreateObject("union", "AllyHelpItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            wordState = GetControllerAt(0);
            helpPb = (GProgressBar)GetChildAt(1);
            helpButton = (GButton)GetChildAt(2);
            positionIcon = (GLabel)GetChildAt(3);
            userNameLabel = (GTextField)GetChildAt(4);
            helpContentLabel = (GTextField)GetChildAt(5);
            player = (GLabel)GetChildAt(6);
            pbTitle = (GTextField)GetChildAt(8);
            t0 = GetTransitionAt(0);
            t3 = GetTransitionAt(1);
        }

        public void InitWithHelp(int helpId, UserInfo allyUserInfo)
        {
            if (allyUserInfo != null)
            {
                ((UIPlayerIcon)player).InitWithUserRole(allyUserInfo);

                // Without a union tag the position icon is reset; with one it shows the member's
                // position and officer values.
                if (string.IsNullOrEmpty(allyUserInfo.unionTag))
                {
                    UIUitls.Set(userNameLabel, allyUserInfo.userName);
                    ((UI.components.UIUnionPos)positionIcon).InitState();
                }
                else
                {
                    UIUitls.Set(userNameLabel, allyUserInfo.userName);
                    ((UI.components.UIUnionPos)positionIcon).InitWithUnionPos((int)allyUserInfo.unionPos, (int)allyUserInfo.unionOfficer, false);
                }
            }

            UnionHelp data = Data.Inst.UnionHelpById(helpId);
            string hashName = string.Empty;
            // queueType 0 is a building request and any other value is treated as research. The
            // name stays empty if the id is not in the config.
            if (data.queueType == 0)
            {
                wordState.SetSelectedPage("build");
                config.Building building=null;
                Config.Inst.BuildingHash.Dict.TryGetValue(data.hashId, out building);
                if(building!=null)
                hashName = building.Name;
            }
            else
            {
                wordState.SetSelectedPage("research");
                config.Technology building=null;
                Config.Inst.TechnologyHash.Dict.TryGetValue(data.hashId, out building);
                if(building!=null)
                hashName = building.Name;
            }
            string[] strHelpIds = data.helpUids.Split(',');
            // Split on an empty string returns one empty entry, so the empty case is counted as 0
            // here; "12,34" gives 2.
            int helpNumber = string.IsNullOrEmpty(data.helpUids) ? 0 : strHelpIds.Length;
            helpPb.value = helpNumber;
            helpPb.max = data.maxHelpNumber;

            // With 2 helps out of 5, this label reads "2/5".
            UIUitls.Set(pbTitle, GameUtils.FormatStr("{0}/{1}", helpNumber, data.maxHelpNumber));
            UIUitls.Set(helpContentLabel, GameUtils.FormatStr("Lv.{0} {1}", data.hashDistLevel, hashName));
            // Set replaces the previous handler, so a reused row sends only its current help id.
            helpButton.onClick.Set(() =>
            {
                // The command takes a list even for a single request.
                System.Collections.Generic.List<int> helpIds = new System.Collections.Generic.List<int>();
                helpIds.Add(helpId);
                Params param = new Params();
                param.Add("helpIds", helpIds);
                ControllerManager ctlM = GameSystem.Inst.GetManager<ControllerManager>();
                ctlM.SendCommand(CommandType.DO_UNION_HELP, param);

                UnionHelpView view = UIManager.Inst.GetCurrentView<UnionHelpView>();
                if (view != null)
                {
                    // The button's centre is converted into the help view's coordinates so the
                    // coin effect starts on the button.
                    Vector2 pos = helpButton.TransformPoint(new Vector2(helpButton.actualWidth / 2, helpButton.actualHeight / 2), view.UI);
                    view.CoinFlyEffect(pos,1);
                }
            });
        }
    }
}
