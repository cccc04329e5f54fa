/*
 * Lets the player type a kingdom number and x/y coordinates, then jump there on the world map.
 * SetData seeds the three number inputs with the kingdom of the current world scene (or the city's
 * own kingdom when there is none). It seeds the coordinates with the last searched position, or
 * with the city's position when there is no earlier search. The goto button asks the server
 * whether the kingdom exists. Only then does it close all views, move the map and store the
 * coordinate for the next open.
 */
using FairyGUI;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.world
{
    public class SearchView : BaseView<UISearch>
    {
        private UINumberInputLabel kInputLabel;
        private UINumberInputLabel xInputLabel;
        private UINumberInputLabel yInputLabel;

        protected override UISearch InitUI()
        {
            return UISearch.CreateInstance();
        }

        protected override void Handle()
        {
            this.UI.gotoButton.onClick.Set(() =>
            {
                // Kingdoms are sent as three-digit zero-padded strings, so 7 becomes "007".
                string kingdom = kInputLabel.number.ToString().PadLeft(3, '0');

                var req = new CheckExistReq();
                req.kingdom = kingdom;
                
                HandleProcess((short) MsgId.ID_CHECK_EXIST, req.ToArray(), (byte[] pbByteArray) =>
                {
                    var resp = pbByteArray.ParseFrom<CheckExistResp>();
        
                    if ((int) resp.code == 0)
                    {
                        if (resp.exist)
                        {
                            int x = xInputLabel.number;
                            int y = yInputLabel.number;

                            // A negative coordinate does nothing and shows no message.
                            if (x >= 0 && y >= 0)
                            {
                                UIManager.CloseAll();

                                int xy = GameUtils.EncodeLocation(x, y);
                                UICommon.Inst.GotoMap(xy,kingdom);
                                // Stored so that the next SetData starts the inputs at this spot.
                                data.LocalCache.Inst.searchXy = xy;
                            }
                        }
                        else
                        {
                            UIManager.Tips(MessageKey.Search_kingdomNotExist, GameTips.TIPSICON.ALERT);
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            });
        }

        protected override void SetData()
        {
            WorldSceneLogic worldSceneLogic = ObjectUtils.WorldSceneLogic();
            // The kingdom string must be numeric, because int.Parse below throws on anything else.
            string kingdom = worldSceneLogic == null ? data.Data.Inst.City.kingdom : worldSceneLogic.kingdom;

            kInputLabel = this.UI.kInput as UINumberInputLabel;
            // All three inputs get the same Init arguments; only the starting value differs.
            kInputLabel.Init(1000, int.Parse(kingdom), 1,null,-1);
            int xy;
            // A negative searchXy means nothing has been searched yet.
            if (data.LocalCache.Inst.searchXy >= 0)
                xy = data.LocalCache.Inst.searchXy;
            else
                xy = data.Data.Inst.City.xy;

            Vector2 p = GameUtils.DecodeLocation(xy);
            xInputLabel = this.UI.xInput as UINumberInputLabel;
            xInputLabel.Init(1000, (int)p.x, 1 ,null,-1);

            yInputLabel = this.UI.yInput as UINumberInputLabel;
            yInputLabel.Init(1000, (int)p.y, 1 ,null,-1);
        }


    }
}
