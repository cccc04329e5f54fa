/*
 * Collects the produced resource of one building kind. It looks up the building by id, plays the
 * collect animation for every building that shares its bid, plays the sound for that resource and
 * then sends the collect request. The animation and sound run before the request rather than in
 * the callback, so they play even when the server returns an error, which goes to ReportNetError.
 * On success, all views close.
 */
using System.Collections.Generic;
using config;
using data;
using nornera.proto;
using UI;

namespace controller
{
    public class ResourceController : BaseController
    {
        public ResourceController()
        {

        }

        public void GetResourceProduce(Params _params)
        {
            int buildingId = _params.GetInt("buildingId");

            nornera.proto.Building building = Data.Inst.BuildingById(buildingId);
            if (building != null)
            {
                GetResourceProduceReq req = new GetResourceProduceReq()
                {
                    bid = building.bid
                };

                //执行资源精灵表现动画
                HashSet<int> idSet = new HashSet<int>();
                // Every building with the same bid is gathered, so one collect animates all
                // buildings of that kind. For example, three buildings with the tapped bid give
                // three ids.
                foreach (var bld in Data.Inst.Buildings)
                {
                    if (bld.bid == building.bid)
                    {
                        idSet.Add(bld.id);
                    }
                }
                UI.GetThing.Inst.GetResources(idSet);

                #region 资源采集音效播放
                // Only the five configured resource bids have a sound; any other bid plays none.
                if (building.bid == Config.Inst.BuildingIds.ResourceFoodId)
                {
                    MusicUtils.PlaySound("collect_food");
                }
                else if (building.bid == Config.Inst.BuildingIds.ResourceWoodId)
                {
                    MusicUtils.PlaySound("collect_wood");
                }
                else if (building.bid == Config.Inst.BuildingIds.ResourceRockId)
                {
                    MusicUtils.PlaySound("collect_rock");
                }
                else if (building.bid == Config.Inst.BuildingIds.ResourceIronId)
                {
                    MusicUtils.PlaySound("collect_iron");
                }
                else if (building.bid == Config.Inst.BuildingIds.ResourceCrystalId)
                {
                    MusicUtils.PlaySound("collect_crystal");
                }
                #endregion

                HandleProcess((short)MsgId.ID_GET_RESOURCE_PRODUCE, req.ToArray(),
                    delegate (byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        if (resp.code == RetCode.SUCCESS)
                        {
                            CloseAll();
                        }
                        else
                        {
                            ReportNetError(resp.code);
                        }
                    });
            }
            else
            {
                // An unknown building id only logs and sends no request.
                LogUtils.D("no resource");
            }
        }
    }
}
