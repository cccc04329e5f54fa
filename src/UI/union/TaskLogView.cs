/*
 * Builds the task-log window, and SetData sets the visibility of the empty-state component from an
 * apply count of zero.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;
using config;

namespace UI.union {
    public class TaskLogView : BaseView<UITaskLog> {
        public TaskLogView() : base() {
        }

        protected override UITaskLog InitUI() {
            return UITaskLog.CreateInstance();
        }

        protected override void SetData() {
            int applyCount = 0;
            UI.emptyCom.visible = applyCount == 0;
        }
    }
}
