/*
 * Typed view of the bag BagStore panel. It binds two controllers, five type buttons, three goods
 * lists, a detail area with use and buy controls, and a trailing coin component by fixed child
 * index. CreateInstance adds the package and creates the object by name, and bagBinder must
 * already have mapped URL to this class.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.bag {
	public class UIBagStore:GComponent {
		public Controller tabControl;
		public Controller typeControl;
        public GButton closeButton;
		public GButton type0;
		public GButton type1;
		public GButton type2;
		public GButton type3;
		public GButton type4;
		public GList goodsOwnList;
		public GList goodsList;
		public GList unionGoodsList;
		public GLabel emptyCom;
		public GTextField nameLabel;
		public GLabel goodsIcon;
		public GImage viewFlag;
		public GTextField ownLabel;
		public GTextField descLabel;
		public GLabel numberLabel;
		public GButton reduceButton;
		public GButton addButton;
		public GGroup useNumGroup;
		public GTextField totalEffectLabel;
		public GButton useButton;
		public GButton buyButton;
		public GTextField limitBuyLabel;
		public GTextField limitTimeLabel;
		public GGroup selectGroup;
		public GGroup center;
		public GComponent unionCoinLabel;
		public const string URL = "ui://q1hqho3r71zp6";

		public UIBagStore() {
		}

		public static UIBagStore CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIBagStore).Namespace);
            return (UIBagStore)UIPackage.CreateObject("bag", "BagStore");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// tabControl and typeControl are the first and second controllers. The type0 to type4
			// buttons at children 5 to 9 are bound separately, and nothing in this class connects
			// them to typeControl.
			tabControl = GetControllerAt(0);
			typeControl = GetControllerAt(1);
			closeButton = (GButton)(GetChildAt(1));
			type0 = (GButton)(GetChildAt(5));
			type1 = (GButton)(GetChildAt(6));
			type2 = (GButton)(GetChildAt(7));
			type3 = (GButton)(GetChildAt(8));
			type4 = (GButton)(GetChildAt(9));
			// The three lists sit at consecutive indexes 10 to 12. All three are GList, so a
			// reorder in the layout would swap them without any cast error.
			goodsOwnList = (GList)(GetChildAt(10));
			goodsList = (GList)(GetChildAt(11));
			unionGoodsList = (GList)(GetChildAt(12));
			emptyCom = (GLabel)(GetChildAt(13));
			nameLabel = (GTextField)(GetChildAt(16));
			goodsIcon = (GLabel)(GetChildAt(17));
			viewFlag = (GImage)(GetChildAt(18));
			ownLabel = (GTextField)(GetChildAt(19));
			descLabel = (GTextField)(GetChildAt(21));
			numberLabel = (GLabel)(GetChildAt(23));
			reduceButton = (GButton)(GetChildAt(24));
			addButton = (GButton)(GetChildAt(25));
			useNumGroup = (GGroup)(GetChildAt(26));
			totalEffectLabel = (GTextField)(GetChildAt(27));
			useButton = (GButton)(GetChildAt(28));
			buyButton = (GButton)(GetChildAt(29));
			limitBuyLabel = (GTextField)(GetChildAt(30));
			limitTimeLabel = (GTextField)(GetChildAt(31));
			selectGroup = (GGroup)(GetChildAt(32));
			center = (GGroup)(GetChildAt(33));
			// unionCoinLabel is bound last, at index 34 after center, and is kept as a plain
			// GComponent.
			unionCoinLabel = (GComponent)(GetChildAt(34));
		}
	}
}
