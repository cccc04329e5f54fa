/*
 * Turns a battle report into rows of casualties per player for the detail screen. BeforeData reads
 * the report and the attack and defence tags into static fields. The BattleDetail constructor uses
 * those tags to prefix player names, so they must be set before any detail is built. SetData
 * totals each side's losses, then GetData builds the attack block followed by the defence block in
 * one list, with a summary row leading a side that has several players. On barbarian maps,
 * attacker survivors come from battleSurvive and the defending side is built from its monsters.
 */
using nornera.proto;
using FairyGUI;
using config;
using data;

namespace UI.mail
{
    // 每个玩家的战损情况
    public class SoldierInfo
    {
        public string id;
        public int original;//原始数量
        public int wounded;//受伤数量
        public int survive;//剩余数量
        public int level;//野怪等级
        /// <summary>
        /// Kept separately so that summary rows can copy it into survive on barbarian maps.
        /// </summary>
        public int battleSurvive;//战斗中幸存数量

        public SoldierInfo(string _id, int _original, int _wounded, int _survive, int _level, int _battleSurvive = 0)
        {
            id = _id;
            original = _original;
            wounded = _wounded;
            survive = _survive;
            level = _level;
            battleSurvive = _battleSurvive;
        }
    }

    // 战报的玩家信息
    public class BattleDetail
    {
        public System.Collections.Generic.List<SoldierInfo> soldierList;
        public Type type;
        public int loseSoldier; // 该部分对敌人造成的损失
        public BPlayer player;
        /// <summary>
        /// Set to true only in the single-player case, where that one player's row stands for the
        /// whole side.
        /// </summary>
        public bool noAlly;

        // 该玩家的战损情况
        public BattleDetail(System.Collections.Generic.List<SoldierInfo> list, Type type, int loseSoldier, BPlayer player, bool attackSide)
        {
            soldierList = list;
            this.type = type;
            this.loseSoldier = loseSoldier;
            this.player = player;
            // The name is changed on the report's own player object. Names that already start with
            // a bracket are left alone, so building rows again from the same report does not add
            // the tag twice. An empty tag leaves the name unchanged.
            if (player != null && !player.name.StartsWith("[")){
                if (attackSide)
                {
                    player.name = BattleDetailInfoView.attackTag == string.Empty ? player.name : GameUtils.FormatStr("[{0}]{1}", BattleDetailInfoView.attackTag, player.name);
                }
                else 
                {
                    player.name = BattleDetailInfoView.defenceTag == string.Empty ? player.name : GameUtils.FormatStr("[{0}]{1}", BattleDetailInfoView.defenceTag, player.name);
                }
            }
            noAlly = false;
        }
    }

    public class BattleDetailInfoView : BaseView<UIBattleDetailInfo>
    {
        private BattleReport report;
        /// <summary>
        /// These statics are set from view parameters in BeforeData and read by the BattleDetail
        /// constructor.
        /// </summary>
        public static bool myAttak;
        public static string attackTag;
        public static string defenceTag;

        private System.Collections.Generic.List<BattleDetail> _detailList;

        public BattleDetailInfoView() { }

        // 初始化战报详情数据
        private void InitDataList(BSide attackSide, BSide deffenceSide)
        {
            if (attackSide != null && deffenceSide != null)
            {
                // Attack losses are later credited to the defence rows, and defence losses to the
                // attack rows.
                int attackLoseCount = 0;
                int attackTotalCount = 0;
                int defenceLoseCount = 0;
                int defenceTotalCount = 0;
                // On barbarian maps, attackers count losses against battleSurvive, and defenders
                // are monsters counted by number and survive.
                if (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN)
                {
                    attackSide.players.ForEach(x => x.playerSoldiers.ForEach(y =>
                    {
                        attackLoseCount += y.original - y.battleSurvive;
                        attackTotalCount += y.original;
                    }));
                    deffenceSide.monsters.ForEach(y =>
                    {

                        defenceLoseCount += y.number - y.survive;
                        defenceTotalCount += y.number;
                    });
                }
                else
                {
                    attackSide.players.ForEach(x => x.playerSoldiers.ForEach(y =>
                    {
                        attackLoseCount += y.original - y.survive;
                        attackTotalCount += y.original;
                    }));
                    deffenceSide.players.ForEach(x => x.playerSoldiers.ForEach(y =>
                    {
                        defenceLoseCount += y.original - y.survive;
                        defenceTotalCount += y.original;
                    }));
                }

                // The attack block is built first. The defence call receives the list size at that
                // moment as count, so it can insert its summary and leading player at the start of
                // its own block.
                GetData(attackSide, Type.ATTACK, _detailList.Count, defenceLoseCount, attackTotalCount);
                GetData(deffenceSide, Type.DEFFENCE, _detailList.Count, attackLoseCount, defenceTotalCount);
            }
        }

