/*
 * Shows the VIP screen: a horizontal list with one card per VIP level from 1 upward, and a
 * progress bar toward the next level. BeforeData builds one VipData per config level, including
 * level 0, builds the card texts, and scrolls the list so the player's level is in view. SetData
 * rebuilds the card texts and the progress panel, then sets VipNow, which scrolls to the player's
 * card when the level has changed. The card texts compare each level with the player's: levels
 * below are brown, the current level shows its values in green, and higher levels show blue where
 * they beat the current level and gray where they do not.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
namespace UI.vip
{
    public class MainVipView : BaseView<UIMainVip>
    {
        /// <summary>
        /// Indexed by VIP level, so entry 0 is level 0. descList starts at level 1, so descList[k]
        /// describes level k + 1.
        /// </summary>
        List<VipData> vipDataList;

        List<List<Describe>> descList;

        /// <summary>
        /// These hex colors go into rich-text color tags through COLOR; SIZE also adds a leading
        /// space and sets size 24.
        /// </summary>
        public const string GRAY = "#B2B1B1";
        public const string BROWN = "#64503A";
        public const string GREEN = "#10aa00";
        public const string BLUE = "#24a7eb";
        const string COLOR = "[color={0}]{1}[/color]";
        const string SIZE = "[size=24] {0}[/size]";

        /// <summary>
        /// Turned off when a left or right button is pressed and on again when the horizontal
        /// scroll ends; it gates the down arrow in the vertical scroll handler.
        /// </summary>
        bool showArrow = true;

        private int _vipNow;
        /// <summary>
        /// Scrolls only when the value differs from the stored one. Since _vipNow starts at 0,
        /// level 0 never scrolls here. Level 3 scrolls to card index 2, the card for level 3.
        /// </summary>
        private int VipNow
        {
            set
            {
                if (_vipNow != value)
                {
                    _vipNow = value;
                    int index = _vipNow > 0 ? _vipNow - 1 : 0;
                    UI.vipContent.scrollPane.ScrollTop();
                    UI.vipContent.vipList.ScrollToView(index,true,true);
                }
            }
        }

        public VipData CurrentVipData
        {
            get
            {
                // Indexes vipDataList by the player's VIP level, so vipDataList must already be
                // built in BeforeData.
                return vipDataList[data.Data.Inst.User.vipLevel];
            }
        }

        protected override UIMainVip InitUI()
        {
            return UIMainVip.CreateInstance();
        }

        protected override void SetData()
        {
            InitListData();
            InitUIData();
		}
        
		protected override void BeforeData()
		{
			descList = new List<List<Describe>>();
            vipDataList = new List<VipData>();

            // ScrollLeft and ScrollRight below move by multiples of this step.
            UI.vipContent.vipList.scrollPane.scrollStep = 440;
            UI.vipContent.vipList.scrollPane.touchEffect = false;

            for (int i = 0; i < config.Config.Inst.UserVipLevelList.Array.Count; i++)
            {
                vipDataList.Add(new VipData(i));
            }

            // This must come after vipDataList is filled, because InitDescList and CurrentVipData
            // read it.
            InitListData();
            int leftIndex = 0;
            // Sets the first scroll position. At levels 0 and 1 the first card is at the left.
            // Levels from 2 to count - 2 start at card vipLevel - 2, which puts the player's card
            // second. The top level starts at vipLevel - 3. With ten config levels, level 5 starts
            // at card 3 and level 9 at card 6. Only the first branch also sets the height and the
            // button visibility now.
            if (data.Data.Inst.User.vipLevel == 0 || data.Data.Inst.User.vipLevel == 1)
            {
                leftIndex = 0;
				UI.vipContent.vipList.ScrollToView(leftIndex, false, true);
                int firstOne = UI.vipContent.vipList.GetFirstChildInView();//找到最左边孩子
                // The list height is set to the height of the card just right of the leftmost
                // visible one.
                UI.vipContent.vipList.height = UI.vipContent.vipList.GetChildAt(firstOne + 1).height;
                //↓仅限隐藏按钮
                UI.leftButton.visible = UI.vipContent.vipList.scrollPane.percX > 0.01f;
                UI.rightButton.visible = UI.vipContent.vipList.scrollPane.percX < 0.99f;
                UI.arrowEffect.visible = UI.vipContent.scrollPane.percY < 1;
            }
            else if (data.Data.Inst.User.vipLevel < config.Config.Inst.UserVipLevelList.Array.Count - 1 && data.Data.Inst.User.vipLevel > 1)
            {
                leftIndex = data.Data.Inst.User.vipLevel - 2;
                UI.vipContent.vipList.ScrollToView(leftIndex, false, true);
            }
            else
            {
                leftIndex = data.Data.Inst.User.vipLevel - 3;
                UI.vipContent.vipList.ScrollToView(leftIndex, false, true);
            }


        }

        void InitDescList()
        {
            descList.Clear();
            for (int i = 1; i < vipDataList.Count; i++)
            {
                VipData item = vipDataList[i];
                List<Describe> _list = new List<Describe>();

                // Each card falls into one of three cases: a level below the player's, the
                // player's own level, or a level above it.
                if (i < data.Data.Inst.User.vipLevel)
                {
                    // 大本建造免费加速 X
                    _list.Add(new Describe("brown", Locale.Text(LocaleKey.VIP_buildingFreeTime,BROWN,GameUtils.FormatTimeStr(item.freeTime))));
                    for (int j = 0; j < item.unlockList.Count; j++)
                    {
                        _list.Add(new Describe("brown", item.unlockList[j].Description));
                    }
                    foreach (string buffId in item.buffDic.Keys)
                    {
                        float _value = item.buffDic[buffId];
                        config.UserBuff _buff = config.Config.Inst.UserBuffHash[buffId];
                        // Percent-type buffs get no colon before their value.
                        string colon = _buff.Type.Contains("percent") ? string.Empty : ":";
                        _list.Add(new Describe("brown", _buff.Title + colon + GameUtils.FormatStr(SIZE, GetValueFormat(_buff,_value))));

                    }
                }
                else if (i == data.Data.Inst.User.vipLevel)
                {
                    _list.Add(new Describe("brown", Locale.Text(LocaleKey.VIP_buildingFreeTime, GREEN, GameUtils.FormatTimeStr(item.freeTime))));
                    for (int j = 0; j < item.unlockList.Count; j++)
                    {
                        _list.Add(new Describe("brown", item.unlockList[j].Description));
                    }
                    foreach (string buffId in item.buffDic.Keys)
                    {
                        float _value = item.buffDic[buffId];
                        config.UserBuff _buff = config.Config.Inst.UserBuffHash[buffId];
                        string colon = _buff.Type.Contains("percent") ? string.Empty : ":";
                        _list.Add(new Describe("brown", _buff.Title + colon + GameUtils.FormatStr(COLOR, GREEN, GameUtils.FormatStr(SIZE, GetValueFormat(_buff,_value)))));
                    }
                }
                else
                {
                    _list.Add(new Describe("gray", Locale.Text(LocaleKey.VIP_buildingFreeTime, BLUE, GameUtils.FormatTimeStr(item.freeTime))));
                    for (int j = 0; j < item.unlockList.Count; j++)
                    {
                        // Unlocks accumulate with the level, so an unlock that the player's
                        // current level already has is gray and only a new one is blue.
                        if (CurrentVipData.unlockList.Contains(item.unlockList[j]))
                            _list.Add(new Describe("gray", item.unlockList[j].Description));
                        else
                            _list.Add(new Describe("blue", item.unlockList[j].Description));
                    }
                    foreach (string buffId in item.buffDic.Keys)
                    {
                        float user_value = 0;
                        float _value = item.buffDic[buffId];
                        config.UserBuff _buff = config.Config.Inst.UserBuffHash[buffId];
						string colon = _buff.Type.Contains("percent") ? string.Empty : ":";
                        // A buff whose value is higher than the player's shows its value in blue,
                        // one that is equal or lower shows it in gray, and a buff the player lacks
                        // makes the whole line blue. With a current value of 10, a level offering
                        // 15 shows blue.
                        if (CurrentVipData.buffDic.TryGetValue(buffId, out user_value))
                        {
                            if (_value > user_value)
                            {
                                _list.Add(new Describe("gray", _buff.Title + colon + GameUtils.FormatStr(COLOR, BLUE, GameUtils.FormatStr(SIZE ,GetValueFormat(_buff,_value)))));
                            }
                            else
                            {
                                _list.Add(new Describe("gray", _buff.Title + colon + GameUtils.FormatStr(COLOR, GRAY, GameUtils.FormatStr(SIZE, GetValueFormat(_buff,_value)))));
                            }
                        }
                        else
                        {
                            _list.Add(new Describe("blue", _buff.Title + colon + GameUtils.FormatStr(COLOR, BLUE,GameUtils.FormatStr(SIZE, GetValueFormat(_buff,_value)))));
                        }
                    }
                }
                descList.Add(_list);
            }

            
        }

        string GetValueFormat(config.UserBuff buff,float value)
        {
            // The two task-count buffs are shown as base count plus bonus; a base of 5 and a bonus
            // of 2 gives "7". Other buffs are formatted by RoleCommon according to their type.
            if(buff.Id == config.Config.Inst.BuffIds.InteriorTaskNumberId)
            {
                return (config.Config.Inst.Constants.InteriorTaskOriginNumber+value) + string.Empty;
            }
            else if(buff.Id == config.Config.Inst.BuffIds.UnionTaskNumberId)
            {
                return (config.Config.Inst.Constants.UnionTaskOriginNumber + value) + string.Empty;
            }
            return role.RoleCommon.Inst.Value(buff.Type, value);
        }


        protected override void Handle()
        {
            // An arrow press hides the down arrow, scrolls the content to the top, and moves the
            // card list one step with animation.
            UI.leftButton.onClick.Set(delegate{
                showArrow = false;
                UI.arrowEffect.visible = false;
                UI.vipContent.scrollPane.ScrollTop();
                UI.vipContent.vipList.scrollPane.ScrollLeft(1,true);
            });
            UI.rightButton.onClick.Set(delegate{
                showArrow = false;
                UI.arrowEffect.visible = false;
                UI.vipContent.scrollPane.ScrollTop();
                UI.vipContent.vipList.scrollPane.ScrollRight(1, true);
            });
            // When the horizontal scroll settles, the arrow is re-armed, the left or right button
            // is hidden within 1% of either end, and the height is matched to the cards now in
            // view.
            UI.vipContent.vipList.scrollPane.onScrollEnd.Add(delegate {
                showArrow = true;
                UI.leftButton.visible = UI.vipContent.vipList.scrollPane.percX > 0.01f;
                UI.rightButton.visible = UI.vipContent.vipList.scrollPane.percX < 0.99f;
                int firstOne = UI.vipContent.vipList.GetFirstChildInView();//找到最左边孩子
                UI.vipContent.vipList.height = UI.vipContent.vipList.GetChildAt(firstOne + 1).height;
                UI.arrowEffect.visible = UI.vipContent.scrollPane.percY < 1;
            });
            UI.addPointButton.onClick.Set(delegate {
                UICommon.Inst.OpenQuickBuyView(config.Config.Inst.ResourceIds.VipPointId, 0, BackgroundOption.DIAMOND);
            });
            UI.vipContent.scrollPane.onScroll.Add(delegate {
                // The down arrow shows only when it is not suppressed and the content is not yet
                // scrolled to the bottom.
                UI.arrowEffect.visible = showArrow && UI.vipContent.scrollPane.percY < 1;
            });
        }

        void InitUIData()
        {
            int nowLevel = data.Data.Inst.User.vipLevel;
            UIUitls.Set(UI.nowVipTxt, nowLevel);
            GTextField progressTxt = UI.pointProgress.GetChild("value").asTextField;
            // There is a next level only when the config has an entry past the player's level.
            if (config.Config.Inst.UserVipLevelList.Array.Count > nowLevel + 1)
            {
                UI.topState.SetSelectedPage("notTop");
                config.UserVipLevel nowli = config.Config.Inst.UserVipLevelList[nowLevel];
                config.UserVipLevel nextli = config.Config.Inst.UserVipLevelList[nowLevel + 1];
                // Progress is counted from the current level's threshold. With thresholds 1000 and
                // 3000 and 1800 points owned, total is 2000, own is 800 and out is 1200, so the
                // bar shows 800/2000.
                int totalPoint = nextli.VipPoint - nowli.VipPoint;
                int ownPoint = data.Data.Inst.UserResource.vipPoint - nowli.VipPoint;
                int outPoint = totalPoint - ownPoint;
                UI.pointProgress.max = totalPoint;
                // An outPoint of zero or less means the points already cover the next level, so
                // the bar is filled.
                if (outPoint > 0)
                {
                    UI.pointProgress.value = ownPoint;
                    // 检查是否有足够的提升道具
                    List<string> thingIds = BagCommon.Inst.GoodsSameEffectHash(config.Config.Inst.ResourceIds.VipPointId);
                    int allCount = 0;
                    for (int i = 0; i < thingIds.Count; i++)
                    {
                        string oneThing = thingIds[i];
                        int oneThingCount = UICommon.Inst.GetGoodsOwnCount(oneThing);
                        if (oneThingCount > 0)
                        {
                            config.Goods goods = config.Config.Inst.GoodsHash[oneThing];
                            allCount += oneThingCount * (goods.EffectValue != null ? (int)goods.EffectValue : 0);
                        }
                        if (allCount >= outPoint)
                        {
                            UI.topState.SetSelectedPage("notTopReddot");
                            break;
                        }
                    }
                }
                else
                {
                    UI.pointProgress.value = totalPoint;
                }
                UIUitls.Set(progressTxt, GameUtils.FormatStr("{0}/{1}",GameUtils.FormatThousandNumber((float)UI.pointProgress.value),GameUtils.FormatThousandNumber((float)UI.pointProgress.max)));
            }
            else
            {
                // At the top level the label is cleared and the bar is filled.
                progressTxt.text = string.Empty;
                UI.pointProgress.value = UI.pointProgress.max;
                UI.topState.SetSelectedPage("top");
            }

            // Set last, after the progress panel is updated.
            VipNow = nowLevel;
        }

        void InitListData()
        {
            InitDescList();
            // Card index k shows level k + 1 with descList[k].
            UI.vipContent.vipList.itemRenderer = delegate(int index, GObject obj) {
                UIVipItem item = obj as UIVipItem;
                item.InitData(index + 1, descList[index]);
            };
            UI.vipContent.vipList.numItems = descList.Count;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override DataType[] DataInterests()
        {
            // These data types feed vipPoint, vipLevel and the goods counts used above.
            return new DataType[]
            {
                DataType.USER_RESOURCE,
                DataType.USER,
                DataType.GOODSS,
            };
        }
    }
}
