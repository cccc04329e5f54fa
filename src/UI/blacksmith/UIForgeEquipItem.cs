/*
 * Renders one forgeable armor row. InitWithArmor fills the icon, name, quality colour, an
 * attribute list and a material list from config, and wires both buttons to open ForgeUpgradeView
 * for the same armor. CanForge then reads the filled material grooves and the player's owned armor
 * to set the forge or lack state, so it must run after InitWithArmor. ConstructFromXML binds the
 * controllers and children by their fixed positions.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using System.Collections.Generic;
using nornera.proto;
using manager;

namespace UI.blacksmith
{
	public class UIForgeEquipItem : GComponent
	{
		/// <summary>
		/// Armor config id, set by InitWithArmor and read by CanForge and the button handlers.
		/// </summary>
		public string _aid;

		public Controller forgeState;
		public Controller colorControl;
		public GLabel equipIcon;
		public GTextField equipName;
		public GList attrsList;
		public GList materialList;
		public GButton forgeLackButton;
		public GButton forgeButton;

		public const string URL = "ui://tvbo9qu4q17gv";

		public UIForgeEquipItem()
        {
		}

		public void InitWithArmor(string aid)
		{
			_aid = aid;
			config.Armor armor = Config.Inst.ArmorHash[aid];
			UIArmorIcon icon = equipIcon as UIArmorIcon;

			icon.InitWithAid(aid);
			// Marks on the icon whether the user's level meets the armor's requirement.
			icon.levelMeet = Data.Inst.User.level >= armor.UserLevelLimit;
			UIUitls.Set(equipName, armor.Name);
			colorControl.selectedPage = armor.Quality;

			// 生成属性list
			float attrsSumHeight = 0;
			var armorAddonList = Config.Inst.ArmorAddonHashList[aid].Array;
			UIUitls.SetList(attrsList, (index, item) =>
			{
				UIEquipAttrLabel label = item as UIEquipAttrLabel;
				ArmorAddon attr = armorAddonList[index];
				label.InitWithAttr(attr.Buff, attr.EffectValue);
				// Heights are summed as each label renders, so the list can be sized to fit all
				// its rows.
				attrsSumHeight += item.actualHeight;
			},
			null);
			attrsList.numItems = armorAddonList.Count;
			// The size uses the total gathered while assigning numItems rendered the rows.
			attrsList.SetSize(attrsList.width, attrsSumHeight);
			EnsureBoundsCorrect();

			// 生成材料list
			List<ArmorForge> armorForgeList = new List<ArmorForge>();
			foreach (ArmorForge v in Config.Inst.ArmorForgeHashList[aid].Array)
			{
				armorForgeList.Add(v);
			}
			// Materials the player has enough of come first, because negating the bool comparison
			// puts true ahead of false.
			armorForgeList.Sort((ArmorForge a, ArmorForge b) => {
				return -BlacksmithCommon.Inst.MaterialIsEnough(a.Material, a.Number).CompareTo(BlacksmithCommon.Inst.MaterialIsEnough(b.Material, b.Number));
			});

			UIUitls.SetList(materialList, (index, item) =>
			{
				UIMaterialGroove groove = item as UIMaterialGroove;
				ArmorForge forge = armorForgeList[index];
				groove.InitWithMaterial(forge.Material, BlacksmithCommon.Inst.MaterialIsEnough(forge.Material, forge.Number));
			},
			null);
			materialList.numItems = armorForgeList.Count;

			// Both buttons open ForgeUpgradeView with this armor's id.
			forgeButton.onClick.Set(delegate {
				Params paras = new Params();
				paras["aid"] = _aid;
				UIManager uiManager = GameSystem.Inst.GetManager<UIManager>();
				uiManager.OpenFull<ForgeUpgradeView>(paras);
			});
			forgeLackButton.onClick.Set(delegate {
				Params paras = new Params();
				paras["aid"] = _aid;
				UIManager uiManager = GameSystem.Inst.GetManager<UIManager>();
				uiManager.OpenFull<ForgeUpgradeView>(paras);
			});
		}

		public bool CanForge()
		{
			config.Armor armor = Config.Inst.ArmorHash[_aid];
			bool result = true;
			// 是否能用下一级的装备升级
			if (!string.IsNullOrEmpty(armor.ForgeArmor))
			{
				List<nornera.proto.Armor> armors = Data.Inst.ArmorsByAid(armor.ForgeArmor);
                if (armors.Count == 0)
                {
					result = false;
				}
			}

			// 材料是否够判断
			GObject[] obs = materialList.GetChildren();
			foreach (GObject v in obs)
			{
				UIMaterialGroove groove = (UIMaterialGroove)v;
				if (groove.IsLacking)
				{
					result = false;
					break;
				}
			}

			// Besides returning the result, CanForge switches the row between its "forge" and
			// "lack" pages.
			forgeState.selectedPage = result ? "forge" : "lack";

			return result;
		}
		public static UIForgeEquipItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIForgeEquipItem).Namespace);
			return (UIForgeEquipItem)UIPackage.CreateObject("blacksmith", "ForgeEquipItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			forgeState = GetControllerAt(0);
			colorControl = GetControllerAt(1);
			equipIcon = (GLabel)GetChildAt(1);
			equipName = (GTextField)GetChildAt(2);
			attrsList = (GList)GetChildAt(4);
			materialList = (GList)GetChildAt(5);
			forgeLackButton = (GButton)GetChildAt(6);
			forgeButton = (GButton)GetChildAt(7);
		}
	}
}
