/*
 * Full-screen guide overlay that points at a building and steps through texts. Inst builds the
 * singleton and its UI once, including the click handler. IntroduceBuild closes other views, adds
 * the overlay to GRoot, moves the camera to the building, shows the first text and stacks the
 * rest. Each click pops and shows the next text. With the stack empty, a click removes the overlay
 * and calls FingerTip(null) on the main view if one exists. The overlay only receives clicks after
 * IntroduceBuild has added it and filled textStack.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI.main;
using UnityEngine;

namespace UI.guide
{
    //简单说明引导
    public class IntroduceLayer
    {
        private static IntroduceLayer _inst;

        private UIIntroduceLayer ui;

        public static IntroduceLayer Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new IntroduceLayer();
                    _inst._init();
                }

                return _inst;
            }
        }

        private void _init()
        {
            if (ui == null)
            {
                MusicUtils.PlayDefaultSound();
                ui = UIIntroduceLayer.CreateInstance();
                // A high sorting order keeps the overlay above ordinary views.
                ui.sortingOrder = 5000;
                ui.MakeFullScreen();
                ui.onClick.Set(() =>
                {
                    if (textStack.Count > 0)
                    {
                        var text = textStack.Pop();
                        ui.meDialog.text = text;
                        ui.meDialogArea.height = Mathf.Max(ui.meDialogArea.initHeight, ui.meDialog.height);
                        ui.continueTip.x = ui.meDialogArea.x + ui.meDialogArea.width - ui.continueTip.label.width - 48;
                        ui.continueTip.alpha = 1f;
                        ui.continueTip.GetTransition("t0").Play(1, 1, () => { ui.continueTip.alpha = 1f; });
                    }
                    else
                    {
                        closeMe();
                        var mView = manager.UIManager.Inst.MainView;
                        if (mView != null)
                        {
                            mView.FingerTip(null);
                        }
                    }
                });
            }
        }

        private void closeMe()
        {
            ui.RemoveFromParent();
        }

        /// <summary>
        /// Holds the texts still to show; texts[0] is never on it because IntroduceBuild shows it
        /// directly.
        /// </summary>
        private Stack<string> textStack;

        //独立一层的建筑引导
        public void IntroduceBuild(string bid, string[] texts)
        {
            manager.UIManager.Inst.CloseAll();
            GRoot.inst.AddChild(ui);
            //滚动到此建筑，并添加箭头
            _pointToStaticBuilding(bid);
            //填充资源
            var hero = ui.hero as UIHeroModel;
            hero.InitWithHid(data.Data.Inst.UserRole.leader, true, false);
            hero.AdjustTransformInGuide();
            textStack = new Stack<string>();
            // Pushes from last to index 1 so Pop returns them in order, e.g. {a, b, c} shows a
            // now, then b and c on clicks, and the next click closes.
            for (int i = texts.Length - 1; i >= 1; i--)
            {
                textStack.Push(texts[i]);
            }

            ui.meDialog.text = texts[0];
            ui.meDialogArea.height = Mathf.Max(ui.meDialogArea.initHeight, ui.meDialog.height);
            ui.continueTip.x = ui.meDialogArea.x + ui.meDialogArea.width - ui.continueTip.label.width - 48;
        }

        private void _pointToStaticBuilding(string bid)
        {
            _pointToObject("staticbuilding_" + bid, false);
        }

        private GameObject _pointToObject(string objectName, bool isLand)
        {
            // If no object has this name, the mask and camera stay as they are and null is
            // returned.
            var go = GameObject.Find(objectName);
            if (go != null)
            {
                // The highlight hole is hidden while the camera moves and shown again in the
                // arrival callback.
                ui.maskLayer.maskArea.visible = false;
                var control = ObjectUtils.CameraControl();
                if (control)
                {
                    control.GotoPosition(go.transform.position, () =>
                    {
                        Vector2 cameraPos = Camera.main.WorldToScreenPoint(go.transform.position);
                        Vector2 point = Vector2.zero;
                        {
                            // Screen y is flipped because Unity screen coordinates start at the
                            // bottom-left while GRoot's start at the top-left; +12 and -20 shift
                            // the hole slightly.
                            point = new Vector2(cameraPos.x + 12, Screen.height - cameraPos.y - 20);
                        }
                        // 引导区域自适应
                        var designScale = Mathf.Max(GRoot.inst.width / 1280.0f, GRoot.inst.height / 720.0f);
                        ui.maskLayer.maskArea.size = new Vector2(250 * designScale, 250 * designScale);
                        Vector2 t = GRoot.inst.GlobalToLocal(point);
                        ui.maskLayer.maskArea.position = t;
                        ui.maskLayer.maskArea.visible = true;
                    });
                }
            }

            return go;
        }
    }
}
