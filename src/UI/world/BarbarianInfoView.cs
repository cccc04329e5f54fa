/*
 * Shows a popup for a barbarian on the world map. BeforeData keeps the passed element only if it
 * is a WorldBarbarian. SetData fills the title and icon at once, then requests BARBARIAN_INFO for
 * its id. A successful reply fills location and power and starts the countdown; an error code is
 * reported. TimeProgress refreshes the countdown and closes the popup once time runs out.
 */
using UnityEngine;
using FairyGUI;

using nornera;
using nornera.proto;

namespace UI.world
{
    public class BarbarianInfoView:BaseView<UIBarbarianInfo>
    {
        private WorldBarbarian _worldBarbarian;
        private BarbarianInfo _barbarianInfo;
        private int disappearEndTime;
        
        public BarbarianInfoView ()
        {
        }

        protected override UIBarbarianInfo InitUI()
        {
            return UIBarbarianInfo.CreateInstance ();
        }

        protected override void BeforeData ()
        {
            var elementInfo = ViewParam.GetObject("elementInfo");
            // Any other element type leaves _worldBarbarian null, so SetData shows nothing and
            // sends no request.
            if (elementInfo != null && elementInfo is WorldBarbarian)
            {
                _worldBarbarian = elementInfo as WorldBarbarian;
            }
        }

        protected override void SetData ()
        {
            if (_worldBarbarian != null)
            {
                SetBarbarian();
                //请求详情数据
                var param = new BarbarianInfoReq
                {
                    barbarianId = _worldBarbarian.id,
                };
                HandleProcess((short)MsgId.ID_BARBARIAN_INFO,ProtoUtils.ToArray(param),(pbByteArray) =>
                {
                    var resp = ProtoUtils.ParseFrom<BarbarianInfoResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        _barbarianInfo = resp.barbarianInfo;
                        SetBarbarianInfo();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }
        private void SetBarbarian()
        {
            // Combines the localized barbarian name with the level; level 5 gives "<name> Lv.5".
            UIUitls.Set(UI.dialogTitleLabel,GameUtils.FormatStr("{0} Lv.{1}",LocaleText(LocaleKey.Common_barbarian),_worldBarbarian.level));
            (UI.mapIcon as UIMapTypeIcon).InitWithMap(MAP_TYPE.BARBARIAN,null);
        }

        void SetBarbarianInfo()
        {
            if (_barbarianInfo != null)
            {
                UIUitls.Set(UI.locationLabel,GameUtils.xy2StringKingdom(_barbarianInfo.kingdom,_barbarianInfo.xy));
                UIUitls.Set(UI.powerLabel,_barbarianInfo.power);
                // The end time comes from the world element, not from the reply.
                disappearEndTime = _worldBarbarian.endTime;
                TimeProgress();
            }
        }

        public override void TimeProgress ()
        {
            // Stays 0 until the reply arrives, so ticks before then do nothing.
            if (disappearEndTime > 0)
            {
                // With end 1000 and now 940, 60 seconds are shown; at or after the end, the popup
                // closes.
                var leftTime = disappearEndTime - GameUtils.NowUTC();
                if (leftTime > 0)
                {
                    UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
                }
                else
                {
                    UIManager.CloseCurrent();
                }
            }
        }
    }
}
