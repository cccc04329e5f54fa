/*
 * Posts a union share message to world chat, with a cooldown. Sending adds a local temporary chat
 * entry and sends a SEND_CHAT command carrying the text and the player's union id, and typing
 * updates the remaining character count. SetData derives the cooldown end from the last share
 * time, and TimeProgress counts it down until it switches the view back to the "none" state.
 */
using data;
using UnityEngine;
using nornera.proto;

namespace UI.union{
	public class UnionShareView : BaseView<UIUnionShare>
    {
        //分享冷却结束时间
        private int cdEndTime;

		protected override UIUnionShare InitUI()
        {
            return UIUnionShare.CreateInstance();
        }

        protected override void Handle()
        {
			UI.shareButton.onClick.Set(()=>{
				var msg = UI.textInput.text.Trim();
				// Adds the message locally right away, alongside the request sent below with the
				// same text.
				ChatCommon.Inst.AddTempChatMessage(ChatChannel.WORLD, ChatType.UNION_SHARE, new Params{
					{"msg", msg},
				});
				ChatMessage chatMessage = new ChatMessage();
				chatMessage.chatType = ChatType.UNION_SHARE;
				chatMessage.msg = msg;
				// Only the union id is filled in on the attached union info.
				chatMessage.union = new UnionInfo();
				chatMessage.union.unionId = Data.Inst.User.unionId;
				var reqParams = new Params{
					{"channel", ChatChannel.WORLD},
					{"chatMessage",chatMessage}
				};
                SendCommand(CommandType.SEND_CHAT, reqParams);
			});
			UI.textInput.onChanged.Add (() => {
				var inputLength = UI.textInput.text.Trim().Length;
				// Counts the trimmed text and clamps at 0, e.g. maxLength 100 with 30 characters
				// shows 70.
				var leftLength = Mathf.Max(0, UI.textInput.maxLength - inputLength);
				UIUitls.Set(UI.textLeftLabel, leftLength);
			}); 
		}

        protected override void SetData()
        {
            // A share time of 0 or less leaves cdEndTime as it was (0 initially), which means no
            // countdown.
            if (Data.Inst.Union.shareTime > 0)
            {
				cdEndTime = Data.Inst.Union.shareTime + config.Config.Inst.Constants.ShareUnionCoolDown;
            }
			// Picks the countdown state only while the cooldown end is still in the future.
			UI.stateControl.selectedPage = cdEndTime > GameUtils.NowUTC() ? "countdown" : "none";

		}
			
		public override void TimeProgress()
		{
			// Runs each tick: it updates the remaining time, or leaves the countdown once it has
			// expired.
			if(cdEndTime > GameUtils.NowUTC()){
				var leftSecond = cdEndTime - GameUtils.NowUTC();
				UIUitls.Set(UI.shareWaitLabel, GameUtils.FormatLeftTime(leftSecond));
				// Recomputes the group's bounds so its layout follows the changing label width.
				UI.cdGroup.EnsureBoundsCorrect();
			}else{
				UI.stateControl.SetSelectedPage("none");
			}
		}

        protected override DataType[] DataInterests()
		{
            //获取联盟分享时间
            return new[] { DataType.UNION };
		}
    }
}
