/*
 * Fills a gather report row from a CollectReport with the resource name and level, position, time,
 * unread tip and a list of gathered items. InitData stores the report and its item list in fields
 * because the list renderer and the click handler read them later, not during the call.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;

namespace UI.mail
{
	public class UIGatherItem : GComponent
	{
		public GTextField PosNameTxt;
		public GRichTextField positionTxt;
		public GTextField newTips;
		public GTextField timeTxt;
		public GList resList;
		public const string URL = "ui://8r791umbghggs";

		nornera.proto.CollectReport collectInfo;
		private List<nornera.proto.ThingInfo> thingList;

		public static UIGatherItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIGatherItem).Namespace);
			return (UIGatherItem)UIPackage.CreateObject("mail", "GatherItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			PosNameTxt = (GTextField)GetChildAt(1);
			positionTxt = (GRichTextField)GetChildAt(2);
			newTips = (GTextField)GetChildAt(3);
			timeTxt = (GTextField)GetChildAt(4);
			resList = (GList)GetChildAt(5);
		}

        /// <summary>
        /// rep is cast with as, so a non-null object of another type becomes null and throws when
        /// read.
        /// </summary>
        public void InitData(object rep)
        {
            if(rep != null)
            {
                var report = rep as nornera.proto.CollectReport;
                collectInfo = report;
                thingList = report.things;
                UIUitls.Set(positionTxt, GameUtils.xy2StringKingdom(report.kingdom, report.xy));
                UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(report.time));
                // Looks up the resource name by resourceId. Example: level 3 shows "Lv.3 "
                // followed by that name.
                UIUitls.Set(PosNameTxt, GameUtils.FormatStr("Lv.{0} {1}", report.resourceLevel, config.Config.Inst.WorldResourceNameHash[report.resourceId].Name));
                newTips.visible = report.unRead;
                SetResList();
                RegisterHandler();
            }
        }

        private void SetResList()
        {
            // The renderer is assigned before numItems, because setting numItems makes the list
            // call the renderer for each index.
            resList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UIThingItem;
                item.InitData(thingList[index].tid, thingList[index].number, false);
            };
            resList.numItems = thingList.Count;
        }

        private void RegisterHandler()
        {
            positionTxt.onClick.Set(context =>
            {
                context.StopPropagation();
                // The handler reads collectInfo when clicked, so it uses the report from the
                // latest InitData call.
                UICommon.Inst.GotoMap(collectInfo.xy, collectInfo.kingdom, false, false);
            });
        }
	}
}
