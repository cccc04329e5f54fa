/*
 * Shows short toast messages on the FairyGUI root. PlainTips builds a UITips view, adds it to
 * GRoot and to the shared static uiTips list, then _adjustTipYPosition places the newest tip and
 * slides the older ones upward. _tipAnimation pops the icon and, once no repeat count is left,
 * fades the tip out and removes it. _justIconAnimate replays the pop once for each repeat of the
 * same message, then removes the tip. The icon sequences target their tip, so DOTween.Kill(tip) in
 * ClearAllTips stops them; DisableTip switches the whole flow off until EnableTip is called.
 */
using System;
using FairyGUI;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UI.components;
using DG.Tweening;

// 维护整个游戏提示系统的类

public class GameTips
{
    //提示产生间隔时间
    public const long MIN_TIP_INTERVAL = 800;

    //最大保留提示数
    public const int MAX_REMAIN_TIPS = 3;

    /// <summary>
    /// 待显示提示信息类
    /// </summary>
    private struct TipData
    {
        public string content;
        public TIPSICON iconType;

        public TipData(string content, TIPSICON type)
        {
            this.content = content;
            this.iconType = type;
        }
    }

	/// <summary>
	/// Tips in creation order; the last element is the newest and is the only one PlainTips
	/// compares new text against.
	/// </summary>
	private static List<UITips> uiTips = new List<UITips>();

    private static bool _enable = true;

    public enum TIPSICON
    {
        NORMAL = 0,
        GOODS = 1,
        ALERT = 2,
        REWARD = 3,
        RESOURCE = 4,
        UNIONHELP = 5,
        NEWMAIL = 6,
    };

	/// <summary>
	/// RESOURCE icons come from BasicResources keyed by resId; every other type maps to a fixed
	/// name under Tips, and a value with no case keeps the default "normal".
	/// </summary>
	public static string GetIcon(TIPSICON type, string resId = "")
	{
		if (type == TIPSICON.RESOURCE)
		{
            return UIUitls.IconPath("BasicResources", resId);
        }
		string path = "normal";
		switch (type) {
		case TIPSICON.NORMAL:
			path = "normal";
			break;
		case TIPSICON.GOODS:
			path = "goods";
			break;
		case TIPSICON.ALERT:
			path = "alert";
			break;
		case TIPSICON.REWARD:
			path = "reward";
			break;
		case TIPSICON.UNIONHELP:
			path = "unionhelp";
			break;
		case TIPSICON.NEWMAIL:
			path = "newmail";
			break;
		default:
			break;
		}

        return UIUitls.IconPath("Tips", path);
    }

    public static void EnableTip()
    {
        _enable = true;
    }

    public static void DisableTip()
    {
        _enable = false;
        // Clearing here makes tips already on screen disappear as soon as tips are switched off.
        ClearAllTips();
    }

    //清理已有的tips提示
    public static void ClearAllTips()
    {
		// Kill(item) stops the sequences targeted at this tip before it is disposed, so their
		// OnComplete callbacks do not fire afterwards.
		foreach (UITips item in uiTips) {
			DOTween.Kill(item);
			item.Dispose();
		}
		uiTips.Clear();
    }

    //添加GAMETIPS, 显示一个无特定icon的tips
    public static void PlainTips(string tips, TIPSICON type = TIPSICON.NORMAL, string resId="", float offsetSize = 0f)
    {
        // While disabled the message is dropped, not queued.
        if (!_enable) return;
        UITips tip = null;
        if (uiTips.Count > 0)
        {
            tip = uiTips[uiTips.Count - 1];
        }

        // Repeating the newest tip's text raises its icon-repeat counter instead of stacking a
        // duplicate; text matching an older tip still creates a new one.
        if (tip == null || !tip.IsSameTip(tips))
        {
            var tipUI = UITips.CreateInstance();
            tipUI.name = "gametips";
            tipUI.touchable = false;


            // A nonzero offset adds to both icon sides from their initial size, so 10 turns a
            // 40x40 icon into 50x50 and a negative value shrinks it.
            if(offsetSize > 0 || offsetSize < 0) {
                GObject icon = tipUI.GetChild("icon");
                icon.SetSize(icon.initWidth + offsetSize, icon.initHeight + offsetSize);
            }

            tipUI.icon = GetIcon(type, resId);
            var title = tipUI.GetChild("title").asTextField;
            // Resetting to the designed width first makes the text wrap within it; once the text
            // is set, the field shrinks to the measured textWidth.
            var titleWidth = title.initWidth;
            title.width = titleWidth;
            tipUI.title = tips;
            title.width = title.textWidth;
            // This is the extra height wrapped text needs: textHeight 50 with initHeight 30 gives
            // 20, which is added to the background, and the title is then centred vertically
            // inside it.
            var offset = Mathf.Max(0, title.textHeight - title.initHeight);
            var back = tipUI.GetChild("n0");
            back.height = offset + back.initHeight;
            title.y = (back.height-title.textHeight) / 2;

            tipUI.EnsureBoundsCorrect();
            GRoot.inst.AddChild(tipUI);
            uiTips.Add(tipUI);

            _adjustTipYPosition();
        }
        else
        {
            // The counter raised here is spent by _justIconAnimate, which replays the icon pop
            // once per increment.
            tip.IncIconAnimate();
        }
    }

