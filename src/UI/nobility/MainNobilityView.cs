/*
 * Nobility rank screen: it draws the chain of ranks as a snake of linked nodes, shows details for
 * the selected rank and lists what the next rank requires. BeforeData follows NextNobility from
 * the configured initial rank into the static nidList and collects pack ids; InitListUI then lays
 * the nodes out in five rows and records each one in nobilityDic. SetData and DataChange refresh
 * every node, and InitNobilityFlag routes the selected rank to RefreshRequreList. That method
 * shows buffs for an owned rank, requirements for the user's next rank, or a locked state
 * otherwise. The requirement rows fold into canUpgrade, which enables the upgrade button. The
 * upgrade and tip effects are spine objects instantiated from the same resource.
 */
using config;
using nornera.proto;
using data;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using System;
using UI.components;
using UnityEngine;
using UI.role;
using FairyGUI;


namespace UI.nobility
{
    public class MainNobilityView : BaseView<UIMainNobility>
    {
        /// <summary>
        /// Horizontal gap between neighbouring nodes in a row, also used to work out each row's
        /// centred width.
        /// </summary>
        private int lineGap = 38;
        /// <summary>
        /// Reset to true before the requirement rows render. Each row can only turn it false, so
        /// one unmet row disables the upgrade button.
        /// </summary>
        private bool canUpgrade;
        /// <summary>
        /// Rank ids in chain order, starting from the initial rank. List position stands for rank
        /// order when the selected, current and next ranks are compared. Being static, it is shared
        /// by every instance.
        /// </summary>
        public static List<string> nidList;
        /// <summary>
        /// Maps each rank id to its row, x position and node. Other methods index it for every id
        /// in nidList, so InitListUI must have placed them all.
        /// </summary>
        private new Dictionary<string, NobilityInfo> nobilityDic;
        /// <summary>
        /// Requirement rows: a power row first, then one row per upgrade config entry.
        /// </summary>
        private List<RequieInfo> requireList;
        /// <summary>
        /// Pack ids in chain order; the first position of a pack, plus one, is shown as its level.
        /// </summary>
        private List<string> nobilityPackList;
        private GameObject upgradeSpine;
        private GameObject upgradeSpineStatic;
        private string _nextNid;
        /// <summary>
        /// Setting a new non-empty value rebuilds the rows: first the target rank's power
        /// requirement, then the config entries tagged with their config index. Empty values are
        /// ignored.
        /// </summary>
        private string NextNid
        {
            get { return _nextNid; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    if (_nextNid != value)
                    {
                        _nextNid = value;
                        List<NobilityUpgrade> array = Config.Inst.NobilityUpgradeHashList[_nextNid].Array;
                        requireList.Clear();
                        requireList.Add(new RequieInfo(_nextNid));
                        int i = 0;
                        foreach (var item in array)
                        {
                            requireList.Add(new RequieInfo(item, i));
                            i++;
                        }
                    }
                    // The sort runs on every non-empty set with more than five rows, even when the
                    // value is unchanged. Because enough reads live data, a re-set reorders rows
                    // to current holdings. Power stays first, unmet rows come before met ones, and
                    // ties keep config order. For example, power, A met, B unmet, C met, D unmet,
                    // E met becomes power, B, D, A, C, E.
                    if (requireList.Count > 5)
                    {
                        requireList.Sort((x, y) =>
                        {
                            if (x.type == "power")
                            {
                                return -1;
                            }
                            if (y.type == "power")
                            {
                                return 1;
                            }
                            if (x.enough == y.enough)
                            {
                                return x.index.CompareTo(y.index);
                            }
                            else
                            {
                                if (x.enough)
                                {
                                    return 1;
                                }
                                else
                                {
                                    return -1;
                                }
                            }
                        });
                    }
                }
            }
        }
        protected override UIMainNobility InitUI()
        {
            return UIMainNobility.CreateInstance();
        }

