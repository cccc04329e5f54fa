/*
 * Lists the items that can provide a given city buff, with items the player owns ahead of shop
 * offers. SetData filters every configured goods entry by the buff id. The protect and anti-scout
 * buffs match on the indirect use type, and any other buff matches a direct "buff" use whose
 * effect hash equals the id. Matches are sorted and flattened into goodsDataDict: owned goods add
 * their own id, and unowned goods add each shop sid that sells them. idKeysList then fixes the
 * index order that the list renderer reads.
 */
using config;
using FairyGUI;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.main;
using UnityEngine;

namespace UI.main {
    public class BuffGoodsListView : BaseView<UIBuffGoodsList> {

        /// <summary>
        /// Set from the view parameters and compared with the configured protect and anti-scout ids
        /// to choose the matching rule.
        /// </summary>
        private string buffId;
        //key is goodsId or sid, value is 1:goodsId 0:sid
        private Dictionary<string, int> goodsDataDict;
        private List<string> idKeysList;

        public BuffGoodsListView() {

        }

        protected override UIBuffGoodsList InitUI() {
            return UIBuffGoodsList.CreateInstance();
        }

        protected override void BeforeData() {
            buffId = ViewParam.GetString("buffId");
            string description = ViewParam.GetString("description");
            UIUitls.Set(UI.buffDesc, description);
            goodsDataDict = new Dictionary<string, int>();
            UIUitls.SetList(UI.goodsList, RenderGoodsListItem, null, false);
        }

        protected override void SetData() {
            List<Goods> goodsList = new List<Goods>();
            foreach(Goods goods in Config.Inst.GoodsHash.Dict.Values) {
                if (buffId.Equals(Config.Inst.CityBoostIds.ProtectId)) {
                    if (!string.IsNullOrEmpty(goods.IndirectUseType) &&
                        goods.IndirectUseType.Equals("protect")) {
                        goodsList.Add(goods);
                    }
                }
                else if (buffId.Equals(Config.Inst.CityBoostIds.AntiScoutId)) {
                    if (!string.IsNullOrEmpty(goods.IndirectUseType) &&
                        goods.IndirectUseType.Equals("antiScout")) {
                        goodsList.Add(goods);
                    }
                }
                else {
                    if (goods.DirectUseType == "buff" &&
                        !string.IsNullOrEmpty(goods.EffectHash) &&
                        goods.EffectHash.Equals(buffId)) {
                        goodsList.Add(goods);
                    }
                }
            }
            // Negating the bool comparison puts owned goods first, because false sorts before
            // true; ties go to the higher OrderNum.
            goodsList.Sort((a, b) => {
                int result = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (result == 0) {
                    result = -a.OrderNum.CompareTo(b.OrderNum);
                }
                return result;
            });
            foreach (Goods goods in goodsList) {
                if (BagCommon.Inst.GoodsIsOwned(goods.Id)) {
                    goodsDataDict[goods.Id] = 1;
                }
                else {
                    // An unowned goods entry is replaced by the shop sids selling it, sorted by
                    // shop OrderNum with the highest first, each stored with value 0.
                    List<string> sellingSids = BagCommon.Inst.GoodsSellingSids(goods.Id);
                    sellingSids.Sort((a, b) => {
                        return -Config.Inst.ShopHash[a].OrderNum.CompareTo(Config.Inst.ShopHash[b].OrderNum);
                    });
                    foreach (string sid in sellingSids) {
                        goodsDataDict[sid] = 0;
                    }
                }
            }
            // The key snapshot lets RenderGoodsListItem map a list index back to a dictionary key.
            idKeysList = goodsDataDict.Keys.ToList();
            UI.goodsList.numItems = idKeysList.Count;
            // The empty controller receives the lowercase string "true" or "false", so "true" is
            // shown when nothing matched.
            UI.empty.selectedPage = (idKeysList.Count <= 0).ToString().ToLower();
        }

        public override BackgroundOption Background() {
            return BackgroundOption.DIAMOND;
        }

        private void RenderGoodsListItem(int index, GObject obj) {
            UI.components.UICommonGoodsItem uiGoods = (UI.components.UICommonGoodsItem)obj;
            string key = idKeysList[index];
            int value = goodsDataDict[key];
            // Value 1 marks a goods id and renders as an owned item; 0 marks a shop sid and
            // renders as a purchase offer.
            if (value > 0) {
                uiGoods.InitWithGoods(key);
            }
            else {
                uiGoods.InitWithShop(key);
            }
        }

        /// <summary>
        /// Returns a confirmation text naming the boost when an open CityBuffView reports that
        /// boost with a positive EndTime; otherwise returns null.
        /// </summary>
        public string CheckBuffIsProcess() {
            CityBuffView cityBuffView = manager.UIManager.Inst.GetOpenedView<CityBuffView>();
            if (cityBuffView != null) {
                BoostData boostData = cityBuffView.GetBoostDataById(buffId);
                if (boostData != null && boostData.EndTime > 0) {
                    return LocaleText(LocaleKey.CityBuff_useGoodsConfirm,boostData.Name);
                }
            }
            return null;
        }

        protected override void AfterData() {

        }

        protected override void Handle() {
           
        }

        public override void Dispose() {
            base.Dispose();
        }
    }

}
