/*
 * A small main-package component holding an icon loader and a title text field. They are bound by
 * index after construction.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIRewardAniClip : GComponent
	{
		public GLoader iconLoader;
		public GTextField title;
		public const string URL = "ui://cw6b9otjtfcf5k";

		public UIRewardAniClip()
		{
		}
		public static UIRewardAniClip CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRewardAniClip).Namespace);
			return (UIRewardAniClip)(UIPackage.CreateObject("main", "RewardAniClip"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// The loader must be child 0 and the text field child 1, or the casts throw.
			iconLoader = (GLoader)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
		}
	}
}
