/*
 * Shows one hero's details in three tab states: "level" for upgrading an owned hero, "star" for
 * raising its stars, and "none" for a hero the player does not own yet, which shows fragment
 * count, skills and zeroed attributes. BeforeData reads the view parameters, picks the tab and
 * fills the hero carousel through the scrollable setter. SetData then refreshes the header and the
 * current tab. AfterData may send a summon command, and BeforeClose later asks HeroView to re-sort
 * around the summoned hero. Tab changes, carousel swipes and data-change notifications all rerun
 * the same per-tab refresh methods, which read the shared _hid and _heroId.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using data;
using nornera.proto;
using UI.components;
using nornera;
using UI;
using Spine.Unity;
using Spine;
using Hero = nornera.proto.Hero;

namespace UI.hero
{
	/// <summary>
	/// The base class drives the lifecycle calls InitUI, Handle, BeforeOpen, BeforeData, SetData
	/// and AfterData, and it delivers data changes through DataInterests and HandleDataChange.
	/// </summary>
	public class HeroDetailView : BaseView<UIHeroDetail>
	{
		string _type; // level star or none
		int _heroId;
		string _hid;
		int _fragmentId; // non-zero value indicate new hero
		/// <summary>
		/// Hero soul cost of the next level. OnHeroUpgradeTab only updates it while the hero is
		/// below max level, so at max level it keeps the last value computed.
		/// </summary>
		int _heroSoulNeed;
		/// <summary>
		/// The six sub-star marks in display order. Index i matches entry i of the sub-star list
		/// for the hero's current star.
		/// </summary>
		UISubStarMark[] subStarMarkLabels;
		/// <summary>
		/// Carousel data when scrollable: every owned hero, sorted. _tempHidsList is the data when
		/// not scrollable: only the current hid.
		/// </summary>
		List<Hero> _tempHeroList;
		List<string> _tempHidsList;
		/// <summary>
		/// Set only when AfterData sends a summon command; BeforeClose reads it.
		/// </summary>
		string _getHid;
		/// <summary>
		/// Spine prefab shared by the star and skill-unlock effects. It is loaded lazily and stays
		/// null when SpineManager rejects it.
		/// </summary>
		GameObject heroSpinePrefab;
		/// <summary>
		/// Created once on first use, then only reactivated and repositioned. skillWrapper works
		/// the same way.
		/// </summary>
		GoWrapper starWrapper;
		GoWrapper skillWrapper;
		bool _scrollable;

		static EventCallback1 amt = null;
		public HeroDetailView()
		{

		}

		protected override UIHeroDetail InitUI()
		{
			return UIHeroDetail.CreateInstance();
		}

		public override BackgroundOption Background()
		{
			return BackgroundOption.NONE;
		}

		/// <summary>
		/// Wires event handlers once. The handlers read _hid, _heroId and _heroSoulNeed when they
		/// fire, so they always act on the hero shown at that moment.
		/// </summary>
		protected override void Handle()
		{
			UI.tabControl.onChanged.Add(OnTabChange);
			UI.heroList.list.scrollPane.onScrollEnd.Add(OnHerosScrollEnd);
			UI.leftArrow.onClick.Set(() => {
				UI.heroList.list.scrollPane.ScrollLeft(1f, true);
			});
			UI.rightArrow.onClick.Set(() => {
				UI.heroList.list.scrollPane.ScrollRight(1f, true);
			});
			UI.detailButton.onClick.Set((EventContext context) =>
			{
				var detailButton = context.sender as GButton;
				Popup(PopupKey.HeroDetail_attr, detailButton);
			});

			// Skill i is unlocked by entry i-1 of SkillUnlockList, and skill 0 never locks. For
			// example, clicking the third icon while it is locked shows
			// SkillUnlockList[1].UnlockStar in the popup. An unlocked skill, or a click past the
			// configured skills, passes star 0.
			UI.skillList.onClickItem.Set(delegate (EventContext context) {
				MusicUtils.PlayDefaultSound();
				UISkillPopup view = UISkillPopup.CreateInstance();
				UISkillIcon skillIcon = context.data as UISkillIcon;
				int idx = UI.skillList.GetChildIndex(skillIcon);
				string sid = string.Empty;
				int star = 0;
				List<string> sids;
				Config.Inst.heroSkillsDict.TryGetValue(_hid, out sids);
				if (sids != null && idx < sids.Count)
				{
					sid = sids[idx];
					if (idx > 0 && skillIcon.Lock)
					{
						var unlock = Config.Inst.SkillUnlockList[idx - 1];
						star = unlock.UnlockStar;
					}
				}
				view.InitWithSkill(_hid, sid, star);
				PopupV(view, skillIcon);
			});

			UI.upgradeButton.onClick.Set(() => {
				var param = new Params();
				param.Add("heroId", _heroId);
				SendCommand(CommandType.UPGRADE_HERO, param);
			});
			UI.activeButton.onClick.Set(() => {
				var param = new Params();
				param.Add("heroId", _heroId);
				SendCommand(CommandType.UPGRADE_HERO_STAR, param);
			});
			UI.qualityButton.onClick.Set(() => {
				var param = new Params();
				param.Add("heroId", _heroId);
				UIManager.OpenWindow<UpgradeQualityView>(param);
			});
			UI.plusButton.onClick.Set(() => {
				// The plus button opens the quick-buy for hero soul only on the level tab, using
				// the cost of the next level as the amount.
				if (UI.tabControl.selectedPage.Equals("level"))
				{
					UICommon.Inst.OpenQuickBuyView(Config.Inst.ResourceIds.HeroSoulId, _heroSoulNeed, BackgroundOption.WINDOW);
				}
			});
			UI.powerIcon.onClick.Set(() => {
				Popup(PopupKey.HeroPower_tips, UI.powerIcon);
			});
			UI.fragmentIcon.onClick.Set(() => {
				IconTip(UI.fragmentIcon, false);
			});
			UI.heroFragmentIcon.onClick.Set(() => {
				IconTip(UI.heroFragmentIcon, false);
			});
			UI.heroSoulIcon.onClick.Set(() => {
				IconTip(UI.heroSoulIcon, true);
			});
			UI.heroSoulSmallIcon.onClick.Set(() => {
				IconTip(UI.heroSoulSmallIcon, true);
			});
		}

		/// <summary>
		/// Sets the attrTrans keyframes so each attribute row starts 100 px right of attrBack and
		/// slides left onto it. ResetNumberInHeroChange plays this transition when the shown hero
		/// changes.
		/// </summary>
		public override void BeforeOpen()
		{
			UI.backImg.icon = UIUitls.LoadJpg("back_quality");
			UI.attrTrans.SetValue("dstart", UI.attrBack.x + 100, UI.developAttr.y);
			UI.attrTrans.SetValue("dend", UI.attrBack.x, UI.developAttr.y);
			UI.attrTrans.SetValue("astart", UI.attrBack.x + 100, UI.assistAttr.y);
			UI.attrTrans.SetValue("aend", UI.attrBack.x, UI.assistAttr.y);
			UI.attrTrans.SetValue("mstart", UI.attrBack.x + 100, UI.militaryAttr.y);
			UI.attrTrans.SetValue("mend", UI.attrBack.x, UI.militaryAttr.y);
			UI.attrTrans.SetValue("lstart", UI.attrBack.x + 100, UI.leadAttr.y);
			UI.attrTrans.SetValue("lend", UI.attrBack.x, UI.leadAttr.y);
		}

		public override void OnClose()
		{
			base.OnClose();
		}

		/// <summary>
		/// The type defaults to "level". A heroId of zero or less means the hero is not owned, so
		/// the "none" tab is forced whatever type was passed.
		/// </summary>
		protected override void BeforeData()
		{
			_type = ViewParam.GetString("type");
			if (String.IsNullOrEmpty(_type))
			{
				_type = "level";
			}
			_hid = ViewParam.GetString("hid");
			_heroId = ViewParam.GetInt("heroId");
			_fragmentId = ViewParam.GetInt("fragmentId");
			if (_heroId > 0)
			{
				UI.tabControl.SetSelectedPage(_type);
			}
			else
			{
				UI.tabControl.SetSelectedPage("none");
			}
			subStarMarkLabels = new UISubStarMark[6] { UI.subStar0, UI.subStar1, UI.subStar2, UI.subStar3, UI.subStar4, UI.subStar5 };
			UIUitls.SetList(UI.heroList.list, RenderHeroListItem, (context) =>
			{

			});
			// The list is virtual and looping, so RenderHeroListItem fills items by index from
			// whichever data list is active.
			UI.heroList.list.SetVirtualAndLoop();
			// Runs the setter, which builds the carousel data. It must come after _heroId and _hid
			// are read because the setter uses both.
			scrollable = _heroId > 0;
		}

		/// <summary>
		/// Picks the hid from the list that matches the current scroll mode. Items with an empty
		/// hid are left as they are.
		/// </summary>
		private void RenderHeroListItem(int index, GObject obj)
		{
			var item = obj as UIHeroModel;
			string hid = String.Empty;
			if (scrollable)
			{
				hid = _tempHeroList[index].hid;
			}
			else
			{
				hid = _tempHidsList[index];
			}
			if (!String.IsNullOrEmpty(hid))
			{
				item.InitWithHid(hid);
			}
		}

		/// <summary>
		/// Handles the case where the view opened on an unowned hero that is now owned, for example
		/// after the summon in AfterData. It takes the owned hero's id, switches the carousel to
		/// all heroes, then moves to the level tab. _heroId is set before scrollable so HeroIndex
		/// can scroll to this hero.
		/// </summary>
		protected override void SetData()
		{
			var hero = Data.Inst.HeroByHid(_hid);
			if (hero != null && UI.tabControl.selectedPage.Equals("none"))
			{
				_heroId = hero.id;
				scrollable = true;
				UI.tabControl.SetSelectedPage("level");
			}
			SetConfigHero();
			// A null context tells OnTabChange this is a refresh rather than a user tab switch, so
			// the values on screen are not reset to zero first.
			OnTabChange(null);
		}

		/// <summary>
		/// Refreshes the header that is the same on every tab. On the "none" tab every carousel
		/// model is grayed and none animates. Otherwise only the model whose hid matches _hid plays
		/// its animation.
		/// </summary>
		private void SetConfigHero()
		{
			var config = Config.Inst.HeroHash[_hid];
			UIUitls.Set(UI.nameLabel, config.Name);
			(UI.attrIcon as UIHeroAttrIcon).Attr = config.Speciality;
			var userRole = Data.Inst.UserRole;
			UI.leaderIcon.visible = !string.IsNullOrEmpty(userRole.leader) && userRole.leader.Equals(_hid);
			// refresh hero list
			var grayScale = UI.tabControl.selectedPage.Equals("none");
			var heroModels = UI.heroList.list.GetChildren();
			foreach (var heroModel in heroModels)
			{
				var item = heroModel as UIHeroModel;
				item.GrayScale(grayScale);
				if (_hid.Equals(item.hid) && !grayScale)
				{
					item.PlayModelAnimation(true);
				}
				else
				{
					item.PlayModelAnimation(false);
				}
			}
		}

		/// <summary>
		/// The quality and star strip for owned heroes are set before the tab-specific refresh.
		/// Resetting labels to zero happens only for real tab events, which have a non-null
		/// context.
		/// </summary>
		private void OnTabChange(EventContext context)
		{
			var current = UI.tabControl.selectedPage;
			if (current.Equals("none"))
			{
				OnSummonHeroTab();
			}
			else
			{
				OnGainedHeroHandler();
				if (current.Equals("level"))
				{
					if (context != null)
					{
						UIUitls.Set(UI.powerLabel, 0);
						UI.developAttr.SetValue(0);
						UI.assistAttr.SetValue(0);
						UI.militaryAttr.SetValue(0);
						UI.leadAttr.SetValue(0);
					}
					OnHeroUpgradeTab();
				}
				else if (current.Equals("star"))
				{
					if (context != null)
					{
						UIUitls.Set(UI.fragmentTopLabel, 0);
					}
					OnHeroUpStarTab();
				}
			}
		}

		/// <summary>
		/// With zeroValue the four attributes show 0. Otherwise they show the hero's totals from
		/// HeroCommon for the white quality.
		/// </summary>
		private void SetHeroAttrs(bool zeroValue = false)
		{
			if (zeroValue)
			{
				UI.developAttr.SetAttrValue("develop", 0);
				UI.assistAttr.SetAttrValue("assist", 0);
				UI.militaryAttr.SetAttrValue("military", 0);
				UI.leadAttr.SetAttrValue("leaderShip", 0);
			}
			else
			{
				var heroAttrParams = HeroCommon.Inst.HeroTotalAttrParams(_hid, Hero.HeroQuality.QUALITY_WHITE);
				UI.developAttr.SetAttrValue("develop", heroAttrParams.GetFloat("develop"));
				UI.assistAttr.SetAttrValue("assist", heroAttrParams.GetFloat("assist"));
				UI.militaryAttr.SetAttrValue("military", heroAttrParams.GetFloat("military"));
				UI.leadAttr.SetAttrValue("leaderShip", heroAttrParams.GetFloat("leadership"));
			}
		}

		/// <summary>
		/// Assumes skillList has at least as many children as the hero has configured skills. Lock
		/// state is set only when an owned hero was found, so with zeroValue the locks stay as they
		/// were. For example, a hero at star 3 with an unlock star of 4 shows that skill locked.
		/// </summary>
		private void SetHeroSkills(bool zeroValue = false)
		{
			List<string> skillIds;
			Config.Inst.heroSkillsDict.TryGetValue(_hid, out skillIds);
			if (skillIds == null)
			{
				return;
			}
			Hero dataHero = null;
			if (!zeroValue)
			{
				dataHero = Data.Inst.HeroByHid(_hid);
			}
			for (int i = 0; i < skillIds.Count; i++)
			{
				var skillIcon = UI.skillList.GetChildAt(i) as UISkillIcon;
				string sid = skillIds[i];
				skillIcon.name += i;
				skillIcon.AttrShow = false;
				skillIcon.data = sid;
				skillIcon.InitWithSid(sid);
				if (i > 0 && dataHero != null)
				{
					SkillUnlock unlock = Config.Inst.SkillUnlockList[i - 1];
					skillIcon.Lock = dataHero.star < unlock.UnlockStar;
				}
			}
		}

		/// <summary>
		/// Refresh for an unowned hero. It shows config quality, the fragment count (0 when no
		/// fragment record exists), the skills and zeroed attributes.
		/// </summary>
		private void OnSummonHeroTab()
		{
			var config = Config.Inst.HeroHash[_hid];
			UI.quality.selectedPage = config.Quality;
			HeroFragment fragment = Data.Inst.HeroFragmentByHid(_hid);
			int number = fragment == null ? 0 : fragment.number;
			UIUitls.Set(UI.fragmentTopLabel, number);
			(UI.fragmentIcon as UIHeroFragmentIcon).InitWithHid(_hid);
			SetHeroSkills(true);
			SetHeroAttrs(true);
		}

		private void OnGainedHeroHandler()
		{
			var dataHero = Data.Inst.HeroById(_heroId);
			UI.quality.selectedPage = UICommon.Inst.QualityString((int)dataHero.quality);
			// The star strip is 34 px per star, so a 3-star hero gets a 102×34 area.
			float starWidth = dataHero.star * 34;
			UI.starCom.SetSize(starWidth, 34, true);
		}

		private void OnHeroUpgradeTab()
		{
			var dataHero = Data.Inst.HeroById(_heroId);
			if (dataHero == null)
			{
				return;
			}
			int power = HeroCommon.Inst.GetHeroPower(_heroId);
			UIUitls.Set(UI.powerLabel, (int)power);

			long heroSoulNumber = Data.Inst.UserResource.heroSoul;
			UIUitls.Set(UI.heroSoulTopLabel, heroSoulNumber);
			(UI.heroSoulIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.HeroSoulId);
			(UI.heroSoulSmallIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.HeroSoulId);
			UIUitls.Set(UI.levelLabel, GameUtils.FormatStr("Lv.{0}", dataHero.level));
			// The upgrade entry at index level holds the cost of going from that level to the
			// next. It is only read while the level is inside the configured range.
			if (dataHero.level >= 0 && dataHero.level < HeroCommon.Inst.HeroUpgradeMaxLevel(_hid))
			{
				HeroUpgrade upgrade = Config.Inst.HeroUpgradeHashList[_hid][dataHero.level];
				_heroSoulNeed = upgrade.HeroSoul;
			}
			UIUitls.Set(UI.heroSoulLabel, _heroSoulNeed);
			int maxLevel = HeroCommon.Inst.HeroUpgradeMaxLevel(_hid);
			if (dataHero.level >= maxLevel)
			{
				UI.maxLevel.SetSelectedPage("max");
			}
			else
			{
				UI.maxLevel.SetSelectedPage("none");
				// Red-dot cap is the lower of the hero's max level and the limit tied to the
				// player's level, which is indexed level-1. For example, at player level 10
				// UserUpgradeList[9] is used. The red dot shows when the hero is under that cap
				// and the owned soul covers the cost.
				var canUpgradeMaxLevel = Mathf.Min(maxLevel, Config.Inst.UserUpgradeList[Data.Inst.User.level - 1].HeroLevelLimit);
				RedDot(UI.upgradeButton, () =>
				{
					return dataHero.level < canUpgradeMaxLevel && heroSoulNumber >= _heroSoulNeed;
				}, UIRedDot.RedDotType.NORMAL, true);
			}
			SetHeroAttrs(false);
		}

		/// <summary>
		/// soul selects the hero soul resource tip; otherwise the tip describes the current hero by
		/// its hid.
		/// </summary>
		private void IconTip(GObject obj, bool soul)
		{
			var tip = global::UI.components.UIThingInfoPop.CreateInstance();
			if (!soul)
			{
				tip.InitWithTid(_hid, true);
			}
			else
			{
				tip.InitWithTid(Config.Inst.ResourceIds.HeroSoulId, true);
			}
			UIManager.PopupV(tip, obj);
		}

		/// <summary>
		/// Sub-stars below dataHero.subStar are lit and show their bonuses in green. Each mark's
		/// title joins one entry per non-zero bonus with ';' and the trailing ';' is trimmed. For
		/// example, develop and military bonuses give "develop+x;military+y".
		/// </summary>
		private void OnHeroUpStarTab()
		{
			var dataHero = Data.Inst.HeroById(_heroId);
			if (dataHero == null)
			{
				return;
			}
			int fragmentNumber = HeroCommon.Inst.HeroFragmentNumber(_hid);
			UIUitls.Set(UI.fragmentTopLabel, fragmentNumber);
			(UI.fragmentIcon as UIHeroFragmentIcon).InitWithHid(_hid);
			(UI.heroFragmentIcon as UIHeroFragmentIcon).InitWithHid(_hid);
			SetHeroSkills();
			List<HeroUpSubStar> upList = HeroCommon.Inst.HeroUpSubStarByStar(_hid, dataHero.star);
			int count = upList.Count;
			for (int i = 0; i < count; i++)
			{
				HeroUpSubStar upto = upList[i];
				string starContent = String.Empty;
				if (i < dataHero.subStar)
				{
					subStarMarkLabels[i].SetLight(true);
					starContent = "[size=18]{0}[/size][color=#38a800]+{1}[/color];";
				}
				else
				{
					subStarMarkLabels[i].SetLight(false);
					starContent = "[size=18]{0}[/size]+{1};";
				}
				String title = string.Empty;
				if (upto.DevelopAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_develop), GameUtils.FormatThousandNumber(upto.DevelopAddon));
				}
				if (upto.AssistAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_assist), GameUtils.FormatThousandNumber(upto.AssistAddon));
				}
				if (upto.MilitaryAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_military), GameUtils.FormatThousandNumber(upto.MilitaryAddon));
				}
				if (upto.LeadershipAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_leadership), GameUtils.FormatThousandNumber(upto.LeadershipAddon));
				}
				title = title.TrimEnd(new char[] { ';' });
				subStarMarkLabels[i].title = title;
			}
			if (HeroCommon.Inst.HeroStarIsFull(_hid))
			{
				UI.maxStar.SetSelectedPage("max");
			}
			else
			{
				UI.maxStar.SetSelectedPage("none");
				int needFragmentNum = 0;
				// If every sub-star of this star is done, the fragment need stays 0, so the label
				// reads green and the red dot shows.
				if (dataHero.subStar < count)
				{
					HeroUpSubStar upStar = upList[dataHero.subStar];
					needFragmentNum = upStar.FragmentNum;
				}
				string colorHex = fragmentNumber >= needFragmentNum ? "#10aa00" : "#df2500";
				UIUitls.Set(UI.fragmentLabel, GameUtils.FormatStr("[color={0}]{1}[/color]/{2}", colorHex, GameUtils.FormatNumber(fragmentNumber), GameUtils.FormatNumber(needFragmentNum)));
				RedDot(UI.activeButton, () =>
				{
					return fragmentNumber >= needFragmentNum;
				}, UIRedDot.RedDotType.NORMAL, true);
			}
		}

		/// <summary>
		/// Called after a full star is gained. The hero's star is already incremented, so the
		/// sub-star list for star-1 describes the step just finished. Its last mark is lit and the
		/// star effect plays on it. Nothing happens unless that list has exactly as many entries as
		/// there are marks.
		/// </summary>
		public void UpIntegralStar(Hero afterDataHero)
		{
			int fragmentNumber = HeroCommon.Inst.HeroFragmentNumber(_hid);
			UIUitls.Set(UI.fragmentTopLabel, fragmentNumber);
			List<HeroUpSubStar> afterUpList = HeroCommon.Inst.HeroUpSubStarByStar(_hid, afterDataHero.star - 1);
			int count = afterUpList.Count;
			if (count > 0 && subStarMarkLabels.Length == count)
			{
				var lastUpto = afterUpList[count - 1];
				var subStarLabel = subStarMarkLabels[subStarMarkLabels.Length - 1];
				subStarLabel.SetLight(true);
				string starContent = "[size=18]{0}[/size][color=#38a800]+{1}[/color];";
				String title = string.Empty;
				if (lastUpto.DevelopAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_develop), GameUtils.FormatThousandNumber(lastUpto.DevelopAddon));
				}
				if (lastUpto.AssistAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_assist), GameUtils.FormatThousandNumber(lastUpto.AssistAddon));
				}
				if (lastUpto.MilitaryAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_military), GameUtils.FormatThousandNumber(lastUpto.MilitaryAddon));
				}
				if (lastUpto.LeadershipAddon > 0)
				{
					title += GameUtils.FormatStr(starContent, LocaleText(LocaleKey.HeroDetail_leadership), GameUtils.FormatThousandNumber(lastUpto.LeadershipAddon));
				}
				title = title.TrimEnd(new char[] { ';' });
				subStarLabel.title = title;
				PlayUpgradeEffect(count - 1);
			}
		}

		/// <summary>
		/// Takes the carousel item at the left of the view as the new current hero. The panel
		/// refreshes only when that hero's id differs from _heroId. It reads _tempHeroList, which
		/// the scrollable setter fills.
		/// </summary>
		private void OnHerosScrollEnd(EventContext context)
		{
			var index = UI.heroList.list.GetFirstChildInView();
			var hero = _tempHeroList[index];
			if (hero != null && hero.id != _heroId)
			{
				_heroId = hero.id;
				_hid = hero.hid;
				var current = UI.tabControl.selectedPage;
				if (current.Equals("none"))
				{
					UI.tabControl.SetSelectedPage("level");
				}
				SetConfigHero();
				ResetNumberInHeroChange();
			}
		}

		/// <summary>
		/// Returns the position of _heroId in _tempHeroList, or the list length when it is not
		/// found.
		/// </summary>
		private int HeroIndex()
		{
			int count = 0;
			foreach (var hero in _tempHeroList)
			{
				if (hero.id == _heroId)
				{
					return count;
				}
				count++;
			}
			return count;
		}

		/// <summary>
		/// Like OnTabChange, but it always zeroes the values and plays the attribute slide-in,
		/// because the hero itself changed.
		/// </summary>
		private void ResetNumberInHeroChange()
		{
			var current = UI.tabControl.selectedPage;
			if (current.Equals("none"))
			{
				UIUitls.Set(UI.fragmentTopLabel, 0);
				UI.attrTrans.Play();
				OnSummonHeroTab();
			}
			else
			{
				OnGainedHeroHandler();
				if (current.Equals("level"))
				{
					UIUitls.Set(UI.powerLabel, 0);
					UI.developAttr.SetValue(0);
					UI.assistAttr.SetValue(0);
					UI.militaryAttr.SetValue(0);
					UI.leadAttr.SetValue(0);
					UI.attrTrans.Play();
					OnHeroUpgradeTab();
				}
				else if (current.Equals("star"))
				{
					UIUitls.Set(UI.fragmentTopLabel, 0);
					OnHeroUpStarTab();
				}
			}
		}

		/// <summary>
		/// Summons automatically when the view opened with a fragment id and the owned fragments
		/// reach the summon threshold. The hid is kept so BeforeClose can re-sort the hero list.
		/// </summary>
		protected override void AfterData()
		{
			if (_fragmentId > 0 && Data.Inst.HeroFragmentById(_fragmentId).number >= Config.Inst.Constants.SummonNeedFragmentNum)
			{
				_getHid = Data.Inst.HeroFragmentById(_fragmentId).hid;
				var param = new Params();
				param.Add("fragmentId", _fragmentId);
				SendCommand(CommandType.GET_HERO, param);
			}
		}

		/// <summary>
		/// Setting this rebuilds the carousel data. true loads every owned hero in
		/// CustomHeroCompare order and scrolls to the current one, and arrows and touch are enabled
		/// only when there are at least two heroes. false shows just _hid, with arrows hidden and
		/// touch disabled.
		/// </summary>
		private bool scrollable
		{
			get
			{
				return _scrollable;
			}
			set
			{
				_scrollable = value;
				if (_scrollable)
				{
					if (_tempHeroList == null)
					{
						_tempHeroList = new List<Hero>();
					}
					else if (_tempHeroList.Count > 0)
					{
						_tempHeroList.Clear();
					}
					foreach (var hero in Data.Inst.Heros)
					{
						_tempHeroList.Add(hero);
					}
					_tempHeroList.Sort(new CustomHeroCompare());
					UI.heroList.list.numItems = _tempHeroList.Count;
					UI.heroList.list.ScrollToView(HeroIndex());
					UI.leftArrow.visible = _scrollable && _tempHeroList.Count > 1;
					UI.rightArrow.visible = _scrollable && _tempHeroList.Count > 1;
					UI.heroList.list.touchable = _scrollable && _tempHeroList.Count > 1;
				}
				else
				{
					if (_tempHidsList == null)
					{
						_tempHidsList = new List<string>();
					}
					else if (_tempHidsList.Count > 0)
					{
						_tempHidsList.Clear();
					}
					_tempHidsList.Add(_hid);
					UI.heroList.list.numItems = _tempHidsList.Count;
					UI.leftArrow.visible = _scrollable;
					UI.rightArrow.visible = _scrollable;
					UI.heroList.list.touchable = _scrollable;
				}
			}
		}

		/// <summary>
		/// On the level tab a new level-up effect is created in getHeroHolder on each call. On
		/// other tabs the Spine star effect plays only on the "star" tab, over the mark at
		/// subStarIdx. When the animation completes, the holder is hidden.
		/// </summary>
		public void PlayUpgradeEffect(int subStarIdx = -1)
		{
			if (UI.tabControl.selectedPage.Equals("level"))
			{
				UI.getHeroHolder.visible = true;
				var upObj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Effects/shengji"));
				UI.getHeroHolder.SetNativeObject(new GoWrapper(upObj));
				upObj.transform.localScale = 60 * Vector3.one;
				upObj.transform.localPosition = new Vector3(211, -444, 1000);
			}
			else // star upgrade
			{
				if (heroSpinePrefab == null)
				{
					heroSpinePrefab = Resources.Load<GameObject>("Spines/LevelUpgrade/Hero");
					if (!SpineManager.Inst.CheckSpineAsset(heroSpinePrefab))
					{
						heroSpinePrefab = null;
						return;
					}
				}
				if (heroSpinePrefab != null && UI.tabControl.selectedPage.Equals("star"))
				{
					if (starWrapper == null)
					{
						var starSpineObj = GameObject.Instantiate(heroSpinePrefab);
						starSpineObj.transform.localEulerAngles = Vector3.zero;
						starSpineObj.transform.localScale = 90 * Vector2.one;
						starSpineObj.transform.localPosition = new Vector3(35, -35, 1000);
						starWrapper = new GoWrapper(starSpineObj);
						UI.starHolder.SetNativeObject(starWrapper);
					}
					if (starWrapper != null)
					{
						starWrapper.wrapTarget.SetActive(true);
						var animation = starWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
						animation.ClearTracks();
						// The holder is offset from the mark by (+4, -7) so the effect lines up
						// with it.
						GLabel star = subStarMarkLabels[subStarIdx];
						UI.starHolder.SetXY(star.x + 4, star.y - 7);
						UI.starHolder.visible = true;
						animation.SetAnimation(0, "yingxiongshengxing", false);
						animation.Complete += delegate (TrackEntry trackEntry)
						{
							UI.starHolder.visible = false;
							starWrapper.wrapTarget.SetActive(false);
						};
					}
				}
			}
		}

		/// <summary>
		/// Moves the unlock holder to the x of the icon whose data equals unlockSid; if no icon
		/// matches, the holder keeps its previous x. SetHeroSkills stores each skill id in the
		/// icon's data, which is what the match relies on. The unlock animation then plays once and
		/// hides the holder when it completes.
		/// </summary>
		public void PlaySkillUnlockEffect(string unlockSid)
		{
			if (heroSpinePrefab == null)
			{
				heroSpinePrefab = Resources.Load<GameObject>("Spines/LevelUpgrade/Hero");
				if (!SpineManager.Inst.CheckSpineAsset(heroSpinePrefab))
				{
					heroSpinePrefab = null;
					return;
				}
			}
			if (heroSpinePrefab != null)
			{
				if (skillWrapper == null)
				{
					var skillSpineObj = GameObject.Instantiate(heroSpinePrefab);
					skillSpineObj.transform.localEulerAngles = Vector3.zero;
					skillSpineObj.transform.localScale = 90 * Vector2.one;
					skillSpineObj.transform.localPosition = new Vector3(45, -45, 1000);
					skillWrapper = new GoWrapper(skillSpineObj);
					UI.skillUnlockHolder.SetNativeObject(skillWrapper);
				}
				if (skillWrapper != null)
				{
					for (int i = 0; i < UI.skillList.GetChildren().Length; i++)
					{
						var skillIcon = UI.skillList.GetChildAt(i) as UISkillIcon;
						if (skillIcon.data.ToString().Equals(unlockSid))
						{
							UI.skillUnlockHolder.x = UI.skillList.x + skillIcon.x;
							break;
						}
					}
					UI.skillUnlockHolder.visible = true;
					skillWrapper.wrapTarget.SetActive(true);
					var animation = skillWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
					animation.ClearTracks();
					animation.SetAnimation(0, "yingxiongjinengjiesuo", false);
					animation.Complete += delegate (TrackEntry trackEntry)
					{
						UI.skillUnlockHolder.visible = false;
						skillWrapper.wrapTarget.SetActive(false);
					};
				}
			}
		}

		/// <summary>
		/// Tells an open HeroView about the hero summoned here so it can re-sort its list.
		/// </summary>
		public override void BeforeClose()
		{
			base.BeforeClose();
			if (!string.IsNullOrEmpty(_getHid))
			{
				var view = UIManager.GetCurrentView<HeroView>();
				if (view != null)
				{
					view.ResortHeroList(_getHid);
				}
			}
		}

		protected override DataType[] DataInterests()
		{
			return new DataType[] { DataType.USER, DataType.HEROS, DataType.GOODSS };
		}

		/// <summary>
		/// A USER change only reruns the level tab refresh, which reads hero soul and the player
		/// level cap. HEROS and GOODSS changes rerun the full SetData.
		/// </summary>
		protected override void HandleDataChange(DataType dataType)
		{
			switch (dataType)
			{
				case DataType.USER:
					RegisterDataHandler(OnHeroUpgradeTab);
					break;
				default:
					RegisterDataHandler(SetData);
					break;
			}
		}
	}
}
