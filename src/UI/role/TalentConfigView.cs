/*
 * Lays out and lights the two talent trees ("develop" and "military") of one talent group.
 * BeforeData builds both trees once through _createTree. _createTree places each column's icons
 * evenly in its own container, draws horizontal stubs and merged vertical lines from each talent's
 * dependencies in the previous column, and stores icons and line groups in recordDic and the two
 * stub dictionaries. SetData reads the group's levels and switches "light" controllers on, for the
 * visible tree only. RefreshData switches every light off first, since SetData never turns any
 * off.
 */
using UI.components;
using UnityEngine;
using System;
using System.Collections.Generic;
using config;
using FairyGUI;
using nornera.proto;
namespace UI.role
{
    public class TalentConfigView : BaseView<UITalentConfig>
    {
        /// <summary>
        /// Talent group shown. It is read from the view parameter in BeforeData and replaced by the
        /// user's current group in SetData unless isPreset is set.
        /// </summary>
        private int group;
        /// <summary>
        /// True while the military tree is shown; selects which record SetData lights and which tab
        /// title is enlarged.
        /// </summary>
        private bool isMilitaryPage;
        private bool isPreset; //界面有两个状态, 默认打开天赋树页面, isPreset = true 表示为从预设页面点击设置按钮打开该页面， isPreset = false 表示从天赋按钮打开该页面
        /// <summary>
        /// Unspent points of the group, refreshed in InitUIData; the reset button compares it with
        /// the total to tell whether any point is spent.
        /// </summary>
        private int talentLeft;
        /// <summary>
        /// Talent id to learned level for the group; ids missing from it count as level 0 in
        /// SetData.
        /// </summary>
        private Dictionary<string, int> idLevelDic;

        /// <summary>
        /// Stub on the left of a dependent talent, keyed by that talent's id; lit once the talent
        /// is learned or no longer grayed. Holds entries of both trees.
        /// </summary>
        private Dictionary<string, UILineH> leftLineHDict;
        /// <summary>
        /// Stub leaving a dependency toward the next column, keyed by the dependency's id; lit once
        /// that talent has a level above 0. Holds entries of both trees.
        /// </summary>
        private Dictionary<string, UILineH> rightLineHDict;
        /// <summary>
        /// One Record per tree type, holding its icons and vertical line groups.
        /// </summary>
        private Dictionary<string, Record> recordDic;

        /// <summary>
        /// With these values the vertical lines and connectors sit at x = -80 / 2 = -40 relative to
        /// a column, right stubs start at -(80 + 14) = -94, and every stub is 80 / 2 + 14 = 54
        /// wide, or 44 when shortened by lineThick.
        /// </summary>
        private Vector2 itemSize = new Vector2(164, 134); //天赋icon的宽高
        private float lineGap = 80; //节点之间的空白区域
        private float itemOffset = 14; //icon和空白区域的间距
        private float iconCenter = 55; //icom的中心到 cell顶端的距离
        private float lineThick = 10; //横线和竖向的粗细

        public TalentConfigView() { }

        protected override UITalentConfig InitUI()
        {
            return UITalentConfig.CreateInstance();
        }

