/*
 * Fills a row for a "you were scouted" mail from a BeScoutReport. The row shows the place and
 * time, the unread tip, a fail reason or a scouted-by line, and the scout's icon and name. The
 * position text and icon get click handlers that go to the map and open the scout's role view.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UIBeScoutedItem : GComponent
	{
		public Controller iconState;
		public Controller infoState;
		public GRichTextField positionTxt;
		public GTextField newTip;
		public GTextField timeTxt;
		public GTextField PosNameTxt;
		public GLabel playerIcon;
		public GImage iconUnknow;
		public GTextField scoutPlaceTxt;
		public GTextField userNameTxt;
		public GTextField shortMsg;
		public const string URL = "ui://8r791umbghggy";

		public static UIBeScoutedItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBeScoutedItem).Namespace);
			return (UIBeScoutedItem)UIPackage.CreateObject("mail", "BeScoutedItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			iconState = GetControllerAt(0);
			infoState = GetControllerAt(1);
			positionTxt = (GRichTextField)GetChildAt(1);
			newTip = (GTextField)GetChildAt(2);
			timeTxt = (GTextField)GetChildAt(3);
			PosNameTxt = (GTextField)GetChildAt(4);
			playerIcon = (GLabel)GetChildAt(5);
			iconUnknow = (GImage)GetChildAt(6);
			scoutPlaceTxt = (GTextField)GetChildAt(7);
			userNameTxt = (GTextField)GetChildAt(9);
			shortMsg = (GTextField)GetChildAt(10);
		}

        /// <summary>
        /// rep is cast with as, so a non-null object that is not a BeScoutReport becomes null and
        /// throws on the first member read.
        /// </summary>
        public void InitData(object rep)
        {
            if (rep != null)
            {
                var report = rep as nornera.proto.BeScoutReport;
                UIUitls.Set(PosNameTxt, MailCommon.Inst.GetMapName((MAP_TYPE)report.mapType));
                UIUitls.Set(positionTxt, GameUtils.xy2StringKingdom(report.kingdom, report.xy));
                UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(report.time));
                newTip.visible = report.unRead;
                // Any reason other than NO_REASON selects the "fail" page and shows the reason
                // text instead of the scouted-by line.
                if (report.reason != nornera.proto.Reason.NO_REASON)
                {
                    infoState.SetSelectedPage("fail");
                    UIUitls.Set(shortMsg, MailCommon.Inst.GetReason(report.reason));
                }
                else
                {
                    infoState.SetSelectedPage("notFail");
                    // A union castle target uses its own locale key; every other map type uses
                    // Mail_scoutedBy.
                    if (report.mapType == nornera.proto.BeScoutReport.MapType.MAP_TYPE_UNION_CASTLE)
                    {
                        UIUitls.Set(scoutPlaceTxt, Locale.Text(LocaleKey.Mail_beScoutedUnionCastle, MailCommon.Inst.GetMapName((MAP_TYPE)report.mapType)));
                    }
                    else
                    {
                        UIUitls.Set(scoutPlaceTxt, Locale.Text(LocaleKey.Mail_scoutedBy, MailCommon.Inst.GetMapName((MAP_TYPE)report.mapType)));
                    }
                }

                // A uid of zero or below means the scout is unknown, and the leader icon is not
                // set.
                if(report.uid <= 0)
                {
                    iconState.SetSelectedPage("unknow");
                }
                else
                {
                    iconState.SetSelectedPage("know");
                    (playerIcon as UIPlayerIcon).InitWithLeader(report.leader);
                }
                // Tag "ABC" and name "Bob" show "[ABC]Bob". Only a tag equal to string.Empty shows
                // the bare name, so a null tag still takes the formatted branch.
                UIUitls.Set(userNameTxt, report.unionTag == string.Empty ? report.name : GameUtils.FormatStr("[{0}]{1}", report.unionTag, report.name));
                positionTxt.onClick.Set(context =>
                {
                    context.StopPropagation();
                    UICommon.Inst.GotoMap(report.xy, report.kingdom, false, false);
                });
                // The handler opens the role view with report.uid even when the "unknow" icon page
                // is shown.
                playerIcon.onClick.Set(context =>
                {
                    context.StopPropagation();
                    Params param = new Params().Add("roleUid", report.uid);
                    GameSystem.Inst.GetManager<manager.UIManager>().OpenFull<UI.role.RoleInfoView>(param);
                });
            }
        }
	}
}
