/*
 * A main-package panel whose ConstructFromXML binds a close button, a list, a title label and a
 * graph holder by child index. CreateInstance registers the package first.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UINpcGuider : GComponent
	{
		public GButton closeButton;
		public GList tipList;
		public GLabel titleLabel;
		public GGraph npcHolder;
		public const string URL = "ui://cw6b9otjgwo02p";

		public UINpcGuider()
		{
		}
		public static UINpcGuider CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UINpcGuider).Namespace);
			return (UINpcGuider)(UIPackage.CreateObject("main", "NpcGuider"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound and the fields start at index 1. Reordering the package's
			// children breaks these casts.
			closeButton = (GButton)GetChildAt(1);
			tipList = (GList)GetChildAt(2);
			titleLabel = (GLabel)GetChildAt(3);
			npcHolder = (GGraph)GetChildAt(4);
		}
	}
}
