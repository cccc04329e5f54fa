/*
 * Shows a quick-buy panel for one target item: an icon, an owned-versus-needed label, and a list
 * of owned goods or shop offers that can supply it. BeforeData reads the view parameters and keeps
 * only candidate goods that are owned or on sale. SetData then runs MeetNeedControl to compute the
 * label and _lackNumber, sorts the candidates, and turns each one into list keys in goodsDataDict.
 * RenderGoodsListItem reads those keys back by index, so SetData must fill _idKeysList and
 * _lackNumber before the list renders. Any change to goods, user resources or city data reruns
 * SetData.
 */
using nornera;
using System.Collections.Generic;
using System.Linq;

namespace UI.components
{
    public class QuickBuyView : BaseView<UIQuickBuy>
    {
        /// <summary>
        /// Required amount, read from the view parameters; MeetNeedControl replaces it for VIP
        /// points. A value of 0 or less means no requirement is shown.
        /// </summary>
        private long _needNumber;
        /// <summary>
        /// Need minus owned, passed to every list item; MeetNeedControl sets it only when
        /// _needNumber is positive and otherwise leaves it unchanged.
        /// </summary>
        private long _lackNumber;

        private string _targetGid;
        /// <summary>
        /// When non-empty, this id takes precedence over _targetGid for the icon, the info popup
        /// and the owned count.
        /// </summary>
        private string _effectHashId;
        /// <summary>
        /// Candidate goods ids that passed the owned-or-selling filter in BeforeData; SetData sorts
        /// them in place.
        /// </summary>
        private List<string> _tempGidsList;

        /// <summary>
        /// Snapshot of goodsDataDict keys taken in SetData, indexed by the list renderer.
        /// </summary>
        private List<string> _idKeysList;
        /// <summary>
        /// Maps a list key to its kind: 1 for a goods id shown as an owned item, 0 for a shop id
        /// shown as an offer.
        /// </summary>
        private Dictionary<string, int> goodsDataDict;
        public QuickBuyView() { }

        protected override UIQuickBuy InitUI()
        {
            return UIQuickBuy.CreateInstance();
        }

        protected override void Handle()
        {
            // Clicking the icon opens the info popup for the effect id if one is set, otherwise
            // for the target goods.
            UI.goodsIcon.onClick.Set(delegate
            {
                string data = string.IsNullOrEmpty(_effectHashId) ? _targetGid : _effectHashId;
                Popup(UIThingInfoPop.CreateInstance().InitWithTid(data, true), UI.goodsIcon);
            });
        }

        private BackgroundOption backgroundOption;
        // 默认打开钻石购买界面
        protected override void BeforeData()
        {
            _targetGid = ViewParam.GetString("targetGid");
            _needNumber = ViewParam.GetLong("needNumber");
            _effectHashId = ViewParam.GetString("effectHashId");
            List<string> sameGoodss = (List<string>)ViewParam.GetObject("sameGoodss");
            // Defaults to DIAMOND and is replaced only when the caller passed a backgroundOption.
            backgroundOption = BackgroundOption.DIAMOND;
            if (ViewParam.ContainsKey("backgroundOption"))
            {
                backgroundOption = (BackgroundOption)ViewParam.GetInt("backgroundOption");
            }

            _tempGidsList = new List<string>();
            // A non-empty sameGoodss replaces the target as the candidate set, so the target
            // itself is only listed if it appears there.
            if (sameGoodss != null && sameGoodss.Count > 0)
            {
                foreach (string gid in sameGoodss)
                {
                    if (BagCommon.Inst.GoodsIsOwned(gid) || BagCommon.Inst.GoodsIsSelling(gid, false))
                    {
                        _tempGidsList.Add(gid);
                    }
                }
            }
            else
            {
                if (BagCommon.Inst.GoodsIsOwned(_targetGid) || BagCommon.Inst.GoodsIsSelling(_targetGid, false))
                {
                    _tempGidsList.Add(_targetGid);
                }
            }
            // The dictionary is created once here and cleared on every SetData, so repeated
            // refreshes do not add stale keys.
            goodsDataDict = new Dictionary<string, int>();
            UIUitls.SetList(UI.goodsList, RenderGoodsListItem, null, false);
        }

