/*
 * List row for one building benefit, showing its name, icon, current value and an optional signed
 * bonus, both formatted by the benefit's numberFormat. ConstructFromXML binds the child slots by
 * index, and CreateInstance loads the building package before creating the row.
 */
using UnityEngine;
using FairyGUI;
using manager;
using nornera;
using config;


namespace UI.building{
	public class UIBenefitItemH : GLabel {

		public Controller valueColor;
		public GLabel benefitIcon;
		public GLabel curValue;
		public GLabel effectValue;
		public const string URL = "ui://ckpnh6tddrj0l";

		public UIBenefitItemH () : base () {

		}

		public void InitWithBenifit(BuildingBenifitData benefitData,float diffValue){
			this.title = benefitData.name;
			(this.benefitIcon as UIBuildBenefitIcon).InitWithBid(benefitData.field);
			float baseNumber = float.Parse (benefitData.value.ToString ());
			_formatDetailStr (this.curValue, benefitData.numberFormat,baseNumber);
			// A negative bonus is shown only when the benefit has buffs; rows without buffs show a
			// bonus only when it is positive.
			if (!string.IsNullOrEmpty (benefitData.buffs)||diffValue>0) {
				if (diffValue > 0) {
					_formatDetailStr (this.effectValue, benefitData.numberFormat,diffValue);
					// The "+" is added only when formatting produced text, so a blank result stays
					// blank.
					if(!string.IsNullOrEmpty(this.effectValue.title)){
						this.effectValue.title = "+" + this.effectValue.title;
					}
				} else if (diffValue < 0) {
					_formatDetailStr (this.effectValue, benefitData.numberFormat,diffValue);
				}else{
					UIUitls.Set (this.effectValue, string.Empty);
				}
			} else {
				UIUitls.Set (this.effectValue, string.Empty);
			}
		}

		public void InirWithWord(string wordString)
		{
			this.title=wordString;
			(this.benefitIcon as UIBuildBenefitIcon).InitWithWord ();
		}

		/// <summary>
		/// "percent" appends "%", "time" truncates to an int, and "perHour" appends "/H". The
		/// default rounds to the nearest int and leaves the label blank at zero or below, e.g. 2.6
		/// shows 3 and 0.4 shows nothing.
		/// </summary>
		private void _formatDetailStr(GLabel label, string  numberFormat,float value) {
			switch(numberFormat)
			{
			case "percent":
				UIUitls.Set(label,GameUtils.FormatThousandNumber(value));
				label.title+="%";
				break;
			case "time":
				UIUitls.Set(label,GameUtils.FormatTimeStr((int)value));
				break;
			case "perHour":
				UIUitls.Set(label, value);
				label.title+="/H";
				break;
			default:
				int i=(int)Mathf.RoundToInt(value);
				if(i>0){
					UIUitls.Set(label,i);
				}else{
					UIUitls.Set(label, "");
				}
				break;
			}
		}
		public static UIBenefitItemH CreateInstance ()
		{ 
			UIManager.Inst.AddPackage (typeof(UIBenefitItemH).Namespace);
			return (UIBenefitItemH)UIPackage.CreateObject ("building", "BenefitItemH");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{ 
			base.ConstructFromXML (xml);

			valueColor = this.GetControllerAt (0);
			benefitIcon = (GLabel)this.GetChildAt (0);
			// Child 1 is not bound.
			curValue = (GLabel)this.GetChildAt (2);
			effectValue = (GLabel)this.GetChildAt (3);
		}
	}
}
