/*
 * Fills a hunt (monster battle) mail report from a mail content response. InitData stores the mail
 * summary, picks the first hunt report from the response and then calls InitUIData. InitUIData
 * fills the shared header, and then either shows a short failure reason or builds the full result:
 * bonus and critical rows, dragon, rewards, hero, monster damage and soldier losses. The other
 * UIMonsterBattleContent instances of this package share no state; each instance keeps the last
 * mail and report in two fields, and the replay and position click handlers read those fields when
 * they are clicked.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UI.components;
using manager;
using nornera.proto;

namespace UI.mail
{
    /// <summary>
    /// Content panel for one hunt report mail, created from the "mail" package component
    /// "MonsterBattleContent".
    /// </summary>
    public class UIMonsterBattleContent : GComponent
    {
        public Controller infoState;
        public Controller heroState;
        public Controller bonusState;
        public UIImageInfoItem result;
        public GList soldierList;
        public GTextField damageTxt;
        public GTextField damageCountTxt;
        public GGroup bonusGp;
        public GGroup descGp;
        public GProgressBar monsterProgress;
        public GTextField monsterLevelTxt;
        public GTextField pbValueTxt;
        public GLabel monster;
        public UIHeroItem hero;
        public GTextField criticalValue;
        public GGroup criticalTip;
        public GLabel dragonIcon;
        public GTextField dragonLevel;
        public GGroup dragonGp;
        public GLoader leaderFlag;
        public GTextField deadSoldierTip;
        public GGroup contentGp;
        public GList rewardList;
        public GTextField shortMsg;
        public GRichTextField positionTxt;
        public GTextField newTips;
        public GTextField timeTxt;
        public GTextField monsterNameTxt;
        /// <summary>
        /// FairyGUI resource URL of this component inside its package.
        /// </summary>
        public const string URL = "ui://8r791umben5z1f";

        /// <summary>
        /// Set by InitData and read by InitUIData and by the replay click handler for the group id,
        /// time and position text.
        /// </summary>
        private OutlineMail outLineMail;
        private HuntReport huntReport;

        public UIMonsterBattleContent()
        {
        }

        public static UIMonsterBattleContent CreateInstance()
        {
            // The package has to be registered with UIManager before UIPackage.CreateObject can
            // find the component in it.
            UIManager.Inst.AddPackage(typeof(UIMonsterBattleContent).Namespace);
            return (UIMonsterBattleContent)UIPackage.CreateObject("mail", "MonsterBattleContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are looked up by their position in the package layout, so
            // these indexes must change whenever the component's layout in the editor is
            // reordered.
            infoState = GetControllerAt(0);
            heroState = GetControllerAt(1);
            bonusState = GetControllerAt(2);
            result = (UIImageInfoItem)GetChildAt(0);
            soldierList = (GList)GetChildAt(8);
            damageTxt = (GTextField)GetChildAt(10);
            damageCountTxt = (GTextField)GetChildAt(14);
            bonusGp = (GGroup)GetChildAt(15);
            descGp = (GGroup)GetChildAt(17);
            monsterProgress = (GProgressBar)GetChildAt(18);
            monsterLevelTxt = (GTextField)GetChildAt(19);
            pbValueTxt = (GTextField)GetChildAt(20);
            monster = (GLabel)GetChildAt(21);
            hero = (UIHeroItem)GetChildAt(22);
            criticalValue = (GTextField)GetChildAt(27);
            criticalTip = (GGroup)GetChildAt(28);
            dragonIcon = (GLabel)GetChildAt(29);
            dragonLevel = (GTextField)GetChildAt(30);
            dragonGp = (GGroup)GetChildAt(31);
            leaderFlag = (GLoader)GetChildAt(35);
            deadSoldierTip = (GTextField)GetChildAt(36);
            contentGp = (GGroup)GetChildAt(37);
            rewardList = (GList)GetChildAt(38);
            shortMsg = (GTextField)GetChildAt(42);
            positionTxt = (GRichTextField)GetChildAt(44);
            newTips = (GTextField)GetChildAt(45);
            timeTxt = (GTextField)GetChildAt(46);
            monsterNameTxt = (GTextField)GetChildAt(47);
        }

        /// <summary>
        /// Entry point; resp must carry at least one hunt report when its code is SUCCESS, because
        /// element 0 is read without a count check.
        /// </summary>
        public void InitData(GetMailContentResp resp, OutlineMail outLineMail)
        {
            // Scrolls back to the top at once, since the same panel can show a new mail after the
            // previous one was scrolled.
            this.scrollPane.ScrollTop(true);

            this.outLineMail = outLineMail;
            if (this.outLineMail != null)
            {
                // The "new" tip shows for any nonzero unread flag; with a null summary the tip
                // keeps its previous state.
                newTips.visible = !(outLineMail.unRead == 0);
            }

            // Replaced on success; on failure this empty report stays and nothing is drawn except
            // the network error.
            huntReport = new HuntReport();
            if (resp.code == RetCode.SUCCESS)
            {
                huntReport = resp.huntReport[0];
                if (huntReport != null)
                {
                    InitUIData();
                }
            }
            else
            {
                UIManager.Inst.ReportNetError(resp.code);
            }
        }

        /// <summary>
        /// Requires outLineMail and huntReport to be set by InitData, since both are dereferenced
        /// without null checks here and in the handlers.
        /// </summary>
        private void InitUIData()
        {
            result.SetType(MailTitleJpg.HUNT, true);

            // Set replaces any earlier handler, so showing another mail in the same panel does not
            // stack replay commands; the lambda reads the fields when clicked.
            result.replayButton.onClick.Set(() =>
            {
                ControllerManager.Inst.SendCommand(CommandType.BATTLE_DETAIL, new Params()
                {
                    { "groupId", outLineMail.groupId },
                    { "warType", war.WarSceneLogic.WarType.HUNT },
                    { "monsterLevel", huntReport.monster.level },
                    { "huntBoost", huntReport.batterDamageBoost }
                });
            });

            UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(outLineMail.time));
            // Cleared first so a monster id missing from the config shows an empty name instead of
            // the previous mail's name.
            UIUitls.Set(monsterNameTxt, string.Empty);
            var monsterId = huntReport.monster.mid;
            if (config.Config.Inst.MonsterHash.Contains(monsterId))
            {
                UIUitls.Set(monsterNameTxt, config.Config.Inst.MonsterHash[monsterId].Name);
            }
            UIUitls.Set(positionTxt, outLineMail.fromWhere);

            // Any reason other than NO_REASON means the hunt did not take place, so only the
            // reason text is shown and the replay button is hidden.
            if (huntReport.reason != nornera.proto.Reason.NO_REASON)
            {
                infoState.SetSelectedPage("fail");
                result.HideReplayButton();
                UIUitls.Set(shortMsg, MailCommon.Inst.GetReason(huntReport.reason));
            }
            else
            {
                infoState.SetSelectedPage("notFail");
                // Restores the design height before InitSodierList resizes the list to its rows,
                // so a taller list from an earlier mail is not kept.
                soldierList.height = soldierList.initHeight;
                if (huntReport.damageBonus > 0)
                {
                    bonusState.SetSelectedPage("show");
                }
                else
                {
                    bonusState.SetSelectedPage("hide");
                }
                // Written even when the bonus row is hidden; a bonus of 15 shows "+15%".
                UIUitls.Set(damageCountTxt, GameUtils.FormatStr("+{0}%", huntReport.damageBonus));
                // A boost of 1 means no critical, so the tip shows only above 1; a boost of 2
                // shows "×2".
                criticalTip.visible = huntReport.batterDamageBoost > 1;
                UIUitls.Set(criticalValue, "×" + huntReport.batterDamageBoost);
                if (huntReport.dragon != null)
                {
                    dragonGp.visible = true;
                    (dragonIcon as UIDragonIcon).InitWithGid(huntReport.dragon.gid);
                    UIUitls.Set(dragonLevel, GameUtils.FormatStr("Lv.{0}", huntReport.dragon.level));
                }
                else
                {
                    dragonGp.visible = false;
                }
                InitRewardList(huntReport.things);
                InitHeroUI(huntReport.hero);
                InitMonsterUI(huntReport.monster);
                InitSodierList(huntReport.playerSoldiers);
                // Group bounds are recomputed after the lists and rows above changed size and
                // visibility, so the scroll content is measured correctly.
                descGp.EnsureBoundsCorrect();
                contentGp.EnsureBoundsCorrect();

                positionTxt.onClick.Set((EventContext context) =>
                {
                    // Stops the click from bubbling to parent handlers before jumping to the hunt
                    // coordinates on the map.
                    context.StopPropagation(); 
                    UICommon.Inst.GotoMap(huntReport.xy, huntReport.kingdom, false, false);
                });
            }
        }

        private void InitHeroUI(BHero bHero)
        {
            // Hidden first so a hero-less report does not keep the leader flag from a previous
            // mail.
            leaderFlag.visible = false;
            if (bHero == null)
            {
                heroState.SetSelectedPage("noHero");
            }
            else
            {
                leaderFlag.visible = bHero.isLeader;
                heroState.SetSelectedPage("hero");
                hero.InitData(bHero, true);
            }
        }

        /// <summary>
        /// Shows survivors and wounded per troop type and totals the dead across all types for the
        /// tip.
        /// </summary>
        private void InitSodierList(List<BPlayerSoldier> bSodierList)
        {
            soldierList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UISoldierInfoItem;
                (item.soldierIcon as UISoldierIcon).InitWithSid(bSodierList[index].sid);
                UIUitls.Set(item.totalCount, bSodierList[index].survive);
                UIUitls.Set(item.loseCount, bSodierList[index].wounded);
            };
            // numItems triggers itemRenderer for each row; ResizeToFit then sizes the list to all
            // rows so the outer scroll pane, not the list, scrolls.
            soldierList.numItems = bSodierList.Count;
            soldierList.ResizeToFit(bSodierList.Count);

            int dead = 0;
            foreach (BPlayerSoldier soldier in bSodierList)
            {
                // Dead are what is left after survivors and wounded: original 100, survive 70,
                // wounded 20 gives 10.
                dead += soldier.original - soldier.survive - soldier.wounded;
            }

            if (dead > 0)
            {
                deadSoldierTip.visible = true;
                UIUitls.Set(deadSoldierTip, Locale.Text(LocaleKey.MonsterBattle_deadSoldier, GameUtils.FormatThousandNumber(dead)));
                // When the dead tip is shown, the list is kept at least as tall as its design
                // height.
                soldierList.height = soldierList.height < soldierList.initHeight ? soldierList.initHeight : soldierList.height;
            }
            else
            {
                deadSoldierTip.visible = false;
            }
        }

        /// <summary>
        /// Shows the damage dealt to the monster and the health it has left, both as percentages
        /// truncated to two decimals.
        /// </summary>
        private void InitMonsterUI(BMonster bMonster)
        {
            (monster as UIMonsterIcon).InitMonster(bMonster.mid, bMonster.level);
            // Truncates instead of rounding: 12.345 becomes Floor(1234.5) / 100 = 12.34, shown as
            // "12.34%".
            var damage = UnityEngine.Mathf.Floor(bMonster.damagePercent * 100) / 100;
            UIUitls.Set(damageTxt, GameUtils.FormatStr("{0:F2}%", damage));
            monsterProgress.max = 100;
            monsterProgress.value = bMonster.leftPercent;
            monsterProgress.GetChild("title").asTextField.visible = false;
            // A small remainder never reads as zero: 0.004 floors to 0 and is raised to 0.01,
            // shown as "0.01%"; only an exact 0 shows "0.00%".
            var left = UnityEngine.Mathf.Max(0.01f, UnityEngine.Mathf.Floor(bMonster.leftPercent * 100) / 100);
            if (bMonster.leftPercent == 0)
            {
                left = 0;
                result.SetType(MailTitleJpg.HUNT, true);
            }
            UIUitls.Set(pbValueTxt, GameUtils.FormatStr("{0:F2}%", left));
        }

        /// <summary>
        /// Sorts the reward list in place and renders one thing item per entry, resizing the list
        /// to fit every item.
        /// </summary>
        private void InitRewardList(List<ThingInfo> thingList)
        {
            thingList.Sort((ThingInfo x, ThingInfo y) => { return SortRule(x, y); });
            rewardList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UIThingItem;
                item.InitData(thingList[index].tid, thingList[index].number, false);
            };
            rewardList.numItems = thingList.Count;
            rewardList.ResizeToFit(thingList.Count);
        }

        /// <summary>
        /// Orders resources before materials and materials before any other thing; two things in
        /// the same class compare equal, and List.Sort does not keep their original order.
        /// </summary>
        private int SortRule(ThingInfo pre, ThingInfo after)
        {
            var isResPre = config.Config.Inst.ResourceHash.Contains(pre.tid);
            var isResAfter = config.Config.Inst.ResourceHash.Contains(after.tid);
            // Both or neither are resources, so the material check decides; for example two
            // resources fall through and both are non-materials, returning 0.
            if (isResPre == isResAfter)
            {
                isResPre = config.Config.Inst.MaterialHash.Contains(pre.tid);
                isResAfter = config.Config.Inst.MaterialHash.Contains(after.tid);
                if (isResPre == isResAfter)
                {
                    return 0;
                }
                else
                {
                    return isResPre ? -1 : 1;
                }
            }
            else
            {
                return isResPre ? -1 : 1;
            }
        }
    }
}
