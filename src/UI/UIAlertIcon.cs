/*
 * Label that shows an alert-type image. InitWithType lowercases the type and prefixes it with
 * alert-.
 */
namespace UI {
	using System;
	using FairyGUI;

	public class UIAlertIcon : GLabel
	{
		public UIAlertIcon() {}

		public void InitWithType(string type)
		{
			this.icon = UIUitls.IconPath("AlertTypes", "alert-" + type.ToLower());
		}
	}
}
