/*
 * Draws one row of the building benefit list: the benefit name as title, its icon, and the signed
 * change value. ConstructFromXML binds the child objects by position, so the fields are set only
 * after the FairyGUI package builds the component.
 */
using FairyGUI;
using data;
using LitJson;

using UnityEngine;
namespace UI.building
{
	public  class UIBenefitItem:GLabel
	{
		public GProgressBar changePb;
		public GProgressBar currentPb;
		public GLabel benefitIcon;
		public GTextField value;
        public const string URL = "ui://ckpnh6tdjelx6";

		public UIBenefitItem ()
		{
		
		}
		
        public void InitWithBenift(BuildingBenifitData benefitData,float diffValue)
        {
            title= benefitData.name;
            (benefitIcon as UIBuildBenefitIcon).InitWithBid(benefitData.field);
            // A positive change gets an explicit "+". A negative one goes to the formatter
            // unchanged, and zero shows "+0" without formatting.
            if (diffValue > 0)
            {
                UIUitls.Set (value, "+" + BuildingCommon.Inst.FormatUpgradeValue(benefitData.numberFormat, diffValue));
            }
            else if (diffValue < 0)
            {
                UIUitls.Set (value, BuildingCommon.Inst.FormatUpgradeValue(benefitData.numberFormat, diffValue));
            }
            else
            {
                UIUitls.Set (value, "+0");
            }
            
        }
		
		public static  UIBenefitItem CreateInstance()
		{
            // The package is registered before CreateObject so the "building" package is loaded
            // when the object is created.
            manager.UIManager.Inst.AddPackage(typeof(UIBenefitItem).Namespace);
            return (UIBenefitItem)UIPackage.CreateObject("building", "BenefitItem");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            // These indexes follow the child order in the package layout; reordering the layout
            // breaks the casts.
            this.changePb = (GProgressBar)base.GetChildAt(1);
			this.currentPb = (GProgressBar)base.GetChildAt(2);
            this.benefitIcon = (GLabel)base.GetChildAt(3);
			this.value = (GTextField)base.GetChildAt(4);
		}
	}
}
