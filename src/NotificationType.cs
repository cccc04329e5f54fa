/// <summary>
/// Event names for notifications, with implicit values from 0 in declaration order, so inserting a
/// member renumbers every member after it.
/// </summary>
public enum NotificationType
{
    REFRESH_STATIC_SHADOW,
    CONNECTED,
    RECONNECT,
    CANCONNECT,
    LONG_TIME_IDLE,
    MAIN_BACKGROUND,
    PAN_GESTURE_DONE,
    SET_CENTER_POS,
    SCALE_GESTURE_DONE,
    ALERT_CHANGE,
    LAZY_LOGIN_COMPLETE,
    ACTION_RES_FLY,
    CHECK_FORCE_GUIDE,
    CHECK_TRIGGER_GUIDE,
    UNION_ENTER_OR_EXIST,
    GUIDE_RES_COLLECT,
    GUIDE_CONTINUE_COLLECT_COMPLETE,
    MAP_CENTER_XY_CHANGE,
}
