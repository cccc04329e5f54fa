/*
 * Provides the shared lifecycle for screens built on a FairyGUI component of type T. Init
 * subscribes to the data notifications named by DataInterests and builds the component once
 * through InitUI. InitData then fills it by running BeforeData, SetData, AfterData, Handle and
 * TimeProgress in that order. Data changes do not redraw at once: HandleDataChange queues work
 * that UpdateUI runs later, and BeforeClose stops that through Updatable. The remaining members
 * are thin helpers that wire buttons to commands or windows and forward popups, tips, network
 * requests and guide fingers to lazily fetched managers.
 */
using FairyGUI;
using nornera;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UI.components;
using UnityEngine;

namespace UI
{
    public abstract class BaseView<T> : IView where T : GComponent
    {
        /// <summary>
        /// Manager references start null; the properties below fetch each one from GameSystem on
        /// first use and cache it.
        /// </summary>
        private manager.UIManager _uiManager;
        private manager.ControllerManager _controllerManager;
        private manager.NetworkManager _networkManager;

        public T UI { get; protected set; }
        protected Params ViewParam { get; private set; }
        public bool Updatable { set; get; }
        public bool IsWindow { set; get; }

        protected manager.UIManager UIManager
        {
            get
            {
                if (_uiManager == null)
                {
                    _uiManager = GameSystem.Inst.GetManager<manager.UIManager>();
                }
                return _uiManager;
            }
        }

        private manager.ControllerManager ControllerManager
        {
            get
            {
                if (_controllerManager == null)
                {
                    _controllerManager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                }
                return _controllerManager;
            }
        }

        protected manager.NetworkManager NetworkManager
        {
            get
            {
                if (_networkManager == null)
                {
                    _networkManager = GameSystem.Inst.GetManager<manager.NetworkManager>();
                }
                return _networkManager;
            }
        }

        /// <summary>
        /// Actions waiting for the next UpdateUI. This is a set, so a handler queued several times
        /// between two updates runs once, because delegates for the same method on the same
        /// instance compare equal.
        /// </summary>
        private readonly HashSet<Action> waitingForUpdate;

        protected BaseView()
        {
            waitingForUpdate = new HashSet<Action>();
            Updatable = true;
        }

        /// <summary>
        /// The params are stored first so that DataInterests and InitUI overrides can read
        /// ViewParam. InitUI is called only while UI is still null, so a subclass may assign UI
        /// itself beforehand.
        /// </summary>
        public virtual void Init(Params _viewParams)
        {
            ViewParam = _viewParams;
            data.DataNotification.Inst.AddObservers(DataInterests(), HandleDataChange);
            if (this.UI == null)
            {
                this.UI = InitUI();
            }
            this.UI.fairyBatching = true;
            manager.UIManager.Inst.NotchUI(this.UI);
        }

        /// <summary>
        /// The order is fixed: subclass preparation, the abstract SetData, follow-up work, event
        /// wiring in Handle, and finally the countdown refresh. Handle therefore runs after the
        /// data is already shown.
        /// </summary>
        public void InitData()
        {
            BeforeData();
            SetData();
            AfterData();
            Handle();
            TimeProgress();
        }

        public void RemoveObserver()
        {
            data.DataNotification.Inst.RemoveObserver(HandleDataChange);
        }

        public GComponent GetUI()
        {
            return this.UI;
        }

        protected virtual void BeforeData()
        {

        }

        protected virtual void AfterData()
        {

        }

        protected virtual void Handle()
        {

        }

        protected void SendCommand(CommandType commandType)
        {
            ControllerManager.SendCommand(commandType);
        }

        protected void SendCommand(CommandType commandType, Params _params)
        {
            ControllerManager.SendCommand(commandType, _params);
        }

