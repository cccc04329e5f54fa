/// <summary>
/// AF自定义打点事件，成员名即上报的事件名
/// </summary>
public enum AF_CUSTOMER_EVENT
{
    NewGame,
    CompletedPayment,
    first_purchase
}
