/*
 * Owns the socket client and routes server messages on the main thread. Each Update counts down a
 * request cooldown, takes at most one message from the socket queue and sends any on-demand data
 * requests that Data has flagged. Data-sync messages are applied straight to Data. Every other
 * message ends the UI's pending request and goes to the handler its request registered, or else to
 * a notification handler; a forced-guide check follows at end of frame. HandleProcess with a
 * handler also drops a repeated send of the same id while the cooldown runs and starts the UI
 * request mask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using controller;
using data;
using network;
using nornera.proto;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace manager
{
    public class NetworkManager : Manager
    {

        /// <summary>
        /// Starts at DONE. _reconnect sets RECONNECTING, and its CONNECTED observer moves the state
        /// to LOGIN.
        /// </summary>
        private ReconnectStatus reconnectStatus;
        private enum ReconnectStatus
        {
            RECONNECT,
            RECONNECTING,
            LOGIN,
            LOGINING,
            DONE
        }

        private SocketData cachedSocketData;
        /// <summary>
        /// Ids that never block repeats or show the request mask. Only the heartbeat is listed.
        /// </summary>
        private Dictionary<short, bool> _ignoreRequest4Mask;
        /// <summary>
        /// Remaining cooldown, where -1 means none. Update decrements it while it is above -1, so a
        /// fresh 0.3 keeps sends blocked for about 1.3 seconds unless the reply to the last id or a
        /// heartbeat resets it to -1 first.
        /// </summary>
        private float _requestDisableTime;

        public NetworkManager()
        {
            reconnectStatus = ReconnectStatus.DONE;
            _ignoreRequest4Mask = new Dictionary<short, bool>
            {
                {(short) MsgId.ID_HEART_BEAT, true},
            };
            _requestDisableTime = -1f;
        }

        // Use this for initialization
        void Awake()
        {
            Init();
            // Request flags start cleared, so Update sends nothing until Data sets them.
            Data.Inst.ResetOnDemand();
            Data.Inst.ResetOnDemandUnion();
            Data.Inst.ResetOnDemandCustom();
        }

        // Update is called once per frame
        void Update()
        {
            // Example: at 30 frames per second, 0.3 drops below -1 after about 39 frames.
            if (_requestDisableTime > -1f)
            {
                _requestDisableTime -= Time.deltaTime;
            }
            HandleNetMsg();
            // Each on-demand kind is sent at most once per frame with what Data collected, then
            // reset so the next batch starts empty. These sends have no handler, and their replies
            // are applied by HandleDataChange.
            if (Data.Inst.OnDemandRequest)
            {
                OnDemandDataReq onDemandDataReq = new OnDemandDataReq {onDemandUserData = Data.Inst.OnDemandUserData, onDemandUserListData = Data.Inst.OnDemandUserListData};
                LogUtils.D("get ondemand data");
                HandleProcess((short) MsgId.ID_ON_DEMAND_DATA, ProtoUtils.ToArray(onDemandDataReq));
                Data.Inst.ResetOnDemand();
            }
            if (Data.Inst.OnDemandUnionRequest)
            {
                OnDemandUnionDataReq onDemandDataReq = new OnDemandUnionDataReq {onDemandUnionData = Data.Inst.OnDemandUnionData, onDemandUnionListData = Data.Inst.OnDemandUnionListData};
                LogUtils.D("get ondemand union data");
                HandleProcess((short) MsgId.ID_ON_DEMAND_UNION_DATA, ProtoUtils.ToArray(onDemandDataReq));
                Data.Inst.ResetOnDemandUnion();
            }
            if (Data.Inst.OnDemandCustomRequest)
            {
                OnDemandCustomDataReq onDemandDataReq = new OnDemandCustomDataReq { onDemandCustomData = Data.Inst.OnDemandCustomData, onDemandCustomListData = Data.Inst.OnDemandCustomListData };
                LogUtils.D("get ondemand custom data");
                HandleProcess((short)MsgId.ID_ON_DEMAND_CUSTOM_DATA, ProtoUtils.ToArray(onDemandDataReq));
                Data.Inst.ResetOnDemandCustom();
            }
        }

        private void Init()
        {
            socketClient = new SocketClient();
            netMsgHandlerDict = new Dictionary<short, NetMsgHandlerFunc>();
            notificationHandlerDict = new Dictionary<short, NetMsgHandlerFunc>();
            // Both handler tables are created before the controller is handed this manager.
            new NotificationController(this).RegisterNotifiaction();
            GameNotification.Inst.AddObserver(NotificationType.RECONNECT, Reconnect);
        }

        /// <summary>
        /// Connects on a new thread so the main thread doesn't wait. The return value only says
        /// whether an attempt started, not whether it succeeded.
        /// </summary>
        public bool Connect()
        {
            if (!socketClient.Connected)
            {
                Thread thread = new Thread(() => socketClient.ConnectServer());
                thread.Start();
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsConnected
        {
            get
            {
                return socketClient.Connected;
            }
        }

        /// <summary>
        /// Reconnects by going through loading: outside LoadScene the loading UI is shown, and
        /// inside it the scene is loaded again.
        /// </summary>
        public void Reconnect(Params _params = null)
        {
            string name = SceneManager.GetActiveScene().name;
            if (name != "LoadScene")
            {
                UI.UICommon.Inst.GotoLoading();
            }
            else
            {
                SceneManager.LoadScene("LoadScene");
            }
        }

        /// <summary>
        /// The observer clears all CONNECTED observers, not only itself, so it runs once. It
        /// advances to LOGIN only if the state is still RECONNECTING.
        /// </summary>
        private void _reconnect()
        {
            reconnectStatus = ReconnectStatus.RECONNECTING;
            Connect();
            GameNotification.Inst.AddObserver(NotificationType.CONNECTED, (Params obj) =>
            {
                GameNotification.Inst.ClearObservers(NotificationType.CONNECTED);
                if (reconnectStatus == ReconnectStatus.RECONNECTING)
                {
                    reconnectStatus = ReconnectStatus.LOGIN;
                }
            });
        }

        private SocketClient socketClient;

        /// <summary>
        /// A handler makes this a tracked request: unless the id is ignored, a repeat of the last
        /// sent id returns before anything is written while the cooldown is above -1. Example: a
        /// double tap sends one request. A null handler removes any earlier handler for the id.
        /// </summary>
        public void HandleProcess(short msgId, byte[] pbBytes, NetMsgHandlerFunc netMsgHandlerFunc)
        {
            LogUtils.D("msgId:" + Enum.GetName(typeof(MsgId), msgId));
            bool notIgnoreRequest = (netMsgHandlerFunc != null && !_ignoreRequest4Mask.ContainsKey(msgId));
            if (notIgnoreRequest && _requestDisableTime > -1f && msgId == lastMsgId)
            {
                return;
            }
            // The cooldown and lastMsgId are set even for ignored ids and null handlers.
            _requestDisableTime = 0.3f;
            lastMsgId = msgId;
            if (netMsgHandlerFunc != null)
            {
                // The handler stays registered after its reply and is replaced by the next request
                // with the same id.
                netMsgHandlerDict[msgId] = netMsgHandlerFunc;
            }
            else
            {
                netMsgHandlerDict.Remove(msgId);
            }
            SocketData socketData = SocketData.BuildWithPbData(msgId, pbBytes);
            socketClient.Write(socketData);
            if (notIgnoreRequest)
            {
                // Only tracked requests show the mask. HandleNetMsg ends it when any non-data
                // message with that id arrives.
                UIManager.Inst.StartRequest(msgId);
            }
        }

        private short lastMsgId;

        /// <summary>
        /// A send without waiting for a reply: it removes any handler for the id and skips the
        /// cooldown and the mask. It still records lastMsgId, so a matching reply clears the
        /// cooldown.
        /// </summary>
        public void HandleProcess(short msgId, byte[] pbBytes)
        {
            lastMsgId = msgId;
            SocketData socketData = SocketData.BuildWithPbData(msgId, pbBytes);
            netMsgHandlerDict.Remove(msgId);
            socketClient.Write(socketData);
        }

        /// <summary>
        /// The enum overloads only cast the id and forward it.
        /// </summary>
        public void HandleProcess(MsgId msgId, byte[] pbBytes, NetMsgHandlerFunc netMsgHandlerFunc)
        {
            HandleProcess((short)msgId, pbBytes, netMsgHandlerFunc);
        }

        public void HandleProcess(MsgId msgId, byte[] pbBytes)
        {
            HandleProcess((short)msgId, pbBytes);
        }

        private void RegisterMsgHandler(short msgId, NetMsgHandlerFunc netMsgHandlerFunc)
        {
            netMsgHandlerDict[msgId] = netMsgHandlerFunc;
        }

        /// <summary>
        /// Request handlers keyed by message id. For the same id they are checked before the
        /// notification handlers.
        /// </summary>
        private Dictionary<short, NetMsgHandlerFunc> netMsgHandlerDict;
        private Dictionary<short, NetMsgHandlerFunc> notificationHandlerDict;

        /// <summary>
        /// Handlers for messages the server pushes. A request handler registered for the same id
        /// takes precedence.
        /// </summary>
        public void RegisterNotificationHandler(short msgId, NetMsgHandlerFunc netMsgHandlerFunc)
        {
            notificationHandlerDict[msgId] = netMsgHandlerFunc;
        }

        /// <summary>
        /// Returns true when the id is a data-sync id and the payload was applied to Data. Such
        /// messages skip the request mask, the cooldown reset and all handlers. Each part of a
        /// payload is applied only when present.
        /// </summary>
        private bool HandleDataChange(SocketData socketData)
        {
            if (socketData.msgId == (short) MsgId.ID_DATA_CHANGE)
            {
                DataChange data = ProtoUtils.ParseFrom<DataChange>(socketData.pbByteDatas);
                if (data.userData != null)
                {
                    Data.Inst.DataChange(data.userData, (short) data.msgId);
                }
                if (data.userListData != null)
                {
                    Data.Inst.DataChange(data.userListData, (short) data.msgId);
                }
                if (data.deleteListData != null)
                {
                    Data.Inst.DataDelete(data.deleteListData, (short) data.msgId);
                }
                // Within one message, changes are applied before deletions.
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_ON_DEMAND_DATA)
            {
                OnDemandDataResp data = ProtoUtils.ParseFrom<OnDemandDataResp>(socketData.pbByteDatas);
                if (data.userData != null)
                {
                    // Pairs the requested keys with the returned data.
                    Data.Inst.OnDemand(data.onDemandUserData, data.userData);
                }
                if (data.userListData != null)
                {
                    Data.Inst.OnDemand(data.onDemandUserListData, data.userListData);
                }
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_UNION_DATA)
            {
                UnionData data = ProtoUtils.ParseFrom<UnionData>(socketData.pbByteDatas);
                Data.Inst.DataChange(data);
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_UNION_LIST_DATA)
            {
                UnionListData data = ProtoUtils.ParseFrom<UnionListData>(socketData.pbByteDatas);
                Data.Inst.DataChange(data);
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_UNION_DELETE_LIST_DATA)
            {
                UnionDeleteListData data = ProtoUtils.ParseFrom<UnionDeleteListData>(socketData.pbByteDatas);
                Data.Inst.DataDelete(data);
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_ON_DEMAND_UNION_DATA)
            {
                OnDemandUnionDataResp data = ProtoUtils.ParseFrom<OnDemandUnionDataResp>(socketData.pbByteDatas);
                if (data.unionData != null) {
                    Data.Inst.OnDemand(data.onDemandUnionData, data.unionData);
                }
                if (data.unionListData != null)
                {
                    Data.Inst.OnDemand(data.onDemandUnionListData, data.unionListData);
                }
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_CUSTOM_DATA)
            {
                CustomData data = ProtoUtils.ParseFrom<CustomData>(socketData.pbByteDatas);
                Data.Inst.DataChange(data);
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_CUSTOM_LIST_DATA)
            {
                CustomListData data = ProtoUtils.ParseFrom<CustomListData>(socketData.pbByteDatas);
                Data.Inst.DataChange(data);
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_CUSTOM_DELETE_LIST_DATA)
            {
                CustomDeleteListData data = ProtoUtils.ParseFrom<CustomDeleteListData>(socketData.pbByteDatas);
                Data.Inst.DataDelete(data);
                return true;
            }
            if (socketData.msgId == (short) MsgId.ID_CUSTOM_DELETE_DATA)
            {
                CustomDeleteData data = ProtoUtils.ParseFrom<CustomDeleteData>(socketData.pbByteDatas);
                Data.Inst.DataDelete(data);
                return true;
            }
            if (socketData.msgId == (short)MsgId.ID_ON_DEMAND_CUSTOM_DATA)
            {
                OnDemandCustomDataResp data = ProtoUtils.ParseFrom<OnDemandCustomDataResp>(socketData.pbByteDatas);
                if (data.customData != null)
                {
                    Data.Inst.OnDemand(data.onDemandCustomData, data.customData);
                }
                if (data.customListData != null)
                {
                    Data.Inst.OnDemand(data.onDemandCustomListData, data.customListData);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only one queued message is handled per frame. Example: 60 queued messages take 2 seconds
        /// at 30 frames per second.
        /// </summary>
        private void HandleNetMsg()
        {
            if (socketClient.socketQueue.Count > 0)
            {
                SocketData socketData = socketClient.socketQueue.Dequeue();
                if (socketData != null)
                {
                    if (!HandleDataChange(socketData))
                    {
                        UIManager.Inst.EndRequest(socketData.msgId);
                        // A reply to the last sent id, or a heartbeat, lifts the cooldown at once.
                        if (socketData.msgId == lastMsgId || socketData.msgId == (short) MsgId.ID_HEART_BEAT)
                        {
                            _requestDisableTime = -1f;
                        }
                        NetMsgHandlerFunc netMsgHandlerFunc;
                        if (netMsgHandlerDict.TryGetValue(socketData.msgId, out netMsgHandlerFunc))
                        {
                            netMsgHandlerFunc(socketData.pbByteDatas);
                            // The guide check is started only when some handler took the message.
                            StartCoroutine(_checkGuide(socketData.msgId));
                        }
                        else if (notificationHandlerDict.TryGetValue(socketData.msgId, out netMsgHandlerFunc))
                        {
                            netMsgHandlerFunc(socketData.pbByteDatas);
                            StartCoroutine(_checkGuide(socketData.msgId));
                        }
                        else
                        {
                            LogUtils.D("no function for net msg:" + socketData.msgId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Waits until the end of the current frame, after the handler and that frame's UI updates
        /// have run.
        /// </summary>
        private IEnumerator _checkGuide(short msgId)
        {
            yield return new WaitForEndOfFrame();
            
            GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_FORCE_GUIDE, new Params{{"msgId", msgId}});
        }

       
    }
}
