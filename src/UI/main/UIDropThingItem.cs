/*
 * Shows one reward slot that is either empty or a thing icon with its amount.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;
using System.Linq;
using UnityEngine;

namespace UI.main
{
	public class UIDropThingItem : GComponent
	{
		public Controller isEmpty;
		public GButton rewardItem;

		public const string URL = "ui://cw6b9otjvisjal";

		public string ThingId;
		public int ThingNumber;

		public static UIDropThingItem CreateInstance()
		{
			// load package
			manager.UIManager.Inst.AddPackage(typeof(UIDropThingItem).Namespace);
			return (UIDropThingItem)UIPackage.CreateObject("main", "DropThingItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			isEmpty = GetControllerAt(0);
			rewardItem = (GButton)this.GetChildAt(2);
		}

		/// <summary>
		/// Calling Init with no arguments, or any null or empty id, shows the empty page and leaves
		/// the icon and title as they were.
		/// </summary>
		public void Init(string thingId = "",int thingNumber = 0)
		{
			ThingId = thingId;
			ThingNumber = thingNumber;

			if(!string.IsNullOrEmpty(thingId))
			{
				isEmpty.selectedPage = "false";

				((rewardItem.GetChild("icon")) as UIThingIcon).InitWithTid(ThingId);
				// Resources show "+" with a formatted number, other things "x" with the raw count,
				// e.g. "x3".
				if (config.Config.Inst.ResourceHash.Contains(ThingId))
				{
					rewardItem.title = "+" + GameUtils.FormatNumber(thingNumber);
				} else
				{
					rewardItem.title = "x" + thingNumber;
				}
			}else
			{
				isEmpty.selectedPage = "true";
			}

		}
	}
}
