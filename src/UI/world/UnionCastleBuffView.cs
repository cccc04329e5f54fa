/*
 * Lists every union castle buff from config with its value, one row per key of
 * UnionCastleBuffHash, in the order its Keys gives.
 */
using FairyGUI;
using data;
using UI.components;
using config;
using System.Collections.Generic;
using System.Linq;
namespace UI.world
{
	public class UnionCastleBuffView : BaseView<UIUnionCastleBuff> 
	{
		protected override UIUnionCastleBuff InitUI()
		{
			return UIUnionCastleBuff.CreateInstance();
		}
		protected override void SetData()
		{
			List<string> buffKeyList = Config.Inst.UnionCastleBuffHash.Keys().ToList();
			
			UIUitls.SetList (UI.buffList, (int index, GObject item) => {
				var cell  = item as UICommonAttrLabel;
				var buffId = buffKeyList[index];
				UnionCastleBuff buffCfg = config.Config.Inst.UnionCastleBuffHash[buffId];
				// Each row gets the same fixed colour and 22-point title and value text before its
				// buff is filled in.
				cell.SetTitleLabelFormat(UICommon.Inst.GetColorByVaule("#64503A"), 22);
				cell.SetValueLabelFontSize(22);
				cell.InitWithAttr(buffId, buffCfg.BuffValue);
			});
			UI.buffList.numItems = buffKeyList.Count;
		}
	}
}