        protected override void SetData()
        {
            // Runs first so _lackNumber is current before any list item is rendered.
            MeetNeedControl();

            if (_tempGidsList != null)
            {
                goodsDataDict.Clear();
                // Owned goods come first: true.CompareTo(false) is 1, and negating it puts the
                // owned item ahead. Ties are broken by higher GoodsHash OrderNum first.
                _tempGidsList.Sort((string a, string b) =>
                {
                    int result = -BagCommon.Inst.GoodsIsOwned(a).CompareTo(BagCommon.Inst.GoodsIsOwned(b));
                    if (result == 0)
                    {
                        int aOrder = config.Config.Inst.GoodsHash[a].OrderNum;
                        int bOrder = config.Config.Inst.GoodsHash[b].OrderNum;
                        result = -aOrder.CompareTo(bOrder);
                    }
                    return result;
                });
                foreach (string gid in _tempGidsList)
                {
                    // An owned goods that can be used directly gets a single row for itself, and
                    // its shop offers are skipped.
                    if (BagCommon.Inst.GoodsIsOwned(gid) && BagCommon.Inst.GoodsIsDirectUse(gid))
                    {
                        goodsDataDict[gid] = 1;
                        continue;
                    }

                    // Otherwise each shop offer selling it becomes a row, with higher shop
                    // OrderNum first. An owned goods that is not direct-use and has no offer
                    // produces no row.
                    List<string> sids = BagCommon.Inst.GoodsSellingSids(gid, false);
                    sids.Sort((string a, string b) =>
                    {
                        return -config.Config.Inst.ShopHash[a].OrderNum.CompareTo(config.Config.Inst.ShopHash[b].OrderNum);
                    });
                    foreach (string sid in sids)
                    {
                        // Because it is a dictionary key, a shop id reached from two candidate
                        // goods appears only once.
                        goodsDataDict[sid] = 0;
                    }
                }
            }

            _idKeysList = goodsDataDict.Keys.ToList();
            UI.goodsList.numItems = _idKeysList.Count;
            // The empty controller gets the page name "true" or "false", the lowercased bool.
            UI.empty.selectedPage = (_idKeysList.Count <= 0).ToString().ToLower();
        }

        private void RenderGoodsListItem(int index, FairyGUI.GObject obj)
        {
            UICommonGoodsItem item = (UICommonGoodsItem)obj;
            string goodsId = _idKeysList[index];
            int goodsType = goodsDataDict[goodsId];
            // Kind 1 renders as an owned goods item and kind 0 as a shop offer; the last argument
            // tells the item whether a need exists.
            if (goodsType > 0)
            {
                item.InitWithGoods(goodsId, _lackNumber, _needNumber > 0);
            }
            else
            {
                item.InitWithShop(goodsId, _lackNumber, _needNumber > 0);
            }
        }

        private void MeetNeedControl()
        {
            long ownNumber = 0;
            // For VIP points, need is the gap between the current and next level thresholds, and
            // owned is the points above the current threshold. Example: thresholds 100 and 300
            // with 180 points give need 200, owned 80 and lack 120.
            if (!string.IsNullOrEmpty(_effectHashId) && _effectHashId == config.Config.Inst.ResourceIds.VipPointId)
            {
                // A next level exists only if the list has more than vipLevel + 1 entries; at the
                // top level need becomes 0, so only the owned amount is shown.
                if (config.Config.Inst.UserVipLevelList.Array.Count > data.Data.Inst.User.vipLevel + 1)
                {
                    config.UserVipLevel userVipLevel = config.Config.Inst.UserVipLevelList[data.Data.Inst.User.vipLevel];
                    config.UserVipLevel nextUserVipLevel = config.Config.Inst.UserVipLevelList[data.Data.Inst.User.vipLevel + 1];
                    _needNumber = nextUserVipLevel.VipPoint - userVipLevel.VipPoint;
                    ownNumber = data.Data.Inst.UserResource.vipPoint - userVipLevel.VipPoint;
                }
                else
                {
                    _needNumber = 0;
                    ownNumber = data.Data.Inst.UserResource.vipPoint - config.Config.Inst.UserVipLevelList[data.Data.Inst.User.vipLevel].VipPoint;
                }
            }
            else if (!string.IsNullOrEmpty(_effectHashId))
            {
                // Any other effect id counts as a thing, while a plain goods target counts owned
                // goods.
                ownNumber = UICommon.Inst.GetThingOwnNumber(_effectHashId);
            }
            else
            {
                ownNumber = UICommon.Inst.GetGoodsOwnCount(_targetGid);
            }

            string targetId = string.IsNullOrEmpty(_effectHashId) ? _targetGid : _effectHashId;
            (UI.goodsIcon as UIThingIcon).InitWithTid(targetId);

            string ownNumberStr = GameUtils.FormatThousandNumber(ownNumber);
            string needNumberStr = GameUtils.FormatThousandNumber(_needNumber);

            // With a need, the label shows "owned/need" and colors only the owned part #df2500
            // while short, or the whole text #64503a once met. Without a need, it shows only the
            // owned amount.
            if (_needNumber > 0)
            {
                _lackNumber = _needNumber - ownNumber;
                if (_lackNumber > 0)
                {
                    UIUitls.Set(UI.goodsNeedLabel, GameUtils.FormatStr("[color=#df2500]{0}[/color]/{1}", ownNumberStr, needNumberStr));
                }
                else
                {
                    UIUitls.Set(UI.goodsNeedLabel, GameUtils.FormatStr("[color=#64503a]{0}/{1}[/color]", ownNumberStr, needNumberStr));
                }
            }
            else
            {
                UIUitls.Set(UI.goodsNeedLabel, GameUtils.FormatStr("[color=#64503a]{0}[/color]", ownNumberStr));

            }
        }

        public override BackgroundOption Background()
        {
            return backgroundOption;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.GOODSS,
                DataType.USER_RESOURCE,
                DataType.CITY,
            };
        }

        /// <summary>
        /// Every subscribed data type reruns the full SetData.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