        protected override void BeforeData()
        {
            nobilityPackList = new List<string>();
            requireList = new List<RequieInfo>();
            UI.currentNobilityItem.touchable = false;
            UI.backImg.icon = UIUitls.LoadJpg("back_quality");
            nobilityDic = new Dictionary<string, NobilityInfo>();
            canUpgrade = true;
            nidList = new List<string>();
            string nid = Config.Inst.Constants.InitNobility;
            // The walk stops at a rank whose NextNobility is empty, which makes the last rank in
            // nidList the end of the chain.
            while (!string.IsNullOrEmpty(nid))
            {
                nidList.Add(nid);
                Nobility nobility = Config.Inst.NobilityHash[nid];
                if (!string.IsNullOrEmpty(Config.Inst.NobilityHash[nid].NobilityPack))
                {
                    nobilityPackList.Add(Config.Inst.NobilityHash[nid].NobilityPack);
                }
                // Cleared first so the loop also ends when the config lookup returns null.
                nid = string.Empty;
                if (nobility != null)
                {
                    nid = nobility.NextNobility;
                }
            }
            InitListUI();
        }

        /// <summary>
        /// Builds five rows, each a 660 by 138 holder. Row i holds up to n+1 nodes, where n is i
        /// except for row 4, which also uses 3, giving up to 1, 2, 3, 4 and 4 nodes. Nodes are
        /// taken from the end of nidList backwards, so the highest rank sits in row 0. Even rows
        /// run left to right and odd rows right to left, which gives the snake shape.
        /// </summary>
        private void InitListUI()
        {
            float holderLength = 0;
            float point = 0;
            int num = 0;
            int n = 1;
            for (int i = 0; i < 5; i++)
            {
                int index = nidList.Count - num;
                int count = -1;
                n = i;
                if (i == 4)
                {
                    n = 3;
                }
                GComponent componentHolder = new GComponent();
                componentHolder.SetSize(660, 138);
                componentHolder.childrenRenderOrder = ChildrenRenderOrder.Descent;
                // num counts how many ids earlier rows consumed, so each row starts right below
                // them, and the j >= 0 check ends short chains early.
                for (int j = index - 1; j >= index - n - 1 && j >= 0; j--)
                {
                    num++;
                    count++;
                    UINobilityItem nobilitySign = UINobilityItem.CreateInstance();
                    componentHolder.AddChild(nobilitySign);
                    // Width assumes a full row of n+1 nodes. With a node width of 100 and n of 1,
                    // the width is 38 + 200 = 238 and the start point is 330 - 119 = 211. In odd
                    // row 1, the first node goes to 211 + 238 - 100 = 349 and the second to 211.
                    holderLength = lineGap * n + nobilitySign.width * (n + 1);
                    point = componentHolder.width * 0.5f - holderLength * 0.5f;
                    if (i % 2 == 0)
                    {
                        nobilitySign.x = point + nobilitySign.width * count + lineGap * count;
                        nobilitySign.y = 0;
                    }
                    else
                    {
                        nobilitySign.x = point + holderLength - nobilitySign.width * (count + 1) - lineGap * count;
                        nobilitySign.y = 0;
                    }
                    // Dictionary.Add throws if a rank id appears twice in the chain.
                    nobilityDic.Add(nidList[j], new NobilityInfo(i, nobilitySign.x, nobilitySign));
                    Nobility nobility = Config.Inst.NobilityHash[nidList[j]];
                    if (!string.IsNullOrEmpty(nobility.NextNobility))
                    {
                        nobilitySign.lineState.SetSelectedPage("show");
                        NobilityInfo nobilityInfo = null;
                        // Ids are placed from last to first, so the next rank is already in the
                        // dictionary when this node is drawn. A next rank in the same row gets a
                        // horizontal arrow; otherwise the angle is -60 toward the right, -120
                        // toward the left, or -90 when it sits straight above.
                        if (nobilityDic.TryGetValue(nobility.NextNobility, out nobilityInfo))
                        {
                            if (nobilityInfo.line == i)
                            {
                                nobilitySign.upgradeLine.rotation = nobilityInfo.x > nobilitySign.x ? 0 : 180;
                            }
                            else if (nobilityInfo.x > nobilitySign.x)
                            {
                                nobilitySign.upgradeLine.rotation = - 60;
                            }
                            else if (nobilityInfo.x < nobilitySign.x)
                            {
                                nobilitySign.upgradeLine.rotation = - 120;
                            }
                            else
                            {
                                nobilitySign.upgradeLine.rotation = - 90;
                            }

                            if (nobilityInfo.x > nobilitySign.x)
                            {
                                nobilitySign.upgradeLine.showState.SetSelectedPage("leftToRight");
                            }
                            else
                            {
                                nobilitySign.upgradeLine.showState.SetSelectedPage("rightToLeft");
                            }
                        }
                    }
                }
                UI.nobilityList.AddChild(componentHolder);
            }
        }