        /// <summary>
        /// onClick.Set replaces any click handlers already on the button, so registering the same
        /// button twice keeps only the last command. Clicks flagged by MultiTouchCheck are ignored.
        /// </summary>
        protected void RegisterButton(GButton button, CommandType commandType)
        {
            button.onClick.Set((EventContext context) =>
            {
                if(UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                this.SendCommand(commandType);
            });
        }

        protected void RegisterButton(GButton button, CommandType commandType, Params _params)
        {
            button.onClick.Set((EventContext context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                this.SendCommand(commandType, _params);
            });
        }

        public virtual BackgroundOption Background()
        {
            return BackgroundOption.WINDOW;
        }

        /// <summary>
        /// Chooses what RegisterOpenWindow and RegisterOpenFull close before they open the new
        /// view.
        /// </summary>
        protected enum CloseOption { NONE, CloseAll, CloseSelf };

        protected virtual DataType[] DataInterests()
        {
            return new DataType[] { };
        }

        /// <summary>
        /// By default, any subscribed data type queues SetData. Overrides can queue narrower
        /// handlers through RegisterDataHandler instead.
        /// </summary>
        protected virtual void HandleDataChange(DataType dataType)
        {
            RegisterDataHandler(SetData);
        }

        protected void RegisterDataHandler(Action action)
        {
            waitingForUpdate.Add(action);
        }

        /// <summary>
        /// Queued actions run only while Updatable is true; otherwise they stay queued. After a
        /// flush the queue is cleared and TimeProgress runs, mirroring the end of InitData. Nothing
        /// runs when the queue is empty.
        /// </summary>
        public void UpdateUI()
        {
            if (waitingForUpdate.Count > 0 && Updatable)
            {
                foreach (Action action in waitingForUpdate)
                {
                    action.Invoke();
                }
                waitingForUpdate.Clear();
                TimeProgress();
            }
        }

        /// <summary>
        /// The subscription is removed before the component is disposed, so no later notification
        /// reaches a disposed UI.
        /// </summary>
        public virtual void Dispose()
        {
            RemoveObserver();
            if (this.UI != null)
            {
                this.UI.Dispose();
            }
        }

        public virtual void OnClose()
        {

        }

        /// <summary>
        /// World-anchored views skip the guide checks; every other view announces itself under the
        /// "view" key. IsTouchClosable reports false until the first OnOpen.
        /// </summary>
        public virtual void OnOpen()
        {
            if (!(this is IViewWorld))
            {
                // 窗口或者全屏界面打开则发送此消息
                GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_FORCE_GUIDE,
                    new Params().Add("view", this));
                GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE,
                    new Params().Add("view", this));
            }
            _isTouchClosable = true;
        }

        public virtual void BeforeOpen()
        {
            
        }

        /// <summary>
        /// Stops UpdateUI from flushing queued handlers while the view is closing.
        /// </summary>
        public virtual void BeforeClose()
        {
            Updatable = false;
        }

        /*************** 倒计时处理接口 ********************/
        public virtual void TimeProgress()
        {

        }

        /// <summary>
        /// Resolves a path of child names joined by "-&gt;". For example, in
        /// "panel-&gt;childAt2-&gt;okButton", "panel" is found by name, "childAt2" has all
        /// non-digits stripped to give index 2 for GetChildAt, and "okButton" is then looked up by
        /// name in that child. An id without "-&gt;" is a direct child lookup on UI. Returns null
        /// as soon as a step lands on something that is not a GComponent, including a missing
        /// child.
        /// </summary>
        public virtual GObject ObjectForGuide(string id)
        {
            GObject target = UI;
            String[] list = Regex.Split(id, "->", RegexOptions.IgnoreCase);
            for (int i = 0; i < list.Length - 1; i++)
            {
                String childName = list[i];
                if (target is GComponent)
                {
                    ((GComponent)target).EnsureBoundsCorrect();
                    if (childName.StartsWith("childAt", StringComparison.Ordinal))
                    {
                        String indexStr = Regex.Replace(childName, "[^0-9]+", String.Empty);
                        target = ((GComponent)target).GetChildAt(int.Parse(indexStr));
                    }
                    else
                    {
                        target = ((GComponent)target).GetChild(list[i]);
                    }
                }
                else
                {
                    return null;
                }
            }

            if (target != null && target is GComponent)
            {
                ((GComponent)target).EnsureBoundsCorrect();
                // The final segment is always matched by name.
                return ((GComponent)target).GetChild(list[list.Length - 1]);
            }

            return null;
        }

