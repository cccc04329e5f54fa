/*
 * Binds the "world" package's Thumbnail asset to typed fields. These are two controllers, six
 * resource-region loaders with their group, five deities_ loaders, a myPosition component, an
 * alliance-base group, several buttons, and six resource description text and group pairs. Every
 * binding happens once in ConstructFromXML by child index, so the class holds no logic of its own
 * and depends on the asset keeping this child order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UIThumbnail : GComponent
	{
		public Controller resControler;
		public Controller notch;
		public GLabel backImg;
		public GLoader resRegion1;
		public GLoader resRegion2;
		public GLoader resRegion3;
		public GLoader resRegion4;
		public GLoader resRegion5;
		public GLoader resRegion6;
		public GGroup resRegion;
		public GGraph clickArea;
		public GLoader deities_64000002;
		public GLoader deities_64000003;
		public GLoader deities_64000005;
		public GLoader deities_64000004;
		public GLoader deities_64000001;
		public GComponent myPosition;
		public GImage allianceBaseCircle;
		public GLoader allianceBaseItem;
		public GGroup allianceBase;
		public GComponent empty;
		public GButton closeButton;
		public GButton resGegionBtn;
		public GButton unionMemberBtn;
		public GButton kingdomButton;
		public GTextField resDesc100;
		public GGroup resDesc1;
		public GTextField resDesc102;
		public GGroup resDesc2;
		public GTextField resDesc103;
		public GGroup resDesc3;
		public GTextField resDesc104;
		public GGroup resDesc4;
		public GTextField resDesc105;
		public GGroup resDesc5;
		public GTextField resDesc106;
		public GGroup resDesc6;
		public GGroup wordGp;
		public GButton myCity;
		public const string URL = "ui://i60idwkivyrmw1n";

		public static UIThumbnail CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIThumbnail).Namespace);
			return (UIThumbnail)UIPackage.CreateObject("world", "Thumbnail");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Both values are plain Controllers, so swapping indices 0 and 1 in the asset raises
			// no error but exchanges what resControler and notch drive.
			resControler = GetControllerAt(0);
			notch = GetControllerAt(1);
			backImg = (GLabel)GetChildAt(1);
			resRegion1 = (GLoader)GetChildAt(2);
			resRegion2 = (GLoader)GetChildAt(3);
			resRegion3 = (GLoader)GetChildAt(4);
			resRegion4 = (GLoader)GetChildAt(5);
			resRegion5 = (GLoader)GetChildAt(6);
			resRegion6 = (GLoader)GetChildAt(7);
			resRegion = (GGroup)GetChildAt(8);
			clickArea = (GGraph)GetChildAt(9);
			// These loaders are bound to child indices 10 to 14 in the field order 2, 3, 5, 4, 1,
			// so the name suffixes do not follow index order.
			deities_64000002 = (GLoader)GetChildAt(10);
			deities_64000003 = (GLoader)GetChildAt(11);
			deities_64000005 = (GLoader)GetChildAt(12);
			deities_64000004 = (GLoader)GetChildAt(13);
			deities_64000001 = (GLoader)GetChildAt(14);
			myPosition = (GComponent)GetChildAt(15);
			allianceBaseCircle = (GImage)GetChildAt(16);
			allianceBaseItem = (GLoader)GetChildAt(17);
			allianceBase = (GGroup)GetChildAt(18);
			empty = (GComponent)GetChildAt(19);
			closeButton = (GButton)GetChildAt(20);
			// Indices 21 and 22 are skipped here, and 26 and 27 are skipped before the
			// descriptions start.
			resGegionBtn = (GButton)GetChildAt(23);
			unionMemberBtn = (GButton)GetChildAt(24);
			kingdomButton = (GButton)GetChildAt(25);
			// Each description pairs a text field at index n with its group at n+1, with one
			// unbound child between pairs: 28/29, 31/32, and so on up to 43/44. The first text
			// field is named resDesc100, and the rest run 102 to 106.
			resDesc100 = (GTextField)GetChildAt(28);
			resDesc1 = (GGroup)GetChildAt(29);
			resDesc102 = (GTextField)GetChildAt(31);
			resDesc2 = (GGroup)GetChildAt(32);
			resDesc103 = (GTextField)GetChildAt(34);
			resDesc3 = (GGroup)GetChildAt(35);
			resDesc104 = (GTextField)GetChildAt(37);
			resDesc4 = (GGroup)GetChildAt(38);
			resDesc105 = (GTextField)GetChildAt(40);
			resDesc5 = (GGroup)GetChildAt(41);
			resDesc106 = (GTextField)GetChildAt(43);
			resDesc6 = (GGroup)GetChildAt(44);
			wordGp = (GGroup)GetChildAt(45);
			// This is the last bound child, at index 46, so adding any child earlier in the asset
			// shifts this and other later indices.
			myCity = (GButton)GetChildAt(46);
		}
	}
}
