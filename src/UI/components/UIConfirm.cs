/*
 * A confirm dialog with message, title and yes, no and close buttons. SetTimer appends a countdown
 * to the message, refreshed each second by a FairyGUI timer whose repeat count of 0 keeps it
 * running until removed.
 */
using System;

using FairyGUI;

using UnityEngine;


using manager;
using data;
using config;


namespace UI.components
{
	public class UIConfirm : GComponent
	{
        private string _message = string.Empty;
        private int _lefttime;

        public const string URL = "ui://p6z618ofgy1v2";

        public GButton closeButton;
        public GTextField message;
        public GLabel title;
        public GButton yesBtn;
        public GButton noBtn;

        public UIConfirm()
        {
            
        }

        /// <summary>
        /// Each tick decrements first and then redraws. Starting from 3, ticks show 2, 1 and 0, and
        /// the fourth tick removes the timer. The text is first set on the first tick, not in
        /// SetTimer.
        /// </summary>
        private void _timerProgress(System.Object param)
        {
            _lefttime--;

            if (_lefttime >= 0)
            {
                message.text = this._message + GameUtils.FormatLeftTime(_lefttime);
            }
            else
            {
                Timers.inst.Remove(_timerProgress);
            }
        }

        public void SetTimer(string message, int leftTime)
        {
            _lefttime = leftTime;
            _message = message;

            // The Exists check keeps a single timer, so a second call only resets the count and
            // message. A leftTime of zero or less starts nothing.
            if (leftTime > 0 && !Timers.inst.Exists(_timerProgress))
            {
                Timers.inst.Add(1f, 0, _timerProgress);
            }
        }

        public static new UIConfirm CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIConfirm).Namespace);
            return (UIConfirm)(UIPackage.CreateObject("components", "Confirm"));
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.closeButton = (GButton)(this.GetChildAt(1));
            this.message = (GTextField)(this.GetChildAt(2));
            this.title = (GLabel)(this.GetChildAt(3));
            this.yesBtn = (GButton)(this.GetChildAt(4));
            this.noBtn = (GButton)(this.GetChildAt(5));
        }
    }
}
