/*
 * Gives typed access to the CastleOutline view of the castle package: buttons, HP and level
 * labels, troop texts, groups and five UIBasicResOutline resource children. CreateInstance adds
 * the package and builds the object, and FairyGUI then calls ConstructFromXML, which fills every
 * field from a fixed child position. Until that construction has run, every field is null.
 */
namespace UI.castle
{
	public class UICastleOutline : FairyGUI.GComponent
	{
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel hpText;
		public FairyGUI.GLabel hpMaxText;
		public FairyGUI.GTextField levelText;
		public FairyGUI.GGroup defenceGP;
		public FairyGUI.GTextField troopsText;
		public FairyGUI.GTextField heroNumText;
		public FairyGUI.GTextField armyLimitText;
		public FairyGUI.GButton detailButton;
		public FairyGUI.GGroup troopsGp;
		public UIBasicResOutline foodLabel;
		public UIBasicResOutline woodLabel;
		public UIBasicResOutline rockLabel;
		public UIBasicResOutline ironLabel;
		public UIBasicResOutline crystalLabel;
		public FairyGUI.GGroup center;
		/// <summary>
		/// Same address that castleBinder registers for this type, which is why objects built from
		/// it come back as UICastleOutline.
		/// </summary>
		public const string URL = "ui://dgb1cygikgvj1b";
        
		public static UICastleOutline CreateInstance()
		{
            // The package has to be added first, or CreateObject cannot find the CastleOutline
            // item.
            manager.UIManager.Inst.AddPackage(typeof(UICastleOutline).Namespace);
            return (UICastleOutline)FairyGUI.UIPackage.CreateObject("castle", "CastleOutline");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// Base construction creates the children, so it must come before any GetChildAt call
			// below.
			base.ConstructFromXML(xml);
            
			// Indices follow the child order of the package item. Skipped positions, such as 0, 1
			// and 3 to 6, are children with no field, and reordering the layout breaks these
			// casts.
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			hpText = (FairyGUI.GLabel)GetChildAt(7);
			hpMaxText = (FairyGUI.GLabel)GetChildAt(9);
			levelText = (FairyGUI.GTextField)GetChildAt(11);
			defenceGP = (FairyGUI.GGroup)GetChildAt(12);
			troopsText = (FairyGUI.GTextField)GetChildAt(16);
			heroNumText = (FairyGUI.GTextField)GetChildAt(18);
			armyLimitText = (FairyGUI.GTextField)GetChildAt(20);
			detailButton = (FairyGUI.GButton)GetChildAt(21);
			troopsGp = (FairyGUI.GGroup)GetChildAt(22);
			foodLabel = (UIBasicResOutline)GetChildAt(26);
			woodLabel = (UIBasicResOutline)GetChildAt(27);
			rockLabel = (UIBasicResOutline)GetChildAt(28);
			ironLabel = (UIBasicResOutline)GetChildAt(29);
			crystalLabel = (UIBasicResOutline)GetChildAt(31);
			center = (FairyGUI.GGroup)GetChildAt(32);
		}
	}
}