        public void UpgradeCallBack()
        {
            InitUIData();
            CheckUpgradeTip();
        }

        protected override void SetData()
        {
            InitUIData();
        }

        private void DataChange()
        {
            foreach (string nid in nidList)
            {
                // Refreshes every node but keeps the current selection; it also recomputes the tip
                // and redraws the requirement rows with live amounts.
                nobilityDic[nid].nobility.InitData(nid, true);
            }
            CheckUpgradeTip();
            InitResRequireList();
        }

        private void InitUIData()
        {
            foreach (string nid in nidList)
            {
                nobilityDic[nid].nobility.InitData(nid, true);
            }
            // On first load no node is selected yet, so the user's own rank is shown; after that,
            // the player's chosen rank is kept.
            if (string.IsNullOrEmpty(UI.currentNobilityItem.nid))
            {
                InitNobilityFlag(data.Data.Inst.User.nobility);
            }
            else
            {
                InitNobilityFlag(UI.currentNobilityItem.nid);
            }
        }

        private void InitNobilityFlag(string nid, bool clickRefresh = false)
        {
            UIUitls.Set(UI.nobilityName, Config.Inst.NobilityHash[nid].Name);
            UI.currentNobilityItem.InitData(nid);
            // This does not clear other nodes; OnclickCallBack clears them first.
            nobilityDic[nid].nobility.State.selectedPage = "Selecte";
            RefreshRequreList(nid, clickRefresh);
        }

        /// <summary>
        /// Fills a buff list for a rank. Row 0 is the march number and row 1 is the pack level when
        /// the rank has a pack; the remaining rows are buff entries, shifted by the offset of 2 or
        /// 1. A rank with a pack and 3 buffs gets 5 rows, and row 4 reads buffList[2].
        /// </summary>
        public void InitBuffList(string nid, GList list)
        {
            List<NobilityBuff> buffList = new List<NobilityBuff>();
            if (!string.IsNullOrEmpty(nid) && Config.Inst.NobilityBuffHashList.Contains(nid))
            {
                buffList = Config.Inst.NobilityBuffHashList[nid].Array;
            }
            int offset = 0;
            if (!string.IsNullOrEmpty(Config.Inst.NobilityHash[nid].NobilityPack))
            {
                offset = 2;
            }
            else
            {
                offset = 1;
            }
            list.itemRenderer = delegate (int index, GObject obj)
            {
                UINobilityBuffItem item = obj as UINobilityBuffItem;
                if(index == 0)
                {
                    item.wordState.SetSelectedPage("armor");
                    int armorValue = Config.Inst.NobilityHash[nid].MarchNumber;
                    UIUitls.Set(item.buffValueTxt, armorValue);
                }
                else if (index == 1 && !string.IsNullOrEmpty(Config.Inst.NobilityHash[nid].NobilityPack))
                {
                    // The level comes from the pack's first position in chain order, so the third
                    // pack collected shows as Lv.3.
                    UIUitls.Set(item.buffValueTxt, GameUtils.FormatStr("Lv.{0}", nobilityPackList.IndexOf(Config.Inst.NobilityHash[nid].NobilityPack) + 1));
                }
                else
                {
                    item.wordState.SetSelectedPage("buff");
                    int j = index - offset;
                    config.UserBuff buff = Config.Inst.UserBuffHash[buffList[j].Buff];
                    UIUitls.Set(item.buffNameTxt, buff.Title);
                    UIUitls.Set(item.buffValueTxt, RoleCommon.Inst.Value(buff.Type, buffList[j].BuffValue));
                }
            };
            list.numItems = buffList.Count + offset;
            list.ResizeToFit(list.numItems);
            list.EnsureBoundsCorrect();
        }

