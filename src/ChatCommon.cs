/// <summary>
/// Builds chat messages for the local player and turns chat messages into display text. A singleton
/// reached through Inst, created on first read, keeps no chat state of its own. AddTempChatMessage
/// fills a ChatMessage from the current user, union and role data, stores it in the local cache for
/// one channel and records a send flag keyed by channel name and list index. FormatMsg picks
/// localized text by chat type and calls FormatLocation, which renders coordinates, optionally as
/// an &lt;a&gt; link, and prefixes a target name taken from config tables. IsUnionEvent and
/// IsSystemSend sort chat types into groups.
/// </summary>
public class ChatCommon
{
    private static ChatCommon _instance;
    public static ChatCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChatCommon();
            }
            return _instance;
        }
    }
    
    /// <summary>
    /// Every type that returns true here also returns true from IsSystemSend.
    /// </summary>
    public bool IsUnionEvent(nornera.proto.ChatType chatType)
    {
        if (chatType == nornera.proto.ChatType.JOIN_UNION ||
            chatType == nornera.proto.ChatType.LEAVE_UNION ||
            chatType == nornera.proto.ChatType.BECOME_LEADER ||
            chatType == nornera.proto.ChatType.APPOINT_OFFICER)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for the four union events, plus SYSTEM_MSG, RALLY and KINGDOM_ANNOUNCE. Any other type,
    /// including MESSAGE and EMOTICON, gives false.
    /// </summary>
    public bool IsSystemSend(nornera.proto.ChatType chatType)
    {
        if (chatType == nornera.proto.ChatType.JOIN_UNION ||
            chatType == nornera.proto.ChatType.LEAVE_UNION ||
            chatType == nornera.proto.ChatType.BECOME_LEADER ||
            chatType == nornera.proto.ChatType.APPOINT_OFFICER ||
            chatType == nornera.proto.ChatType.SYSTEM_MSG ||
            chatType == nornera.proto.ChatType.RALLY ||
            chatType == nornera.proto.ChatType.KINGDOM_ANNOUNCE)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds a message to the local cache before any server reply, so it can be shown at once. It is
    /// stamped with the current UTC time and the current user's profile. When _params is null,
    /// neither msg nor location is set.
    /// </summary>
    public void AddTempChatMessage(nornera.proto.ChatChannel chatChannel, nornera.proto.ChatType chatType, Params _params = null)
    {
        nornera.proto.ChatMessage chatData = new nornera.proto.ChatMessage();
        chatData.chatType = chatType;
        chatData.time = GameUtils.NowUTC();
        chatData.userInfo = new nornera.proto.UserInfo
        {
            uid = data.Data.Inst.User.uid,
            userName = data.Data.Inst.User.name,
            userKingdom = data.Data.Inst.User.kingdom,
            nobility = data.Data.Inst.User.nobility
        };
        // The VIP level is copied only when the ShowVipInChat setting is 0. For any other value,
        // vipLevel keeps its default.
        if (data.LocalData.Inst.ShowVipInChat == 0)
        {
            chatData.userInfo.vipLevel = data.Data.Inst.User.vipLevel;
        }
        // Union tag, position and officer are filled only when the user belongs to a union, that
        // is when unionId is above 0.
        if (data.Data.Inst.User.unionId > 0)
        {
            chatData.userInfo.unionTag = data.Data.Inst.Union.tag;
            chatData.userInfo.unionPos = UI.UICommon.Inst.FormatUnionPos((int)data.Data.Inst.User.unionPos);
            chatData.userInfo.unionOfficer = UI.UICommon.Inst.FormatUnionOfficer((int)data.Data.Inst.User.unionOfficer);
        }
        chatData.userInfo.leader = data.Data.Inst.UserRole.leader;
        chatData.userInfo.lockedFigure = data.Data.Inst.UserRole.lockedFigure;

        // A union share carries a snapshot of the user's own union: id, tag, name, flag, member
        // counts and power.
        if (chatType == nornera.proto.ChatType.UNION_SHARE)
        {
            chatData.union = new nornera.proto.UnionInfo
            {
                unionId = data.Data.Inst.User.unionId,
                tag = data.Data.Inst.Union.tag,
                name = data.Data.Inst.Union.name,
                flag = data.Data.Inst.Union.flag,
                member = data.Data.Inst.Union.member,
                maxMember = data.Data.Inst.Union.maxMember,
                power = data.Data.Inst.Union.power
            };
        }

        if (_params != null)
        {
            // Text-bearing types read the "msg" entry. Location-bearing types read
            // "locationMessage" and cast it to LocationMessage. Every other type ignores _params.
            if (chatType == nornera.proto.ChatType.MESSAGE ||
                chatType == nornera.proto.ChatType.EMOTICON ||
                chatType == nornera.proto.ChatType.UNION_SHARE)
            {
                chatData.msg = _params.GetString("msg");
            }
            else if (chatType == nornera.proto.ChatType.LOCATION ||
                chatType == nornera.proto.ChatType.REPORT ||
                chatType == nornera.proto.ChatType.REINFORCE)
            {
                chatData.location = (nornera.proto.LocationMessage)_params.GetObject("locationMessage");
            }
        }

        // AddChat runs before the index is computed, so the index below points at the entry just
        // added.
        data.LocalCache.Inst.AddChat(chatChannel, chatData);

        if (chatChannel == nornera.proto.ChatChannel.WORLD)
        {
            // This is the index of the last world entry. A list of 5 items gives index 4 and the
            // key "world4". An empty list gives "world0". ChatView builds its row ids in the same
            // form, "world" plus index.
            int index = data.LocalCache.Inst.WorldChatDatas.Count > 0 ? data.LocalCache.Inst.WorldChatDatas.Count - 1 : 0;
            data.LocalCache.Inst.AddMsgSendFlag("world" + index, false);
        }
        else if (chatChannel == nornera.proto.ChatChannel.UNION)
        {
            int index = data.LocalCache.Inst.UnionChatDatas.Count > 0 ? data.LocalCache.Inst.UnionChatDatas.Count - 1 : 0;
            data.LocalCache.Inst.AddMsgSendFlag("union" + index, false);
        }
    }

    /// <summary>
    /// Builds display text by chat type. Types not listed return an empty string. So do RALLY,
    /// REINFORCE and REPORT when their location or report data is missing.
    /// </summary>
    public string FormatMsg(nornera.proto.ChatMessage chatData, bool msgPack = false)
    {
        string msg = string.Empty;
        nornera.proto.UserInfo userInfo = chatData.userInfo;
        switch (chatData.chatType)
        {
            case nornera.proto.ChatType.MESSAGE:
            case nornera.proto.ChatType.EMOTICON:
            case nornera.proto.ChatType.SYSTEM_MSG:
                {
                    msg = chatData.msg;
                }
                break;
            case nornera.proto.ChatType.UNION_SHARE:
                {
                    // msgPack takes priority over any typed text and reads chatData.union.tag, so
                    // the union field must be set in that case.
                    if (msgPack)
                    {
                        msg = Locale.Text(LocaleKey.Chat_shareUnionOut, chatData.union.tag);
                    }
                    else if (string.IsNullOrEmpty(chatData.msg))
                    {
                        msg = Locale.Text(LocaleKey.Chat_shareUnion);
                    }
                    else
                    {
                        msg = chatData.msg;
                    }
                }
                break;
            case nornera.proto.ChatType.KINGDOM_ANNOUNCE:
                {
                    msg = Locale.Text(LocaleKey.Chat_kingdomAnnounce, userInfo.userName);
                }
                break;
            case nornera.proto.ChatType.JOIN_UNION:
                {
                    msg = Locale.Text(LocaleKey.Chat_joinUnion, userInfo.userName);
                }
                break;
            case nornera.proto.ChatType.LEAVE_UNION:
                {
                    msg = Locale.Text(LocaleKey.Chat_leaveUnion, userInfo.userName);
                }
                break;
            case nornera.proto.ChatType.BECOME_LEADER:
                {
                    msg = Locale.Text(LocaleKey.Chat_beLeader, userInfo.userName);
                }
                break;
            case nornera.proto.ChatType.APPOINT_OFFICER:
                {
                    // The officer title is produced from the numeric unionOfficer value by
                    // UICommon.
                    msg = Locale.Text(LocaleKey.Chat_beOfficer, userInfo.userName, UI.UICommon.Inst.UnionOfficerStr((int)userInfo.unionOfficer));
                }
                break;
            case nornera.proto.ChatType.RALLY:
                {
                    if (chatData.rally != null && chatData.rally.location != null)
                    {
                        nornera.proto.LocationMessage location = chatData.rally.location;
                        msg = Locale.Text(LocaleKey.Chat_rally, userInfo.userName, FormatLocation(location, false, false));
                    }
                }
                break;
            case nornera.proto.ChatType.RESOURCE_NEED:
                {
                    msg = Locale.Text(LocaleKey.Chat_resourceNeed);
                }
                break;
            case nornera.proto.ChatType.REINFORCE:
                {
                    if (chatData.location != null)
                    {
                        // Passes onlyXY true, so the text holds only the coordinate link and no
                        // target name.
                        msg = Locale.Text(LocaleKey.Chat_reinforce, FormatLocation(chatData.location, true, true));
                    }
                }
                break;
            case nornera.proto.ChatType.LOCATION:
                {
                    // This case has no null check. FormatLocation returns an empty string for a
                    // null location, and that empty string is passed to Locale.Text.
                    msg = Locale.Text(LocaleKey.Chat_location, FormatLocation(chatData.location, false, true));
                }
                break;
            case nornera.proto.ChatType.REPORT:
                {
                    // Report text depends on the location and the report; without either the
                    // message stays empty.
                    if (chatData.location != null && chatData.report != null)
                    {
                        if (chatData.report.reportType == nornera.proto.ReportMessage.ReportType.ATTACK)
                        {
                            msg = Locale.Text(LocaleKey.Chat_attackReport, FormatLocation(chatData.location, true, false));
                        }
                        else
                        {
                            msg = Locale.Text(LocaleKey.Chat_scoutReport, FormatLocation(chatData.location, true, false));
                        }
                    }
                }
                break;
        }
        return msg;
    }

    /// <summary>
    /// Renders "(coords)" from kingdom and xy, wrapped in &lt;a&gt;…&lt;/a&gt; when isLink is true.
    /// Unless onlyXY is set, it puts a target name in front, for example "[TAG]Name
    /// &lt;a&gt;(…)&lt;/a&gt;". A null location gives an empty string.
    /// </summary>
    public string FormatLocation(nornera.proto.LocationMessage location, bool onlyXY = false, bool isLink = true)
    {
        if (location == null)
        {
            return string.Empty;
        }
        string locationStr = string.Empty;
        if (isLink)
        {
            locationStr = GameUtils.FormatStr("<a>({0})</a>", GameUtils.xy2StringKingdom(location.kingdom, location.xy));
        }
        else
        {
            locationStr = "(" + GameUtils.xy2StringKingdom(location.kingdom, location.xy) + ")";
        }

        if (onlyXY)
        {
            return locationStr;
        }

        string msg = string.Empty;
        // Map types not listed here leave msg empty, so only the coordinate string is returned.
        switch (location.mapType)
        {
            case nornera.proto.MapType.MAP_TYPE_CASTLE:
            case nornera.proto.MapType.MAP_TYPE_OCCUPY_TROOPS:
                {
                    if (!string.IsNullOrEmpty(location.targetTag))
                    {
                        msg = GameUtils.FormatStr("[{0}]{1}", location.targetTag, location.targetName);
                    }
                    else
                    {
                        msg = location.targetName;
                    }
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_MINE:
                {
                    msg = GameUtils.FormatStr("{0} Lv.{1}", config.Config.Inst.WorldResourceNameHash[location.configId].Name, location.level);
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_MONSTER:
                {
                    msg = GameUtils.FormatStr("{0} Lv.{1}", config.Config.Inst.MonsterHash[location.configId].Name, location.level);
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_BARBARIAN:
                {
                    // Barbarian, union castle and vortex names are looked up by the map type's
                    // numeric value turned into a string, not by configId.
                    string mapTypeKey = ((int)location.mapType).ToString();
                    msg = GameUtils.FormatStr("{0} Lv.{1}", config.Config.Inst.MapTypeNameHash[mapTypeKey].Name, location.level);
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_TREASURE:
                {
                    msg = config.Config.Inst.TreasureHash[location.configId].Name;
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_UNION_CASTLE:
                {
                    string mapTypeKey = ((int)location.mapType).ToString();
                    string mapTypeName = config.Config.Inst.MapTypeNameHash[mapTypeKey].Name;
                    msg = GameUtils.FormatStr("{0} Lv.{1}", mapTypeName, location.level);
                    // For union castles the tag goes in front of the level text, giving a form
                    // such as "[TAG]Name Lv.3".
                    if (!string.IsNullOrEmpty(location.targetTag))
                    {
                        msg = GameUtils.FormatStr("[{0}]{1}", location.targetTag, msg);
                    }
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_TEMP:
                {
                    string tname = string.Empty;
                    // Finds the temple by comparing each config temple's encoded X,Y with
                    // location.xy, and the first match wins. With no match, tname stays empty: the
                    // result is "[TAG]" when a tag exists and only the coordinates otherwise.
                    foreach (config.Temple temple in config.Config.Inst.TempleHash.Values())
                    {
                        int xy = GameUtils.EncodeLocation(temple.X, temple.Y);
                        if (xy == location.xy)
                        {
                            tname = temple.Name;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(location.targetTag))
                    {
                        msg = GameUtils.FormatStr("[{0}]{1}", location.targetTag, tname);
                    }
                    else
                    {
                        msg = tname;
                    }
                }
                break;
            case nornera.proto.MapType.MAP_TYPE_VORTEX:
                {
                    string mapTypeKey = ((int)location.mapType).ToString();
                    msg = config.Config.Inst.MapTypeNameHash[mapTypeKey].Name;
                }
                break;
        }
        // The name comes first, then a space, then the coordinate string.
        if (!string.IsNullOrEmpty(msg))
        {
            locationStr = GameUtils.FormatStr("{0} {1}", msg, locationStr);
        }

        return locationStr;
    }
}
