/*
 * Shows one reward entry. A diamond id switches extraState to "yes" and fills only the icon and
 * count. Any other item id switches it to "no" and also fills a name, read from the embedded info
 * popup. SetData chooses the brown or white text pair and fontState page, then hands them to
 * InitUI.
 */
using UnityEngine;
using manager;

namespace UI.shop
{
	public class UIRewardItem : FairyGUI.GComponent
	{
		public FairyGUI.Controller extraState;
		public FairyGUI.Controller fontState;
		public UICommonIcon thingIcon;
		public FairyGUI.GComponent hideInfo;
		public FairyGUI.GTextField goodName_brown;
		public FairyGUI.GTextField goodCount_brown;
		public FairyGUI.GTextField goodName_white;
		public FairyGUI.GTextField goodCount_white;
		public const string URL = "ui://r4r6f6exis1m6";

		public static UIRewardItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIRewardItem).Namespace);
			return (UIRewardItem)FairyGUI.UIPackage.CreateObject("shop", "RewardItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are also fetched by index, so their order must match the layout.
			this.extraState = this.GetControllerAt(0);
			this.fontState = this.GetControllerAt(1);
			this.thingIcon = (UICommonIcon)this.GetChildAt(1);
			this.hideInfo = (FairyGUI.GComponent)this.GetChildAt(2);
			this.goodName_brown = (FairyGUI.GTextField)this.GetChildAt(5);
			this.goodCount_brown = (FairyGUI.GTextField)this.GetChildAt(6);
			this.goodName_white = (FairyGUI.GTextField)this.GetChildAt(8);
			this.goodCount_white = (FairyGUI.GTextField)this.GetChildAt(9);
		}

		/// <summary>
		/// nameTxt and countTxt are the pair SetData chose; the other pair is left untouched.
		/// </summary>
		private void InitUI(string tid, int count, FairyGUI.GTextField nameTxt, FairyGUI.GTextField countTxt)
		{
			var conf = config.Config.Inst;

			if (tid.Equals(conf.ResourceIds.DiamondId))
			{
				this.extraState.SetSelectedPage("yes");
				this.thingIcon.InitWithRid(conf.ResourceIds.DiamondId);
				UIUitls.Set(countTxt, count);
			}
			else
			{
				this.extraState.SetSelectedPage("no");
				this.thingIcon.InitWithTid(tid);
				UIUitls.Set(countTxt, count);
				// The name is read back from the popup after InitWithTid fills its title, so
				// hideInfo must be a UIThingInfoPop in the layout.
				var trueComponentExtension = this.hideInfo as components.UIThingInfoPop;
				var component = trueComponentExtension.InitWithTid(tid, true);
				UIUitls.Set(nameTxt, component.title.text);
			}
		}

		/// <summary>
		/// window true selects the brown texts and false the white ones; UIShopItem's reward list
		/// passes false.
		/// </summary>
		public void SetData(string tid, int count, bool window)
		{
			if (window)
			{
				this.fontState.SetSelectedPage("brown");
				this.InitUI(tid, count, this.goodName_brown, this.goodCount_brown);	
			}
			else
			{
				this.fontState.SetSelectedPage("white");
				this.InitUI(tid, count, this.goodName_white, this.goodCount_white);
			}
		}
	}
}
