/*
 * Plays one-shot FairyGUI/DOTween effects: collected items flying along a curve to a target icon,
 * a critical-hit number popping in and fading, floating text labels, and a column of armor buff
 * change labels. Flights are driven by a quadratic Bezier curve whose control point sits above or
 * below the start, kept on screen, and the flown object is disposed when it lands. Delays are
 * scheduled with FairyGUI Timers and shapes with DOTween tweens or sequences. Most effects kill
 * their tweens when the animated object leaves the stage and dispose the objects they create when
 * done. The single instance is created lazily through Inst.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI.components;
using UI.main;
using UI.role;
using UnityEngine;

namespace UI
{
    public class UIEffect
    {
        private static UIEffect _instance;
        private UIEffect()
        {}

        public static UIEffect Inst
        {
            get
            {
                if (_instance == null) {
                    _instance = new UIEffect();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The play settings run the clip once from the first frame to the last. Set replaces any
        /// earlier end handler, so replaying a clip does not stack callbacks, and the clip is
        /// hidden and stopped when it ends. A null clip is ignored and callBack is not invoked.
        /// </summary>
        public void PlayMovieClip(GMovieClip mc, EffectEnd callBack = null)
        {
            if (mc == null) {
                return;
            }
            mc.SetPlaySettings(0,-1,1,-1);
            mc.visible = true;
            mc.playing = true;
            mc.onPlayEnd.Set(() => {
                mc.visible = false;
                mc.playing = false;
                if (callBack != null) {
                    callBack();
                }
            });
        }

        /// <summary>
        /// 获得道具效果
        /// </summary>
        /// <param name="thingId">thingId</param>
        /// <param name="parent">UI</param>
        /// <param name="startPos">起始位置</param>
        /// <param name="endPos">结束位置</param>
        /// <param name="endObject">飞行结束后的icon动画</param>
        public void GetReward(string thingId, GComponent parent, Vector2 startPos, Vector2 endPos, GObject endObject = null, int repeat = 1)
        {
            // The first item flies at once and is added on top of the parent's children. FairyGUI
            // Timers repeats the extra flights every 0.3 s, so repeat = 3 gives flights at 0, 0.3
            // and 0.6 s. The later copies are inserted below the top two children of the parent.
            _animateFly(thingId, parent, startPos, endPos, endObject);
            if (repeat > 1) {
                Timers.inst.Add(0.3f, repeat - 1, (param) => {
                    _animateFly(thingId, parent, startPos, endPos, endObject, false);
                });
            }
        }

        /// <summary>
        /// 暴击特效
        /// </summary>
        /// <param name="critNumber">暴击数字</param>
        /// <param name="parent">UI</param>
        /// <param name="startPos">起始位置</param>
        public void DoCritEffect(int critNumber, GComponent parent, Vector2 startPos)
        {
            // The number starts invisible at 3x scale, tilted -30 degrees, and pivots around its
            // centre as the anchor. It fades in while shrinking to 1x over 0.2 s, holds for 0.3 s,
            // and fades out over 0.3 s; the whole run lasts 0.8 s before it is disposed.
            UICritEffect critUI = UICritEffect.CreateInstance();
            parent.AddChild(critUI);
            critUI.xy = startPos;
            critUI.rotation = -30;
            critUI.scaleX = critUI.scaleY = 0.7f;
            critUI.number.text = critNumber.ToString();
            critUI.SetScale(3, 3);
            critUI.alpha = 0;
            critUI.SetPivot(0.5f, 0.5f);
            critUI.pivotAsAnchor = true;
            Sequence seq = DOTween.Sequence();
            seq.Append(critUI.DoTweenFade(1f, 0.2f).SetEase(Ease.InCubic));
            seq.Join(critUI.DoTweenScale(Vector2.one, 0.2f).SetEase(Ease.InCirc));
            seq.AppendInterval(0.3f);
            seq.Append(critUI.DoTweenFade(0f, 0.3f).SetEase(Ease.InQuad));
            // If the number leaves the stage early, its sequence is killed with completion and any
            // remaining tweens on it are stopped.
            critUI.onRemovedFromStage.Set(() => {
                if (seq != null) {
                    seq.Kill(true);
                }
                if (critUI != null) {
                    DOTween.Kill(critUI, false);
                }
            });
            seq.OnComplete(() => {
                if (critUI != null) {
                    critUI.Dispose();
                }
            });
        }

        /// <summary>
        /// The label starts its pulse once the flying text lands (1.5 s, or 0.1 s when parent is
        /// null and nothing flies). Four yo-yo loops of 0.08 s grow it to 1.2 x 1.05 and back
        /// twice, then the scale is reset to exactly 1.
        /// </summary>
        public void TextFly(string msg, GComponent parent, Vector2 startPos, Vector2 endPos, GObject textLabel = null)
        {
            var delay = _animateTextFly(msg, parent, startPos, endPos);
            if (textLabel != null) {
                textLabel.SetPivot(0.5f, 0.5f);
                textLabel.onRemovedFromStage.Add(() => {
                    DOTween.Kill(textLabel);
                });
                Timers.inst.Add(delay, 1, (param) => {
                    if (textLabel != null) {
                        textLabel.DoTweenScale(new Vector2(1.2f, 1.05f), 0.08f)
                            .SetLoops(4, LoopType.Yoyo)
                            .OnComplete(() => {
                                if (textLabel != null) {
                                    textLabel.SetScale(1f, 1f);
                                }
                            });
                    }
                });
            }
        }

        /// <summary>
        /// Each flight is delayed 0.3 s more than the previous one. startPos is copied to a local
        /// inside the loop so each delayed callback keeps its own position rather than reading a
        /// shared loop variable.
        /// </summary>
        private void TextFly(string msg, GComponent parent, List<Vector2> startPosList, Vector2 endPos)
        {
            for (var i = 0; i < startPosList.Count; i++) {
                var startPos = startPosList[i];
                Timers.inst.Add(0.3f * i, 1, (param) => {
                    _animateTextFly(msg, parent, startPos, endPos);
                });
            }
        }

        /// <summary>
        /// 装备buff变化的特效
        /// </summary>
        /// <param name="equipId">装备id</param>
        /// <param name="unEquip">是否为卸下</param>
        /// <param name="startPos">buff下落起始点</param>
        /// <param name="buffChangeList">装备变化前buff和装备变化后buff相同的buff状况集合</param>
        public void ArmorBuffChangeEffect(int equipId, bool unEquip, Vector2 startPos, List<Buff> buffChangeList)
        {
            // At most 14 labels are shown. Each label drops 40 px below the previous one
            // (padding.y) and starts 0.15 s later, so the first starts at 0.3 s and the second at
            // 0.45 s.
            Vector2 padding = new Vector2(300, 40);
            int num = 0;
            float delayBase = 0.3f;
            int numLimit = 14;
            foreach (Buff buffchange in buffChangeList) {
                if (num >= numLimit) {
                    break;
                }
                // When equipping a non-zero equipment, buffs with changeColor false are skipped
                // and do not count toward the limit of 14.
                if (!buffchange.changeColor && !unEquip && equipId != 0) {
                    continue;
                }
                UIArmorBuff UI = UIArmorBuff.CreateInstance();
                global::config.UserBuff UB = global::config.Config.Inst.UserBuffHash[buffchange.buffId];
                UIUitls.Set(UI.nameTxt, UB.Title);
                // Green with an up arrow is used only for positive values when equipping;
                // unequipping, or any value of zero or below, shows red with a down arrow.
                if (buffchange.value > 0 && !unEquip) {
                    UI.colorState.SetSelectedPage("green");
                    UIUitls.Set(UI.number, RoleCommon.Inst.ValueFormat(UB.Type, buffchange.value, true) + " ↑");
                } else {
                    UI.colorState.SetSelectedPage("red");
                    UIUitls.Set(UI.number, RoleCommon.Inst.ValueFormat(UB.Type, buffchange.value) + " ↓");
                }
                GRoot.inst.AddChild(UI);
                UI.SetPivot(0.5f, 0);
                UI.alpha = 0.001f;
                UI.position = startPos;
                UI.scale = Vector2.zero;
                // Each label grows from zero scale while rising 80 px over 0.15 s, then rises to
                // 150 px above its start over 1.5 s with an ease-out. Its fade-out starts 0.8 s
                // into that rise and lasts 0.5 s, and the label is disposed on completion.
                Sequence seq = DOTween.Sequence();
                seq.Append(UI.DoTweenFade(1f, 0.15f).SetEase(Ease.InQuad));
                seq.Join(UI.DoTweenScale(Vector2.one, 0.15f));
                seq.Join(UI.DoTweenMoveY(startPos.y - 80, 0.15f));
                seq.Append(UI.DoTweenMoveY(startPos.y - 150  , 1.5f).SetEase(Ease.OutQuad));
                seq.Join(UI.DoTweenFade(0f, 0.5f).SetDelay(0.8f));
                seq.Play().SetDelay(delayBase).OnComplete(()=>{
                    UI.Dispose();
                });
                startPos = startPos + new Vector2(0, padding.y);
                num++;
                delayBase += 0.15f;
            }
        }

        /// <summary>
        /// Returns the flight duration so callers can time follow-up effects. With a null parent
        /// nothing is created and 0.1 is returned.
        /// </summary>
        private float _animateTextFly(string msg, GComponent parent, Vector2 startPos, Vector2 endPos)
        {
            if (parent == null) {
                return 0.1f;
            }
            GTextField tf = (GTextField)UIObjectFactory.NewObject(ObjectType.Text);
            tf.strokeColor = new Color(0, 0, 0);
            tf.stroke = 2;
            var format = new TextFormat();
            tf.color = format.color = new Color(255, 255, 255);
            format.size = 20;
            tf.textFormat = format;
            tf.text = msg;
            parent.AddChild(tf);
            tf.xy = startPos;
            // The control point is centred horizontally between start and end. When the end is
            // lower on screen (a larger y), the point sits 100 px above the start but no higher
            // than y = 50; otherwise it sits 100 px below the start, capped 50 px above the screen
            // bottom. For example, start (100,120) and end (300,400) give (200,50).
            var middle = startPos;
            middle.x = (startPos.x + endPos.x)/2;
            if (endPos.y > startPos.y) {
                middle.y = Mathf.Max(50, startPos.y - 100);
            } else {
                middle.y = Mathf.Min(Screen.height - 50, startPos.y + 100);
            }
            const float time = 1.5f;
            // Killing by target works because BezierMove registers tf as its tween's target.
            tf.onRemovedFromStage.Add(() => {
                DOTween.Kill(tf, false);
            });
            BezierMove(tf, startPos, endPos, middle, time);
            return time;
        }

        /// <summary>
        /// childAtLast false inserts the object below the top two children instead of on top. The
        /// flight uses the same control-point rule as text, but takes 1.8 s and is moved by
        /// GetThing.
        /// </summary>
        private void _animateFly(string id, GComponent parent, Vector2 startPos, Vector2 endPos, GObject endObject, bool childAtLast = true)
        {
            var gObject = GetThing.Inst.ConstructClipById(id);
            if (childAtLast) {
                parent.AddChild(gObject);
            } else {
                parent.AddChildAt(gObject, parent.numChildren - 2);
            }
            gObject.xy = startPos;
            var middle = startPos;
            middle.x = (startPos.x + endPos.x)/2;
            if (endPos.y > startPos.y) {
                middle.y = Mathf.Max(50, startPos.y - 100);
            } else {
                middle.y = Mathf.Min(Screen.height - 50, startPos.y + 100);
            }
            const float time = 1.8f;
            GetThing.Inst.BezierMove(0, 0, gObject, startPos, endPos, middle, time);
            if (endObject != null) {
                IconEffect(endObject, time);
            }
        }

        /// <summary>
        /// After the flight delay, the icon is pivoted at its centre and scaled 1 to 1.1 and back
        /// over two 0.1 s yo-yo loops. Its saved position, pivot and a scale of 1 are then put
        /// back.
        /// </summary>
        private void IconEffect(GObject gObject, float delay)
        {
            Timers.inst.Add(delay, 1, (param) => {
                if (gObject != null) {
                    var oriPos = gObject.xy;
                    var oriPivot = gObject.pivot;
                    gObject.pivot = new Vector2(0.5f, 0.5f);
                    float t = 1f;
                    DOTween.To(() => t, x => t = x, 1.1F, 0.1f).OnUpdate(() => {
                        if (gObject != null) {
                            gObject.scaleX = gObject.scaleY = t;
                        }
                    }).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
                        if (gObject != null) {
                            gObject.xy = oriPos;
                            gObject.pivot = oriPivot;
                            gObject.scaleX = gObject.scaleY = 1;
                        }
                    });
                }
            });
        }

        /// <summary>
        /// 贝塞尔曲线
        /// </summary>
        /// <param name="gObject">需要移动的ui</param>
        /// <param name="P0">起点</param>
        /// <param name="P1">终点</param>
        /// <param name="C">中点</param>
        /// <param name="time">持续时间</param>
        private Tweener BezierMove(GObject gObject, Vector2 P0, Vector2 P1, Vector2 C, float time)
        {
            float t = 0;
            // t eases from 0 to 1 with InSine, and each update places the object at (1-t)²·P0 +
            // 2t(1-t)·C + t²·P1. At t = 0.5 that is 0.25·P0 + 0.5·C + 0.25·P1. The object is
            // disposed when the curve ends.
            return DOTween.To(() => t, x => t = x, 1, time).SetEase(Ease.InSine).SetTarget(gObject).OnUpdate(() => {
                var x = (1 - t) * (1 - t) * P0.x + 2 * t * (1 - t) * C.x + t * t * P1.x;
                var y = (1 - t) * (1 - t) * P0.y + 2 * t * (1 - t) * C.y + t * t * P1.y;
                if (gObject != null) {
                    gObject.x = x;
                    gObject.y = y;
                }
            }).OnComplete(() => {
                if (gObject != null) {
                    gObject.Dispose();
                }
            });
        }
    }
}
