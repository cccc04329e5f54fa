using config;
using FairyGUI;
using System.Collections.Generic;
using System.Linq;

namespace UI.main
{
    /// <summary>
    /// Opened from the city's resource bar with Params "resId". One tab per resource, in the bar's
    /// order (food, wood, rock, iron, crystal), lists the goods that give that resource: owned
    /// goods to use first, then the shop entries selling the others.
    /// </summary>
    public class ResourceView : BaseView<UIResource>
    {
        private List<string> resIds;
        //key is goodsId or sid, value is 1:goodsId 0:sid
        private Dictionary<string, int> goodsDataDict;
        private List<string> idKeysList;

        public ResourceView()
        {
        }

        protected override UIResource InitUI()
        {
            return UIResource.CreateInstance();
        }

        protected override void BeforeData()
        {
            resIds = new List<string>
            {
                Config.Inst.ResourceIds.FoodId,
                Config.Inst.ResourceIds.WoodId,
                Config.Inst.ResourceIds.RockId,
                Config.Inst.ResourceIds.IronId,
                Config.Inst.ResourceIds.CrystalId
            };
            goodsDataDict = new Dictionary<string, int>();
            UIUitls.SetList(UI.resourceList, RenderGoodsListItem, null, false);
            // The tab pages follow the buttons type0..type4; an unknown id opens the first tab.
            int index = resIds.IndexOf(ViewParam.GetString("resId"));
            UI.typeControl.selectedIndex = index < 0 ? 0 : index;
        }

        protected override void SetData()
        {
            string resId = resIds[UI.typeControl.selectedIndex];
            List<Goods> goodsList = new List<Goods>();
            foreach (Goods goods in Config.Inst.GoodsHash.Values())
            {
                if (goods.DirectUseType == "thing" && goods.EffectHash == resId)
                {
                    goodsList.Add(goods);
                }
            }
            // Owned goods first, then the larger amounts first.
            goodsList.Sort((a, b) =>
            {
                int result = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
                if (result == 0)
                {
                    result = -(a.EffectValue ?? 0).CompareTo(b.EffectValue ?? 0);
                }
                return result;
            });
            goodsDataDict.Clear();
            foreach (Goods goods in goodsList)
            {
                if (BagCommon.Inst.GoodsIsOwned(goods.Id))
                {
                    goodsDataDict[goods.Id] = 1;
                }
                else
                {
                    foreach (string sid in BagCommon.Inst.GoodsSellingSids(goods.Id))
                    {
                        goodsDataDict[sid] = 0;
                    }
                }
            }
            idKeysList = goodsDataDict.Keys.ToList();
            UI.resourceList.numItems = idKeysList.Count;
        }

        protected override void Handle()
        {
            UI.typeControl.onChanged.Set(SetData);
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.GOODSS, DataType.USER_RESOURCE };
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.RESOURCE;
        }

        private void RenderGoodsListItem(int index, GObject obj)
        {
            components.UICommonGoodsItem uiGoods = (components.UICommonGoodsItem)obj;
            string key = idKeysList[index];
            if (goodsDataDict[key] > 0)
            {
                uiGoods.InitWithGoods(key);
            }
            else
            {
                uiGoods.InitWithShop(key);
            }
        }
    }
}
