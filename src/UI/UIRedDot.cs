/*
 * A marker attached to the top-right corner of another UI object. It serves either as a plain dot
 * whose visibility comes from a bool check, or as a badge showing a count. The Init overload used
 * decides which, and Dispose tells UIManager to drop the matching registration keyed by
 * targetHash.
 */
using FairyGUI;
using System;
using UI;

namespace UI
{
    public class UIRedDot : GLabel
    {
        public int targetHash;
        private Func<bool> _checkFunc;
        private Func<int> _numberFunc;
        public enum RedDotType
        {
            NORMAL, UPGRADE, EXCLAMATION_POINT
        };

        private bool isBadge;

        public UIRedDot() : base()
        {

        }

        public void Init(GObject target, Func<int> func)
        {
            _init(target);
            ResetNumber(func);
            // isBadge is set after the first refresh and decides which UIManager removal Dispose
            // calls.
            isBadge = true;
        }

        public void Init(GObject target, Func<bool> func)
        {
            _init(target);
            Check(func);
            isBadge = false;
        }

        public void _init(GObject target)
        {
            // A component target holds the dot as a child at its own right edge, (width, 0). Other
            // targets share their parent, where the dot goes to (x + width, y). A target with
            // neither is logged and the dot is disposed.
            if(target is GComponent)
            {
                LogUtils.D("add reddot to target");
                target.asCom.AddChild(this);
                this.SetXY(target.width, 0);
            }else if(target.parent != null)
            {
                LogUtils.D("add reddot to target parent");
                target.parent.AddChild(this);
                this.SetXY(target.x + target.width, target.y);
            }else
            {
                LogUtils.D("cannot add reddot to " + target.name);
                this.Dispose();
                return;
            }
        }

        public void Check(Func<bool> func)
        {
            _checkFunc = func;
            if (_checkFunc != null)
            {
                this.visible = _checkFunc.Invoke();
            }
            else
            {
                this.visible = false;
            }
        }

        public void ResetNumber(Func<int> func)
        {
            this._numberFunc = func;
            if (_numberFunc != null)
            {
                int number = _numberFunc.Invoke();
                if (number > 0)
                {
                    this.visible = true;
                    // Counts above 99 are capped in the text: 150 shows "99+" and 7 shows "7".
                    // Zero or a negative count hides the badge.
                    this.title = number > 99 ? "99+" : number.ToString();
                }
                else
                {
                    this.visible = false;
                }
            }
            else
            {
                this.visible = false;
            }
        }

        public override void Dispose()
        {
            if (isBadge)
            {
                manager.UIManager.Inst.RemoveBadge(targetHash);
            }
            else
            {
                manager.UIManager.Inst.RemoveRedDot(targetHash);
            }
            base.Dispose();
        }
    }
}
