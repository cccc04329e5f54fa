/*
 * Gives controllers shared access to the UI, controller and network managers; each property
 * fetches its manager from GameSystem.Inst on first use and caches it in a private field. The
 * other protected methods are thin wrappers that forward to one of those managers. They let a
 * subclass open and close views, show tips and errors, send commands and issue network requests
 * without holding manager references. The overloads that take a MsgId cast it to short and forward
 * to the short overloads.
 */
using UnityEngine;
using manager;
using proxy;
using UI;
using System;

namespace controller
{
    /// <summary>
    /// Holds no state beyond the three manager references, which are filled lazily.
    /// </summary>
    public class BaseController : IController
    {
        private UIManager _uiManager;
        private ControllerManager _controllerManager;
        private NetworkManager _networkManager;

        public BaseController()
        {
        }

        protected UIManager UIManager
        {
            get
            {
                // The cache is filled only when the lookup returns non-null, so a null result is
                // looked up again on the next access.
                if (_uiManager == null)
                {
                    _uiManager = GameSystem.Inst.GetManager<UIManager>();
                }

                return _uiManager;
            }
        }

        protected ControllerManager ControllerManager
        {
            get
            {
                if (_controllerManager == null)
                {
                    _controllerManager = GameSystem.Inst.GetManager<ControllerManager>();
                }

                return _controllerManager;
            }
        }

        /// <summary>
        /// 网络管理器
        /// </summary>
        protected NetworkManager NetworkManager
        {
            get
            {
                if (_networkManager == null)
                {
                    _networkManager = GameSystem.Inst.GetManager<NetworkManager>();
                }
                return _networkManager;
            }
        }

        /// <summary>
        /// Both lookups go to the ControllerManager obtained through the lazy property above.
        /// </summary>
        protected T GetController<T>() where T : IController, new()
        {
            return ControllerManager.GetController<T>();
        }

        protected T GetProxy<T>() where T : IProxy, new()
        {
            return ControllerManager.GetProxy<T>();
        }

        protected void OpenFull<T>(Params _params = null) where T : IView, new()
        {
            UIManager.OpenFull<T>(_params);
        }

        protected void OpenWindow<T>(Params _params = null) where T : IView, new()
        {
            UIManager.OpenWindow<T>(_params);
        }

        protected void CloseAll()
        {
            UIManager.CloseAll();
        }

        protected void Tips(MessageKey key, GameTips.TIPSICON type = GameTips.TIPSICON.ALERT, params object[] args)
        {
            UIManager.Tips(key, type, args);
        }

        /// <summary>
        /// Failure codes from server responses and from local checks in BarracksController are
        /// shown through this wrapper.
        /// </summary>
        protected void ReportNetError(nornera.proto.RetCode code)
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

        protected T GetCurrentView<T>() where T : IView
        {
            return UIManager.GetCurrentView<T>();
        }

        protected void CloseCurrent()
        {
            UIManager.CloseCurrent();
        }

        protected T GetOpenedView<T>() where T : IView
        {
            return UIManager.GetOpenedView<T>();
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
        /// This is the overload BarracksController uses. The handler receives the raw response
        /// bytes, and each caller parses them into its own response type.
        /// </summary>
        protected void HandleProcess(short msgId, byte[] pbBytes, NetMsgHandlerFunc netMsgHandlerFunc)
        {
            NetworkManager.HandleProcess(msgId, pbBytes, netMsgHandlerFunc);
        }

        /// <summary>
        /// Sends the request without registering a response handler.
        /// </summary>
        protected void HandleProcess(short msgId, byte[] pbBytes)
        {
            NetworkManager.HandleProcess(msgId, pbBytes);
        }

        protected void HandleProcess(nornera.proto.MsgId msgId, byte[] pbBytes, NetMsgHandlerFunc netMsgHandlerFunc)
        {
            HandleProcess((short)msgId, pbBytes, netMsgHandlerFunc);
        }

        protected void HandleProcess(nornera.proto.MsgId msgId, byte[] pbBytes)
        {
            HandleProcess((short)msgId, pbBytes);
        }
    }
}
