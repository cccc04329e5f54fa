/*
 * Popup listing an armor suit's name and its addon attributes. InitData looks up the armor config
 * by aid, takes the addon list for its suit, and renders one white 18-point label per addon. The
 * suit id must have an addon entry, which InlayGemView checks before showing the suit button.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using manager;

namespace UI.blacksmith
{
    public class UISuitPop : GComponent
    {
        public GList suitAttrsList;
        public GTextField suitTxt;

        public const string URL = "ui://tvbo9qu4pm7540";

        public void InitData(string _aid)
        {
            config.Armor armorConfig =   config.Config.Inst.ArmorHash[_aid];
            System.Collections.Generic.List<config.ArmorSuitAddon> armorSuitAddonList = config.Config.Inst.ArmorSuitAddonHashList[armorConfig.SuitId].Array;
            // The name is set only when the suit has its own entry; otherwise the text field keeps
            // its content.
            if (config.Config.Inst.ArmorSuitHash.Contains(armorConfig.SuitId))
            {
                UIUitls.Set(suitTxt, config.Config.Inst.ArmorSuitHash[armorConfig.SuitId].Name);
            }
            UIUitls.SetList(suitAttrsList, delegate(int idx, GObject item) {                             
               UI.components.UICommonAttrLabel stItem = item as UI.components.UICommonAttrLabel;
               config.ArmorSuitAddon stArmorSuitAddon = armorSuitAddonList[idx];
                       
               stItem.SetTitleLabelFormat(Color.white, 18);
               stItem.SetValueLabelFontSize(18);
               stItem.InitWithAttr(stArmorSuitAddon.Buff,  (float)stArmorSuitAddon.EffectValue);
            },null);

            // numItems is set after the renderer is attached. EnsureBoundsCorrect then updates the
            // list's size at once, so its size is current when the popup is placed.
            suitAttrsList.numItems = armorSuitAddonList.Count;
            suitAttrsList.EnsureBoundsCorrect();
        }
        
        public static UISuitPop CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UISuitPop).Namespace);
            return (UISuitPop)UIPackage.CreateObject("blacksmith", "SuitPop");
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            suitAttrsList = (GList)GetChildAt(0);
            suitTxt = (GTextField)GetChildAt(1);
        }
    }
}
