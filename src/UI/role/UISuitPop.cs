/*
 * Fills a popup about the armor suit that one armor piece belongs to. CreateInstance adds the
 * package named by this class's namespace, then builds the "SuitPop" object from the "role"
 * package. ConstructFromXML caches the controller and two children by index. InitData then goes
 * from the armor's data record to its config entry. Only for a gold-quality piece with a known
 * suit id does it write the suit name with a have/total count, list the suit's bonus buffs and set
 * the active state.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	using nornera.proto;
	using System.Collections.Generic;
	public class UISuitPop : GComponent {
		public Controller activeState;
		public GList suitList;
		public GTextField suitTxt;
		public const string URL = "ui://bwkihyt8bbn53o";

		public static UISuitPop CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UISuitPop).Namespace) ;
			return (UISuitPop)UIPackage.CreateObject("role", "SuitPop");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// Children are bound by position, so these indices must match the package layout or
			// the casts throw.
			activeState = GetControllerAt(0);
			suitList = (GList)GetChildAt(0);
			suitTxt = (GTextField)GetChildAt(1);
		}

		public void InitData(int id) {
			Armor armor = global::data.Data.Inst.ArmorById(id);
			string aid = armor.aid;
			if (config.Config.Inst.ArmorHash.Contains(aid)) {
				config.Armor armorConfig = config.Config.Inst.ArmorHash[aid];
				string suitId = armorConfig.SuitId;
				if (!string.IsNullOrEmpty(suitId) && config.Config.Inst.ArmorSuitHash.Contains(suitId) && armorConfig.Quality == "gold") {
					int haveNum = RoleCommon.Inst.GetArmorSuitHaveNumByArmor(armorConfig);
					// One is added to the helper's count before it is shown and compared; a helper
					// result of 2 with a total of 4 shows "(3/4)".
					haveNum ++;
					int suitTotalNum = 0;
					// When the suit id is missing from SuitDic, TryGetValue leaves the total at 0,
					// so the text reads "(n/0)" and the suit stays inactive.
					ChangeArmorView.SuitDic.TryGetValue(suitId, out suitTotalNum);
					UIUitls.Set(suitTxt, config.Config.Inst.ArmorSuitHash[suitId].Name + "(" + haveNum + "/" + suitTotalNum + ")");

					List<config.ArmorSuitAddon> list = config.Config.Inst.ArmorSuitAddonHashList[suitId].Array;
					// The renderer captures this suit's addon list and draws each row's buff title
					// and formatted value from UserBuffHash.
					suitList.itemRenderer = (int index, GObject obj) => {
						UIBuffDetailItem renderer = obj as UIBuffDetailItem;
						config.UserBuff userBuff = config.Config.Inst.UserBuffHash[list[index].Buff];
						renderer.width = suitList.width;
						UIUitls.Set(renderer.buffEffect, userBuff.Title);
						UIUitls.Set(renderer.buffValue, RoleCommon.Inst.ValueFormat(userBuff.Type, list[index].EffectValue, false));

						// Every row is put on the "gray" page.
						renderer.colorState.SetSelectedPage("gray");
					};
					suitList.numItems = list.Count;
					// Sizes the list to fit all rows, so it shows without scrolling.
					suitList.ResizeToFit(list.Count);

					// The "true" page is chosen only when the shown count equals the suit total.
					if (haveNum == suitTotalNum) {
						activeState.SetSelectedPage("true");
					} else {
						activeState.SetSelectedPage("false");
					}
				}
			}
		}
	}
}
