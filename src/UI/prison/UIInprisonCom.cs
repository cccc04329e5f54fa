/*
 * Binds the prison package's InprisonCom component to three fields: a label, a component and a
 * loader. ConstructFromXML takes them from child positions 0, 2 and 3 after FairyGUI builds it.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.prison
{
	public class UIInprisonCom : GComponent
	{
		public GLabel backImg;
		public GComponent heroModel;
		public GLoader cageImg;
		public const string URL = "ui://hismbheorrd2n";

		public static UIInprisonCom CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIInprisonCom).Namespace);
			return (UIInprisonCom)UIPackage.CreateObject("prison", "InprisonCom");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			backImg = (GLabel)GetChildAt(0);
			heroModel = (GComponent)GetChildAt(2);
			cageImg = (GLoader)GetChildAt(3);
		}
	}
}
