/*
 * Label showing one resource's owned and required amounts. A controller page shows 0 when there is
 * enough and 1 when short, and the icon and plus button open quick buy. Two InitWithResType
 * overloads read the owned amount from city resources, and one takes it from the caller. Click
 * handlers are registered once per instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using FairyGUI;
using FairyGUI.Utils;
using data;
using manager;
using config;
using nornera;

namespace UI.components
{
    public class UIBasicResItem : GLabel
    {
		public string resId;
		private long ownCount;
		private long needCount;
		/// <summary>
		/// Guards RegisterButtonHandle so repeated inits do not stack click listeners.
		/// </summary>
		private bool _initHandler;
        public Controller buttonShow;
        public GButton plusButton;
        public GLabel curVal;
        public GLabel needVal;
        public const string URL = "ui://p6z618of956z0";

        public long NeedCount { get { return needCount; } }

        /// <summary>
        /// The need is needValue multiplied by baseCount. Example: 50 × 3 gives 150.
        /// </summary>
        public void InitWithResType(string resId, long needValue, int baseCount, BackgroundOption quickBuyBgOption = BackgroundOption.DIAMOND)
        {
			this.resId = resId;
			(GetChild("icon") as UIResourceIcon).InitWithRid(resId);
			RefreshNeedValue(needValue * baseCount);
			RegisterButtonHandle(quickBuyBgOption);
		}

		public void InitWithResType(string resId, long needValue, BackgroundOption quickBuyBgOption = BackgroundOption.DIAMOND)
        {
			this.resId = resId;
			(GetChild("icon") as UIResourceIcon).InitWithRid(resId);
			RefreshNeedValue(needValue);
			RegisterButtonHandle(quickBuyBgOption);
		}

		/// <summary>
		/// The owned amount comes from curValue instead of city resources; a later RefreshCurValue
		/// would replace it with the city amount.
		/// </summary>
		public void InitWithResType(string resId, long needValue, long curValue, BackgroundOption quickBuyBgOption = BackgroundOption.DIAMOND)
        {
			this.resId = resId;
			(GetChild("icon") as UIResourceIcon).InitWithRid(resId);

			ownCount = curValue;
			needCount = needValue;
			UIUitls.Set(needVal, needCount);
			UIUitls.Set(curVal, ownCount);
			ControlStateShow();
			RegisterButtonHandle(quickBuyBgOption);
		}

		/// <summary>
		/// Changes the need and then re-reads the owned amount, so both labels and the state agree.
		/// </summary>
		public void RefreshNeedValue(long needValue)
        {
			needCount = needValue;
			RefreshCurValue();
		}


		public void RefreshCurValue()
        {
			ownCount = UICommon.Inst.GetCityResById(resId);
			UIUitls.Set(needVal, needCount);
			UIUitls.Set(curVal, ownCount);
			ControlStateShow();
		}

		private void ControlStateShow()
        {
			// Equal amounts count as enough (page 0).
			buttonShow.selectedIndex = ownCount >= needCount ? 0 : 1;
		}

		private void RegisterButtonHandle(BackgroundOption quickBuyBgOption)
        {
			// The handlers read resId and needCount when clicked, so later inits update what they
			// open, but quickBuyBgOption stays as captured on the first call.
			if (_initHandler == false)
            {
				GetChild("icon").asLabel.onClick.Add(() =>
				{
					UICommon.Inst.OpenQuickBuyView(resId, needCount, quickBuyBgOption);
				});
				plusButton.onClick.Add(() =>
				{
					UICommon.Inst.OpenQuickBuyView(resId, needCount, quickBuyBgOption);
				});
				_initHandler = true;
			}
		}

		/// <summary>
		/// True when the item is on the short page, which is the shortage state set by
		/// ControlStateShow.
		/// </summary>
		public bool IsNotStorage()
        {
			return buttonShow.selectedIndex == 1;
		}

		/// <summary>
		/// Example: owned 40 and need 150 returns 110; it returns 0 whenever the amount is enough.
		/// </summary>
		public long DifferenceValue()
        {
			if (IsNotStorage() == true)
            {
				return needCount - ownCount;
			}
            return 0;
		}

		public static UIBasicResItem CreateInstance()
        {
		    UIManager.Inst.AddPackage(typeof(UIBasicResItem).Namespace);
		    return (UIBasicResItem)UIPackage.CreateObject("components", "BasicResItem");
        }

        /// <summary>
        /// Children are taken by position, so these indices depend on the component's layout order.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            buttonShow = GetControllerAt(0);
            plusButton = (GButton)GetChildAt(1);
            curVal = (GLabel)GetChildAt(2);
            needVal = (GLabel)GetChildAt(4);
        }
    }
}
