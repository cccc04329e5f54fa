/*
 * Base for proxies. SendDataChange broadcasts a data type change through DataNotification.
 */
namespace proxy
{
    public class BaseProxy : IProxy
    {
        public BaseProxy()
        {
        }

        protected void SendDataChange(DataType dataType)
        {
            data.DataNotification.Inst.SendDataChange(dataType);
        }
    }
}