        private void GetData(BSide side, Type type, int count, int enemyLose, int totalSoldier)
        {
            // A side with a null player list adds no rows, and that check comes before the
            // barbarian defence case.
            if (side.players == null)
            {
                return;
            }

            // 如果攻击模式是野怪防守,则防守信息只用野怪数据
            if (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN && type == Type.DEFFENCE)
            {
                // Monsters form a single defence row with no player, and their wounded count is
                // given as 0.
                System.Collections.Generic.List<SoldierInfo> list = new System.Collections.Generic.List<SoldierInfo>();
                foreach (BMonster monster in side.monsters)
                {
                    SoldierInfo info = new SoldierInfo(monster.mid, monster.number, 0, monster.survive, monster.level);
                    list.Add(info);
                }
				BattleDetail detail = new BattleDetail(list, Type.DEFFENCE, enemyLose, null, false);
                detail.noAlly = false;
                _detailList.Add(detail);
                return;
            }

            // Each ally gets its own row. The same soldier ids are merged across allies in dict to
            // build the summary row.
            if (side.players.Count > 1)
            {
                System.Collections.Generic.Dictionary<string, SoldierInfo> dict = new System.Collections.Generic.Dictionary<string, SoldierInfo>();

                foreach (BPlayer p in side.players)
                {
                    int originCount = 0;
                    System.Collections.Generic.List<SoldierInfo> list = new System.Collections.Generic.List<SoldierInfo>();
                    foreach (BPlayerSoldier info in p.playerSoldiers)
                    {
                        SoldierInfo soldierInfo;
                        if (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN && type == Type.ATTACK)
                        {
                            soldierInfo =  new SoldierInfo(info.sid, info.original, info.wounded, info.battleSurvive, 0);
                        }
                        else
                        {
                            soldierInfo =  new SoldierInfo(info.sid, info.original, info.wounded, info.survive, 0);
                        }

                    
                        list.Add(soldierInfo);

                        originCount += info.original;

                        if (dict.ContainsKey(info.sid))
                        {
                            dict[info.sid].original += info.original;
                            dict[info.sid].wounded += info.wounded;
                            dict[info.sid].survive += info.survive;
                            dict[info.sid].battleSurvive += info.battleSurvive;
                        }
                        else
                        {
                            dict.Add(info.sid, new SoldierInfo(info.sid, info.original, info.wounded, info.survive, 0, info.battleSurvive));
                        }
                    }
                    
                    // 部队对敌人造成的损失 分配占比
                    float rate = originCount *1f/ totalSoldier;
                    // Each ally is credited with enemy losses in proportion to its share of the
                    // side's troops. For example, 300 of 1000 troops against 450 enemy losses
                    // gives 135.
                    int lose = UnityEngine.Mathf.RoundToInt(rate * enemyLose);

                    SortSoldier(list);

					// The report's own attacking or defending user is inserted at the start of the
					// block; other allies are appended after it.
					if ((report.attack != null && report.attack.user != null && p.uid == report.attack.user.uid)
						|| (report.defence != null && report.defence.user != null && p.uid == report.defence.user.uid))
                    {
                        _detailList.Insert(count, new BattleDetail(list, Type.NORMAL, lose, p, type == Type.ATTACK));
                    }
                    else
                    {
                        _detailList.Add(new BattleDetail(list, Type.NORMAL, lose, p, type == Type.ATTACK));
                    }
                }

                // The summary adds survive and battleSurvive separately, so for barbarian attacks
                // battleSurvive is copied over survive afterwards.
                if (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN && type == Type.ATTACK)
                {
                    foreach (SoldierInfo info in dict.Values)
                    {
                        info.survive = info.battleSurvive;
                    }
                }
                
                System.Collections.Generic.List<SoldierInfo> newList = new System.Collections.Generic.List<SoldierInfo>();
                newList.AddRange(dict.Values);
				SortSoldier (newList);

                // This row is inserted at count after the allies, so it ends up first in the
                // block, ahead of the report's own user.
                _detailList.Insert(count, new BattleDetail(newList, type, enemyLose, null, type == Type.ATTACK));
            }
            else if (side.players.Count > 0)
            {
                System.Collections.Generic.List<SoldierInfo> sList = new System.Collections.Generic.List<SoldierInfo>();
                // With one player, the side gets a single row that holds that player, using
                // battleSurvive for barbarian attacks.
                side.players[0].playerSoldiers.ForEach(x => { sList.Add(new SoldierInfo(x.sid, x.original, x.wounded, (report.mapType == BattleReport.MapType.MAP_TYPE_BARBARIAN && type == Type.ATTACK) ? x.battleSurvive : x.survive, 0)); });
                SortSoldier(sList);

                BattleDetail detail = new BattleDetail(sList, type, enemyLose, side.players[0], type == Type.ATTACK);
                detail.noAlly = true;

                _detailList.Add(detail);
            }
        }

        // 按照顺序排 SSS SS S A B C D
        private void SortSoldier(System.Collections.Generic.List<SoldierInfo> list)
        {
            // Sorts so that soldier types with more stars come first.
            list.Sort((SoldierInfo x, SoldierInfo y) =>
            {
                return Config.Inst.SoldierHash[y.id].Star - Config.Inst.SoldierHash[x.id].Star;
            });
        }

        protected override UIBattleDetailInfo InitUI()
        {
            return UIBattleDetailInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            report = new BattleReport();
            _detailList = new System.Collections.Generic.List<BattleDetail>();

            // This replaces the empty report created above. The tags must be read here, before
            // SetData builds any BattleDetail.
            report = ViewParam.GetObject("report") as BattleReport;
            myAttak = ViewParam.GetBool("myAttak");
            attackTag = ViewParam.GetString("attackTag");
            defenceTag = ViewParam.GetString("defenceTag");
        }

        protected override void SetData()
        {
            InitDataList(report.attack, report.defence);
            // 展示数据
            InitUIData();
        }

        private void InitUIData()
        {
            // Each list row draws the detail at the same index, so numItems is taken from
            // _detailList.
            UI.detailList.itemRenderer = (int index, GObject obj) =>
            {
                UIBattleDetailContent item = obj as UIBattleDetailContent;
                item.InitData(_detailList[index]);
            };
            UI.detailList.numItems = _detailList.Count;
        }
    }
}
