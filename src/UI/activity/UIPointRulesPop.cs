/*
 * Popup listing point rules: Init takes comma-separated rule ids, renders one row per rule from
 * config and sizes the list to the rows' total height.
 */
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;
using System;
using config;
using manager;
using UI.components;

namespace UI.activity{
    using data;

    public class UIPointRulesPop : GComponent
    {

        public GList ruleList;
        public const string URL = "ui://t5vm5jnghvz4q";

        public void Init(string rules)
        {
            float sumHeight = 0;
            string[] ruleArr = rules.Split(',');
            UIUitls.SetList(ruleList, delegate(int index, GObject item)
            {
                UIRuleItem cmp = item as UIRuleItem;
                string ruleId = ruleArr[index];
                // Each id must exist in EventPointRuleHash or the lookup throws.
                EventPointRule cfgRule = Config.Inst.EventPointRuleHash[ruleId];
                // The unit value, with thousands separators, fills the placeholder in the rule
                // title.
                cmp.title = GameUtils.ReplacePlaceholder(cfgRule.Title, GameUtils.FormatThousandNumber(cfgRule.UnitValue));
                UIUitls.Set(cmp.value, cfgRule.UnitPoint);
                sumHeight += cmp.actualHeight;
            });
            ruleList.numItems = ruleArr.Length;
            // The height is the sum the renderer added up while numItems was set.
            ruleList.SetSize(ruleList.width, sumHeight);
            EnsureBoundsCorrect();
        }

        public static UIPointRulesPop CreateInstance(){
			UIManager.Inst.AddPackage(typeof(UIPointRulesPop).Namespace);
			return (UIPointRulesPop)UIPackage.CreateObject("activity", "PointRulesPop");
		}

		public override void ConstructFromXML(XML xml){
			base.ConstructFromXML(xml);
			ruleList = (GList)GetChildAt(0);
		}
    }
}
