/*
 * Selectable hero button in a hero picker. It fills its UIHeroIcon child from a Hero, stores the
 * hero's id, shows the config name, and marks the leader and heroes away on expedition. On the
 * first InitData it also hooks the button controller so the icon's highLight child is shown while
 * the button page is down.
 */
using FairyGUI;

namespace UI.role
{
	public class UISelectHeroItem : GButton
	{
		public Controller leaderState;
		public GLabel heroItem;
		public GTextField heroName;
		public GLoader leaderIcon;
		public GImage outSideFlag;

		public const string URL = "ui://bwkihyt8g0sa2t";
		/// <summary>
		/// Database id of the hero last shown. It is set only when a non-null hero is rendered.
		/// </summary>
		public int heroId;

		/// <summary>
		/// Marks that InitData has run at least once, so the highlight hook is registered only on
		/// the first call.
		/// </summary>
		private bool _init;

		public UISelectHeroItem() { }

		public static UISelectHeroItem CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UISelectHeroItem).Namespace);
			return (UISelectHeroItem)UIPackage.CreateObject("role", "SelectHeroItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			leaderState = GetControllerAt(0);
			heroItem = (GLabel)GetChildAt(0);
			heroName = (GTextField)GetChildAt(2);
			leaderIcon = (GLoader)GetChildAt(3);
			outSideFlag = (GImage)GetChildAt(4);
		}

		public void InitData(nornera.proto.Hero hero) 
		{
			var _hero = heroItem as UIHeroIcon;

			// Nothing is updated if the hero is null or the heroItem child is not a UIHeroIcon.
			if (_hero != null && hero != null)
			{
                // The away flag shows only for a non-leader hero whose state is on expedition.
                outSideFlag.visible = hero.hid != global::data.Data.Inst.UserRole.leader && 
                    hero.state == nornera.proto.Hero.HeroState.STATE_EXPEDITION;               
				heroId = hero.id;
				_hero.InitWithHero(hero);

				// When the hero's hid has no config entry, heroName keeps whatever text it had
				// before.
				if (config.Config.Inst.HeroHash.Contains(hero.hid))
				{
					// 显示英雄名字
					var heroConfig = config.Config.Inst.HeroHash[hero.hid];            
					UIUitls.Set(heroName, heroConfig.Name);
				}

                // Leader state compares the hero's hid, not its id, with the user's leader.
                if(hero.hid.Equals(global::data.Data.Inst.UserRole.leader))
                {
                    leaderState.SetSelectedPage("true");
                }
                else
                {
                    leaderState.SetSelectedPage("false");
                }

				// 高亮
				if (!_init)
				{
					GetController("button").onChanged.Set(() => {
						_hero.GetChild("highLight").visible = this.GetController("button").selectedPage.Equals("down");
					});
				}
			}

			// Set after the first call whether or not anything was rendered.
			_init = true;
		}
	}
}
