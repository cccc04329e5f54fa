/*
 * Schedules Android local notifications for pending game timers and sends Firebase messaging
 * tokens to the server. Init must run before token events arrive. CreateAllNots schedules every
 * timer's notification once, then sets a flag; ClearAllNots clears them and resets the flag. Each
 * notification passes through SendNotification, which drops delays that are not positive and drops
 * keys whose config Settings value is in the disabled set. That set mirrors the data's
 * NotificationDisableds and is rebuilt when that data changes.
 */
using config;
using Firebase.Messaging;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NotificationService
{

    private static NotificationService _inst;
    public static NotificationService Inst
    {
        get
        {
            if(_inst == null)
            {
                _inst = new NotificationService();
            }
            return _inst;
        }
    }

    private manager.NetworkManager _networkManager;
    /// <summary>
    /// Holds the nid values of disabled notifications. It stays null until first needed.
    /// </summary>
    private HashSet<string> disabledKey;
    
    /// <summary>
    /// True while the scheduled notifications stand. CreateAllNots does nothing while it is set.
    /// </summary>
    private bool triggered;

    public void Init()
    {


        // OnTokenReceived dereferences _networkManager, so it is assigned before the token handler
        // is attached.
        _networkManager = GameSystem.Inst.GetManager<manager.NetworkManager>();
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        data.DataNotification.Inst.AddObservers(new DataType[] { DataType.NOTIFICATION_DISABLEDS }, DataChange);
    }

    /// <summary>
    /// Builds the set only once. Later changes come through RefreshDisabledKeys, which refills it
    /// in place.
    /// </summary>
    private void _initDisabledKeys()
    {
        if(disabledKey == null)
        {
            disabledKey = new HashSet<string>();
            foreach (NotificationDisabled disabled in data.Data.Inst.NotificationDisableds)
            {
                disabledKey.Add(disabled.nid);
            }
        }
    }

    private void RefreshDisabledKeys()
    {
        if (disabledKey == null)
        {
            _initDisabledKeys();
        }
        else
        {
            disabledKey.Clear();
            foreach (NotificationDisabled disabled in data.Data.Inst.NotificationDisableds)
            {
                disabledKey.Add(disabled.nid);
            }
        }
    }

    /// <summary>
    /// Looks up the template by the key's enum name and formats it only when arguments are given.
    /// Heal, for example, passes none and gets the raw text.
    /// </summary>
    private string ContentText(NoticationKey key, params object[] args)
    {
        string content = Config.Inst.NotificationHash[key.ToString()].Content;
        if (args.Length > 0)
        {
            return GameUtils.FormatStr(content, args);
        }

        return content;

    }

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        string tokenString = token.Token;

        if (!string.IsNullOrEmpty(tokenString))
        {
            // The token is always stored locally. It goes to the server only if the connection is
            // already up at this moment.
            PlayerPrefs.SetString("deviceToken", tokenString);
            if (_networkManager.IsConnected)
            {
                RegisteredTokenReq protoc = new RegisteredTokenReq();
                protoc.token = tokenString;
                _networkManager.HandleProcess((short)MsgId.ID_REGISTERED_TOKEN, ProtoUtils.ToArray(protoc));
            }
        }
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.LogError("Received a new message from: " + e.Message.From);
    }


    /// <summary>
    /// Calls a static Java method with the ID, the delay in seconds and the text. Any exception is
    /// logged and swallowed, so scheduling continues.
    /// </summary>
    private void CreateNotification(string notId, int seconds, string content) 
    {
        try
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.dorrelia.notification.NotificationService");
            if (javaClass != null)
            {
                javaClass.CallStatic("createNotification", notId, seconds, content);
            }
        }
        catch (Exception ex)
        {
            LogUtils.E(ex.Message);
        }
    }


    private void CancelNotification(string notId)
    {
        try
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.dorrelia.notification.NotificationService");
            if (javaClass != null)
            {
                javaClass.CallStatic("cancelNotification", notId);
            }
        }
        catch (Exception ex)
        {
            LogUtils.E(ex.Message);
        }
    }


    private void CancelNot(NoticationKey key, int id)
    {
        CancelNotification(_notKey(key, id));

    }


    private string _notKey(NoticationKey notKey, int id) 
    {
        if(id > 0)
        {
            return notKey.ToString() ;
        }

        return notKey.ToString();
    }

    /// <summary>
    /// A delay of zero or less means the timer has already ended, so nothing is scheduled. The
    /// disabled check uses the key's config Settings value, so keys that share a Settings value are
    /// switched off together.
    /// </summary>
    private void SendNotification(int id, int seconds, NoticationKey key, params object[] _params)
    {
        string notId = _notKey(key, id);
        if (seconds > 0)
        {
            _initDisabledKeys();
            if (!disabledKey.Contains(config.Config.Inst.NotificationHash[key.ToString()].Settings))
            {
                CreateNotification(notId, seconds, ContentText(key, _params));
            }
        }
    }

    /// <summary>
    /// Only the disabled-notification list is observed. It was registered in Init.
    /// </summary>
    private void DataChange(DataType dataType)
    {
        switch (dataType)
        {
            case DataType.NOTIFICATION_DISABLEDS:
                {
                    RefreshDisabledKeys();
                    break;
                }
        }
    }

    /// <summary>
    /// The flag is reset before the Java call, so a failing call still lets CreateAllNots schedule
    /// again.
    /// </summary>
    public void ClearAllNots()
    {
        if (triggered)
        {
            triggered = false;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.dorrelia.notification.NotificationService");
                if (javaClass != null)
                {
                    javaClass.CallStatic("clearAllNotifications");
                }
            }
            catch (Exception ex)
            {
                LogUtils.E(ex.Message);
            }
        }
 
    }

    public void CreateAllNots()
    {
        Scene scene = SceneManager.GetActiveScene();

        if (triggered == false)
        {
            // Nothing is scheduled while the loading scene is active. The flag also stays false,
            // so a later call can retry.
            if(scene.name != "LoadScene")
            {
                foreach (SoldierRecruit recruit in data.Data.Inst.SoldierRecruits)
                {
                    CreateRecruitNot(recruit);
                }

                foreach (nornera.proto.Armor armor in data.Data.Inst.Armors)
                {
                    // Only armors still being forged get a notification.
                    if(armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
                    {
                        CreateArmorNot(armor);
                    }
                }

                foreach (SoldierHeal heal in data.Data.Inst.SoldierHeals)
                {
                    CreateHealNot(heal);
                }


                // Only one resource notification is made: the producer whose full time is earliest
                // and still in the future. The current == null test accepts the first candidate,
                // whatever the starting minTime is. For example, end times of now+100 and now+50
                // select the second.
                ResourceProduce current = null;
                int minTime = GameUtils.NowUTC();
                int now = GameUtils.NowUTC();
                foreach (ResourceProduce resourceProduce in data.Data.Inst.ResourceProduces)
                {
                    // ResourceFullTime is multiplied by 3600 to get seconds. For example, 8 gives
                    // 28800 seconds after startTime.
                    int endTime = resourceProduce.startTime + (config.Config.Inst.Constants.ResourceFullTime * 3600);
                    if (endTime > now && (current == null || endTime < minTime))
                    {
                        current = resourceProduce;
                        minTime = endTime;
                    }
                }

                if (current != null)
                {
                    CreateResourceNot(current);
                }


                CreateShieldNot(data.Data.Inst.City);

                CreateStamaniaNot(data.Data.Inst.UserResource);


                CreateOnlineRewardNot(data.Data.Inst.UserPersonalData);
               
                // The flag is set only after every timer has been processed.
                triggered = true;
            }
        }

    }

    private void CreateRecruitNot(SoldierRecruit recruit)
    {
        // The delay is the remaining time, which is negative if the recruit already finished.
        // SendNotification then ignores it.
        int seconds = recruit.stateEndTime - GameUtils.NowUTC();
        string name = config.Config.Inst.SoldierHash[recruit.sid].Name;
        SendNotification(recruit.id, seconds, NoticationKey.Train, new object[] { name });
    }

    private void CreateArmorNot(nornera.proto.Armor armor)
    {
        int seconds = armor.stateEndTime - GameUtils.NowUTC();
        string name = config.Config.Inst.ArmorHash[armor.aid].Name;
        SendNotification(armor.id, seconds, NoticationKey.Forge, new object[] { name });
    }

    private void CreateHealNot(SoldierHeal heal)
    {
        int seconds = heal.stateEndTime - GameUtils.NowUTC();
        SendNotification(heal.id, seconds, NoticationKey.Heal);
    }

    private void CreateResourceNot(ResourceProduce resourceProduce)
    {
        int endTime = resourceProduce.startTime + (config.Config.Inst.Constants.ResourceFullTime * 3600);
        int seconds = endTime - GameUtils.NowUTC();
        SendNotification(resourceProduce.id, seconds, NoticationKey.Res_Full);
    }

    private void CreateShieldNot(City city)
    {
        int seconds = city.protectEndTime - GameUtils.NowUTC();
        // Zero is passed as the ID; the key alone names this notification.
        SendNotification(0, seconds, NoticationKey.Shield);

        // A second warning fires 600 seconds before the shield ends. It is dropped when 600
        // seconds or fewer remain.
        int seconds1 = seconds - 600;
        SendNotification(0, seconds1, NoticationKey.Shield_A10);

    }

    private void CreateStamaniaNot(UserResource userResource)
    {

        int stamaniaFull = buff.OtherBuff.Inst.StaminaLimit();
        // The recovery value is divided by 3600 to give a per-second rate. For example, a limit of
        // 100, stamina of 40 and recovery of 36 give 0.01 per second, so 6000 seconds are left.
        // That is added to staminaRecoverTime and measured from now.
        float recover = buff.OtherBuff.Inst.StaminaRecover() / 3600f;
        float leftSeconds = (stamaniaFull - userResource.stamina) / recover;

        int seconds = userResource.staminaRecoverTime + (int)leftSeconds - GameUtils.NowUTC();
        SendNotification(0, seconds, NoticationKey.Stamania);

    }

    private void CreateOnlineRewardNot(UserPersonalData userPersonalData)
    {
        // The delay runs until the next online reward can be received.
        int seconds = userPersonalData.onlineReceiveTime - GameUtils.NowUTC();
        SendNotification(0, seconds, NoticationKey.Online);
    }

}
