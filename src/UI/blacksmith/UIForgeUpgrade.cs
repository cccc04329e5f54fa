/*
 * Typed view of the blacksmith ForgeUpgrade panel, binding six controllers, many children and one
 * transition by fixed index after the base class builds the layout. It embeds a UIForgeTransition
 * at child 58, so building this panel also runs that component's own binding. Both classes, and
 * UIForgeCondItem, need their registrations in place before CreateInstance runs.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.blacksmith {
	public class UIForgeUpgrade:GComponent {
		public Controller stateShow;
		public Controller condsType;
		public Controller targetQuality;
		public Controller changeState;
		public Controller buttonState;
		public Controller notch;
		public GLabel backImg;
		public GButton diamondLabel;
		public GLabel windowTitle;
		public GButton closeButton;
		public GList attrsList;
		public GButton suitDetailButton;
		public GList suitAttrsList;
		public GGroup suitBonus;
		public GButton originButton;
		public GButton fastForgeButton;
		public GButton forgeButton;
		public GButton redoButton;
		public GTextField queueName;
		public GProgressBar queuePb;
		public GButton speedButton;
		public GButton detailButton;
		public GTextField armorName;
		public UIForgeCondItem preArmor;
		public GGroup preArmorGp;
		public GGroup targetArmor;
		public UIForgeCondItem material1;
		public UIForgeCondItem material2;
		public UIForgeCondItem material3;
		public UIForgeCondItem material4;
		public GGroup right1;
		public GLabel armorIcon;
		public UIForgeTransition forgeTrans;
		public GGraph forgeHolder;
		public GGroup right;
		public GGroup left;
		public Transition flyUp;
		public const string URL = "ui://tvbo9qu47lyc2m";

		public UIForgeUpgrade() {
		}

		public static UIForgeUpgrade CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIForgeUpgrade).Namespace);
            return (UIForgeUpgrade)UIPackage.CreateObject("blacksmith", "ForgeUpgrade");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// Controllers are read by position 0 to 5. All six are Controller, so reordering them
			// in the layout changes which field points at which without any error.
			stateShow = GetControllerAt(0);
			condsType = GetControllerAt(1);
			targetQuality = GetControllerAt(2);
			changeState = GetControllerAt(3);
			buttonState = GetControllerAt(4);
			notch = GetControllerAt(5);
			backImg = (GLabel)(GetChildAt(1));
			diamondLabel = (GButton)(GetChildAt(3));
			windowTitle = (GLabel)(GetChildAt(4));
			closeButton = (GButton)(GetChildAt(5));
			attrsList = (GList)(GetChildAt(10));
			suitDetailButton = (GButton)(GetChildAt(15));
			suitAttrsList = (GList)(GetChildAt(16));
			suitBonus = (GGroup)(GetChildAt(17));
			originButton = (GButton)(GetChildAt(18));
			fastForgeButton = (GButton)(GetChildAt(20));
			forgeButton = (GButton)(GetChildAt(21));
			redoButton = (GButton)(GetChildAt(22));
			queueName = (GTextField)(GetChildAt(23));
			queuePb = (GProgressBar)(GetChildAt(24));
			speedButton = (GButton)(GetChildAt(25));
			detailButton = (GButton)(GetChildAt(28));
			armorName = (GTextField)(GetChildAt(29));
			preArmor = (UIForgeCondItem)(GetChildAt(40));
			preArmorGp = (GGroup)(GetChildAt(41));
			targetArmor = (GGroup)(GetChildAt(43));
			// Material slots sit at indexes 45, 48, 51 and 54, three apart, with the two children
			// between each pair unbound. preArmor at 40 uses the same UIForgeCondItem type.
			material1 = (UIForgeCondItem)(GetChildAt(45));
			material2 = (UIForgeCondItem)(GetChildAt(48));
			material3 = (UIForgeCondItem)(GetChildAt(51));
			material4 = (UIForgeCondItem)(GetChildAt(54));
			right1 = (GGroup)(GetChildAt(56));
			armorIcon = (GLabel)(GetChildAt(57));
			// forgeTrans is a nested UIForgeTransition. Its material and preArmor slots are
			// separate objects from material1 to material4 and preArmor bound here.
			forgeTrans = (UIForgeTransition)(GetChildAt(58));
			forgeHolder = (GGraph)(GetChildAt(59));
			right = (GGroup)(GetChildAt(60));
			left = (GGroup)(GetChildAt(62));
			// flyUp is the only transition bound. It is fetched at index 0 and never started by
			// this class.
			flyUp = GetTransitionAt(0);
		}
	}
}
