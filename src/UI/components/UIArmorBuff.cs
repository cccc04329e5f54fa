/*
 * Gives typed access to the ArmorBuff item: a colour controller plus name and number texts bound
 * after base construction.
 */
namespace UI.components
{
	public class UIArmorBuff : FairyGUI.GComponent
	{
		public FairyGUI.Controller colorState;
		public FairyGUI.GTextField nameTxt;
		public FairyGUI.GTextField number;
		public const string URL = "ui://p6z618ofgqap51";
        
		public static UIArmorBuff CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIArmorBuff).Namespace);
            return (UIArmorBuff)FairyGUI.UIPackage.CreateObject("components", "ArmorBuff");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			// Controllers and children are indexed separately, so both lookups start at 0.
			colorState = GetControllerAt(0);
			nameTxt = (FairyGUI.GTextField)GetChildAt(0);
			number = (FairyGUI.GTextField)GetChildAt(1);
		}
	}
}
