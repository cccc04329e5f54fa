/*
 * Typed wrappers for items of the FairyGUI "components" package: each class subclasses GComponent
 * and exposes the item's controllers and children as public fields. A caller creates a view
 * through the class's CreateInstance, which first passes the class namespace to
 * UIManager.AddPackage and then asks UIPackage.CreateObject for the item by package and item name.
 * FairyGUI then runs ConstructFromXML, where each class looks up its controllers and children by
 * position and stores them in fields. BindAll must run before any CreateInstance, because without
 * the URL-to-type mapping the factory builds a plain GComponent and the cast in CreateInstance
 * throws InvalidCastException.
 */
using FairyGUI;

namespace UI.components
{
	/// <summary>
	/// Only one child of this item is exposed; the child at index 0 stays reachable only through
	/// GetChildAt.
	/// </summary>
	public class UILoadingSmallTip : FairyGUI.GComponent
	{
		/// <summary>
		/// Set in ConstructFromXML, so it is null on an instance whose XML construction has not
		/// run.
		/// </summary>
		public FairyGUI.GGraph loadingHolder;
		/// <summary>
		/// BindAll registers this class under this package-item URL, so the value must equal the
		/// item's URL in the loaded package or the factory never produces this type.
		/// </summary>
		public const string URL = "ui://p6z618ofeu0c56";

		/// <summary>
		/// The factory creates registered extension types through this parameterless constructor;
		/// children do not exist yet here, so field binding waits for ConstructFromXML.
		/// </summary>
		public UILoadingSmallTip()
		{
		}

		public static UILoadingSmallTip CreateInstance()
		{
			// The argument is the namespace string "UI.components", not the bare package name used
			// on the next line; the package has to be available before CreateObject can resolve
			// the item.
			manager.UIManager.Inst.AddPackage(typeof(UILoadingSmallTip).Namespace);
			// If the item cannot be found, CreateObject returns null and the cast passes null
			// through, so callers see null rather than an exception.
			return (UILoadingSmallTip)UIPackage.CreateObject("components", "LoadingSmallTip");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// The base call builds the controllers and children from the XML, so it has to come
			// before any GetChildAt or GetControllerAt lookup.
			base.ConstructFromXML(xml);

			// Index 1 is the second child in the designer's order; if the layout is reordered so
			// that a non-graph sits there, this cast throws.
			loadingHolder = (FairyGUI.GGraph)GetChildAt(1);
		}
	}

	public class UIQuickBuy : FairyGUI.GComponent
	{
		/// <summary>
		/// Controllers and children are held in separate lists, so this controller takes index 0
		/// even though child 0 is a different object.
		/// </summary>
		public FairyGUI.Controller empty;
		public FairyGUI.GLabel titleTxt;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList goodsList;
		public FairyGUI.GLabel goodsIcon;
		public FairyGUI.GTextField goodsNeedLabel;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618of9psi10";

		public UIQuickBuy()
		{
		}

