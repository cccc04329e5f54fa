/*
 * Typed wrappers for items of the FairyGUI "dragoncave" package, following the same pattern as the
 * components wrappers: CreateInstance passes the class namespace ("UI.dragoncave") to
 * UIManager.AddPackage, creates the named item, and casts it to the wrapper type. FairyGUI then
 * calls ConstructFromXML, which runs the base construction first and then stores controllers and
 * children, looked up by index, in public fields. Several children are cast to UIRequireItem, so
 * that type must be registered as the extension for those child items before the parent is
 * created, or the casts throw.
 */
using FairyGUI;

namespace UI.dragoncave
{
	public class UIAuraUpgrade : FairyGUI.GComponent
	{
		public FairyGUI.Controller stateControl;
		public FairyGUI.GLabel windowTitle;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GTextField curLvLabel;
		public FairyGUI.GTextField curLvAttrLabel;
		public FairyGUI.GGroup curLvGp;
		public FairyGUI.GTextField nextLvLabel;
		public FairyGUI.GTextField nextLvAttrLabel;
		public FairyGUI.GTextField powerAddLabel;
		public FairyGUI.GGroup nextLvGp;
		/// <summary>
		/// Typed as UIRequireItem rather than a base FairyGUI type, so the cast at child 15
		/// succeeds only when that child was built as a UIRequireItem.
		/// </summary>
		public UIRequireItem obsidianItem;
		public FairyGUI.GButton upgradeButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzm0l1n";

		public UIAuraUpgrade()
		{
		}

