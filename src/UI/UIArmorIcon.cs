/*
 * Armor slot label that shows an armor image and tints its frame by quality. It can also show the
 * required level, or the gem holes of an owned armor.
 */
namespace UI {
	using System;
	using FairyGUI;

	public class UIArmorIcon : GLabel
	{
		/// <summary>
		/// Holds exactly four slots, filled in child order by ConstructFromXML. InitWithArmor
		/// indexes the slots directly, so the layout has to supply the hole children.
		/// </summary>
		private readonly GLoader[] holes = new GLoader[4];

		public UIArmorIcon() {}

		public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
		{
			base.ConstructFromXML(cxml);

			var i = 0;
			foreach (var obj in this.GetChildren())
			{
				if (obj.name.StartsWith("hole", StringComparison.Ordinal))
				{
					holes[i] = (GLoader)obj;
					i++;
                }
			}
		}

        public bool levelMeet
        {
            set {
                if (value)
                {
                    this.GetController("levelColor").selectedPage = "white";
                }
                else
                {
                    this.GetController("levelColor").selectedPage = "red";
                }
            }
        }

        public void InitWithAid(string aid, bool levelShow = false)
        {
            var armorCfg = config.Config.Inst.ArmorHash[aid];

            // An empty configured icon falls back to the armor id as the file name.
            var armorPath = string.IsNullOrEmpty(armorCfg.Icon) ? aid : armorCfg.Icon;
            this.icon = UIUitls.IconPath("Armors", armorPath);

            this.GetController("color").selectedPage = armorCfg.Quality;
            
            if(levelShow)
            {
                this.GetController("accessary").selectedPage = "level";
                this.title = armorCfg.UserLevelLimit.ToString();
            }else
            {
                this.GetController("accessary").selectedPage = "none";
            }
        }

		public void InitWithArmor(nornera.proto.Armor armorData)
		{
            this.InitWithAid(armorData.aid, true);
            // InitWithAid has just selected the level page, and this switches to all so owned
            // armor shows both the level and the holes.
            this.GetController("accessary").selectedPage = "all";
            var armorCfg = config.Config.Inst.ArmorHash[armorData.aid];
			// Slots below GemPosition start empty and the rest show a lock. For example,
			// GemPosition 2 clears holes 0 and 1 and locks holes 2 and 3.
			for (var i = 0; i < armorCfg.GemPosition; i++)
			{
                holes[i].url = string.Empty;
			}

			for (var i = armorCfg.GemPosition; i < holes.Length; i++)
			{
				holes[i].url = UIUitls.IconPath("Others", "lock");
			}

			if (armorData.gems != null)
			{
				// Gems arrive as a comma-separated list ordered by slot. A "0" entry leaves that
				// slot as set above, and entries past the fourth are ignored.
				var gemsGid = armorData.gems.Split(',');
				for (var i = 0; i < gemsGid.Length; i++)
				{
					if (i >= holes.Length)
					{
						break;
					}

					var gemGid = gemsGid[i];
					if (gemGid.Equals("0"))
					{
						continue;
					}

					holes[i].url = UIUitls.IconPath("Gems", gemGid);
				}
			}
		}

		public void InitUI()
		{
            this.GetController("accessary").selectedPage = "none";
            this.GetController("color").selectedPage = "white";
            this.icon = string.Empty;
		}
	}
}
