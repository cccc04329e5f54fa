/*
 * Shows one forging requirement, either a prerequisite armour or a material, with owned and needed
 * counts. Each Init method records the counts, calls ControlState to pick the isStorage page, and
 * binds a click whose action depends on that page. Depending on the page, the click shows an info
 * popup, chooses another instance, switches the forge view's target, or opens the material view.
 * ConstructFromXML binds controllers and children by index, so it must run before any Init call.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera;
using data;
using config;

namespace UI.blacksmith
{
    public class UIForgeCondItem : GButton
    {
        public Controller isStorage;
        public Controller typeControl;
        public GLabel armorIcon;
        public GLabel materialIcon;
        public GTextField curVal;
        public GTextField needVal;

        /// <summary>
        /// These counts are compared by ControlState. indirectMaterialNumber is set only for
        /// materials, and _exchange only for armours.
        /// </summary>
        private int ownNumber;
        private int needNumber;
        private int indirectMaterialNumber;
        private bool _exchange;

        public const string URL = "ui://tvbo9qu47lyc2n";

        public UIForgeCondItem()
        {

        }

        /// <summary>
        /// Armour requirements always need exactly one copy. With exchange false, the counts are
        /// hidden and the slot can reach only the yes or no pages.
        /// </summary>
        public void InitWithArmor(string aid, int armorId = 0, bool exchange = true)
        {
            _exchange = exchange;
            int _armorId = armorId;
            typeControl.SetSelectedPage("armor");
            UIArmorIcon armorThing = armorIcon as UIArmorIcon;
            Armor cfgArmor = Config.Inst.ArmorHash[aid];
            needNumber = 1;
            curVal.visible = exchange;
            needVal.visible = exchange;
            nornera.proto.Armor curArmor = global::data.Data.Inst.ArmorById(_armorId);
            // ownNumber is counted only when the given armour id is owned; otherwise it is zero.
            if (curArmor != null)
            {
                armorThing.InitWithArmor(curArmor);
                // ownNumber counts every STATE_NORMAL armour with this config id, not only the
                // given instance, so owning two copies yields 2.
                var normalArmorList = global::data.Data.Inst.Armors.FindAll(armor => { return armor.aid == aid && armor.state == nornera.proto.Armor.ArmorState.STATE_NORMAL; });
                ownNumber = normalArmorList.Count;
            }
            else
            {
                armorThing.InitWithAid(aid, false);
                ownNumber = 0;
            }
            ControlState();
            // A met requirement shows armour info, and several copies open the chooser with the
            // current instance. With none owned, the open ForgeUpgradeView switches its target to
            // this armour; when this slot shows that view's prerequisite, the change plays flyUp.
            armorIcon.onClick.Set(() =>
            {
                if (isStorage.selectedPage.Equals("yes"))
                {
                    manager.UIManager.Inst.PopupV(UI.components.UIThingInfoPop.CreateInstance().InitWithTid(aid, true), this);
                }
                else if (isStorage.selectedPage.Equals("enough"))
                {
                    Params p = new Params();
                    p["aid"] = aid;
                    p["currentArmorId"] = _armorId;
                    UIManager.Inst.OpenFull<ChooseArmorView>(p);
                }
                else
                {
                    ForgeUpgradeView view = manager.UIManager.Inst.GetCurrentView<ForgeUpgradeView>();
                    if (view != null)
                    {
                        view.ChangeTargetArmor(aid, 0);
                    }
                }
            });
        }

        public void InitWithMaterial(string mid, int number)
        {
            typeControl.SetSelectedPage("material");
            config.Material cfgMaterial = Config.Inst.MaterialHash[mid];
            (materialIcon as UIMaterialIcon).InitWithMaterial(mid);
            nornera.proto.Material curMaterial = global::data.Data.Inst.MaterialByMid(mid);
            // A material not found in the player's data counts as zero.
            ownNumber = curMaterial == null ? 0 : curMaterial.number;
            needNumber = number;
            indirectMaterialNumber = BlacksmithCommon.Inst.IndirectMaterialCount(mid);
            ControlState();
            // A met requirement shows material info; otherwise the material view opens fixed on
            // this material.
            materialIcon.onClick.Set(() =>
            {
                UIManager uiMgr = GameSystem.Inst.GetManager<UIManager>();
                if (isStorage.selectedPage.Equals("yes"))
                {
                    UIManager.Inst.PopupV(UI.components.UIThingInfoPop.CreateInstance().InitWithTid(mid, true), this);
                }
                else
                {
                    Params p = new Params();
                    p["mid"] = mid;
                    p["fixed"] = true;
                    uiMgr.OpenWindow<MaterialView>(p);
                }

            });
        }

        /// <summary>
        /// For armours, own above need with exchange on gives enough, own at least need gives yes,
        /// and anything else gives no. With need 1, owning 2 gives enough, 1 gives yes and 0 gives
        /// no. For materials, own at least need gives yes, an indirect count at least need gives
        /// message, and anything else gives no. For example, need 5 with own 3 and indirect 6 gives
        /// message.
        /// </summary>
        private void ControlState()
        {
            UIUitls.Set(curVal, ownNumber);
            UIUitls.Set(needVal, "/" + GameUtils.FormatNumber(needNumber));
            if (typeControl.selectedPage.Equals("armor"))
            {
                if (ownNumber > needNumber && _exchange)
                {
                    isStorage.selectedPage = "enough";
                }
                else if (ownNumber >= needNumber)
                {
                    isStorage.selectedPage = "yes";
                }
                else
                {
                    isStorage.selectedPage = "no";
                }
            }
            else if (typeControl.selectedPage.Equals("material"))
            {
                if (ownNumber >= needNumber)
                {
                    isStorage.selectedPage = "yes";
                }
                else if (indirectMaterialNumber >= needNumber)
                {
                    isStorage.selectedPage = "message";
                }
                else
                {
                    isStorage.selectedPage = "no";
                }
            }
        }

        /// <summary>
        /// Loads the package named after this class's namespace before creating the blacksmith
        /// ForgeCondItem component from it.
        /// </summary>
        public static UIForgeCondItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIForgeCondItem).Namespace);
            return (UIForgeCondItem)UIPackage.CreateObject("blacksmith", "ForgeCondItem");
        }

        /// <summary>
        /// Controllers and children are taken by position: controller 0 is isStorage, controller 1
        /// is typeControl, and children 0 to 3 are the two icons and the two count fields.
        /// Reordering the component's contents breaks these casts.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            isStorage = base.GetControllerAt(0);
            typeControl = base.GetControllerAt(1);
            armorIcon = (GLabel)base.GetChildAt(0);
            materialIcon = (GLabel)base.GetChildAt(1);
            curVal = (GTextField)base.GetChildAt(2);
            needVal = (GTextField)base.GetChildAt(3);
        }
    }
}
