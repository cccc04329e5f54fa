/*
 * Shows kingdoms fetched from the server, padded to at least six rows, each rendered with the
 * "currentKingdom" view parameter. The renderer is registered before the request is sent, so
 * setting the row count in the response callback draws rows from the stored list. The periodic
 * tick is forwarded to every rendered item.
 */
using UnityEngine;
using System.Collections.Generic;
using config;
using data;
using FairyGUI;
using nornera.proto;
using nornera;

namespace UI.world
{
	public class KingdomInfoView : BaseView<UIKingdomInfo>
	{
		private List<Kingdom> kingdoms;

		public KingdomInfoView ()
		{
		}

		protected override UIKingdomInfo InitUI ()
		{
			return UIKingdomInfo.CreateInstance ();
		}

		protected override void BeforeData ()
		{
			this.UI.back.icon = UIUitls.LoadJpg ("world", "back_kingdoms");
			string currentKingdom = ViewParam.GetString ("currentKingdom");
			// Rows drawn before the response arrives are left untouched, because kingdoms is still
			// null then.
			UIUitls.SetList (this.UI.kingdomList, (int index, GObject item) => {
				if (kingdoms != null) {
					UIKingdomItem kingdomItem = item as UIKingdomItem;
					Kingdom kingdom = kingdoms [index];
					kingdomItem.Init (kingdom, currentKingdom);
				}
			});
			nornera.proto.AllKingdomsReq req = new nornera.proto.AllKingdomsReq ();
			HandleProcess ((short)MsgId.ID_GET_ALL_KINGDOMS, req.ToArray (), (byte[] pbByteArray) => {
				nornera.proto.AllKingdomsResp resp = ProtoUtils.ParseFrom<nornera.proto.AllKingdomsResp> (pbByteArray);
				if (resp.code == RetCode.SUCCESS) {
					kingdoms = resp.kingdoms;
					// Example: 4 kingdoms returned gives count 2, so two empty Kingdom objects are
					// appended and six rows are shown.
					if (kingdoms.Count < 6) {
						int count = 6 - kingdoms.Count;
						for (int i = 0; i < count; ++i) {
							kingdoms.Add (new Kingdom ());
						}
					}
					this.UI.kingdomList.numItems = kingdoms.Count;
				}
			});
		}

		protected override void SetData ()
		{
		}

		public override void TimeProgress ()
		{
			base.TimeProgress ();
			GObject[] items = this.UI.kingdomList.GetChildren ();
			foreach (GObject item in items) {
				UIKingdomItem kingdomItem = item as UIKingdomItem;
				if (kingdomItem != null) {
					kingdomItem.TimeProgress ();
				}
			}
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.NONE;
		}
	}
}
