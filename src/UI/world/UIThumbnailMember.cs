/*
 * Minimal component from the "world" package's ThumbnailMember asset. When the XML is built, it
 * exposes only its first child, an image, as head.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UIThumbnailMember : GComponent
	{
		public GImage head;
		public const string URL = "ui://i60idwkivyrmw1w";

		public static UIThumbnailMember CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIThumbnailMember).Namespace);
			return (UIThumbnailMember)UIPackage.CreateObject("world", "ThumbnailMember");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			head = (GImage)GetChildAt(0);
		}
	}
}
