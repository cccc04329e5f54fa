/*
 * Shows one of the current user's help requests as a row. It looks the request up by id and labels
 * it as building or research. It takes the name from the matching config table and fills a
 * progress bar with the number of helpers out of the maximum. The progress text is drawn in a
 * separate field, pbTittle, and the bar's own title is hidden.
 */
using data;
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UIMyHelpItem : GComponent
	{
		public GProgressBar helpPb;
		public GTextField contentLabel;
		public GTextField typeLabel;
		public GTextField pbTittle;

		public const string URL = "ui://ndxf9vu1pdwzp";

		public static UIMyHelpItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMyHelpItem).Namespace);
            return (UIMyHelpItem)UIPackage.CreateObject("union", "MyHelpItem");

		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			this.helpPb = (GProgressBar)this.GetChildAt(0);
			this.contentLabel = (GTextField)this.GetChildAt(1);
			this.typeLabel = (GTextField)this.GetChildAt(2);
		    this.pbTittle = (GTextField) this.GetChildAt(3);

		}

	    public void InitWithHelp(int helpId)
        {
            nornera.proto.UnionHelp help = Data.Inst.UnionHelpById(helpId);
            string typeStr;
            string nameStr = string.Empty;
            // Any queue type other than building is labelled and looked up as research.
            if (help.queueType == nornera.proto.UnionHelp.QueueType.QUEUE_TYPE_BUILDING)
            {
                typeStr = Locale.Text(LocaleKey.Common_build);
                config.Building building = null;
                // If no config entry has this hashId, nameStr stays empty and the content reads
                // only the level, such as "Lv.5 ".
                config.Config.Inst.BuildingHash.Dict.TryGetValue(help.hashId, out building);
                if (building != null)
                {
                    nameStr = building.Name;
                }
            }
            else
            {
                typeStr = Locale.Text(LocaleKey.Common_research);
                config.Technology technology = null;
                config.Config.Inst.TechnologyHash.Dict.TryGetValue(help.hashId, out technology);
                if (technology != null)
                {
                    nameStr = technology.Name;
                }
            }

            UIUitls.Set(this.typeLabel, typeStr);

            // helpUids is a comma-separated list of helper uids.
            var uids = help.helpUids.Split(',');

            // Splitting an empty string still gives one element, so an empty list is checked for
            // and counted as 0. For example, "11,22,33" counts as 3.
            int helpNum = string.IsNullOrEmpty(help.helpUids) ? 0 : uids.Length;
            
            helpPb.value = helpNum;
            helpPb.max = help.maxHelpNumber;
            // The bar's built-in title is hidden when present, so only pbTittle shows the count,
            // for example "3/5".
            GTextField gTitle = helpPb.GetChild("title")?.asTextField;
            if (gTitle != null)
                gTitle.visible = false;
            UIUitls.Set(pbTittle, GameUtils.FormatStr("{0}/{1}", helpNum, help.maxHelpNumber));
            UIUitls.Set(contentLabel, GameUtils.FormatStr("Lv.{0} {1}", help.hashDistLevel, nameStr));
        }
	}
}
