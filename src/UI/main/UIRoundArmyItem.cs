/*
 * One row in a round's troop list, shown on one of three controller pages: wall, dragon or
 * soldier. InitWithSid picks the page from the key format UIRoundArmy passes in and fills icon,
 * title and count from config and locale.
 */
#define UNITY_4_6

using System;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIRoundArmyItem : GLabel
	{
		public Controller itemType;
		public GTextField count;
		public GLabel dragonIcon;
		public const string URL = "ui://cw6b9otjp3f68e";

		public UIRoundArmyItem()
		{
		}
		public static UIRoundArmyItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRoundArmyItem).Namespace);
			return (UIRoundArmyItem)(UIPackage.CreateObject("main", "RoundArmyItem"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			itemType = GetControllerAt(0);
			// The count is child 2 and the dragon icon child 4. The soldier icon is looked up by
			// the name "icon" instead of by index.
			count = (GTextField)GetChildAt(2);
			dragonIcon = (GLabel)GetChildAt(4);
		}

	    public void InitWithSid(string sid, int number)
	    {
            // wallLevel and batteryLevel share the wall page. The title comes from the matching
            // locale key and the count is shown as a level, so 5 becomes "Lv.5".
            var isFace = sid.Equals("wallLevel") || sid.Equals("batteryLevel");
            if (isFace)
            {
                this.itemType.selectedPage = "wall";
                this.title = sid.Equals("wallLevel") ? Locale.Text(LocaleKey.Building_wallLevel) : Locale.Text(LocaleKey.Building_batteryLevel);
                UIUitls.Set(this.count, "Lv." + number);
                return;
            }
            if (sid.StartsWith("dragon", StringComparison.Ordinal))
            {
                this.itemType.selectedPage = "dragon";
                // Dragon keys have the form dragon_<gid>. The part after the first underscore is
                // the id given to the icon and to DragonHash. A key with no underscore sets only
                // the page.
                var dgs = sid.Split('_');
                if (dgs.Length > 1)
                {
                    var gid = dgs[1];
                    (this.dragonIcon as UIDragonIcon).InitWithGidS(gid);
                    this.title = config.Config.Inst.DragonHash[gid].Name;
                    UIUitls.Set(this.count, "Lv." + number);
                }
                return;
            }
            // Any other key is treated as a soldier id, which must exist in SoldierHash. Its count
            // is shown as a plain number.
            this.itemType.selectedPage = "soldier";
            var configSoldier = config.Config.Inst.SoldierHash[sid];
            (this.GetChild("icon") as UISoldierIcon).InitWithSid(sid);
            this.title = configSoldier.Name;
            UIUitls.Set(this.count, number); 
        }
	}
}
