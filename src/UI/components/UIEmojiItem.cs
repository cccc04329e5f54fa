/*
 * A single emoji button used in the emoji popup list. The popup sets its icon and text, and back
 * binds child 0.
 */
using FairyGUI;
using UnityEngine;
using manager;

namespace UI.components
{
	public class UIEmojiItem : GButton
	{
		public GImage back;
		public uint key;
		public string content;
		public const string URL = "ui://p6z618ofv6zt44";

		public UIEmojiItem()
		{
		}

        public static new UIEmojiItem CreateInstance()
        {
			UIManager.Inst.AddPackage (typeof(UIEmojiItem).Namespace);
            return (UIEmojiItem)(UIPackage.CreateObject("components", "EmojiItem"));
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

			back = (FairyGUI.GImage)(this.GetChildAt(0));
        }
    }
}
