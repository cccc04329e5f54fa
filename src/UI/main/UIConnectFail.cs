/*
 * Binds the connection-failure dialog's close, quit and retry buttons by child index after loading
 * the "main" package.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
	public class UIConnectFail : GComponent
	{
		public GButton closeButton;
		public GButton quitBtn;
		public GButton againBtn;

		public const string URL = "ui://cw6b9otjxfu95c";

		public static UIConnectFail CreateInstance()
		{
			// load package
			manager.UIManager.Inst.AddPackage(typeof(UIConnectFail).Namespace);
			return (UIConnectFail)UIPackage.CreateObject("main", "ConnectFail");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)this.GetChildAt(1);
			quitBtn = (GButton)this.GetChildAt(3);
			againBtn = (GButton)this.GetChildAt(4);
		}
	}
}
