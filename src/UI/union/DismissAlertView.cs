/*
 * Confirmation dialog that runs the caller's "yes" action only after "delete" is typed, in any
 * letter case. A wrong entry marks the input box as wrong and refocusing the box clears that mark.
 * "No" runs its own action and then closes the dialog.
 */
using UI.components;
using System;
using config;
using DG.Tweening;
using FairyGUI;
using manager;
using UnityEngine;

namespace UI.union
{
    public class DismissAlertView : BaseView<UIDismissAlert>
    {
        private Action yesAction;
        private Action noAction;
        public DismissAlertView()
        {
        }

        protected override UIDismissAlert InitUI()
        {
            return UIDismissAlert.CreateInstance();
        }

        protected override void SetData()
        {
            yesAction = ViewParam.GetAction("yes");
            noAction = ViewParam.GetAction("no");
        }

        protected override void Handle()
        {
            UI.yesButton.onClick.Add(delegate {

                // The text is lowercased first, so "Delete" and "DELETE" also pass; this branch
                // does not close the view.
                if(UI.inputField.text.ToLower().Equals("delete"))
                {
                    if (yesAction != null) { yesAction(); }
                }
                else
                {
                    UI.components.UIInputBox input = UI.inputBox as UI.components.UIInputBox;

                    if (input != null)
                    {
                        input.ShowWrong(string.Empty);
                    }
                }

            });

            // Focusing the input resets the wrong state that the yes button set.
            UI.inputField.onFocusIn.Add(delegate
            {
                UI.components.UIInputBox input = UI.inputBox as UI.components.UIInputBox;

                if (input != null)
                {
                    input.InitState();
                }
            });

            UI.noButton.onClick.Add(delegate {
                if (noAction != null) { noAction(); }
                UIManager.CloseCurrent();
            });
        }
    }
}
