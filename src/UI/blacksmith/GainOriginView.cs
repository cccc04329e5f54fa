/*
 * Lists the ways to obtain a material, gem or suit material: chest goods the player owns come
 * first, then shop entries that sell the rest. BeforeData picks the candidate goods from the type
 * parameter and keeps only those that are owned or on sale. SetData sorts them and flattens them
 * into goodsDataDict, whose keys feed the list. A value of 1 marks a goods id rendered as owned
 * goods, and 0 marks a shop id rendered as a shop entry.
 */
using config;
using data;
using System.Collections.Generic;
using FairyGUI;
using System.Linq;
using UI.components;

namespace UI.blacksmith
{
	public class GainOriginView : BaseView<UIGainOrigin>
	{
		private Dictionary<string, int> goodsDataDict;
		private List<Goods> chestGoodsList;

		private List<string> idkeysList;

		protected override UIGainOrigin InitUI()
		{
			return UIGainOrigin.CreateInstance();
		}

		protected override void BeforeData()
		{
			string type = ViewParam.GetString("type");
			string suitId = ViewParam.GetString("suitId");

			UI.typeControl.selectedPage = type;
			goodsDataDict = new Dictionary<string, int>();
			List<Goods> goodsList = null;
			if (type.Equals("material"))
			{
				Config.Inst.chestGoodsDict.TryGetValue("unSuitMaterialChest", out  goodsList);
			}
			else if (type.Equals("gem"))
			{
				Config.Inst.chestGoodsDict.TryGetValue("gemChest", out  goodsList);
			}
			else if (type.Equals("suitMaterial"))
			{
				chestGoodsList = new List<Goods>();
				ArmorSuit suit = Config.Inst.ArmorSuitHash[suitId];
				// Suit chests come from the suit's comma-separated id list rather than from a
				// named chest group.
				string[] goodsIds = suit.MaterialChestIds.Split(',');
				foreach (string v in goodsIds)
				{
					if (BagCommon.Inst.GoodsIsOwned(v) || BagCommon.Inst.GoodsIsSelling(v, false))
					{
						chestGoodsList.Add(Config.Inst.GoodsHash[v]);
					}
				}
			}
			if (goodsList != null)
			{
				chestGoodsList = Enumerable.ToList(Enumerable.Where(goodsList, goods => BagCommon.Inst.GoodsIsOwned(goods.Id) || BagCommon.Inst.GoodsIsSelling(goods.Id, false)));
			}

			UIUitls.SetList(UI.goodsList, RenderGoodsListItem, context => { });
		}
		protected override void SetData()
		{
			if (chestGoodsList != null)
			{
				goodsDataDict.Clear();
				chestGoodsList.Sort((Goods a, Goods b) => {
					// Owned goods come first, because negating the comparison puts true above
					// false, then higher OrderNum first.
					int r = -BagCommon.Inst.GoodsIsOwned(a.Id).CompareTo(BagCommon.Inst.GoodsIsOwned(b.Id));
					if (r == 0)
					{
						r = -a.OrderNum.CompareTo(b.OrderNum);
					}
					return r;
				});
				foreach (var v in chestGoodsList)
				{
					if (BagCommon.Inst.GoodsIsOwned(v.Id))
					{
						goodsDataDict[v.Id] = 1;
					}
					else
					{
						// Unowned goods are replaced by each shop entry that sells them, highest
						// shop OrderNum first.
						List<string> sids = BagCommon.Inst.GoodsSellingSids(v.Id, false);
						sids.Sort((string a, string b) => {
							return -Config.Inst.ShopHash[a].OrderNum.CompareTo(Config.Inst.ShopHash[b].OrderNum);
						});
						foreach (string id in sids)
						{
							goodsDataDict[id] = 0;
						}
					}
				}
			}

			idkeysList = Enumerable.ToList(goodsDataDict.Keys);
			UI.goodsList.numItems = idkeysList.Count;
			// The controller page name is "true" or "false"; a type with no candidates leaves the
			// dictionary empty and shows the empty page.
			UI.empty.selectedPage = (idkeysList.Count <= 0).ToString().ToLower();
		}

		private void RenderGoodsListItem(int index, GObject obj)
		{
			UICommonGoodsItem goodsItem = (UICommonGoodsItem)obj;

			string key = idkeysList[index];
			int type = goodsDataDict[key];
			if(type > 0)
			{
				goodsItem.InitWithGoods(key);
			}
			else
			{
				goodsItem.InitWithShop(key);
			}
		}

		#region 属性监听
		protected override DataType[] DataInterests()
		{
			return new DataType[] { DataType.GOODSS };
		}
		#endregion
	}
}
