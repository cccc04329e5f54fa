/*
 * Union management screen that wires each button to a dialog or a command and lays out the buttons
 * by rank and privilege. SetData first gives leave to non-leaders and disband/transfer to the
 * leader. SetButtonsCanTouch then hides each privilege-gated button and reflows three rows so the
 * visible buttons pack into a three-column grid. RedDot4Btns badges the apply button with the
 * pending application count. A change to UNION or UNION_PRIVILEGES re-runs SetData, while
 * UNION_APPLYS refreshes only the badge.
 */
using data;
using nornera.proto;
using FairyGUI;
using UnityEngine;
using System;

namespace UI.union
{
	public class UnionManageView : BaseView<UIUnionManage>
	{
		protected override UIUnionManage InitUI()
        {
            return UIUnionManage.CreateInstance();
        }

        protected override void Handle()
        {
			UI.leaveButton.onClick.Set(()=>{
				// Leaving asks for confirmation before the command is sent.
				Confirm(MessageKey.UnionManage_leave, ()=>{
					SendCommand(CommandType.LEAVE_UNION);
				});
			});
			UI.disbandButton.onClick.Set(()=>{
				// Disbanding goes through DismissAlertView, which gets the command as its "yes"
				// callback, cast to Action so it can be stored in Params.
				UIManager.OpenWindow<DismissAlertView>(new Params{
					{"yes", (Action)(()=>{
						SendCommand(CommandType.DISBAND_UNION);
					})}
				});
			});
			//权限设置
			RegisterOpenFull<UnionPrivilegeView>(UI.detailButton, closeOption : CloseOption.NONE);
			//联盟语言设置
			UI.LanguageButton.onClick.Set (() => {
				// Opens the language picker preset to the union's current language.
				UIManager.OpenWindow<LanguageChooseView> (new Params (){
					{"language", Data.Inst.Union.language}
				});
			});
			//联盟贡献排行
			RegisterOpenWindow<DonateRankView>(UI.donateRankButton, closeOption : CloseOption.NONE);
			//联盟简介编辑
			RegisterOpenWindow<ChangeWordsView>(UI.infoButton, new Params{
				{"type", "intro"}
			}, closeOption : CloseOption.NONE);
			//分享联盟
			RegisterOpenWindow<UnionShareView>(UI.shareButton, closeOption : CloseOption.NONE);
			//修改标签
			RegisterOpenWindow<ChangeNameTagView>(UI.changeTagButton, closeOption : CloseOption.NONE);
			//招募设置
			RegisterOpenWindow<RecruitSettingView>(UI.recruitButton, closeOption : CloseOption.NONE);
			//申请列表
			RegisterOpenWindow<UnionApplyView>(UI.applyButton, closeOption : CloseOption.NONE);
			//联盟公告编辑
			RegisterOpenWindow<ChangeWordsView>(UI.announceButton, new Params{
				{"type", "announcement"}
			}, closeOption : CloseOption.NONE);
			//设置旗帜
			UI.badgeButton.onClick.Set(()=>{
				// Opens the badge designer preset to the union's current flag.
				UIManager.OpenWindow<DesignBadgeView>(new Params{
					{"unionFlag", Data.Inst.Union.flag}
				});
			});
			//转移盟主
			RegisterOpenWindow<CommonMemberView>(UI.transferButton, new Params{
				{"type", "transfer"}
			}, closeOption : CloseOption.NONE);
			//盟国
			UI.kingdomButton.onClick.Set(()=>{
				// The kingdom button only shows a coming-soon tip; whether it is visible still
				// depends on the castle privilege.
				Tips(MessageKey.Common_comingSoon);
			});
		}

        protected override void BeforeData ()
		{
		}

		protected override void SetData ()
		{
			// The leader can't leave, only disband or transfer; every other rank sees the reverse.
			if(Data.Inst.User.unionPos == User.UnionPos.UNION_POS_LEADER){
				UI.leaveButton.visible = false;
				UI.disbandButton.visible = true;
				UI.transferButton.visible = true;
			}else{
				UI.leaveButton.visible = true;
				UI.disbandButton.visible = false;
				UI.transferButton.visible = false;
			}
			// Must run after the visibility above, because the layout places only buttons that are
			// visible; leave, disband and transfer are not re-checked there.
			SetButtonsCanTouch ();
			RedDot4Btns ();
		}
			

		protected override DataType[] DataInterests ()
		{
			return new []{DataType.UNION_APPLYS, DataType.UNION, DataType.UNION_PRIVILEGES};
		}

