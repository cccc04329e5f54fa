/*
 * Shows one grantable goods entry. Init looks up the goods config by the entry's id, fills the
 * icon, name and description, and works out how many are still left to grant. It then wires two
 * buttons: the grant button opens a member picker only when the caller reports the temple as
 * protected, and the name-list button passes the same largess info to TempleGrantListView.
 */
using UnityEngine;
using nornera.proto;
using FairyGUI;
using FairyGUI.Utils;
using config;
using manager;

namespace UI.world
{
	public class UITempleGrantItem : GLabel
	{
		public Controller canGrant;
		public GTextField ownLabel;
		public GTextField descLabel;
		public GButton nameListBtn;
		public GButton grantButton;
		public const string URL = "ui://i60idwkidc8np";
		/// <summary>
		/// Kept after Init so the grant button's handler sends the id of the goods currently shown.
		/// </summary>
		private string gid;

		public static UITempleGrantItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITempleGrantItem).Namespace);
			return (UITempleGrantItem)UIPackage.CreateObject("world", "TempleGrantItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			canGrant = GetControllerAt(0);
			ownLabel = (GTextField)GetChildAt(2);
			descLabel = (GTextField)GetChildAt(4);
			nameListBtn = (GButton)GetChildAt(5);
			grantButton = (GButton)GetChildAt(6);
		}

		public void Init(LargessGoods cfgLargessGoods, bool _privilege, LargessInfo largessInfo, bool inProtected)
		{
			// An id with no goods config returns early, leaving the item's text and handlers as
			// they were before the call.
			if (!Config.Inst.GoodsHash.Contains(cfgLargessGoods.Id))
				return;

			gid = cfgLargessGoods.Id;
			(GetChild("icon") as UIGoodsIcon).InitWithGid(gid);
			config.Goods cfgGoods = Config.Inst.GoodsHash[gid];
			title = cfgGoods.Name;
			UIUitls.Set(descLabel, cfgGoods.Description);
			int lessNum = 0;
			if (largessInfo != null)
			{
				lessNum = largessInfo.simpleUserInfos.Count;
			}
			// The remaining count is the config Number minus the users already listed, floored at
			// zero: Number 5 with 7 users gives 0, not -2.
			int leftNum = Mathf.Max(0, cfgLargessGoods.Number - lessNum);
			UIUitls.Set(ownLabel, Locale.Text(LocaleKey.Common_have, GameUtils.FormatNumber(leftNum)));
			// The page is "true" only when the player is privileged and at least one remains.
			// bool.ToString yields "True", so ToLower is needed to match the page name.
			canGrant.SetSelectedPage((_privilege && leftNum > 0).ToString().ToLower());
			// Set replaces any earlier handler, so re-initialising a pooled item does not stack
			// clicks.
			grantButton.onClick.Set(() =>
			{
				if (!inProtected)
				{
					UIManager.Inst.Tips(MessageKey.Temple_notProtected);
					return;
				}
				UIManager.Inst.OpenFull<UI.embassy.MemberView>(new Params { { "type", "grant" }, { "gid", gid } });
			});
			nameListBtn.onClick.Set(() =>
			{
				UIManager.Inst.OpenWindow<TempleGrantListView>(new Params { { "largessInfo", largessInfo } });
			});
		}
	}
}