        /// <summary>
        /// Treats both spans as closed ranges, so they merge when they overlap or merely touch:
        /// [10, 50] and [50, 90] give [10, 90], while [10, 40] and [50, 90] return false with a
        /// default line.
        /// </summary>
        private bool _lineMerge(VerticleLine line1, VerticleLine line2, out VerticleLine mergedLine)
        {
            if (line1.end < line2.start || line1.start > line2.end) 
            {
                mergedLine = new VerticleLine();
                return false;
            }
            mergedLine = new VerticleLine()
            {
                start = Mathf.Min(line1.start, line2.start),
                end = Mathf.Max(line1.end, line2.end),
            };
            return true;
        }
        /// <summary>
        /// Sorts the input list in place by start, then folds each span into the last kept one when
        /// _lineMerge accepts it, else keeps it as a new span, so no two results overlap. Example:
        /// [0, 30], [20, 60], [80, 90] become [0, 60], [80, 90]. An empty input gives an empty
        /// list.
        /// </summary>
        private List<VerticleLine> _mergeAllVerticleLines(List<VerticleLine> lines)
        {
            List<VerticleLine> verticleLines = new List<VerticleLine>();
            if (lines.Count > 0) 
            {
                lines.Sort(delegate(VerticleLine line1, VerticleLine line2) {
                    return line1.start.CompareTo(line2.start);
                });
                verticleLines.Add(lines[0]);
                for (var i = 1; i < lines.Count; i++) 
                {
                    VerticleLine mergedLine;
                    if (_lineMerge(verticleLines[verticleLines.Count - 1], lines[i], out mergedLine))
                    {
                        verticleLines[verticleLines.Count - 1] = mergedLine;
                    }
                    else {
                        verticleLines.Add(lines[i]);
                    }
                }
            }
            return verticleLines;
        }
        /// <summary>
        /// Linear search by id. With no match it returns the default struct, whose talentId is
        /// null, which callers test with IsNullOrEmpty.
        /// </summary>
        private TalentItemPos _findTalentItemPos(string techId,  List<TalentItemPos> talentItemPoses)
        {
            foreach(var itemPos in talentItemPoses) 
            {
                if (techId == itemPos.talentId) {
                    return itemPos;
                }
            }
            return new TalentItemPos();
        }
        /// <summary>
        /// Matches by y within float.Epsilon. The y values looked up here are the same stored
        /// floats that were placed in the lists, so exact rows are found; no match gives the
        /// default struct.
        /// </summary>
        private TalentItemPos _findTalentItemPos(float y, List<TalentItemPos> talentItemPoses)
        {
            foreach (var itemPos in talentItemPoses)
            {
                if (Math.Abs(y - itemPos.y) < float.Epsilon)
                {
                    return itemPos;
                }
            }
            return new TalentItemPos();
        }
        /// <summary>
        /// Builds one tree. Each array from GetTalentTidsByType becomes a column container added to
        /// tempList, and every column after the first is wired to the one before it through
        /// lastTreeLinePos. The icons go to itemList, and each merged vertical line with its
        /// connectors goes to conditionList; both end up in recordDic[type].
        /// </summary>
        private void _createTree(string type, GList tempList)
        {
            var itemList = new List<UITalentItem>();
            var conditionList = new List<LineVCondition>();
            List<string[]> tidsList = RoleCommon.Inst.GetTalentTidsByType(type);
            var lastTreeLinePos = new List<TalentItemPos>();//每一个天赋树最后一列的节点的y值列表
            foreach (string[] tids in tidsList)
            {//每一个天赋树channel
                // Each column has its own container, as wide as one icon and as tall as the list;
                // all y values below are relative to its top.
                var container = new GComponent()
                {
                    size = new Vector2(itemSize.x, tempList.height),
                };
                
                // Spreads the slots evenly: n icons leave n + 1 equal gaps. Example: height 800
                // and 3 slots give (800 - 3 * 134) / 4 = 99.5, so icons sit at y = 99.5, 333 and
                // 566.5.
                var cellHeight = (container.height - tids.Length * itemSize.y) / (tids.Length + 1);
                var lastItemY = cellHeight;
                var talentItemPoses = new List<TalentItemPos>(); //每一个天赋树newchannel最后节点y位置
                var verticleLines = new List<VerticleLine>();
                var incommingLineHPosSet = new HashSet<float>(); //表示有来自左侧的连接横线的位置
                // Rows of this column whose talent has a dependency; each gets a left stub.
                var midLineHPosSet = new HashSet<float>();
                var outgoingLineHPosSet = new HashSet<float>(); //表示有内部的横线（连通竖线和左侧线）穿过的位置
                var preTalents = new List<string>();//当前talentId influenced by 天赋中的所有id列表.
                foreach (string tid in tids)
                {
                    // A "0" slot draws no icon but still takes its place, because lastItemY
                    // advances below regardless.
                    if (tid != "0")
                    {
                        var talent = UITalentItem.CreateInstance();
                        talent.y = lastItemY;
                        talent.InitData(tid, true);
                        container.AddChild(talent);
                        itemList.Add(talent);

                        // Records this column's rows so the next column can find its dependencies'
                        // y values.
                        talentItemPoses.Add(new TalentItemPos(){ talentId = tid, y = lastItemY});
                    }
                    
                    // The first column has no previous column, so it gets no lines.
                    if (lastTreeLinePos.Count > 0) {
                        string preId = config.Config.Inst.TalentHash[tid].DependTalent;
                        if (!string.IsNullOrEmpty(preId))
                        {
                            // DependTalent may list several ids separated by commas; each is added
                            // to preTalents even if it is not found in the previous column.
                            var preIds = preId.Split(new char[] { ',' });
                            foreach (var prepreTalentId in preIds) {
                                preTalents.Add(prepreTalentId);
                                var talentItem = _findTalentItemPos(prepreTalentId, lastTreeLinePos);
                                if (!string.IsNullOrEmpty(talentItem.talentId)) {
                                    // A found dependency gets a right stub at its own row.
                                    incommingLineHPosSet.Add(talentItem.y);
                                    // A dependency on the same row needs no vertical segment; its
                                    // two stubs join in a straight line.
                                    if (Math.Abs(talentItem.y - lastItemY) > float.Epsilon)
                                    {
                                        verticleLines.Add(new VerticleLine()
                                        {
                                            start = Mathf.Min(talentItem.y, lastItemY),
                                            end = Mathf.Max(talentItem.y, lastItemY)
                                        });
                                    }
                                }
                            }
                            // The dependent row gets a left stub whenever DependTalent is
                            // non-empty, even when no listed id was found in the previous column.
                            midLineHPosSet.Add(lastItemY);
                            outgoingLineHPosSet.Add(lastItemY);
                        }
                    }

                    lastItemY += (cellHeight + itemSize.y);
                }
                tempList.AddChild(container);

                var mergedVerticleLines = _mergeAllVerticleLines(verticleLines);         
                // Keeps only rows that both receive a dependency stub and hold a dependent talent;
                // on those rows both stubs are drawn full length and meet at the vertical line.
                outgoingLineHPosSet.IntersectWith(incommingLineHPosSet);
                //create right line
                foreach (var y in incommingLineHPosSet)
                {//显示两侧横线时结束位置修正
                     var lineH = _drawHorizonLine(container, -(lineGap + itemOffset), y, outgoingLineHPosSet.Contains(y));
                     // The stub is keyed by the previous-column talent at that row, found by its
                     // y.
                     var talentItemPos = _findTalentItemPos(y, lastTreeLinePos);
                     rightLineHDict[talentItemPos.talentId] = lineH;
                }
                //create left
                foreach (var y in midLineHPosSet)
                {
                    var isFull = outgoingLineHPosSet.Contains(y);
                    // Shortened left stubs start lineThick right of the vertical line at -40, so
                    // they begin at -30 and, being 44 wide, still end at 14 like full ones.
                    var x = isFull ? 0 : lineThick;
                    var lineH = _drawHorizonLine(container, -lineGap / 2 + x, y, isFull);
                    var talentItemPos = _findTalentItemPos(y, talentItemPoses);
                    leftLineHDict[talentItemPos.talentId] = lineH;
                }
                //create verticle lines
                foreach (var lineV in mergedVerticleLines)
                {
                    var verticalLine = UILineV.CreateInstance();
                    // Starts lineThick below the upper row's icon centre and is scaled to end
                    // lineThick above the lower one, leaving room for connector pieces. Example:
                    // span 99.5 to 333 gives y = 99.5 + 55 + 10 = 164.5 and a drawn length of
                    // 233.5 - 20 = 213.5.
                    verticalLine.position = new Vector2(-lineGap / 2, lineV.start + iconCenter + lineThick);
                    verticalLine.scaleY = (lineV.end - lineV.start - lineThick * 2) / verticalLine.height;
                    container.AddChild(verticalLine);

                    // Picks the dependency that lights this segment. It is any previous-column row
                    // at or between the segment's ends whose id is in preTalents. When several
                    // qualify the last in lastTreeLinePos order wins; none leaves it empty.
                    var endPreTalentId = string.Empty;
                    foreach(var talentItemPos in lastTreeLinePos)
                    {
                        if (Math.Abs(talentItemPos.y - lineV.start) < float.Epsilon || Math.Abs(talentItemPos.y - lineV.end) < float.Epsilon)
                        {
                            if (preTalents.Contains(talentItemPos.talentId))
                            {
                                endPreTalentId = talentItemPos.talentId;
                            }
                        }
                        else if (talentItemPos.y > lineV.start && talentItemPos.y < lineV.end && preTalents.Contains(talentItemPos.talentId))
                        {
                            endPreTalentId = talentItemPos.talentId;
                        }
                    }

                    // Connectors drawn on this segment, collected so SetData can light them
                    // together with it.
                    var lineCrosses = new List<GComponent>();
                    // Straight-through rows get a T piece at either end (nudged 8 down at the top,
                    // 8 up at the bottom) or a cross inside the span; rows outside the span get no
                    // piece.
                    foreach (var targetY in outgoingLineHPosSet)
                    {
                        GComponent lineCross = null;
                        float offsetY = 0;
                        if (Math.Abs(targetY - lineV.start) < float.Epsilon)
                        {
                            lineCross = UIConnectVDown.CreateInstance();
                            offsetY = 8;
                        }
                        else if (Math.Abs(targetY - lineV.end) < float.Epsilon)
                        {
                            lineCross = UIConnectVUp.CreateInstance();
                            offsetY = -8;
                        }
                        else if (targetY > lineV.start && targetY < lineV.end)
                        {
                            lineCross = UIConnectCross.CreateInstance();
                        }
                        if (lineCross != null)
                        {
                            _drawCross(lineCross, container, targetY + offsetY);
                            lineCrosses.Add(lineCross);
                        }
                        // Dropping the row from both stub sets keeps the loops below, and those of
                        // later segments, from drawing a corner over the straight-through piece.
                        incommingLineHPosSet.Remove(targetY);
                        midLineHPosSet.Remove(targetY);
                    }
                    // Rows that only receive a dependency get a corner at the top or bottom end or
                    // a side junction inside. Each piece is turned to the left by its "direction"
                    // controller when it has one.
                    foreach (var targetY in incommingLineHPosSet)
                    {
                        GComponent lineCross = null;
                        float offsetY = 0;
                        if (Math.Abs(targetY - lineV.start) < float.Epsilon)
                        {
                            lineCross = UICornerDown.CreateInstance();
                            offsetY = 0;
                        }
                        else if(Math.Abs(targetY - lineV.end) < float.Epsilon)
                        {
                            lineCross = UICornerUp.CreateInstance();
                            offsetY = 0;
                        }
                        else if (targetY > lineV.start && targetY < lineV.end)
                        {
                            lineCross = UIConnectH.CreateInstance();
                        }
                        if (lineCross != null)
                        {
                            var direction = lineCross.GetController("direction");
                            if (direction != null) {
                                direction.selectedPage = "left";
                            }
                            _drawCross(lineCross, container, targetY + offsetY);
                            lineCrosses.Add(lineCross);
                        }
                    }
                    // Rows that only hold a dependent get the same pieces, turned to the right
                    // toward the dependent's stub.
                    foreach (var targetY in midLineHPosSet)
                    {
                        GComponent lineCross = null;
                        float offsetY = 0;
                        if (Math.Abs(targetY - lineV.start) < float.Epsilon)
                        {
                            lineCross = UICornerDown.CreateInstance();
                            offsetY = 0;
                        }
                        else if (Math.Abs(targetY - lineV.end) < float.Epsilon)
                        {
                            lineCross = UICornerUp.CreateInstance();
                            offsetY = 0;
                        }
                        else if (targetY > lineV.start && targetY < lineV.end)
                        {
                            lineCross = UIConnectH.CreateInstance();
                        }
                        if (lineCross != null)
                        {
                            var direction = lineCross.GetController("direction");
                            if (direction != null)
                            {
                                direction.selectedPage = "right";
                            }
                            _drawCross(lineCross, container, targetY + offsetY);
                            lineCrosses.Add(lineCross);
                        }
                    }
                    // One condition per merged segment; SetData lights the segment and all its
                    // connectors together when preIds is a lit dependency.
                    conditionList.Add(
                        new LineVCondition()
                        {
                            lineV = verticalLine,
                            preIds = endPreTalentId,
                            connects = lineCrosses
                        });
                }
                // This column becomes the previous column for the next one.
                lastTreeLinePos = talentItemPoses;
            }

            Record record = new Record();
            record.itemList = itemList;
            record.conditionList = conditionList;
            recordDic[type] = record;
        }
        /// <summary>
        /// Draws a stub at the row's icon centre, scaling the asset to 54 wide when both is true or
        /// 44 otherwise, and floors y to a whole pixel.
        /// </summary>
        private UILineH _drawHorizonLine(GComponent container, float x, float y, bool both)
        {
            var left = both ? 0: lineThick;
            UILineH line = UILineH.CreateInstance();
            line.position = new Vector2(x, y + iconCenter);
            line.scaleX = (itemOffset + lineGap / 2 - left) / line.width;
            line.y = Mathf.Floor(line.y);
            container.AddChild(line);
            return line;
        }
        /// <summary>
        /// Places a connector on the vertical line's x at the row's icon centre plus the offset,
        /// floored to a whole pixel.
        /// </summary>
        private void _drawCross(GComponent cross, GComponent container, float y)
        {
            cross.position = new Vector2(-lineGap / 2, y + iconCenter);
            cross.y = Mathf.Floor(cross.y);
            container.AddChild(cross);
        }
        
