/*
 * Window for raising a bounty. It shows the current reward, lets the player step an amount in
 * MinRansom increments through a number label, and sends POST_REWARD with the parsed amount on
 * confirm.
 */
using UnityEngine;
using UI.components;
using FairyGUI;
using System;
using config;

namespace UI.role
{
    public class AddRewardView : BaseView<UIAddReward>
    {
        private int _value;
        private UINumberInputLabel numberLabel;
        /// <summary>
        /// The label text is the source of truth: commas are stripped and the text is parsed, and a
        /// failed parse gives 0. Setting writes the value back with thousand separators;
        /// int.MaxValue itself is ignored.
        /// </summary>
        private int Value
        {
            get
            {
				string str = numberLabel.text.Replace(",", string.Empty);
                int.TryParse(str, out _value);
                return _value;
            }
            set
            {
                if (value < int.MaxValue)
                {
                    _value = value;
                    UIUitls.Set(numberLabel, GameUtils.FormatThousandNumber(_value));
                }
            }
        }
        protected override UIAddReward InitUI()
        {
            return UIAddReward.CreateInstance();
        }

        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.confirnButton, "pay_ransom",false);
			numberLabel = UI.addRewardTxt as UINumberInputLabel;
			numberLabel.Init(21474836, Value, (int)Config.Inst.Constants.MinRansom, null, -1);
            _value = 0;
            UIUitls.Set(UI.bountyBefore, GameUtils.FormatThousandNumber(data.Data.Inst.UserRole.reward));
            UIUitls.Set(numberLabel, GameUtils.FormatThousandNumber(Config.Inst.Constants.MinRansom));
        }

        protected override void SetData()
        {
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.WINDOW;
        }

        protected override void Handle()
        {
            UI.addButton.onClick.Set(() =>
            {
                Value += (int)Config.Inst.Constants.MinRansom;
            });

            UI.reduceButton.onClick.Set(() =>
            {
                Value -= (int)Config.Inst.Constants.MinRansom;
                // Reaching or going below the minimum shows the minimum tip and resets the amount
                // to MinRansom, so it never stays under that value.
                if (Value <= Config.Inst.Constants.MinRansom)
                {
                    Tips(MessageKey.Common_numberNoLess, GameTips.TIPSICON.ALERT, Config.Inst.Constants.MinRansom);
                    Value = (int)Config.Inst.Constants.MinRansom;
                }
            });

            UI.confirnButton.onClick.Set(() =>
            {
                Params p = new Params();
                // The amount is read from the label at click time, so typed edits are included.
                p["reward"] = Value;
                SendCommand(CommandType.POST_REWARD, p);
            });
        }

    }
}
