/*
 * Binds a row with a backState controller and a name/value text pair from the "mail" package,
 * leaving callers to set the fields directly.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UICountInfoItem : GComponent
	{
		public Controller backState;
		public GTextField addNameTxt;
		public GTextField addValueTxt;
		public const string URL = "ui://8r791umben5z1c";

		public static UICountInfoItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UICountInfoItem).Namespace);
			return (UICountInfoItem)UIPackage.CreateObject("mail", "CountInfoItem");
		}

		/// <summary>
		/// Index 0 is not bound, so the two text fields start at child 1.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			backState = GetControllerAt(0);
			addNameTxt = (GTextField)GetChildAt(1);
			addValueTxt = (GTextField)GetChildAt(2);
		}
	}
}
