/*
 * Drives the popup menu for one union member, with promote, demote, view and kick buttons.
 * InitData stores the member, then enables or greys each button. A button is enabled when the
 * viewer has the union privilege for it and the rank comparisons below pass. InitData then calls
 * Handle to attach the click handlers. Every handler closes the popup and hides the
 * UnionMemberView mask that the member row showed before opening this menu. Rank values are
 * compared as integers, and a higher value means a higher rank.
 */
using data;
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UIMemberMenu : GComponent
	{
		public GButton promoteButton;
		public GButton demoteButton;
		public GButton checkButton;
		public GButton kickButton;

		public const string URL = "ui://ndxf9vu1jhy8f";

        private int _memberUid;

        private int _memberUnionPos;

        private string userName;

        public static UIMemberMenu CreateInstance()
		{
            UIManager.Inst.AddPackage(typeof(UIMemberMenu).Namespace);
            return (UIMemberMenu)UIPackage.CreateObject("union", "MemberMenu");
        }

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			this.promoteButton = (GButton)this.GetChildAt(0);
			this.demoteButton = (GButton)this.GetChildAt(1);
			this.checkButton = (GButton)this.GetChildAt(2);
			this.kickButton = (GButton)this.GetChildAt(3);
		}

	    /// <summary>
	    /// The view and a single parameter set are captured when the handlers are attached. All
	    /// three member commands share that set, which holds the memberUid stored by InitData.
	    /// </summary>
	    protected void Handle()
	    {
	        UnionMemberView view = UIManager.Inst.GetCurrentView<UnionMemberView>();

            Params _memberParams = new Params();

            _memberParams.Add("memberUid", _memberUid);

	        manager.ControllerManager manager = GameSystem.Inst.GetManager<manager.ControllerManager>();

            this.promoteButton.onClick.Set(() =>
	        {
	            UIManager.Inst.HidePopup();
	            view.UI.maskArea.visible = false;
	            manager.SendCommand(CommandType.PROMOTE_MEMBERS, _memberParams);
	        });
	        this.demoteButton.onClick.Set(() =>
	        {
	            UIManager.Inst.HidePopup();
	            view.UI.maskArea.visible = false;
	            manager.SendCommand(CommandType.DEMOTE_MEMBERS, _memberParams);
	        });
            this.kickButton.onClick.Set(() =>
	        {
	            UIManager.Inst.HidePopup();
	            view.UI.maskArea.visible = false;
	            // Kicking asks for confirmation first. The member name fills the message, and no
	            // cancel action is given, so only the confirm callback sends the command.
	            UIManager.Inst.Confirm(MessageKey.Union_kickOut, () =>
	            {
	                manager.SendCommand(CommandType.KICK_MEMBERS, _memberParams);
	            }, null, userName);
	        });
	        this.checkButton.onClick.Set(() =>
	        {
	            UIManager.Inst.HidePopup();
	            view.UI.maskArea.visible = false;
	            // 查看个人军团信息
	            Params @params = new Params();
	            @params.Add("roleUid", _memberUid);
                UIManager.Inst.OpenFull<role.RoleInfoView>(@params);
	        });
	    }

	    public void InitData(string name, int memberUid, int memberUnionPos, bool sameUnion)
	    {
	        this.userName = name;
	        this._memberUid = memberUid;
	        this._memberUnionPos = memberUnionPos;
	        // The viewer's own rank and post are read from the current user data on every call.
	        var selfUnionPos = (int)Data.Inst.User.unionPos;
	        var selfOfficer = (int)Data.Inst.User.unionOfficer;
	        // The rank after promotion; promotion needs it to be at most R4 (a post comes by appointment) and still below the
	        // viewer, e.g. member rank 1 under viewer rank 3 gives 2 and passes.
	        var memberOfficer = this._memberUnionPos+1;
	        var canPromote =
	            UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.PromoteMembersId, sameUnion) &&
	            memberOfficer <= (int) nornera.proto.User.UnionPos.UNION_POS_R4 &&
	            memberOfficer < selfUnionPos;
	        this.promoteButton.touchable = canPromote;
	        this.promoteButton.grayed = !canPromote;
	        // Demotion needs a lower rank to exist and the member to rank below the viewer. For
	        // example, rank 0 gives -1 and stays disabled.
	        var memberOp = this._memberUnionPos-1;
            var canDemote = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.DemoteMembersId, sameUnion) && memberOp >= 0 && _memberUnionPos < selfUnionPos;
	        this.demoteButton.touchable = canDemote;
	        this.demoteButton.grayed = !canDemote;
	        var isKickEnable = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.KickMembersId, sameUnion);
	        // Kicking needs the privilege and a member of lower rank; a member of equal rank, such
	        // as 3 against a viewer at 3, cannot be kicked.
	        var canOperate = isKickEnable && _memberUnionPos < selfUnionPos;
	        this.kickButton.touchable = canOperate;
	        this.kickButton.grayed = !canOperate;
            // Handlers are attached even to greyed buttons, but touchable false stops their
            // clicks.
            Handle();
        }
    }
}