		public static UIQuickBuy CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIQuickBuy).Namespace);
			return (UIQuickBuy)UIPackage.CreateObject("components", "QuickBuy");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			empty = GetControllerAt(0);
			// Child 0 is not bound; binding starts at the second child.
			titleTxt = (FairyGUI.GLabel)GetChildAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			goodsList = (FairyGUI.GList)GetChildAt(3);
			goodsIcon = (FairyGUI.GLabel)GetChildAt(4);
			goodsNeedLabel = (FairyGUI.GTextField)GetChildAt(5);
			// Children 6 and 7 are skipped, so the item needs at least nine children for index 8
			// to resolve.
			center = (FairyGUI.GGroup)GetChildAt(8);
		}
	}

	public class UIResItem : FairyGUI.GComponent
	{
		public FairyGUI.Controller sizeState;
		public FairyGUI.GLabel resIcon;
		public FairyGUI.GTextField num;
		public const string URL = "ui://p6z618ofwo8u50";

		public UIResItem()
		{
		}

		public static UIResItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIResItem).Namespace);
			return (UIResItem)UIPackage.CreateObject("components", "ResItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 and child 0 (next line) can both be bound because GetControllerAt and
			// GetChildAt index different lists.
			sizeState = GetControllerAt(0);
			resIcon = (FairyGUI.GLabel)GetChildAt(0);
			num = (FairyGUI.GTextField)GetChildAt(1);
		}
	}

	public class UIRescueThing : FairyGUI.GComponent
	{
		public FairyGUI.Controller typeState;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel titleTxt;
		public FairyGUI.GList resOnlyList;
		public FairyGUI.GList resList;
		public FairyGUI.GList goodList;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofwo8u4z";

		public UIRescueThing()
		{
		}

		public static UIRescueThing CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIRescueThing).Namespace);
			return (UIRescueThing)UIPackage.CreateObject("components", "RescueThing");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			typeState = GetControllerAt(0);
			// Children 0 to 2 are left unbound; the close button is the fourth child.
			closeButton = (FairyGUI.GButton)GetChildAt(3);
			titleTxt = (FairyGUI.GLabel)GetChildAt(4);
			// Three separate lists sit at consecutive children 5, 6 and 7; code that fills them
			// has to pick the list by field, since their positions carry no other distinction.
			resOnlyList = (FairyGUI.GList)GetChildAt(5);
			resList = (FairyGUI.GList)GetChildAt(6);
			goodList = (FairyGUI.GList)GetChildAt(7);
			// Children 8 and 9 are skipped before the group at index 10.
			center = (FairyGUI.GGroup)GetChildAt(10);
		}
	}

	public class UISpeedUp : FairyGUI.GComponent
	{
		public FairyGUI.Controller contentState;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GGraph spineHolder;
		public FairyGUI.GTextField targetNameLabel;
		public FairyGUI.GTextField leftTimeLabel;
		public FairyGUI.GProgressBar timeProgress;
		public FairyGUI.GList goodsList;
		public FairyGUI.GTextField freeTimeLabel;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618of9psiw";

		public UISpeedUp()
		{
		}

		public static UISpeedUp CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UISpeedUp).Namespace);
			return (UISpeedUp)UIPackage.CreateObject("components", "SpeedUp");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			contentState = GetControllerAt(0);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			// A GGraph placeholder, bound like loadingHolder in UILoadingSmallTip; children 0 and
			// 1 are not exposed.
			spineHolder = (FairyGUI.GGraph)GetChildAt(3);
			targetNameLabel = (FairyGUI.GTextField)GetChildAt(4);
			// Child 5 is skipped between the target name and the remaining-time label.
			leftTimeLabel = (FairyGUI.GTextField)GetChildAt(6);
			timeProgress = (FairyGUI.GProgressBar)GetChildAt(7);
			goodsList = (FairyGUI.GList)GetChildAt(8);
			freeTimeLabel = (FairyGUI.GTextField)GetChildAt(9);
			// Child 10 is skipped; the group sits at index 11.
			center = (FairyGUI.GGroup)GetChildAt(11);
		}
	}

	public class UIUseGoods : FairyGUI.GComponent
	{
		public FairyGUI.Controller buttonControlPage;
		public FairyGUI.GLabel dialogTitleLabel;
		public FairyGUI.GLabel goodsIcon;
		public FairyGUI.GTextField goodsName;
		public FairyGUI.GTextField goodsDesc;
		public FairyGUI.GButton actionButton;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GButton buyAndUseButton;
		public FairyGUI.GLabel thingIcon;
		public FairyGUI.GTextField ownNumber;
		public FairyGUI.GButton useManyButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofy6m68";

		public UIUseGoods()
		{
		}

		public static UIUseGoods CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIUseGoods).Namespace);
			return (UIUseGoods)UIPackage.CreateObject("components", "UseGoods");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// The only controller of interest is the first one; any further controllers in the
			// item are not bound.
			buttonControlPage = GetControllerAt(0);
			dialogTitleLabel = (FairyGUI.GLabel)GetChildAt(1);
			goodsIcon = (FairyGUI.GLabel)GetChildAt(2);
			goodsName = (FairyGUI.GTextField)GetChildAt(3);
			goodsDesc = (FairyGUI.GTextField)GetChildAt(4);
			actionButton = (FairyGUI.GButton)GetChildAt(5);
			closeButton = (FairyGUI.GButton)GetChildAt(6);
			buyAndUseButton = (FairyGUI.GButton)GetChildAt(7);
			thingIcon = (FairyGUI.GLabel)GetChildAt(8);
			// Child 9 is skipped before the owned-number field, and child 11 before the use-many
			// button.
			ownNumber = (FairyGUI.GTextField)GetChildAt(10);
			useManyButton = (FairyGUI.GButton)GetChildAt(12);
			// With thirteen earlier positions in use, the item must have at least fourteen
			// children or this lookup fails.
			center = (FairyGUI.GGroup)GetChildAt(13);
		}
	}

	public class componentsBinder
	{
		public componentsBinder()
		{
		}

		/// <summary>
		/// Maps package-item URLs to the classes the factory should build, which is what lets each
		/// CreateInstance cast succeed; it must run before any item of this package is created.
		/// </summary>
		public static void BindAll()
		{
			// Most entries use a literal URL; entries for classes that declare a URL constant use
			// that constant, so a changed constant updates the mapping as well.
			UIObjectFactory.SetPackageItemExtension("ui://p6z618of7jhm59", typeof(UIFingerTip));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618of956z0", typeof(UIBasicResItem));
			// Registration covers nested use as well: a child of another item whose URL is
			// registered here is also built as the registered subclass.
			UIObjectFactory.SetPackageItemExtension(UIQuickBuy.URL, typeof(UIQuickBuy));
			UIObjectFactory.SetPackageItemExtension(UISpeedUp.URL, typeof(UISpeedUp));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofa31h5a", typeof(UICritEffect));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofb5yx5q", typeof(UICloudSpineLoad));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofd3rhh", typeof(UIChangeName));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofd7e52y", typeof(UIUnionPos));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofdc2h4f", typeof(UILightScreenLoad));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofdloc2i", typeof(UIDiamondLabel));
			UIObjectFactory.SetPackageItemExtension(UILoadingSmallTip.URL, typeof(UILoadingSmallTip));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofgg3c2z", typeof(UITroopsSoldierItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofgqap51", typeof(UIArmorBuff));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofgy1v2", typeof(UIConfirm));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofgy1v3", typeof(UITips));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofgy1v6", typeof(UIAlert));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofj8hib", typeof(UICommonAttrLabel));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofj8hic", typeof(UIMessagePopup));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofjjs85w", typeof(UISpeedUpGoodsItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofjx4t5t", typeof(UIMessagePopupH));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofm9tg3q", typeof(UIMessagePopupV));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofmixc3x", typeof(UIThingInfoPop));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofmm9b4e", typeof(UICloudLoad));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofmz9347", typeof(UICommonShare));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofoff24s", typeof(UICommonRewardUI));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpad511", typeof(UIBatchUse));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpad512", typeof(UIBuyGoods));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpcq91m", typeof(UINumberInputer));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpcq91n", typeof(UINumberSlider50));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpcw55v", typeof(UICommonGoodsItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpdcu55", typeof(UIFinger));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpfiv2t", typeof(UIStoreArmorItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofplvp3e", typeof(UIConnectH));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofplvp3f", typeof(UIConnectCross));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofplvp3g", typeof(UIConnectVUp));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofplvp3h", typeof(UIConnectVDown));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofplvp3i", typeof(UICornerUp));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofplvp3j", typeof(UICornerDown));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpwoh2g", typeof(UILineCornerMidUp));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofpwoh2h", typeof(UILineCornerMidDown));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofq7wpi", typeof(UIHeroLargeItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofq7wpl", typeof(UIHeroSmallItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofq7wpt", typeof(UIHeroAloneNameItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofr01142", typeof(UIDragonAloneItem));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofrogl2s", typeof(UIInputBox));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofs1rv1o", typeof(UILineCorner));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofs1rv1p", typeof(UILineCornerMid));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofs1rv1s", typeof(UILineCornerMidL));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofs1rv1u", typeof(UILineCornerMidR));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofs1rv1v", typeof(UILineH));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofs1rv1y", typeof(UILineV));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618oftbgw19", typeof(UILabelContent));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofti635p", typeof(UIUnionCoinLabel));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618oftq5530", typeof(UINumberSlider));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618oftrdud", typeof(UICommonReward));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618oftrr75u", typeof(UIDiamondCostConfirm));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofv6zt43", typeof(UIEmojiPop));
			UIObjectFactory.SetPackageItemExtension("ui://p6z618ofv6zt44", typeof(UIEmojiItem));
			UIObjectFactory.SetPackageItemExtension(UIRescueThing.URL, typeof(UIRescueThing));
			UIObjectFactory.SetPackageItemExtension(UIResItem.URL, typeof(UIResItem));
			UIObjectFactory.SetPackageItemExtension(UIUseGoods.URL, typeof(UIUseGoods));
		}
	}
}