    /// <summary>
    /// Stacks tips upward from startY, oldest highest: three tips of height 40 with startY 500 move
    /// to 380, 420 and 460.
    /// </summary>
    public static void AdjustTipPositionY(float startY)
    {
        if (uiTips == null || uiTips.Count == 0)
        {
            return;
        }
        for (int i = 0; i < uiTips.Count; ++i)
        {
            int index = uiTips.Count - i;
            UITips tipObject = uiTips[i];
            tipObject.SetMoveY(startY - index * tipObject.height);
        }
    }

    static void _tipAnimation(UITips tipObject)
    {
        if (tipObject == null)
        {
            return;
        }
        tipObject.alpha = 1;
        var iconObj = tipObject.GetChild("icon");
        tipObject.x = GRoot.inst.width / 2 - tipObject.width / 2;
        Sequence mySequence = DOTween.Sequence();
        mySequence.SetTarget(tipObject);

        // The icon starts at 0.3 scale, overshoots to 1.2 and settles at 1.05 in two 0.1 s steps;
        // OnComplete belongs to the whole sequence, because Append returns it.
        iconObj.scaleX = iconObj.scaleY = 0.3f;
        mySequence.Append(iconObj.DoTweenScale(new Vector2(1.2f, 1.2f), 0.1f));
        mySequence.Append(iconObj.DoTweenScale(new Vector2(1.05f, 1.05f), 0.1f).SetLoops(1, LoopType.Yoyo))
            .OnComplete(() =>
            {
                iconObj.scaleX = 1;
                iconObj.scaleY = 1;
                // With no repeats pending, the tip is marked obsolete, waits 0.8 s, fades over 1
                // s, and is then removed and disposed.
                if (tipObject.IconAnimate <= 0)
                {
                    tipObject.Obsolete = true;
                    tipObject.DoTweenFade(0f, 1.0f).SetDelay(0.8f).OnComplete(() =>
                    {
                        uiTips.Remove(tipObject);
                        DOTween.Kill(tipObject);
                        DOTween.Kill(iconObj);
                        tipObject.Dispose();
                    });
                }
                else
                {
                    _justIconAnimate(tipObject);
                }
            });
    }

    static void _adjustTipYPosition()
    {
        if (uiTips.Count <= 0) return;
        // A single tip sits at half the root height minus twice its initial height and animates at
        // once.
        if (uiTips.Count == 1)
        {
            var last = uiTips[0];
            last.y = GRoot.inst.height / 2 - 2 * last.initHeight;
            _tipAnimation(last);
        }
        else
        {
            var newTip = uiTips[uiTips.Count - 1];
            // The new tip takes the same anchor but starts invisible. The loop skips it and lifts
            // each older tip by its distance from the end, so with three tips the oldest ends two
            // heights above it.
            newTip.y = GRoot.inst.height / 2 - 2 * newTip.initHeight;
            newTip.alpha = 0;

            var nextY = newTip.y;
            for (int i = 0; i < uiTips.Count-1; i++)
            {
                var index = uiTips.Count-1 - i;
                var item = uiTips[i];
                item.SetMoveY(nextY - index * item.height);
            }
            // The pop waits 0.2 s, so the older tips have started moving before the new tip
            // appears.
            Timers.inst.Add(0.2f, 1, (param) =>
            {
                _tipAnimation(newTip);
            });
        }
    }

    static void _justIconAnimate(UITips tipObject)
    {
        // Each call uses up one repeat, and the chain ends when the counter reaches zero.
        tipObject.DecIconAnimate();
        tipObject.alpha = 1;
        var iconObj = tipObject.GetChild("icon");

        Sequence mySequence = DOTween.Sequence();
        mySequence.SetTarget(tipObject);

        iconObj.scaleX = iconObj.scaleY = 0.3f;
        mySequence.Append(iconObj.DoTweenScale(new Vector2(1.2f, 1.2f), 0.1f));
        var scale = iconObj.DoTweenScale(new Vector2(1.05f, 1.05f), 0.1f);

        // This OnComplete is on the last scale tween, not the sequence. Another pending repeat
        // restarts the pop; otherwise the tip is removed and disposed at once, with no fade.
        mySequence.Append(iconObj.DoTweenScale(new Vector2(1.1f, 1.1f), 0.1f).OnComplete(() =>
        {
            iconObj.scaleX = 1;
            iconObj.scaleY = 1;
            if (tipObject.IconAnimate > 0)
            {
                _justIconAnimate(tipObject);
            }
            else
            {
                uiTips.Remove(tipObject);
                DOTween.Kill(tipObject);
                DOTween.Kill(iconObj);
                tipObject.Dispose();
            }
        }));
    }
}
