/*
 * Binds the prison package's SetRansom dialog, with a stateShow controller plus buttons, text
 * fields, icon labels, an input label and a centring group. CreateInstance adds the package before
 * FairyGUI builds it and calls ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.prison
{
	public class UISetRansom : GComponent
	{
		public Controller stateShow;
		public GButton closeButton;
		public GButton setButton;
		public GTextField ransomTaxTip;
		public GButton cancelButton;
		public GTextField originLabel;
		public GLabel originCrystalIcon;
		public GLabel ransomInput;
		public GLabel crystalIcon;
		public GGroup center;
		public const string URL = "ui://hismbheomro34";

		public static UISetRansom CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UISetRansom).Namespace);
			return (UISetRansom)UIPackage.CreateObject("prison", "SetRansom");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Children at positions 0, 1, 4, 7, 10–12 and 15 have no field. Reordering children in
			// the editor breaks these casts.
			stateShow = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			setButton = (GButton)GetChildAt(3);
			ransomTaxTip = (GTextField)GetChildAt(5);
			cancelButton = (GButton)GetChildAt(6);
			originLabel = (GTextField)GetChildAt(8);
			originCrystalIcon = (GLabel)GetChildAt(9);
			ransomInput = (GLabel)GetChildAt(13);
			crystalIcon = (GLabel)GetChildAt(14);
			center = (GGroup)GetChildAt(16);
		}
	}
}
