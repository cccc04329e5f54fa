/*
 * A popup grid of 46 emoji buttons that reports the chosen emoji to a callback as a "[:NN]" code
 * and then closes the popup.
 */
using FairyGUI;
using UnityEngine;
using System;
using manager;

namespace UI.components
{
	public class UIEmojiPop : GComponent
	{
		public const string URL = "ui://p6z618ofv6zt43";
		private string result;
		public GList emojiList1;
		public UIEmojiPop()
		{
		}

		public void InitData(GTextInput tInput,Action<string> action = null)
		{
			emojiList1.itemRenderer = delegate(int index, GObject obj) {
				UIEmojiItem emoji = obj as UIEmojiItem;
				// Builds two-digit names counting from 1, so index 0 gives "01" and index 9 gives
				// "10". The name serves as both the icon item in the "common" package and the
				// button text.
				string name = index < 9 ? "0" + (index + 1) : (index + 1).ToString();
				emoji.icon = UIPackage.GetItemURL ("common", name);
				emoji.text = name;
			};

			emojiList1.numItems = 46;
			emojiList1.onClickItem.Set (delegate(EventContext context) {
				UIEmojiItem emojiItem = context.data as UIEmojiItem;
				result = "[:" + emojiItem.text + "]";
				// With no callback, a click only stores the result, and the popup stays open.
				if (action != null) {
					action(result);
					GRoot.inst.HidePopup();
				}
			});
		}

        public static new UIEmojiPop CreateInstance()
        {
			UIManager.Inst.AddPackage (typeof(UIEmojiPop).Namespace);
            return (UIEmojiPop)(UIPackage.CreateObject("components", "EmojiPop"));
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

			emojiList1 = (FairyGUI.GList)(this.GetChildAt(0));
        }
    }
}
