/*
 * Shows one battle report in a mail or share view as a scrollable FairyGUI component.
 * ConstructFromXML binds widgets by child index. InitData, fed by a mail-content response, or
 * InitShareData, fed by a shared report, stores the report and calls InitUIData. InitUIData fixes
 * the viewer uid, works out the viewer's side, sets the win/lose banner, then fills one of the
 * pages "fail", "vortex", "barbarian" or "castle". Handle then wires the replay and detail
 * buttons; its handlers read report, reportOwnerUId and reportGroupId when clicked, so those
 * fields must already be set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

using nornera.proto;
using System.Linq;

namespace UI.mail
{
    public class UIBattleReportContent : GComponent
    {
        public Controller contentState;
        public UIImageInfoItem result;
        public UIBattleReportBarbarian barbarian;
        public UIBattleReportCastle castle;
        public UIBattleReportVortex vortex;
        public GTextField PosNameTxt;
        public GRichTextField positionTxt;
        public GTextField newTips;
        public GTextField timeTxt;
        public GTextField shortMsg;

        public const string URL = "ui://8r791umben5z1j";
        private int reportTime;
        private BattleReport report;
        private OutlineMail outLineMail;

        private LocationMessage _location;

        /// <summary>
        /// Uid whose point of view drives side detection, reward shares and replay; set in
        /// InitUIData before any side lookup, and 0 until then.
        /// </summary>
        private int reportOwnerUId;
        /// <summary>
        /// Group id sent with the replay command; taken from the share arguments or, when those
        /// give 0, from the outline mail.
        /// </summary>
        private int reportGroupId;

        public UIBattleReportContent()
        {
        }

        public static UIBattleReportContent CreateInstance()
        {
            // The package must be loaded before CreateObject can build the "BattleReportContent"
            // item from it.
            manager.UIManager.Inst.AddPackage(typeof(UIBattleReportContent).Namespace);
            return (UIBattleReportContent)UIPackage.CreateObject("mail", "BattleReportContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Children are bound by position, so the indices must match the package layout;
            // indices 4 and 9 are not bound. A cast that no longer matches the layout throws
            // InvalidCastException.
            base.ConstructFromXML(xml);
            contentState = GetControllerAt(0);
            result = (UIImageInfoItem)GetChildAt(0);
            barbarian = (UIBattleReportBarbarian)GetChildAt(1);
            castle = (UIBattleReportCastle)GetChildAt(2);
            vortex = (UIBattleReportVortex)GetChildAt(3);
            PosNameTxt = (GTextField)GetChildAt(5);
            positionTxt = (GRichTextField)GetChildAt(6);
            newTips = (GTextField)GetChildAt(7);
            timeTxt = (GTextField)GetChildAt(8);
            shortMsg = (GTextField)GetChildAt(10);
        }

        public void InitData(GetMailContentResp resp, OutlineMail outLineMail)
        {
            // Kept for InitUIData, which reads its time and groupId.
            this.outLineMail = outLineMail;

            if (outLineMail != null)
            {
                newTips.visible = (!(outLineMail.unRead == 0));
            }

            // Resets the report and the cached Location, so nothing from the previous report
            // carries over; only the first entry of resp.battleReport is shown.
            report = new BattleReport();
            _location = null;
            if (resp.code == RetCode.SUCCESS)
            {
                report = resp.battleReport[0];
                if (report != null)
                {
                    this.InitUIData();
                }
            }
            else
            {
                // On a failed response InitUIData is skipped and the report stays empty, but
                // Handle below still wires the buttons.
                manager.UIManager.Inst.ReportNetError(resp.code);
            }
            this.Handle();

            this.scrollPane.ScrollTop(true);
        }

        /// <summary>
        /// Share path with no outline mail: the sharer's uid and group id replace the viewer's own,
        /// and time supplies the displayed timestamp.
        /// </summary>
        public void InitShareData(BattleReport _report, int shareUid, int shareGroupId, int time)
        {
            report = _report;
            _location = null;
            reportTime = time;
            this.InitUIData(shareUid, shareGroupId);
            this.Handle();
            this.scrollPane.ScrollTop(true);
            this.EnsureBoundsCorrect();
        }

        /// <summary>
        /// Built lazily from the report and then cached; InitData and InitShareData clear it for the
        /// next report.
        /// </summary>
        public LocationMessage Location
        {
            get
            {
                if (report != null && _location == null)
                {
                    _location = new LocationMessage();
                    _location.mapType = UICommon.Inst.FormatMapType((int)report.mapType);
                    _location.kingdom = report.happenKingdom;
                    _location.xy = report.happenXy;
                }
                return _location;
            }
        }

        private void InitUIFromOutlineInfo()
        {
            // Header text needs only the report, so it runs before reportOwnerUId is set.
            UIUitls.Set(PosNameTxt, MailCommon.Inst.GetMapName((MAP_TYPE)report.mapType));
            UIUitls.Set(positionTxt, GameUtils.xy2StringKingdom(report.happenKingdom, report.happenXy));

            if (outLineMail != null)
            {
                // Time comes from the outline mail if present, else from a nonzero shared report
                // time, else stays blank; the "new" tip is hidden whenever there is no outline
                // mail.
                UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(outLineMail.time));
            }
            else if (this.reportTime != 0)
            {
                UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(this.reportTime));
                newTips.visible = false;
            }
            else
            {
                UIUitls.Set(timeTxt, string.Empty);
                newTips.visible = false;
            }

            positionTxt.onClick.Set(delegate (EventContext context)
            {
                // Stops the click from also reaching parent handlers before jumping to the battle
                // location.
                context.StopPropagation();
                UICommon.Inst.GotoMap(report.happenXy, report.happenKingdom);
            });
        }

        /// <summary>
        /// Checked in fixed order: attack leader, attack players, defence leader, defence players;
        /// a uid found nowhere gives NEUTRAL.
        /// </summary>
        private MyBattleSide _whoAmI()
        {
            //自己是否为攻击方
            if(report.attack.user.uid == reportOwnerUId)
            {
                return MyBattleSide.ATTACK_LEADER;
            }

            foreach (BPlayer player in report.attack.players)
            {
                if (player.uid == reportOwnerUId)
                {
                    return MyBattleSide.ATTACKER;
                }
            }

            //自己是否为防守方
            if (report.defence.user.uid == reportOwnerUId)
            {
                return MyBattleSide.DEFEND_LEADER;
            }

            foreach (BPlayer player in report.defence.players)
            {
                if (player.uid == reportOwnerUId)
                {
                    return MyBattleSide.DEFENDER;
                }
            }


            return MyBattleSide.NEUTRAL;
        }

        /// <summary>
        /// Searches only the players lists, attack side first, not the side leaders (user). Without
        /// a match it returns an empty BPlayer, so callers never receive null.
        /// </summary>
        private BPlayer _findReportOwnerInPlayers()
        {
            foreach (BPlayer player in report.attack.players)
            {
                if (player.uid == reportOwnerUId)
                {
                    return player;
                }
            }

            foreach (BPlayer player in report.defence.players)
            {
                if (player.uid == reportOwnerUId)
                {
                    return player;
                }
            }

            return new BPlayer();
        }

        private void InitUIData(int shareUid = 0, int shareGroupId = 0)
        {
            InitUIFromOutlineInfo();
            // A share or group id of 0 means "use the viewer's own uid" and "use the outline
            // mail's group".
            reportOwnerUId = shareUid == 0 ? global::data.Data.Inst.User.uid : shareUid;
            reportGroupId = shareGroupId == 0 ? outLineMail.groupId : shareGroupId;
            BPlayer ownerPlayer = _findReportOwnerInPlayers();
            MyBattleSide whoAmI = _whoAmI();

            // 胜负
            if ((whoAmI == MyBattleSide.ATTACKER || whoAmI == MyBattleSide.ATTACK_LEADER || whoAmI == MyBattleSide.NEUTRAL) && report.win)
            {
                // report.win is read as an attacker win: an attacker with win gets WIN, a defender
                // with !win gets WIN. A NEUTRAL viewer matches one branch either way and always
                // sees WIN; e.g. a DEFENDER with win true falls through to LOSE.
                result.SetType(MailTitleJpg.WIN, true);
            }
            else if ((whoAmI == MyBattleSide.DEFENDER || whoAmI == MyBattleSide.DEFEND_LEADER || whoAmI == MyBattleSide.NEUTRAL) && !report.win)
            {
                result.SetType(MailTitleJpg.WIN, true);
            }
            else
            {
                result.SetType(MailTitleJpg.LOSE, true);
            }

            // Any reason except NO_REASON and resource protection shows only the reason text;
            // resource protection takes the normal pages and is handled in InitResList.
            if (report.reason != Reason.NO_REASON && report.reason != Reason.TARGET_UNDER_RESOURCE_PROTECT)
            {
                contentState.SetSelectedPage("fail");
                result.HideReplayButton();
                UIUitls.Set(shortMsg, MailCommon.Inst.GetReason(report.reason));
            }
            else if (report.mapType == BattleReport.MapType.MAP_TYPE_VORTEX)
            {
                // Vortex page: floor progress, rewards including the owner's exp share, then the
                // hero, soldiers and dragon.
                contentState.SetSelectedPage("vortex");
                var contentUI = vortex;
                UIUitls.Set(contentUI.progressTxt,
                    Locale.Text(LocaleKey.Report_battleVortexFloor, report.defence.vortexFloor));
                this.InitRewardList(contentUI);
                this.InitVortexData(ownerPlayer, contentUI);
            }
            else if (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN)
            {
                this.InitBarbarainData(ownerPlayer);
            }
            else
            {
                this.InitCastleTypeData(ownerPlayer, whoAmI);
            }
        }

        //普通的数据
        private void InitCastleTypeData(BPlayer ownerPlayer, MyBattleSide whoAmI)
        {

            // Castle page, the fallback for every map type other than vortex and barbarian.
            contentState.SetSelectedPage("castle");
            var contentUI = this.castle;

            var playerCol = report.attack.players;
            // Survivors are counted on the viewer's own side: defence players for defenders,
            // attack players otherwise, NEUTRAL included.
            if (whoAmI == MyBattleSide.DEFENDER || whoAmI == MyBattleSide.DEFEND_LEADER)
            {
                playerCol = report.defence.players;
            }

            var summary = MailCommon.Inst.GetSoldierSummary(playerCol, false);
            // With zero survivors, attackers always get the short "noReport" summary, and so does
            // anyone on a non-castle map. A defender on a castle map with zero survivors still
            // gets the full report.
            if (summary.survive == 0 &&
                (whoAmI == MyBattleSide.ATTACKER || whoAmI == MyBattleSide.ATTACK_LEADER || report.mapType != BattleReport.MapType.MAP_TYPE_CASTLE))
            {
                contentUI.infoState.SetSelectedPage("noReport");
                result.HideReplayButton();
                var sItem =
                    MailCommon.Inst.GetSoldierSummary(new List<BPlayer>{ownerPlayer}, false);

                UINoBattleReportItem noItem = contentUI.noReportItem;
                noItem.InitData(sItem, ownerPlayer);
            }
            else
            {
                contentUI.infoState.SetSelectedPage("notFail");
                RedInfo(whoAmI, contentUI);
                var exists = InitResList(contentUI, whoAmI);
                // InitRewardList goes first in the OR so it always runs even when InitResList
                // already returned true; exists says whether either list shows anything.
                exists = InitRewardList(contentUI) || exists;

                contentUI.sideItem.InitPlayerData(report, whoAmI, exists);
            }

            contentUI.sizeGp.EnsureBoundsCorrect();
        }

        //蛮族的数据
        private void InitBarbarainData(BPlayer ownerPlayer)
        {
            contentState.SetSelectedPage("barbarian");
            // Survival counts only the attack players; with none left, the owner's own soldier
            // summary replaces the report.
            var sum = MailCommon.Inst.GetSoldierSummary(report.attack.players, false);

            var uiBattleReport = barbarian;
            if (sum.survive == 0)
            {
                uiBattleReport.infoState.SetSelectedPage("noReport");
                var sItem =
                    MailCommon.Inst.GetSoldierSummary(new List<BPlayer> { ownerPlayer }, false);
                
                UINoBattleReportItem noItem = uiBattleReport.noReportItem;
                noItem.InitData(sItem, ownerPlayer);
            }
            else
            {
                uiBattleReport.infoState.SetSelectedPage("notFail");
                // An owner listed in barbarianGoodsFullUids sees the "fail" reward page whatever
                // things holds; otherwise only things[0] is shown.
                if (report.barbarianGoodsFullUids.Contains(this.reportOwnerUId))
                {
                    uiBattleReport.rewardState.SetSelectedPage("fail");
                }
                else if (report.things.Count > 0)
                {
                    uiBattleReport.rewardState.SetSelectedPage("barbarain");
                    ((UIBarbarainGoodIcon) uiBattleReport.barbarainGood.goodIcon).InitWithBarbarainGoodId(
                        report.things[0].tid);
                    // The lookup assumes things[0].tid is a key in BarbarianGoodsHash.
                    var info = config.Config.Inst.BarbarianGoodsHash[report.things[0].tid];
                    UIUitls.Set(uiBattleReport.barbarainGood.nameTxt, info.Name);
                    uiBattleReport.barbarainGood.goodIcon.onClick.Set(() =>
                    {
                        manager.UIManager.Inst.Popup(PopupKey.BarbarianGood_tips, uiBattleReport.barbarainGood.goodIcon);
                        
                    });
                }
                else
                {
                    uiBattleReport.rewardState.SetSelectedPage("empty");
                }

                uiBattleReport.sideItem.InitBarbarainData(report);
            }

            uiBattleReport.sizeGp.EnsureBoundsCorrect();
        }

        //虫洞的数据
        private void InitVortexData(BPlayer p, UIBattleReportVortex contentUI)
        {
            // The leader flag starts hidden and shows only when an attacking hero exists and is
            // marked leader.
            contentUI.leaderFlag.visible = false;
            // 英雄
            if (report.attack.hero == null)
            {
                contentUI.heroState.SetSelectedPage("noHero");
            }
            else
            {
                contentUI.leaderFlag.visible = report.attack.hero.isLeader;
                contentUI.heroState.SetSelectedPage("hero");
                contentUI.hero.InitData(report.attack.hero, true);
            }

            // 士兵列表、伤亡
            contentUI.soldierList.itemRenderer = delegate(int index, GObject obj)
            {
                var item = (UISoldierInfoItem)obj;
                ((UISoldierIcon)item.soldierIcon).InitWithSid(p.playerSoldiers[index].sid);
                UIUitls.Set(item.totalCount, p.playerSoldiers[index].survive);
                UIUitls.Set(item.loseCount, p.playerSoldiers[index].wounded);
            };
            // numItems makes the list call the renderer for each soldier entry of p; ResizeToFit
            // then sizes the list to that many rows.
            contentUI.soldierList.numItems = p.playerSoldiers.Count;
            contentUI.soldierList.ResizeToFit(p.playerSoldiers.Count);
            // Dead = original − survive − wounded, summed over the entries; e.g. 100 original, 60
            // surviving and 30 wounded adds 10, and the tip appears only when the sum is above 0.
            var deadNum = 0;
            p.playerSoldiers.ForEach(fx =>
            {
                deadNum += fx.original - fx.survive - fx.wounded;
            });
            if (deadNum > 0)
            {
                contentUI.deadSoldierTip.visible = true;
                UIUitls.Set(contentUI.deadSoldierTip,
                    Locale.Text(LocaleKey.MonsterBattle_deadSoldier, GameUtils.FormatThousandNumber(deadNum)));
            }
            else
            {
                contentUI.deadSoldierTip.visible = false;
            }

            // 龙
            if (report.attack.dragon != null)
            {
                // The dragon group appears only when the attacker brought a dragon.
                contentUI.dragonGp.visible = true;
                ((UIDragonIcon) contentUI.dragonIcon).InitWithGid(report.attack.dragon.gid);
                UIUitls.Set(contentUI.dragonLevel, GameUtils.FormatStr("Lv.{0}", report.attack.dragon.level));
            }
            else
            {
                contentUI.dragonGp.visible = false;
            }

            contentUI.contentGp.EnsureBoundsCorrect();
        }

        private void RedInfo(MyBattleSide whoAmI , UIBattleReportCastle ub)
        {
            // The capture group is restored to full height first, since an earlier report may have
            // collapsed it to 0.
            ub.captureGp.height = ub.captureGp.initHeight;
            ub.captureGp.visible = true;

            // The attacking hero is checked first; if it was caught, the defending hero is not
            // looked at. The capture page shows only for a side leader, e.g. a caught attacking
            // hero gives "captureMe" to the attack leader and "captureOther" to the defence
            // leader.
            if (report.attack.hero != null && report.attack.hero.beCaught)
            {
                if (whoAmI == MyBattleSide.ATTACK_LEADER)
                {
                    ub.captureState.SetSelectedPage("captureMe");
                    return;
                }
                if (whoAmI == MyBattleSide.DEFEND_LEADER)
                {
                    ub.captureState.SetSelectedPage("captureOther");
                    return;
                }
            }
            else if (report.defence.hero != null && report.defence.hero.beCaught)
            {
                if (whoAmI == MyBattleSide.ATTACK_LEADER)
                {
                    ub.captureState.SetSelectedPage("captureOther");
                    return;
                }
                if (whoAmI == MyBattleSide.DEFEND_LEADER)
                {
                    ub.captureState.SetSelectedPage("captureMe");
                    return;
                }
            }

            // Any other case collapses the group to zero height and hides it, so it takes no space
            // in the layout.
            ub.captureState.SetSelectedPage("none");
            ub.captureGp.height = 0;
            ub.captureGp.visible = false;
        }

        private bool InitResList(UIBattleReportCastle contentUI, MyBattleSide whoAmI)
        {
            // Under resource protection, attackers see only the reason text, and true is returned
            // so the side item counts the area as filled.
            if (report.reason == Reason.TARGET_UNDER_RESOURCE_PROTECT)
            {
                if(whoAmI == MyBattleSide.ATTACKER || whoAmI == MyBattleSide.ATTACK_LEADER)
                {
                    contentUI.resState.SetSelectedPage("hide");
                    UIUitls.Set(contentUI.resTip, MailCommon.Inst.GetReason(report.reason));
                    return true;
                }
            }

            contentUI.resState.SetSelectedPage("show");
            var mySide = _whoAmI();
            // The flag passed to each resource item is set only for a defence leader when
            // report.win is true; every other viewer passes false.
            MyBattleSide side = (mySide == MyBattleSide.DEFEND_LEADER && report.win) ? MyBattleSide.DEFEND_LEADER : MyBattleSide.ATTACKER;
            var bpPlayer = report.attack.players;
            var carryCount = 0;
            var localCarry = 0;
            var localRate = 1f;
            // The owner's share is their carry over the total carry of the attack players; e.g.
            // 300 of 1200 gives 0.25, so 1000 food shows as 250. An owner carrying nothing keeps
            // the rate at 1 and sees the full amounts.
            foreach(BPlayer p in bpPlayer)
            {
                carryCount += p.carry;
                if(p.uid == this.reportOwnerUId)
                {
                    localCarry = p.carry;
                }
            }

            if(localCarry > 0)
            {
                localRate = carryCount == 0 ? 1 : localCarry * 1.0f / carryCount;
            }

            GGroup g = contentUI.GetChild("resGp").asGroup;
            // No resource block hides and collapses the group, and false tells the caller the list
            // is empty.
            if (report.resource == null)
            {
                g.height = 0;
                g.visible = false;
                return false;
            }

            g.height = g.initHeight;
            g.visible = true;
            var rids = config.Config.Inst.ResourceIds;
#pragma warning disable CS0618
            var dic = new Dictionary<string, long>
            {
                {rids.FoodId , report.resource.food},
                {rids.WoodId , report.resource.wood },
                {rids.RockId , report.resource.rock },
                {rids.IronId , report.resource.iron },
                {rids.CrystalId , report.resource.crystal }
            };
#pragma warning restore
            if (report.resource != null)
            {
                GList rList = contentUI.GetChild("resList").asList;
                rList.RemoveChildrenToPool();
                foreach (var t in dic.Keys)
                {
                    var rItem = (UIResourceItem)rList.AddItemFromPool();
                    // Each amount is scaled by the owner's share and rounded to the nearest int.
                    var value = Mathf.RoundToInt(localRate * dic[t]);
                    rItem.InitData(t, value, side == MyBattleSide.DEFEND_LEADER);
                }
            }
            return true;
        }

        private bool InitRewardList(GComponent contentUI)
        {
            // The exp entry is inserted into report.things itself, so it stays in the report's
            // list and goes through the sort below.
            var reportOwnerExp = ReportOwnerExp();
            if (reportOwnerExp != null)
            {
                report.things.Insert(0, reportOwnerExp);
            }
            

            GGroup g = contentUI.GetChild("rewardGp").asGroup;
            // With no things, the reward group is hidden and collapsed, and false reports that
            // nothing is shown.
            if (report.things.Count == 0)
            {
                g.height = 0;
                g.visible = false;
                return false;
            }

            // Heights are restored before resizing, since a previous report may have left the
            // group collapsed.
            GList rList = contentUI.GetChild("rewardList").asList;
            rList.height = rList.initHeight;
            g.height = g.initHeight;
            g.visible = true;
            g.EnsureBoundsCorrect();

            //根据类型排序，先资源，后材料
            report.things.Sort((tx, ty) =>
            {
                // ThingSort puts resources before non-resources, then materials before
                // non-materials; List.Sort is not stable, so items that compare equal may change
                // order.
                return ThingSort(tx, ty);
            });

            rList.itemRenderer = delegate (int index, GObject obj)
            {
                UIThingItem item = (UIThingItem)obj;
                item.InitData(report.things[index].tid, report.things[index].number);
            };
            rList.numItems = report.things.Count;
            rList.ResizeToFit(report.things.Count);
            // The list is stretched to the width of this whole content component.
            rList.width = width;
            g.EnsureBoundsCorrect();
            return true;
        }

        private ThingInfo ReportOwnerExp()
        {
            // Exp comes from the viewer's side: the attack side for ATTACKER or ATTACK_LEADER, and
            // the defence side for everyone else, NEUTRAL included.
            MyBattleSide side = this._whoAmI();
            BSide s = (side == MyBattleSide.ATTACKER || side == MyBattleSide.ATTACK_LEADER) ? this.report.attack : this.report.defence;
            if (s.killingExp > 0)
            {
                //战利品表中如果有EXP则会产生BUG, 所以将EXP的奖励同用UIThingItem显示
                var myCount = 0;
                var total = 0;
                foreach (var p in s.players)
                {
                    if (p.uid.Equals(this.reportOwnerUId))
                    {
                        p.playerSoldiers.ForEach(fx =>
                        {
                            myCount += fx.original;
                        });
                    }

                    p.playerSoldiers.ForEach(fx =>
                    {
                        total += fx.original;
                    });
                }
                var realExp = 0;
                if (total != 0)
                {
                    // Exp is split by the owner's share of original soldiers; e.g. 200 of 800 with
                    // killingExp 1000 gives 250, truncated to int. With no soldiers on the side,
                    // the owner gets the full exp.
                    realExp = (int)(myCount * 1.0f / total * s.killingExp);
                }
                else
                {
                    realExp = s.killingExp;
                }
                return new ThingInfo()
                {
                    tid = config.Config.Inst.ResourceIds.ExpId,
                    number = realExp
                };
            }
            return null;
        }

        private int ThingSort(ThingInfo pre, ThingInfo after)
        {
            bool isTypeChange = false;

            bool t = config.Config.Inst.ResourceHash.Contains(pre.tid);
            bool a = config.Config.Inst.ResourceHash.Contains(after.tid);
            if (a != t)
            {
                isTypeChange = true;
            }

            if (!isTypeChange)
            {
                t = config.Config.Inst.MaterialHash.Contains(pre.tid);
                a = config.Config.Inst.MaterialHash.Contains(after.tid);
                if (a != t)
                {
                    isTypeChange = true;
                }
            }
            // t and a hold whichever membership test ran last. If resource membership differs, the
            // member comes first (-1); if it is equal, material membership decides; if both match,
            // the result is 0. E.g. resource vs material gives -1.
            return !isTypeChange ? 0 : ((t & !a) ? -1 : 1);
        }

        protected void Handle()
        {
            // onClick.Set replaces any earlier handler, so calling Handle on every init does not
            // stack listeners.
            result.replayButton.onClick.Set(() =>
            {
                war.WarSceneLogic.WarType warType = war.WarSceneLogic.WarType.NORMAL;
                // Barbarian maps replay with the BABARIAN war type; every other map uses NORMAL.
                if (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN)
                {
                    warType = war.WarSceneLogic.WarType.BABARIAN;
                }

                manager.ControllerManager.Inst.SendCommand(CommandType.BATTLE_DETAIL,
                    new Params
                    {
                        { "groupId", reportGroupId},
                        { "uid", reportOwnerUId },
                        { "warType", warType }
                    });
            });

            castle.sideItem.detailButton.onClick.Set(() =>
             {
                 manager.UIManager win = GameSystem.Inst.GetManager<manager.UIManager>();
                 MyBattleSide side = _whoAmI();
                 Params param = new Params();
                 param["report"] = report;
                 param["myAttak"] = (side == MyBattleSide.ATTACKER || side == MyBattleSide.ATTACK_LEADER);
                 param["attackTag"] = report.attack.user.unionTag;
                 // attack.user is read directly, while the defence tag falls back to an empty
                 // string when defence or its user is null.
                 string defenceTag = string.Empty;
                 if (report.defence != null && report.defence.user != null)
                 {
                     defenceTag = report.defence.user.unionTag;
                 }

                 param["defenceTag"] = defenceTag;
                 win.OpenFull<BattleDetailInfoView>(param);
             });

            barbarian.sideItem.detailButton.onClick.Set(() =>
            {
                // The barbarian detail button reuses the castle button's handler rather than
                // building its own parameters.
                castle.sideItem.detailButton.onClick.Call();
            });
        }
    }
}
