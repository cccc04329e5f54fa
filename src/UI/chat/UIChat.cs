/*
 * Gives typed access to the Chat view: two controllers, a close button, world and union chat
 * lists, a message input and emoji and send buttons. ConstructFromXML binds them by position after
 * base construction.
 */
namespace UI.chat
{
	public class UIChat : FairyGUI.GComponent
	{
		public FairyGUI.Controller tab;
		public FairyGUI.Controller notch;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList worldChatList;
		public FairyGUI.GList unionChatList;
		public FairyGUI.GTextInput messageInput;
		public FairyGUI.GButton emojiButton;
		public FairyGUI.GButton sendButton;
		public FairyGUI.GGroup left;
		public const string URL = "ui://0p2135sjhmik2";
        
		public static UIChat CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIChat).Namespace);
            return (UIChat)FairyGUI.UIPackage.CreateObject("chat", "Chat");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			// Controllers are found by order, so tab must remain first and notch second.
			tab = GetControllerAt(0);
			notch = GetControllerAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(4);
			// The two chat lists sit at adjacent positions 5 and 6. Inserting a child between them
			// shifts both bindings.
			worldChatList = (FairyGUI.GList)GetChildAt(5);
			unionChatList = (FairyGUI.GList)GetChildAt(6);
			messageInput = (FairyGUI.GTextInput)GetChildAt(8);
			emojiButton = (FairyGUI.GButton)GetChildAt(9);
			sendButton = (FairyGUI.GButton)GetChildAt(10);
			left = (FairyGUI.GGroup)GetChildAt(11);
		}
	}
}