        /// <summary>
        /// Resets all per-open state and then builds both trees; the dictionaries must exist before
        /// _createTree fills them.
        /// </summary>
        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.homeButton, "click_tab", false);
            MusicUtils.SetButtonSound(UI.warButton, "click_tab", false);

            recordDic = new Dictionary<string, Record>();
            leftLineHDict = new Dictionary<string, UILineH>();
            rightLineHDict = new Dictionary<string, UILineH>();

            idLevelDic = new Dictionary<string, int>();
            talentLeft = 0;
            isMilitaryPage = false;
            group = ViewParam.GetInt("group");
            isPreset = ViewParam.GetBool("isPreset");
            // From the talent button with presets unlocked, both preset controls show. From the
            // preset page only the button is hidden. Otherwise both are hidden and the list is
            // centred.
            if (!isPreset && RoleCommon.Inst.CanShowPreBurron(Config.Inst.TechnologyIds.TalentMemoryId)) {
                UI.PresetState.selectedPage = "ShowAll";
            }
            else if(isPreset){
                UI.PresetState.selectedPage = "HideButton";
            }
            else {
                UI.PresetState.selectedPage = "HideAll";
                UI.listPosState.SetSelectedPage("center");
            }
            _tabTitleFontSize();

            _createTree("develop", UI.developList);
            _createTree("military", UI.militaryList);
        }
        /// <summary>
        /// SetData only switches lights on, so this first turns every stub, segment and connector
        /// of both trees off, then relights from current data.
        /// </summary>
        public void RefreshData()
        {
            foreach (var line in rightLineHDict.Values)
            {
                line.light.selectedPage = "off";
            }
            foreach (var line in leftLineHDict.Values)
            {
                line.light.selectedPage = "off";
            }
            foreach (var record in recordDic.Values)
            {
                foreach (var condition in record.conditionList)
                {
                    condition.lineV.light.selectedPage = "off";
                    foreach (var com in condition.connects)
                    {
                        var controller = com.GetController("light");
                        if (controller != null)
                        {
                            controller.selectedPage = "off";
                        }
                    }
                }
            }
            SetData();
        }
        /// <summary>
        /// Shows the group name from its TalentMemory, or the plan label followed by the group
        /// number when none is saved. It then shows the unspent points and the points spent in each
        /// category.
        /// </summary>
        private void InitUIData() 
        {
            if (!isPreset)
            {
                group = data.Data.Inst.User.currentTalentGroup;
                var memory = GetTalentMemoryByGroup(group);
                if (memory != null)
                {
                    UIUitls.Set(UI.talentGroupName, memory.name);
                }
                else
                {
                    UIUitls.Set(UI.talentGroupName, LocaleText(LocaleKey.Common_plan) + group);
                }
            }
            else 
            {
                var memory = GetTalentMemoryByGroup(group);
                if (memory != null)
                {
                    UIUitls.Set(UI.talentGroupName, memory.name);
                }
                else
                {
                    UIUitls.Set(UI.talentGroupName, LocaleText(LocaleKey.Common_plan) + group);
                }
            }
            
            talentLeft = RoleCommon.Inst.TalentPointLeft(group);
            UIUitls.Set(UI.talentPointsLeftTxt, talentLeft);
            UIUitls.Set(UI.homeButton.count, GameUtils.FormatStr("( {0} )", RoleCommon.Inst.TalentUsedCatagory("develop", group)));
            UIUitls.Set(UI.warButton.count, GameUtils.FormatStr("( {0} )", RoleCommon.Inst.TalentUsedCatagory("military", group)));
        }
        /// <summary>
        /// Relights without clearing first; TalentDetailView calls it whenever its point count is
        /// assigned.
        /// </summary>
        public void RefreshUI() { 
            SetData();
        }
        /// <summary>
        /// First memory whose talentGroup matches, or null.
        /// </summary>
        private TalentMemory GetTalentMemoryByGroup(int group)
        {
            foreach (TalentMemory memory in data.Data.Inst.TalentMemorys)
            {
                if (memory.talentGroup == group) {
                    return memory;
                }
            }
            return null;
        }
        /// <summary>
        /// Lights only the tree chosen by isMilitaryPage. Each icon gets its level, 0 when absent
        /// from idLevelDic. Every icon left ungrayed after InitUI adds its DependTalent string to
        /// preTalentSet, which then decides which vertical segments light.
        /// </summary>
        protected override void SetData()
        {
            if (!isPreset) 
            { 
                group = data.Data.Inst.User.currentTalentGroup;
            }
            idLevelDic = RoleCommon.Inst.GetTalentLevelDicByTid(group);
            InitUIData();

            var current = isMilitaryPage ? "military" : "develop";
            var record = recordDic[current];
            var preTalentSet = new HashSet<string>();
            foreach (var talent in record.itemList)
            {
                var level = 0;
                if (talent != null) 
                {
                    idLevelDic.TryGetValue(talent.tid, out level);
                }
                
                talent.InitUI(level, group);
                if (talent.grayed == false)
                {
                    var dependTalent = config.Config.Inst.TalentHash[talent.tid].DependTalent;
                    if (!string.IsNullOrEmpty(dependTalent)) {
                        preTalentSet.Add(dependTalent);
                    }
                }
                // A learned talent lights the stub leaving it toward the next column and its own
                // incoming stub.
                if (level > 0)
                {
                    UILineH lineH;
                    if (rightLineHDict.TryGetValue(talent.tid, out lineH))
                    {
                        lineH.light.selectedPage = "on";
                    }
                    if (leftLineHDict.TryGetValue(talent.tid, out lineH))
                    {
                        lineH.light.selectedPage = "on";
                    }
                }
                else 
                {//level == 0
                    // An unlearned but ungrayed talent lights only its incoming stub.
                    UILineH lineH;
                    if (!talent.grayed && leftLineHDict.TryGetValue(talent.tid, out lineH)) {
                        lineH.light.selectedPage = "on";
                    }
                }
            }

            foreach (var condition in record.conditionList)
            {
                // Compares the whole DependTalent string with the single id chosen for the segment
                // in _createTree.
                if (preTalentSet.Contains(condition.preIds))
                {
                    condition.lineV.light.selectedPage = "on";
                    foreach (var com in condition.connects)
                    {
                        var controller = com.GetController("light");
                        if (controller != null)
                        {
                            controller.selectedPage = "on";
                        }
                    }
                }
            }
        }
        private void _tabTitleFontSize()
        {
            // The active tab's title is 24 and the other 22.
            UI.homeButton.titleFontSize = isMilitaryPage ? 22 : 24;
            UI.warButton.titleFontSize = isMilitaryPage ? 24 : 22;
        }
        protected override void Handle()
        {
            UI.presetTalentButton.onClick.Set(() =>
            {
                UIManager.OpenFull<TalentPresetView>(null);
            });
            // Scrolls the tree about to be shown back to its first column before flipping
            // isMilitaryPage, then relights for the new tree.
            UI.TalentCategory.onChanged.Set(() =>
            {
                if (isMilitaryPage)
                {
                    UI.developList.ScrollToView(0);
                }
                else {
                    UI.militaryList.ScrollToView(0);
                }
                isMilitaryPage = !isMilitaryPage;
                _tabTitleFontSize();
                SetData();
            });
            UI.resetButton.onClick.Set(() =>
            {
                // With all points still unspent there is nothing to reset, so only a tip is shown.
                if (RoleCommon.Inst.TalentPointAll() == talentLeft)
                {
                    Tips(MessageKey.TalentConfig_reseted, GameTips.TIPSICON.ALERT);
                    return;
                }
                Params param = new Params();
                param["talentGroup"] = group;
                SendCommand(CommandType.RESET_TALENT_POINT, param);
            });
        }

        // tutorial
        public override GObject ObjectForGuide(string id)
        {
            // Guide ids may carry a "->" suffix; only the part before it is used as the talent id.
            // Only the develop tree is searched, and null is returned after logging when nothing
            // matches.
            var split = System.Text.RegularExpressions.Regex.Split(id, "->", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string guideId = split[0];
            for (int i = 0; i < recordDic["develop"].itemList.Count; i++)
            {
                UITalentItem item = recordDic["develop"].itemList[i];
                if (item.tid == guideId)
                {
                    return item;
                }
            }
            LogUtils.D("=========> not find item in TalentConfigView");
            return null;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TALENTS, DataType.TALENT_MEMORYS, DataType.USER };
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Lighting group for one vertical segment: preIds is the dependency id that lights it, and
        /// connects holds the pieces drawn on it.
        /// </summary>
        private struct LineVCondition
        {
            public UILineV lineV;
            public string preIds;
            public List<GComponent> connects;
        }
        /// <summary>
        /// Row of one icon in its column; the default value, with a null talentId, means not found.
        /// </summary>
        private struct TalentItemPos {
            public string talentId;
            public float y;
        }
        /// <summary>
        /// Span of row y values, with start not above end.
        /// </summary>
        private struct VerticleLine
        {
            public float start;
            public float end;
        }
        /// <summary>
        /// Icons and vertical line groups of one tree.
        /// </summary>
        private class Record
        {
            public List<UITalentItem> itemList;
            public List<LineVCondition> conditionList;
        }
    }
}
