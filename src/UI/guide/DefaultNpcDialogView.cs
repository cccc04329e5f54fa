/*
 * Shows the guide NPC dialog. Before data binding it adds the guider spine to the NPC holder,
 * fills the text from the view param "dialog" and lays out the bubble. A click anywhere plays a
 * sound, closes every view and then runs the callback stored by SetNextAction, if one is set.
 */
using System;
using UnityEngine;

namespace UI.guide
{
    /// <summary>
    /// 默认的主城引导对话框
    /// </summary>
    public class DefaultNpcDialogView : BaseView<UIDefaultNpcDialog>
    {
        /// <summary>
        /// Callback run after the dialog closes; stays null if SetNextAction is never called, and
        /// then the click only closes.
        /// </summary>
        private Action nextAction;
        
        protected override UIDefaultNpcDialog InitUI()
        {
            return UIDefaultNpcDialog.CreateInstance();
        }

        protected override void BeforeData()
        {
            SpineManager.Inst.AddSpine2UI(UI.npcHolder, "Spines/Npc/Guider",
                new Vector3(84, 84, 84), new Vector3(110, -464, 1000));
            var dialog = ViewParam.GetString("dialog");
            UI.dialogTxt.text = dialog;
            // The bubble grows to fit long text but never shrinks below its designed initial
            // height.
            UI.dialogTxtArea.height = Mathf.Max(UI.dialogTxtArea.initHeight, UI.dialogTxt.height);
            // Right-aligns the continue tip inside the bubble: its right edge sits 48 px plus the
            // label width in from the area's right edge.
            UI.continueTip.x = UI.dialogTxtArea.x + UI.dialogTxtArea.width - UI.continueTip.label.width - 48;
        }

        public void SetNextAction(Action action)
        {
            nextAction = action;
        }

        protected override void Handle()
        {
            base.Handle();
            UI.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();
                UIManager.CloseAll();
                if (nextAction != null)
                {
                    nextAction();
                }
            });
        }

        protected override void SetData()
        {
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NORMAL;
        }
    }
}
