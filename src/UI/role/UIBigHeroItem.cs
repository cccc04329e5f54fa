/*
 * Large hero card. InitData looks up the hero by hid and shows its expedition flag, icon and
 * power. When the hero has config, it also shows the soldier count, speciality, name and attribute
 * icon. hid and heroId are kept for callers.
 */
namespace UI.role {
	using FairyGUI;
	public class UIBigHeroItem : FairyGUI.GComponent {
		public FairyGUI.GTextField heroPowerTxt;
		public FairyGUI.GTextField soldierNumTxt;
		public FairyGUI.GTextField specialityTxt;
		public FairyGUI.GComponent attrIcon;
		public FairyGUI.GLabel heroItem;
		public FairyGUI.GTextField heroName;
		public FairyGUI.GImage outSideFlag;
		public const string URL = "ui://bwkihyt8luug2e";
		public string hid;
		public int heroId;

		public UIBigHeroItem() {
		}
		public static UIBigHeroItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIBigHeroItem).Namespace);
			return (UIBigHeroItem)UIPackage.CreateObject("role", "BigHeroItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.heroPowerTxt = (FairyGUI.GTextField)this.GetChildAt(2);
			this.soldierNumTxt = (FairyGUI.GTextField)this.GetChildAt(3);
			this.specialityTxt = (FairyGUI.GTextField)this.GetChildAt(4);
			this.attrIcon = (FairyGUI.GComponent)this.GetChildAt(5);
			this.heroItem = (FairyGUI.GLabel)this.GetChildAt(6);
			this.heroName = (FairyGUI.GTextField)this.GetChildAt(8);
			this.outSideFlag = (FairyGUI.GImage)this.GetChildAt(10);
		}

		public void InitData(string hid) {
			// A null or empty hid, or an unknown hero, leaves every field as it was.
			if (!string.IsNullOrEmpty(hid)) {
				this.hid = hid;
				var tempHero = global::data.Data.Inst.HeroByHid(hid);
				if (tempHero != null) {
					this.outSideFlag.visible = tempHero.state == nornera.proto.Hero.HeroState.STATE_EXPEDITION;
					// The icon is filled only if the child really is a UIHeroIcon. AttrShow is
					// turned off before InitWithHero runs.
					var item = this.heroItem as UIHeroIcon;
					if (item != null) {
						item.AttrShow = false;
						item.InitWithHero(tempHero, string.Empty);
					}
					heroId = tempHero.id;
					UIUitls.Set(heroPowerTxt, GameUtils.FormatThousandNumber(HeroCommon.Inst.GetHeroPower(tempHero.id)));
					if (config.Config.Inst.HeroHash.Contains(tempHero.hid)) {
						var tempHeroConfig = config.Config.Inst.HeroHash[tempHero.hid];
						// The soldier count is the star table's LeadershipAddon plus the sub-star
						// table's. star is 1-based (star 3 reads Array[2]), while subStar is used
						// as is (subStar 0 reads Array[0]).
						var s = config.Config.Inst.HeroUpStarHashList[tempHero.hid].Array[tempHero.star - 1].LeadershipAddon;
						var ss = config.Config.Inst.HeroUpSubStarHashList[tempHero.hid].Array[tempHero.subStar].LeadershipAddon;
						UIUitls.Set(soldierNumTxt, GameUtils.FormatThousandNumber(s + ss));
						var tempSpecialTxt = HeroCommon.Inst.TranslatedSpeciality(tempHeroConfig.Speciality);
						UIUitls.Set(specialityTxt, tempSpecialTxt);
						UIUitls.Set(heroName, tempHeroConfig.Name);
						(this.attrIcon as UIHeroAttrIcon).Attr = tempHeroConfig.Speciality;
					}
				}
			}
		}
	}
}
