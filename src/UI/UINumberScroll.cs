/*
 * A label whose title shows an int or long that counts up or down over half a second when it
 * changes. Each setter keeps the shown value in a private field, formats it through an overridable
 * FormatNumber, and reuses one tweener per type across changes. ResetText writes arbitrary text
 * without going through the number fields, and Dispose kills both tweeners.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using System;
using UI;

namespace UI
{
    public class UINumberScroll : GLabel
    {
        /// <summary>
        /// SetAutoKill(false) keeps this tweener alive between changes, and ChangeValues re-aims it
        /// at later targets.
        /// </summary>
        private Tweener _intTweener;
        private int _number = 0;
        public int number
        {
            get
            {
                return _number;
            }
            set
            {
                // Any animation still running is finished first, so its completion callback stores
                // the previous target before the new value is compared.
                if (_intTweener != null && _intTweener.IsPlaying())
                {
                    _intTweener.Complete();
                }
                if (_number != value)
                {
                    // A change from or to zero, or any change while scroll() is false, is shown
                    // immediately. For example, 0 to 500 jumps straight to the final text, while
                    // 100 to 250 animates through intermediate values.
                    if (_number == 0 || value == 0 ||  !this.scroll())
                    {
                        _number = value;
                        this.title = FormatNumber(value);
                    }
                    else
                    {
                        if (_intTweener == null)
                        {
                            // The tween writes intermediate values into _number and the title on
                            // every update; the completion callback then sets the exact target.
                            _intTweener = DOTween.To(() => _number, x => _number = x, value, 0.5f).
                                OnUpdate(delegate ()
                                {
                                    this.title = FormatNumber(_number);
                                }).OnComplete(delegate ()
                                {
                                    _number = value;
                                    title = FormatNumber(value);
                                }).SetAutoKill(false);
                        }
                        else
                        {
                            // Starts from the value now shown. OnComplete replaces the earlier
                            // callback, so completion writes this target rather than the one from
                            // the first tween.
                            this._intTweener.ChangeValues(_number, value);
                            _intTweener.OnComplete(delegate ()
                            {
                                _number = value;
                                title = FormatNumber(value);
                            });
                            _intTweener.Play();
                        }
                    }
                }
                else
                {
                    // For the same value the title is only reformatted, which also replaces any
                    // text set by ResetText.
                    this.title = FormatNumber(_number);
                }

            }
        }

        private Tweener _longTweener;
        private long _longNumber = 0;

        /// <summary>
        /// Same rules as number, applied to 64-bit values with their own tweener and field.
        /// </summary>
        public long longNumber
        {
            get
            {
                return _longNumber;
            }
            set
            {
                if (_longTweener != null && _longTweener.IsPlaying())
                {
                    _longTweener.Complete();
                }
                if (_longNumber != value)
                {
                    if (_longNumber == 0 || value == 0 || !this.scroll())
                    {
                        _longNumber = value;
                        this.title = FormatNumber(value);
                    }
                    else
                    {
                        if (_longTweener == null)
                        {
                            _longTweener = DOTween.To(() => _longNumber, x => _longNumber = x, value, 0.5f).
                                OnUpdate(delegate ()
                                {
                                    this.title = FormatNumber(_longNumber);
                                }).
                                OnComplete(delegate ()
                                {
                                    _longNumber = value;
                                    this.title = FormatNumber(value);
                                }).SetAutoKill(false);
                        }
                        else
                        {
                            _longTweener.ChangeValues(_longNumber, value);
                            _longTweener.OnComplete(delegate ()
                            {
                                _longNumber = value;
                                this.title = FormatNumber(value);
                            });
                            _longTweener.Play();
                        }
                    }
                }
                else
                {
                    this.title = FormatNumber(_longNumber);
                }
            }
        }

        /// <summary>
        /// Subclasses return false to make every change immediate.
        /// </summary>
        protected virtual Boolean scroll()
        {
            return true;
        }

        public UINumberScroll()
            : base()
        {

        }

        /// <summary>
        /// The default formatting is the thousand-separated form for all three numeric types.
        /// </summary>
        protected virtual String FormatNumber(int intValue)
        {
            return GameUtils.FormatThousandNumber(intValue);
        }

        protected virtual String FormatNumber(long longValue)
        {
            return GameUtils.FormatThousandNumber(longValue);
        }

        protected virtual String FormatNumber(float floatValue)
        {
            return GameUtils.FormatThousandNumber(floatValue);
        }

        //忽略number的逻辑，避免产生动画
        public void ResetText(string textString)
        {
            // Running tweens are completed first so their callbacks cannot overwrite the text set
            // here; the stored numbers keep their last values.
            if (_intTweener != null && _intTweener.IsPlaying())
            {
                _intTweener.Complete();
            }
            if (_longTweener != null && _longTweener.IsPlaying())
            {
                _longTweener.Complete();
            }
            this.title = textString;
        }

        /// <summary>
        /// The tweeners are killed explicitly because auto-kill is disabled on them.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_intTweener != null)
            {
                _intTweener.Kill();
                _intTweener = null;
            }
            if (_longTweener != null)
            {
                _longTweener.Kill();
                _longTweener = null;
            }
        }
    }
}
