/*
 * Shows one treasure fragment entry: InItWithData reads the treasure's config by tid and the
 * player's fragment count, shows owned against required, and enables the fuse button only when
 * enough are held. Pressing it sends a fuse command through ControllerManager.
 */
using config;
using data;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.warehouse
{
	public class UIFragmentItem : GLabel
	{
		public GLabel fragmentIcon;
		public GTextField ownCount;
		public GTextField descLabel;
		public GButton fuseButton;
		public const string URL = "ui://byuhdeubo5xnb";

		/// <summary>
		/// Set by InItWithData; holds the tid this item last showed.
		/// </summary>
		public string tid;
		private int ownNumber;

		public static UIFragmentItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIFragmentItem).Namespace);
			return (UIFragmentItem)UIPackage.CreateObject("warehouse", "FragmentItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			fragmentIcon = (GLabel)GetChildAt(2);
			ownCount = (GTextField)GetChildAt(3);
			descLabel = (GTextField)GetChildAt(5);
			fuseButton = (GButton)GetChildAt(6);
		}

		public void InItWithData(string tid)
		{
			this.tid = tid;
			config.Treasure dataTreasure = Config.Inst.TreasureHash[tid];
			((GetChild("icon") as UITreasureIcon)).InitWithTid(tid);
			this.title = dataTreasure.Name;
			UIUitls.Set(descLabel, dataTreasure.Description);
			// A missing fragment record counts as zero owned.
			TreasureFragment dataTreasureFragment = Data.Inst.TreasureFragmentByTid(tid);
			if (dataTreasureFragment != null)
			{
				ownNumber = dataTreasureFragment.number;
			}
			else
			{
				ownNumber = 0;
			}

            // Owned below required uses the first colour, otherwise the second: owning 3 of 5
            // shows "3/5" in the first colour, and the button below is grayed and untouchable.
            if (ownNumber < dataTreasure.FragmentNumber)
            {
				UIUitls.Set(ownCount, GameUtils.FormatStr("[color=#df2500]{0}[/color]/{1}", GameUtils.FormatNumber(ownNumber), GameUtils.FormatNumber(dataTreasure.FragmentNumber)));
			}
			else
            {
				UIUitls.Set(ownCount, GameUtils.FormatStr("[color=#10aa00]{0}[/color]/{1}", GameUtils.FormatNumber(ownNumber), GameUtils.FormatNumber(dataTreasure.FragmentNumber)));
			}

			(fragmentIcon as UIThingIcon).InitWithTid(tid);
			((fuseButton.GetChild("icon") as UIThingIcon)).InitWithTid(tid);
			UIUitls.Set(fuseButton.GetChild("label").asTextField, dataTreasure.FragmentNumber);
			fuseButton.touchable = ownNumber >= dataTreasure.FragmentNumber;
			fuseButton.grayed = !(ownNumber >= dataTreasure.FragmentNumber);
			// Set replaces any earlier handler, so a reused item does not send twice; the fragment
			// id is added only when a record exists.
			fuseButton.onClick.Set(delegate
			{
				Params param = new Params();
				if (dataTreasureFragment != null)
				{
					param["fragmentId"] = dataTreasureFragment.id;
				}
				ControllerManager mControllerManager = GameSystem.Inst.GetManager<ControllerManager>();
				mControllerManager.SendCommand(CommandType.FUSE_TREASURE, param);
			});
		}
	}
}