        /// <summary>
        /// Works out whether upgrading is possible, starting over from true. With no next rank, or
        /// no upgrade config for it, the list is emptied and canUpgrade stays true. Otherwise each
        /// rendered row checks its own amount through CanUpgradeFlag.
        /// </summary>
        private void InitResRequireList()
        {
            canUpgrade = true;
            if (string.IsNullOrEmpty(NextNid) || !Config.Inst.NobilityUpgradeHashList.Contains(NextNid))
            {
                UI.resRequireList.numItems = 0;
                return;
            }
            UI.resRequireList.itemRenderer = delegate (int index, GObject obj)
            {
                UINobilityRequireItem item = obj as UINobilityRequireItem;
                RequieInfo info = requireList[index];
                ChangeColor(info.enough, item);
                UIUitls.Set(item.needValueTxt, 0);
                UIUitls.Set(item.haveValueTxt, 0);
                UIUitls.Set(item.haveValueTxt, info.have);
                item.iconState.SetSelectedPage(info.type);
                UIUitls.Set(item.needValueTxt, info.need);
                // After the sort, row 0 is always the power row; it opens a power popup instead of
                // an item popup.
                if (index == 0)
                {
                    item.specialIcon.onClick.Set(delegate
                    {
                        Popup(PopupKey.MainRole_power, item);
                    });
                    UIUitls.Set(item.thingName, LocaleText(LocaleKey.Common_power));
                    CanUpgradeFlag(info.need, info.have, index, item);
                }
                else
                {
                    // Crystal is a city resource, so its name comes from ResourceHash; every other
                    // requirement is treated as goods.
                    if(info.thingId == Config.Inst.ResourceIds.CrystalId)
                    {
                        item.thingIcon.onClick.Set(delegate
                        {
                            PopupV(UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.CrystalId), item.thingIcon);
                        });
                        (item.thingIcon as UIThingIcon).InitWithTid(info.thingId);
                        UIUitls.Set(item.thingName, Config.Inst.ResourceHash[info.thingId].Name);
                        CanUpgradeFlag(info.need, info.have, index, item, info.thingId);
                    }
                    else
                    {
                        item.thingIcon.onClick.Set(delegate
                        {
                            PopupV(UIThingInfoPop.CreateInstance().InitWithTid(info.thingId), item.thingIcon);
                        });
                        (item.thingIcon as UIThingIcon).InitWithTid(info.thingId);
                        UIUitls.Set(item.thingName, Config.Inst.GoodsHash[info.thingId].Name);
                        CanUpgradeFlag(info.need, info.have, index, item, info.thingId);
                    }
                }
            };
            UI.resRequireList.numItems = requireList.Count;
        }

        private void ChangeColor(bool enough, UINobilityRequireItem item)
        {
            if (!enough)
            {
                item.colorState.SetSelectedPage("red");
            }
            else
            {
                item.colorState.SetSelectedPage("black");
            }
        }

        /// <summary>
        /// The more button is hidden on the power row and on met rows. Once canUpgrade turns false
        /// it stays false, and the button state is reapplied after each row. Clicking does nothing
        /// when no thingId was passed, as on the power row; otherwise it opens quick buy for the
        /// full needed amount.
        /// </summary>
        private void CanUpgradeFlag(long need, long have, int index, UINobilityRequireItem item, string thingId = null)
        {
            if(index == 0)
            {
                item.moreButton.visible = false;
            }
            else
            {
                item.moreButton.visible = need > have;
            }
            if (canUpgrade)
            {
                canUpgrade = need <= have;
            }
            item.moreButton.onClick.Set(delegate
            {
                if (thingId == null)
                {
                    return;
                }
                UICommon.Inst.OpenQuickBuyView(thingId, need, BackgroundOption.WINDOW);
            });
            UI.upgradeButton.enabled = canUpgrade;
        }

        private void ClearListSelected()
        {
            foreach(NobilityInfo info in nobilityDic.Values)
            {
                info.nobility.State.selectedPage = "None";
            }
        }

        private void RefreshRequreList(string nobilityId, bool clickRefresh)
        {
            // The next rank always comes from the user's actual rank, not the selected one, so the
            // requirements always describe the real next step.
            NextNid = Config.Inst.NobilityHash[data.Data.Inst.User.nobility].NextNobility;
            // With a chain of A, B, C, D and the user at B, selecting A or B shows its buffs, C
            // shows its requirements and D shows as locked.
            if(nidList.IndexOf(nobilityId) <= nidList.IndexOf(data.Data.Inst.User.nobility))
            {
                UI.ShowState.selectedPage = "AlreadyUpgrade";
                InitBuffList(nobilityId, UI.buffList);
            }
            else if(!string.IsNullOrEmpty(NextNid) && nidList.IndexOf(nobilityId) == nidList.IndexOf(NextNid))
            {
                UI.ShowState.selectedPage = "canUpgrade";
                if (clickRefresh)
                {
                    // Only a click selection scrolls back to the top; data refreshes keep the
                    // scroll position.
                    UI.resRequireList.scrollPane.ScrollTop();
                }
                InitResRequireList();
            }
            else
            {
                UI.ShowState.selectedPage = "CantUpgrade";
            }
        }

        public void OnclickCallBack(UINobilityItem item)
        {
            ClearListSelected();
            InitNobilityFlag(item.nid, true);
        }

        protected override void Handle()
        {
            UI.upgradeButton.onClick.Set(delegate
            {
                if (canUpgrade)
                {
                    // The effect is placed at the selected node and played before the command is
                    // sent.
                    UpGradeEffect(UI.currentNobilityItem.nid);
                    SendCommand(CommandType.UPGRADE_NOBILITY);
                }
            });
            UI.giftButton.onClick.Set(delegate
            {
                UIBuffPop buffPop = UIBuffPop.CreateInstance();
                buffPop.InitData(UI.currentNobilityItem.nid);
                Popup(buffPop, UI.giftButton);
            });
        }

        /// <summary>
        /// Finds the screen position of the first matching node, row by row. "upgrade" matches the
        /// given id, and "upgradeTip" matches the first node RoleCommon reports as upgradable. The
        /// y value steps by the list's line gap plus the 138-pixel holder height for each row.
        /// Vector2.zero is returned when nothing matches, and callers read zero as no match.
        /// </summary>
        private Vector2 _getEffectUIPos(string conditionType, string nid = "")
        {
            Vector2 pos = Vector2.zero;
            GObject[] nobilitys = UI.nobilityList.GetChildren();
            for(int i = 0 ; i < nobilitys.Length  ; i++)
            {
                GObject go = nobilitys[i];
                GComponent component = go as GComponent;
                foreach(GObject child in component.GetChildren())
                {
                    UINobilityItem item = child as UINobilityItem;
                    if(item != null)
                    {
                        bool eq = false;
                        if(conditionType.Equals("upgrade") && item.nid.Equals(nid))
                        {
                            eq = true;
                        }
                        else if(conditionType.Equals("upgradeTip") && RoleCommon.Inst.CanUpgradeNoblity(item.nid))
                        {
                            eq = true;
                        }
                        if(eq)
                        {
                            float posX = UI.nobilityList.x + item.x;
                            float posY = UI.nobilityList.y + i * (UI.nobilityList.lineGap + 138);
                            pos = new Vector2(posX, posY);
                            break;
                        }
                    }
                }
                if(pos != Vector2.zero)
                {
                    break;
                }
            }
            return pos;
        }

        private void UpGradeEffect(string nid)
        {
            MusicUtils.PlaySound("hero_upgrade", 1f);
            UI.upgradeEffect2.position = _getEffectUIPos("upgrade", nid);
            PlayUpgrageEffect(UI.upgradeEffect2, upgradeSpine);
            PlayUpgrageEffect(UI.upgradeEffect, upgradeSpineStatic);
        }

        /// <summary>
        /// With a null spine this loads the prefab and instantiates it at scale 94 inside the
        /// holder; it returns early if SpineManager rejects the asset. It then plays "shengji_play"
        /// once and hides the holder and the object when the animation completes.
        /// </summary>
        private void PlayUpgrageEffect(GGraph holder, GameObject spine)
        {
            if (spine == null)
            {
                GameObject gameObject = Resources.Load<GameObject>("Spines/LevelUpgrade/Nobility");
                if (!SpineManager.Inst.CheckSpineAsset(gameObject))
                {
                    spine = null;
                    return;
                }
                spine = GameObject.Instantiate<GameObject>(gameObject);
                spine.transform.localEulerAngles = new Vector3(0, 0, 0);
                spine.transform.localScale = Vector2.one * 94;
                spine.transform.localPosition = new Vector3(63, -63, 1000);
                GoWrapper wrapper = new GoWrapper(spine);
                holder.SetNativeObject(wrapper);
                spine.GetComponent<SkeletonAnimation>().gameObject.GetComponent<MeshRenderer>().sortingOrder = 1000;
            }
            if (spine != null)
            {
                holder.visible = true;
                spine.SetActive(true);
                Spine.AnimationState state = spine.GetComponent<SkeletonAnimation>().AnimationState;
                state.ClearTracks();
                state.SetAnimation(0, "shengji_play", false);
                state.Complete += (trackEntry) => {
                    holder.visible = false;
                    spine.SetActive(false);
                };
            }
        }

        private void CheckUpgradeTip()
        {
            // A zero position means no rank can be upgraded, which hides the tip.
            UnityEngine.Vector2 pos = _getEffectUIPos("upgradeTip");
            PlayTipEffect(pos != Vector2.zero, pos);
        }

        private GameObject tipSpine;
        /// <summary>
        /// The tip spine is created only the first time it must be shown and is kept in tipSpine.
        /// Hiding only deactivates it, while showing moves it and loops "tishi_play".
        /// </summary>
        private void PlayTipEffect(bool active, Vector2 uiPos)
        {
            if (tipSpine == null && active)
            {
                GameObject gameObject = Resources.Load<GameObject>("Spines/LevelUpgrade/Nobility");
                if(!SpineManager.Inst.CheckSpineAsset(gameObject))
                {
                    tipSpine = null;
                    return;
                }
                tipSpine = UnityEngine.Object.Instantiate<GameObject>(gameObject);
                tipSpine.transform.localEulerAngles = new Vector3(0, 0, 0);
                tipSpine.transform.localScale = Vector2.one * 98;
                tipSpine.transform.localPosition = new Vector3(63, -63, 1000);
                GoWrapper wrapper = new GoWrapper(tipSpine);
                UI.tipEffect.SetNativeObject(wrapper);
                tipSpine.GetComponent<SkeletonAnimation>().gameObject.GetComponent<MeshRenderer>().sortingOrder = 1000;
            }
            if (tipSpine != null)
            {
                tipSpine.SetActive(active);
                UI.tipEffect.visible = active;
                if (active)
                {
                    UI.tipEffect.position = uiPos;
                    Spine.AnimationState state = tipSpine.GetComponent<SkeletonAnimation>().AnimationState;
                    state.ClearTracks();
                    state.SetAnimation(0, "tishi_play", true);
                }
            }
        }

        /// <summary>
        /// The tip is checked before the base open runs.
        /// </summary>
        public override void OnOpen()
        {
            CheckUpgradeTip();
            base.OnOpen();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
				DataType.USER,
				DataType.GOODSS,
				DataType.CITY
			};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // User, city and goods changes all change live amounts, so each one runs the same
            // DataChange refresh; other data types are ignored.
            switch (dataType)
            {
                case DataType.USER:
                case DataType.CITY:
                case DataType.GOODSS:
                    RegisterDataHandler(DataChange);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Row index and x position of a placed node, used to aim the arrows between ranks.
        /// </summary>
        private class NobilityInfo
        {
            internal int line;
            internal float x;
            internal UINobilityItem nobility;
            public NobilityInfo(int line, float x, UINobilityItem item)
            {
                this.line = line;
                this.x = x;
                this.nobility = item;
            }
        }

        /// <summary>
        /// One requirement row. need is fixed when the row is built, but have and enough read live
        /// data on every access, so a redraw reflects current holdings. The index keeps config
        /// order for sort ties; the power row leaves it at 0.
        /// </summary>
        private class RequieInfo
        {
            internal long need;
            internal string thingId;
            internal string type;
            internal int index;
            public RequieInfo(NobilityUpgrade upGrade, int index)
            {
                this.index = index;
                need = upGrade.Number;
                thingId = upGrade.ThingId;
                if(thingId == Config.Inst.ResourceIds.CrystalId)
                {
                    type = "res";
                }
                else
                {
                    type = "thing";
                }
            }

            public RequieInfo(string nid)
            {
                need = Config.Inst.NobilityHash[nid].Power;
                type = "power";
            }

            internal bool enough
            {
                get
                {
                    // For example, a need of 500 with 320 goods held gives false, so the row shows
                    // red with a more button.
                    return have >= need;
                }
            }

            internal long have
            {
                get
                {
                    if(type == "res")
                    {
                        return data.Data.Inst.City.crystal;
                    }
                    else if(type == "power")
                    {
                        return data.Data.Inst.UserPower.power;
                    }
                    else
                    {
                        nornera.proto.Goods goods = data.Data.Inst.GoodsByGid(thingId);
                        // Goods the player does not hold count as 0.
                        return goods == null ? 0 : goods.number;
                    }
                }
            }
        }


    }
}