		protected override void HandleDataChange (DataType dataType)
		{
			switch(dataType){
			case DataType.UNION_APPLYS:
				// Application changes only refresh the badge count, without relaying out the
				// buttons.
				RegisterDataHandler(RedDot4Btns);
				break;
			default:
				// Union or privilege changes can alter which buttons are allowed, so the whole
				// screen is rebuilt.
				SetData();
				break;
			}
		}

		private void RedDot4Btns() {
			// Only members allowed to manage applications get the count badge.
			var toApplyRecords = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.ManageApplicationsId);
			if (toApplyRecords) {
				Badge (UI.applyButton, () => {
					// The count is read inside the callback, so it reflects the list at the time
					// the badge evaluates it.
					return Data.Inst.UnionApplys.Count;
				});
			}
		}

        //UI按钮排布
        private void SetButtonsCanTouch()
        {
            float baseX = UI.stdPos.x;
            float posY0 = 343;
            float posY1 = 543;
            // gapY is the spacing between grid rows, gapY2 the distance from the last row-2 button
            // to the row-3 header, and gapY3 the distance from that header to the first row-3
            // button.
            float gapY = 70;
            float gapY2 = 76;
            float gapY3 = 58;

            //三行按钮
            GButton[] line1BtnArr = new GButton[]{ UI.shareButton, UI.donateRankButton, UI.leaveButton};
            GButton[] line2BtnArr = new GButton[] { UI.applyButton, UI.LanguageButton, UI.announceButton, UI.infoButton, UI.recruitButton };
            GButton[] line3BtnArr = new GButton[] { UI.changeTagButton, UI.badgeButton, UI.kingdomButton, UI.transferButton, UI.disbandButton };
            
            var myPos = (int)Data.Inst.User.unionPos;
            var officerPos = (int)Data.Inst.User.unionOfficer;
            // Each privilege check decides whether one button is shown.
            bool toB = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.ManageApplicationsId);
            UI.applyButton.visible = toB;
            bool toB1 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.ShareUnionId);
            UI.shareButton.visible = toB1;
            bool toB6 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.OpenRecruitmentAndApplicationsId);
            UI.recruitButton.visible = toB6;
            bool toB2 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.EditUnionNameAndTagId);
            UI.changeTagButton.visible = toB2;
            bool toB3 = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.ChooseUnionLanguageId);
            UI.LanguageButton.visible = toB3;
            bool toB4 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.ChangeUnionFlagId);
            UI.badgeButton.visible = toB4;
            bool toB5 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.EditUnionAnnouncementId);
            UI.announceButton.visible = toB5;
            bool toB8 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.CreateUnionCastleId);
            UI.kingdomButton.visible = toB8;
            bool toB9 = UnionCommon.Inst.CheckPrivilege (config.Config.Inst.UnionPrivilegeIds.EditUnionIntroId);
            UI.infoButton.visible = toB9;

			// gap counts the visible buttons placed so far: column = gap%3 at 303 px steps and row
			// = gap/3 at gapY steps, so the fourth visible button (gap 3) goes to column 0, one
			// row (70) lower.
			int gap = 0;
			// Stays true only if no button in the row is visible; rows 2 and 3 use this to hide
			// their background group.
			var covertY = true;
			foreach (var btn in line1BtnArr) {
				if (btn.visible) {
					covertY = false;
					// Row 1 offsets from each button's own current y instead of a fixed base line.
					btn.SetXY (baseX+gap%3*303, btn.y + gap / 3 * gapY);
					gap++;
				}
			}


			covertY = true;
			gap = 0;
			float maxPosY0 = 0;
			// Row 2 buttons start 58 below the row-2 header.
			posY0 = UI.line2Gp.y+58;
            foreach (var btn in line2BtnArr){
                if(btn.visible){
					covertY = false;
					btn.SetXY (baseX+gap%3*303, posY0 + gap / 3 * gapY);
					gap++;
					// Buttons are placed in order, so this ends as the y of the lowest visible
					// row-2 button.
					maxPosY0 = btn.y;

				}
			}

			// With no row-2 button shown, this becomes line2Gp.y - 76, so adding gapY2 below puts
			// the row-3 header exactly where the row-2 header is.
			maxPosY0 = (maxPosY0 == 0 ? UI.line2Gp.y - gapY2 : maxPosY0);
			UI.line3Gp.y = maxPosY0+gapY2;
			posY1 = UI.line3Gp.y + gapY3;

            // Hides the row-2 background when none of its buttons is visible.
            UI.line2BigGp.visible = !covertY;

			covertY = true;
			gap = 0;
            foreach (var btn in line3BtnArr){
                if(btn.visible){
					covertY = false;
					// Row 3 uses the same grid, starting below its repositioned header.
					btn.SetXY (baseX+gap%3*303, posY1 + gap / 3 * gapY);
					gap++;
				}
			}
			UI.line3BigGp.visible = !covertY;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
	}
}
