/*
 * Wraps an input label whose state controller switches between the "right", "wrong" and "none"
 * pages to show a validation result. ShowWrong can also replace the label text with a hint.
 */
using FairyGUI;
using UnityEngine;

namespace UI.components
{
	public class UIInputBox : GLabel
	{
		public const string URL = "ui://p6z618ofrogl2s";

		public Controller state;

		public void ShowRight()
		{
			state.SetSelectedPage("right");
		}

		public void ShowWrong(string tips="")
		{
			// An empty tips string keeps the current title. A null tips is not equal to
			// string.Empty, so it is assigned to the title.
			if(tips!=string.Empty)
			{
				title=tips;
			}
			state.SetSelectedPage("wrong");
		}

		public void InitState()
		{
			state.SetSelectedPage("none");
		}

		public static UIInputBox CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIInputBox).Namespace);
			return (UIInputBox)UIPackage.CreateObject("components", "InputBox");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			state = GetControllerAt(0);
		}
	}
}
