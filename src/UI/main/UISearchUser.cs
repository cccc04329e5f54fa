/*
 * A user-search panel with a close button, a keyword input, a search button, a result list, an
 * empty-state label and a centre group. All are bound by child index after construction.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UISearchUser : GComponent
	{
		public GButton closeButton;
		public GTextInput keywordInput;
		public GButton searchButton;
		public GList userList;
		public GLabel emptyCom;
		public GGroup center;
		public const string URL = "ui://cw6b9otjo1c41x";

		public UISearchUser()
		{
		}
		public static UISearchUser CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UISearchUser).Namespace);
			return (UISearchUser)(UIPackage.CreateObject("main", "SearchUser"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Children 0, 2 and 7 are not bound. The other indexes must keep their types, or the
			// casts throw.
			closeButton = (GButton)GetChildAt(1);
			keywordInput = (GTextInput)GetChildAt(3);
			searchButton = (GButton)GetChildAt(4);
			userList = (GList)GetChildAt(5);
			emptyCom = (GLabel)GetChildAt(6);
			center = (GGroup)GetChildAt(8);
		}
	}
}
