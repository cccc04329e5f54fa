using System.Collections.Generic;

namespace UI
{
    /**
     * 从服务器返回的数据，动态更新客户端的UI
     */
    public delegate void DynamicGuideCall(Dictionary<string, GuideData> dynamicDict);
}
