/*
 * Sends the nobility upgrade request, which carries no fields. On success it calls UpgradeCallBack
 * on the MainNobilityView if that view is current; on failure it passes the code to
 * ReportNetError.
 */
using manager;
using nornera.proto;
using UI.nobility;

namespace controller
{
	public class NobilityController : BaseController
	{
		public NobilityController()
		{
		}

		public void UpgradeNobilityFunc()
		{
			UpgradeNobilityReq req = new UpgradeNobilityReq();
			HandleProcess((short)MsgId.ID_UPGRADE_NOBILITY, ProtoUtils.ToArray<UpgradeNobilityReq>(req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
				if ((int)resp.code == (int)RetCode.SUCCESS)
				{
					MainNobilityView view = UIManager.GetCurrentView<MainNobilityView>();
					if (view != null)
					{
						view.UpgradeCallBack();
					}
				}
				else
				{
					ReportNetError(resp.code);
				}
			});
		}
	}
}
