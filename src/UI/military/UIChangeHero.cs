/*
 * A chooser panel that lists free heroes or free dragons and hands the pick back to whichever
 * parent view is open. InitWithHero fills a three-column hero grid. Picking a hero stores its id
 * and hid, shows its leadership and loads its skill ids; the skill renderer reads these through
 * the shared heroSkillIdList, selectHeroId and hid fields. Confirm forwards the hero to the first
 * non-null of the march, challenge-attack or formation view found at init. InitWithDragon fills a
 * two-column grid and forwards a click at once.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using System.Collections.Generic;
using nornera.proto;
using data;
using config;
using UI.components;
using UI.main;
using UI.mass;

namespace UI.military
{
	public class UIChangeHero : GComponent
	{
		public Controller type;
		public Controller empty;
		public Controller heroChoose;
		public GList heroList;
		public GList dragonList;
		public GButton confirmButton;
		public GTextField leadShipLabel;
		public GList skillList;
		public GGroup heroContentGp;
		public GImage arrow;
		public const string URL = "ui://czyl5vwew11z1e";

        /// <summary>
        /// 0 means no hero is chosen; this is reset on every InitWithHero call.
        /// </summary>
        private int selectHeroId;
        private string hid;
        private List<string> heroSkillIdList;

        private MarchView marchView; //槽位设置meg入口
        private ChallengeAtkView atkView; //挑战出征界面meg入口
        private FormationSetView formationView; //设置部队form入口

		public static UIChangeHero CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIChangeHero).Namespace);
			return (UIChangeHero)UIPackage.CreateObject("military", "ChangeHero");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = this.GetControllerAt(0);
			empty = this.GetControllerAt(1);
			heroChoose = this.GetControllerAt(2);
			heroList = (GList)this.GetChildAt(2);
			dragonList = (GList)this.GetChildAt(3);
			confirmButton = (GButton)this.GetChildAt(8);
			leadShipLabel = (GTextField)this.GetChildAt(10);
			skillList = (GList)this.GetChildAt(11);
			heroContentGp = (GGroup)this.GetChildAt(13);
			arrow = (GImage)this.GetChildAt(14);
		}

        /// <summary>
        /// More than one of these views may be non-null; the callers use the first in the order
        /// march, attack, formation.
        /// </summary>
        private void InitCurrentView()
        {
            marchView = UIManager.Inst.GetCurrentView<MarchView>();
            atkView = UIManager.Inst.GetCurrentView<ChallengeAtkView>();
            formationView = UIManager.Inst.GetCurrentView<FormationSetView>();
        }

        public void InitWithHero(List<nornera.proto.Hero> freeHeroList)
        {
            type.SetSelectedPage("hero");
            InitCurrentView();
			selectHeroId = 0;
			//初始化技能详情list

			UIUitls.SetList(skillList, (int index, GObject item) =>
			{
				if (heroSkillIdList != null && index < heroSkillIdList.Count)
				{
					UIHeroSkillItem skillItem = item as UIHeroSkillItem;
					string sid = heroSkillIdList[index];
					UISkillIcon icon = skillItem.skillIcon as UISkillIcon;
					icon.InitWithSid(sid);
					icon.AttrShow = false;
					// Skills past unlockSkill are locked: with unlockSkill 2, indexes 0 to 2 are
					// open and 3 onward are locked.
					icon.Lock = index > global::data.Data.Inst.HeroById(selectHeroId).unlockSkill;
					Skill skill = Config.Inst.SkillHash[sid];
					UIUitls.Set(skillItem.skillName, skill.Name);
                    float skillNum = HeroCommon.Inst.HeroSkillEffect(hid, sid);
					if (!string.IsNullOrEmpty(skill.Description))
					{
						// The template's placeholder is filled with the skill effect formatted to
						// two decimals, for example 1.5 becomes "1.50".
						UIUitls.Set(skillItem.descLabel, GameUtils.FormatStr(skill.Description, GameUtils.FormatStr("{0:N2}", skillNum)));
					}
					else if (!string.IsNullOrEmpty(skill.Buffs))
					{
						// Fallback when there is no description: each known buff's text is joined
						// with commas, unknown buff ids are skipped, and the trailing comma is
						// trimmed.
						string buffDesc = string.Empty;
						string[] buffArr = skill.Buffs.Split(',');
						foreach (string buffId in buffArr)
						{
							config.UserBuff userbuff;
							Config.Inst.UserBuffHash.Dict.TryGetValue(buffId, out userbuff);
							if (userbuff != null)
							{
			                    buffDesc += GameUtils.FormatStr(userbuff.DescriptionWithPlaceholder, GameUtils.FormatStr("{0:N2}", skillNum)) + ",";
							}
						}

						buffDesc = buffDesc.TrimEnd(',');

						UIUitls.Set(skillItem.descLabel, buffDesc);
					}
				}
			});

			//初始化英雄选择list
			UIUitls.SetList(heroList, (int index, GObject obj) =>
			{
                UIHeroAloneNameItem item = (UIHeroAloneNameItem)obj;
				int id = freeHeroList[index].id;
                item.InitWithId(id, string.Empty);
                item.SetHeroAttrShow(true, 0, 0);
				item.SetTitleBgVisible(false);
				item.SetTitleColor(Color.white);
			}, (EventContext context) =>
			{
				UIHeroAloneNameItem item = (UIHeroAloneNameItem)context.data;
                selectHeroId = item.heroId;
                hid = item.hid;

				// bool.ToString lowercased gives the controller page names "true" or "false".
				heroChoose.selectedPage = (selectHeroId > 0).ToString().ToLower();

				// Leadership is computed at QUALITY_WHITE, not at the hero's own quality.
				Params totalHero = HeroCommon.Inst.HeroTotalAttrParams(hid, nornera.proto.Hero.HeroQuality.QUALITY_WHITE);
				UIUitls.Set(leadShipLabel, (Mathf.FloorToInt(totalHero.GetFloat("leadership"))));

				// When the hid has no entry, TryGetValue sets heroSkillIdList to null, and the
				// renderer's null check then fills nothing.
				if (Config.Inst.heroSkillsDict.TryGetValue(hid, out heroSkillIdList))
				{
					skillList.numItems = heroSkillIdList.Count;
					if (heroSkillIdList.Count > 0) {
                        skillList.ScrollToView(0);
                    }
				}
			});

            // Three per line: 7 heroes give CeilToInt(7/3f) = 3 lines.
            heroList.lineCount = Mathf.CeilToInt(freeHeroList.Count / 3f); //一行三个
            heroList.numItems = freeHeroList.Count;
            if (freeHeroList.Count > 0)
            {
                empty.selectedPage = "false";
                // After the selection is cleared and selectHeroId is reset, the heroChoose page
                // reads "false" until a hero is picked.
                heroList.ClearSelection();
                heroContentGp.visible = true;
                heroChoose.selectedPage = (selectHeroId > 0).ToString().ToLower();
            }
            else
            {
                empty.selectedPage = "true";
                heroContentGp.visible = false;
            }

			// Set replaces the previous handler; nothing happens while no hero is selected.
			confirmButton.onClick.Set(() =>
            {
                if (selectHeroId > 0)
                {
                    if (marchView != null)
                    {
                        marchView.ChangeHero(selectHeroId);
                    }
                    else if(atkView != null)
                    {
                        atkView.ChangeHero(selectHeroId);
                    }
                    else if (formationView != null)
                    {
                        formationView.ChangeHero(selectHeroId);
                    }
                }
            });

			// This runs after the list is filled, because the guide search walks heroList's
			// children.
			_checkGuide();
        }

		//检查引导
		void _checkGuide()
		{
			UIHeroAloneNameItem item = null; //guide引导到的英雄位置
			string guideId = GuideDataRepo.JUST_SHOW_GUIDE_EXCHANGE_BATTLE_HERO;
			// Stops if this guide was already triggered locally or is recorded on the server.
			if (LocalData.Inst.HasTrigGuideId(guideId) || Guide.Inst._hasInServerRecorde(guideId))
			{
				return;
			}
			// The arrow is wanted only when the current challenge hero is the InitHero and the
			// FirstCallHero is owned; the loop then finds the list child with that hid.
			nornera.proto.Hero initHero = Data.Inst.HeroById(LocalCache.Inst.ChallengeHeroId);
			nornera.proto.Hero firstCallHero = Data.Inst.HeroByHid(Config.Inst.Constants.FirstCallHero);
			//当前出战英雄是否为初始英雄
			if (initHero != null && firstCallHero != null && initHero.hid == Config.Inst.Constants.InitHero)
			{
				//寻找item
				for (int i = 0; i < heroList.numChildren; i++)
				{
					UIHeroAloneNameItem listItem = (UIHeroAloneNameItem)heroList.GetChildAt(i);
					if (listItem.hid == Config.Inst.Constants.FirstCallHero)
					{
						item = listItem;
						break;
					}
				}
			}

			if (item != null)
			{
				// The arrow is drawn only when a matching item exists and the challenge attack
				// view is open, offset by (-10, -10).
				ChallengeAtkView atkView = UIManager.Inst.GetCurrentView<ChallengeAtkView>();
				if (atkView != null)
				{
					Guide.Inst.JustShowArrow(atkView, item, guideId, new Vector2(-10, -10));
				}
			}
		}
		
		/// <summary>
        /// 领军魔兽
        /// </summary>
		public void InitWithDragon(List<nornera.proto.Dragon> freeDragonList)
		{
            // Clicking a dragon forwards it straight away, with no confirm step and no kept
            // selection.
            type.SetSelectedPage("dragon");
            InitCurrentView();

            UIUitls.SetList(dragonList, (int index, GObject obj) =>
            {
                UIDragonAloneItem item = (UIDragonAloneItem)obj;
                item.InitWithId(freeDragonList[index].id);
                item.SetTitleBgVisible(false);
                item.SetTitleColor(Color.white);
            }, (EventContext context) => 
            {
                UIDragonAloneItem item = (UIDragonAloneItem)context.data;
                if (marchView != null)
                {
                    marchView.ChangeDragon(item.dragonId);
                }
                else if (atkView != null)
                {
                    atkView.ChangeDragon(item.dragonId);
                }
                else if (formationView != null)
                {
                    formationView.ChangeDragon(item.dragonId);
                }
            });

            // Two per line: 5 dragons give 3 lines.
            dragonList.lineCount = Mathf.CeilToInt(freeDragonList.Count / 2f); //一行两个
            dragonList.numItems = freeDragonList.Count;
            empty.selectedPage = (freeDragonList.Count == 0).ToString().ToLower();
		}
	}
}
