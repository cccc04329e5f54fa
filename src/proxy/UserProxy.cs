/*
 * Test helpers that change cached user data and then broadcast the change. Diamonds outside
 * 350–1000 reset to 350; otherwise they grow by 120. For example, 980 becomes 1100, which resets
 * to 350 on the next call.
 */
namespace proxy
{
    public class UserProxy : BaseProxy
    {
        public UserProxy()
        {
        }

      
        public void UpdateDiamondForTest()
        {
            if (data.Data.Inst.User.diamond < 350 || data.Data.Inst.User.diamond > 1000)
            {
                data.Data.Inst.User.diamond = 350;
            }
            else
            {
                data.Data.Inst.User.diamond += 120;
            }
            SendDataChange(DataType.USER);
        }

        public void UpdateBuildingForTest()
        {
            data.Data.Inst.Buildings[0].state = nornera.proto.Building.BuildingState.STATE_NORMAL;
            SendDataChange(DataType.BUILDINGS);
        }

    }
}