        /// <summary>
        /// Closing happens inside the click handler, before V is opened, so CloseSelf closes
        /// whatever view is current at click time.
        /// </summary>
        protected void RegisterOpenWindow<V>(GButton button, Params _params = null, CloseOption closeOption = CloseOption.NONE) where V : IView, new()
        {
            button.onClick.Set((EventContext context) =>
            {
                if(UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                if (closeOption == CloseOption.CloseAll)
                    UIManager.CloseAll();
                else if (closeOption == CloseOption.CloseSelf)
                    UIManager.CloseCurrent();

                UIManager.OpenWindow<V>(_params);
            });
        }

        /// <summary>
        /// Closes by firing the click handlers of a child named "closeButton", so the view takes
        /// the same close path as a tap. Nothing happens when there is no such child.
        /// </summary>
        public void CloseMySelf()
        {
            GObject o = GetUI().GetChild("closeButton");
            if (o != null)
            {
                o.onClick.Call();
            }
        }

        protected void RegisterOpenFull<V>(GButton button, Params _params = null, CloseOption closeOption = CloseOption.NONE) where V : IView, new()
        {
            button.onClick.Set((EventContext context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                if (closeOption == CloseOption.CloseAll)
                    UIManager.CloseAll();
                else if (closeOption == CloseOption.CloseSelf)
                    UIManager.CloseCurrent();

                UIManager.OpenFull<V>(_params);
            });
        }

        /**
         * 处理请求
         * netMsgHandlerFunc 返回结果处理委托
         * msgId 消息ID
         * pbBytes 传输的数据
         */ 
        protected void HandleProcess(short msgId, byte[] pbBytes, manager.NetMsgHandlerFunc netMsgHandlerFunc)
        {
            NetworkManager.HandleProcess(msgId, pbBytes, netMsgHandlerFunc);
        }

        /**
         * 处理请求
         */ 
        protected void HandleProcess(short msgId, byte[] pbBytes)
        {
            NetworkManager.HandleProcess(msgId, pbBytes);
        }

        /// <summary>
        /// The MsgId overloads only cast the enum to short and forward.
        /// </summary>
        protected void HandleProcess(MsgId msgId, byte[] pbBytes, manager.NetMsgHandlerFunc netMsgHandlerFunc)
        {
            HandleProcess((short)msgId, pbBytes, netMsgHandlerFunc);
        }

        protected void HandleProcess(MsgId msgId, byte[] pbBytes)
        {
            HandleProcess((short)msgId, pbBytes);
        }

        protected void Popup(PopupKey key, GObject target, params object[] args)
        {
            UIManager.Popup(key, target, args);
        }

        protected void Popup(GObject child, GObject target)
        {
            UIManager.Popup(child, target);
        }

        protected void PopupV(PopupKey key, GObject target, params object[] args)
        {
            UIManager.PopupV(key, target, args);
        }

        protected void PopupV(GObject child, GObject target)
        {
            UIManager.PopupV(child, target);
        }

        protected void PopupH(PopupKey key, GObject target, float designOffsetY = 0, params object[] args)
        {
            UIManager.PopupH(key, target, designOffsetY, args);
        }

        protected void PopupH(GObject child, GObject target, float designOffsetY = 0)
        {
            UIManager.PopupH(child, target, designOffsetY);
        }

        protected void Tips(MessageKey key, GameTips.TIPSICON type = GameTips.TIPSICON.ALERT, params object[] args)
        {
            UIManager.Tips(key, type, args);
        }

        protected void ReportNetError(RetCode code)
        {
            UIManager.ReportNetError(code);
        }

        protected void Confirm(MessageKey key, Action yesAction, Action noAction = null, params object[] args)
        {
            UIManager.Confirm(key, yesAction, noAction, args);
        }

        protected void Alert(MessageKey key, Action okAction = null, params object[] args)
        {
            UIManager.Alert(key, okAction, args);
        }

        /// <summary>
        /// Looks the text up by the key's enum name and turns the two-character sequence
        /// backslash-n into a real newline. Arguments are formatted in only when some are given. An
        /// empty text is logged and returned as an empty string.
        /// </summary>
        protected string LocaleText(LocaleKey key, params object[] args)
        {
            string temp = config.Config.Inst.LocaleTextHash[key.ToString()].Text.Replace("\\n", "\n");
            if (!string.IsNullOrEmpty(temp))
            {
                if (args.Length > 0)
                    return GameUtils.FormatStr(temp, args);
                return temp;
            }
            LogUtils.D(key.ToString() + ":not exist");
            return string.Empty;
        }

        protected void RedDot(GObject target, Func<bool> checkFunc, UIRedDot.RedDotType type = UIRedDot.RedDotType.NORMAL, bool dotSmallSize = false)
        {
            UIManager.RedDot(target, checkFunc, type, dotSmallSize);
        }

        protected void Badge(GObject target, Func<int> numberFunc)
        {
            UIManager.Badge(target, numberFunc);
        }

        /// <summary>
        /// Places the shared finger inside parent at the centre of target. TransformPoint maps
        /// target's origin into parent space: a 40x20 target whose origin maps to (100, 50) puts
        /// the finger at (120, 60). Directions other than the four listed keep the current
        /// rotation. Clicking target disposes the finger.
        /// </summary>
        protected void Finger(GComponent parent, GObject target, Direct direct = Direct.UP)
        {
            if (finger == null)
            {
                finger = UIFinger.CreateInstance();
            }
            parent.AddChild(finger);
            Vector2 v = target.TransformPoint(new Vector2(0,0),parent);
            finger.position = new Vector2(v.x + target.actualWidth / 2, v.y + target.actualHeight / 2);
            switch (direct)
            {
                case Direct.UP:
                    finger.rotation = 0;
                    break;
                case Direct.LEFT:
                    finger.rotation = 120;
                    break;
                case Direct.DOWN:
                    finger.rotation = 180;
                    break;
                case Direct.RIGHT:
                    finger.rotation = 300;
                    break;
                default:
                    break;
            }
            target.onClick.Add(() =>
            {
                ClearFinger();
            });
        }

        /// <summary>
        /// A component target takes the finger as a child, so coordinates are local: a 200x80
        /// target gives (100, 40). Any other target shares its parent, so the target's own x and y
        /// are added. RIGHT moves the finger in from the target's right edge by the finger's width
        /// instead of centring it horizontally.
        /// </summary>
        protected void Finger(GObject target,Direct direct = Direct.CENTER)
        {
            if (finger == null)
            {
                finger = UIFinger.CreateInstance();
            }
            if(target is GComponent)
            {
                if(direct == Direct.RIGHT)
                {
                    finger.position = new Vector2(target.width - finger.actualWidth, target.height / 2);
                }else
                {
                    finger.position = new Vector2(target.width / 2, target.height / 2);
                }
                target.asCom.AddChild(finger);
            }else
            {
                if(direct == Direct.RIGHT)
                {
                    finger.position = new Vector2(target.x + target.width - finger.actualWidth, target.y + target.height / 2);
                }else
                {
                    finger.position = new Vector2(target.x + target.width/2, target.y + target.height/2);   
                }
                target.parent.AddChild(finger);
            }
            target.onClick.Add(() =>
            {
                ClearFinger();
            });
        }

        /// <summary>
        /// Nulling the field makes the next Finger call create a fresh instance rather than reuse a
        /// disposed one.
        /// </summary>
        protected void ClearFinger()
        {
            if (finger != null)
            {
                finger.Dispose();
                finger = null;
            }
        }

        /// <summary>
        /// Pooled views only drop their subscription here; ResetFromPool subscribes again with new
        /// params.
        /// </summary>
        public void ReturnToPool()
        {
            RemoveObserver();
        }

        /// <summary>
        /// Repeats the subscription and the first three data steps of InitData; Handle and
        /// TimeProgress are not rerun.
        /// </summary>
        public void ResetFromPool(Params _viewParams)
        {
            ViewParam = _viewParams;
            data.DataNotification.Inst.AddObservers(DataInterests(), HandleDataChange);
            BeforeData();
            SetData();
            AfterData();
        }

        /// <summary>
        /// The single guide finger shared by both Finger overloads.
        /// </summary>
        private UIFinger finger;

        /// <summary>
        /// Called from Init only while UI is null; it must return the component this view controls.
        /// </summary>
        protected abstract T InitUI();

        /// <summary>
        /// Fills the UI from data. InitData and ResetFromPool call it, and by default every data
        /// change queues it for UpdateUI.
        /// </summary>
        protected abstract void SetData();

        /// <summary>
        /// Set by OnOpen and read by IsTouchClosable.
        /// </summary>
        private bool _isTouchClosable = false;

        public bool IsTouchClosable()
        {
            return _isTouchClosable;
        }
    }
}