		public static UIAuraUpgrade CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAuraUpgrade).Namespace);
			return (UIAuraUpgrade)UIPackage.CreateObject("dragoncave", "AuraUpgrade");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// The first controller of the item, bound before any children.
			stateControl = GetControllerAt(0);
			windowTitle = (FairyGUI.GLabel)GetChildAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			// Child 3 is skipped; the current-level block ends with its group at index 6 and the
			// next-level block, after skipping child 7, ends with its group at index 11.
			curLvLabel = (FairyGUI.GTextField)GetChildAt(4);
			curLvAttrLabel = (FairyGUI.GTextField)GetChildAt(5);
			curLvGp = (FairyGUI.GGroup)GetChildAt(6);
			nextLvLabel = (FairyGUI.GTextField)GetChildAt(8);
			nextLvAttrLabel = (FairyGUI.GTextField)GetChildAt(9);
			powerAddLabel = (FairyGUI.GTextField)GetChildAt(10);
			nextLvGp = (FairyGUI.GGroup)GetChildAt(11);
			// Children 12 to 14 are skipped before the requirement item.
			obsidianItem = (UIRequireItem)GetChildAt(15);
			upgradeButton = (FairyGUI.GButton)GetChildAt(16);
			center = (FairyGUI.GGroup)GetChildAt(17);
		}
	}

	public class UIAuras : FairyGUI.GComponent
	{
		public FairyGUI.GLabel windowTitle;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList dragonAurasList;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzm0l1l";

		public UIAuras()
		{
		}

		public static UIAuras CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAuras).Namespace);
			return (UIAuras)UIPackage.CreateObject("dragoncave", "Auras");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is left unbound; children 1 to 4 are bound in order.
			windowTitle = (FairyGUI.GLabel)GetChildAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			dragonAurasList = (FairyGUI.GList)GetChildAt(3);
			center = (FairyGUI.GGroup)GetChildAt(4);
		}
	}

	public class UIDragon : FairyGUI.GComponent
	{
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList dragonList;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzrh8s0";

		public UIDragon()
		{
		}

		public static UIDragon CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIDragon).Namespace);
			return (UIDragon)UIPackage.CreateObject("dragoncave", "Dragon");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Uses the same child positions as UIDragonAppoint, but the two are separate package
			// items, so a layout change in one does not carry over to the other.
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			dragonList = (FairyGUI.GList)GetChildAt(3);
			center = (FairyGUI.GGroup)GetChildAt(4);
		}
	}

	public class UIDragonAppoint : FairyGUI.GComponent
	{
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList dragonList;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzmrqrc";

		public UIDragonAppoint()
		{
		}

		public static UIDragonAppoint CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIDragonAppoint).Namespace);
			return (UIDragonAppoint)UIPackage.CreateObject("dragoncave", "DragonAppoint");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 and 1 are not exposed; indices match UIDragon.
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			dragonList = (FairyGUI.GList)GetChildAt(3);
			center = (FairyGUI.GGroup)GetChildAt(4);
		}
	}

	public class UIDragonDetail : FairyGUI.GComponent
	{
		public FairyGUI.Controller levelState;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel nameLabel;
		public FairyGUI.GButton detailButton;
		public FairyGUI.GTextField powerLabel;
		public FairyGUI.GGroup powerGp;
		public FairyGUI.GButton payTributeButton;
		/// <summary>
		/// Two UIRequireItem children sit next to each other at 11 and 12 and are told apart only
		/// by index.
		/// </summary>
		public UIRequireItem dragonSoulItem;
		public UIRequireItem crystalItem;
		public FairyGUI.GButton upgradeButton;
		public FairyGUI.GLabel talentIcon;
		public FairyGUI.GTextField talentName;
		public FairyGUI.GTextField curLevel;
		public FairyGUI.GTextField nextLevel;
		public FairyGUI.GTextField dragonLevel;
		public FairyGUI.GComponent dragonIcon;
		public FairyGUI.GGraph dragonEffectHolder;
		public FairyGUI.GImage upgradeTip;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzrh8s1";

		public UIDragonDetail()
		{
		}

		public static UIDragonDetail CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIDragonDetail).Namespace);
			return (UIDragonDetail)UIPackage.CreateObject("dragoncave", "DragonDetail");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Bound as the first controller; children 0, 1, 5, 8, 10, 16, 18, 21 and 22 are not
			// exposed.
			levelState = GetControllerAt(0);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			nameLabel = (FairyGUI.GLabel)GetChildAt(3);
			detailButton = (FairyGUI.GButton)GetChildAt(4);
			powerLabel = (FairyGUI.GTextField)GetChildAt(6);
			powerGp = (FairyGUI.GGroup)GetChildAt(7);
			payTributeButton = (FairyGUI.GButton)GetChildAt(9);
			dragonSoulItem = (UIRequireItem)GetChildAt(11);
			crystalItem = (UIRequireItem)GetChildAt(12);
			upgradeButton = (FairyGUI.GButton)GetChildAt(13);
			talentIcon = (FairyGUI.GLabel)GetChildAt(14);
			talentName = (FairyGUI.GTextField)GetChildAt(15);
			curLevel = (FairyGUI.GTextField)GetChildAt(17);
			nextLevel = (FairyGUI.GTextField)GetChildAt(19);
			dragonLevel = (FairyGUI.GTextField)GetChildAt(20);
			// Cast only to the base GComponent, so its own children must be reached through
			// GetChild or GetChildAt.
			dragonIcon = (FairyGUI.GComponent)GetChildAt(23);
			dragonEffectHolder = (FairyGUI.GGraph)GetChildAt(24);
			upgradeTip = (FairyGUI.GImage)GetChildAt(25);
			// Index 26 is the highest bound here, so the item needs at least 27 children.
			center = (FairyGUI.GGroup)GetChildAt(26);
		}
	}

	public class UIDragonRecruit : FairyGUI.GComponent
	{
		public FairyGUI.Controller contentControl;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GTextField nameLabel;
		public FairyGUI.GButton detailButton;
		public FairyGUI.GTextField descLabel;
		public FairyGUI.GButton recruitButton;
		public FairyGUI.GList requireList;
		public FairyGUI.GComponent dragonIcon;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzrh8s2";

		public UIDragonRecruit()
		{
		}

		public static UIDragonRecruit CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIDragonRecruit).Namespace);
			return (UIDragonRecruit)UIPackage.CreateObject("dragoncave", "DragonRecruit");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			contentControl = GetControllerAt(0);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			// Here the name is a GTextField, while UIDragonDetail binds its name as a GLabel; each
			// cast must match the child type in that item's own layout.
			nameLabel = (FairyGUI.GTextField)GetChildAt(5);
			detailButton = (FairyGUI.GButton)GetChildAt(6);
			descLabel = (FairyGUI.GTextField)GetChildAt(7);
			recruitButton = (FairyGUI.GButton)GetChildAt(9);
			requireList = (FairyGUI.GList)GetChildAt(10);
			// Children 3, 4 and 8 are skipped; the icon is a plain GComponent.
			dragonIcon = (FairyGUI.GComponent)GetChildAt(11);
			center = (FairyGUI.GGroup)GetChildAt(12);
		}
	}

	public class UIPayTribute : FairyGUI.GComponent
	{
		public FairyGUI.GLabel dragonSoulIcon;
		public FairyGUI.GLabel dragonSoulLabel;
		public FairyGUI.GLabel obsidianIcon;
		public FairyGUI.GLabel obsidianLabel;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel backImg;
		public FairyGUI.GList treasureList;
		public FairyGUI.GTextField emptyTip;
		public FairyGUI.GGraph holder;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzmrqra";

		public UIPayTribute()
		{
		}

		public static UIPayTribute CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIPayTribute).Namespace);
			return (UIPayTribute)UIPackage.CreateObject("dragoncave", "PayTribute");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// This item binds no controller; binding starts at child 1.
			dragonSoulIcon = (FairyGUI.GLabel)GetChildAt(1);
			dragonSoulLabel = (FairyGUI.GLabel)GetChildAt(2);
			obsidianIcon = (FairyGUI.GLabel)GetChildAt(4);
			obsidianLabel = (FairyGUI.GLabel)GetChildAt(5);
			// Children 3, 6 and 7 are skipped, so the close button sits at index 8.
			closeButton = (FairyGUI.GButton)GetChildAt(8);
			backImg = (FairyGUI.GLabel)GetChildAt(9);
			// Children 10 to 12 are skipped before the list.
			treasureList = (FairyGUI.GList)GetChildAt(13);
			emptyTip = (FairyGUI.GTextField)GetChildAt(14);
			holder = (FairyGUI.GGraph)GetChildAt(15);
			center = (FairyGUI.GGroup)GetChildAt(16);
		}
	}

	public class UITributeNum : FairyGUI.GComponent
	{
		public FairyGUI.Controller gainThingsControl;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel goodsIcon;
		public FairyGUI.GTextField goodsName;
		public FairyGUI.GTextField goodsDesc;
		public FairyGUI.GComponent numberSlider;
		public FairyGUI.GButton tributeButton;
		public FairyGUI.GLabel dragonSoulIcon;
		public FairyGUI.GLabel dragonSoulLabel;
		public FairyGUI.GLabel obsidianIcon;
		public FairyGUI.GLabel obsidianLabel;
		public FairyGUI.GTextField ownLabel;
		public FairyGUI.GGroup center;
		public const string URL = "ui://wx6twwzzrgevz";

		public UITributeNum()
		{
		}

		public static UITributeNum CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITributeNum).Namespace);
			return (UITributeNum)UIPackage.CreateObject("dragoncave", "TributeNum");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			gainThingsControl = GetControllerAt(0);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			goodsIcon = (FairyGUI.GLabel)GetChildAt(3);
			goodsName = (FairyGUI.GTextField)GetChildAt(4);
			goodsDesc = (FairyGUI.GTextField)GetChildAt(5);
			// Cast only to GComponent, so slider-specific behaviour has to be reached through the
			// child's own children or by a further cast.
			numberSlider = (FairyGUI.GComponent)GetChildAt(6);
			tributeButton = (FairyGUI.GButton)GetChildAt(7);
			// Children 8 to 10 are skipped; soul and obsidian labels follow the same
			// icon-then-label pairing as in UIPayTribute, at 11/12 and 14/15.
			dragonSoulIcon = (FairyGUI.GLabel)GetChildAt(11);
			dragonSoulLabel = (FairyGUI.GLabel)GetChildAt(12);
			obsidianIcon = (FairyGUI.GLabel)GetChildAt(14);
			obsidianLabel = (FairyGUI.GLabel)GetChildAt(15);
			// Children 16 and 17 are skipped before the owned label, and child 19 before the group
			// at index 20.
			ownLabel = (FairyGUI.GTextField)GetChildAt(18);
			center = (FairyGUI.GGroup)GetChildAt(20);
		}
	}
}
