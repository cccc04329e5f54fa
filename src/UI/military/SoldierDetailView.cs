/*
 * Shows the configured stats of one soldier type, chosen by the "sid" view parameter, and lets the
 * player dismiss some of the soldiers of that type they own. BeforeData reads the parameters,
 * hides the parent barracks list and fills in the static stats. It scales each attribute bar
 * against the highest value of that attribute among soldiers of the same type. SetData fills in
 * ownership: it stores the owned record's id and wires the number slider, whose value feeds
 * dismissCount. The dismiss button asks for confirmation and then sends both values; closing the
 * view shows the barracks list again.
 */
using config;
using System;
using System.Collections.Generic;
using UI.components;
using UnityEngine;
using nornera.proto;

namespace UI.military
{
    public class SoldierDetailView : BaseView<UISoldierDetail>
    {
        /// <summary>
        /// Soldier type key, used both for the config lookup and for the player's owned soldier
        /// record.
        /// </summary>
        private string sid;
        /// <summary>
        /// Id of the owned soldier record. It is only set when the player owns at least one soldier
        /// of this type, and it is sent with the dismiss command.
        /// </summary>
        private int soldierId;
        /// <summary>
        /// Last value read from the slider. It starts at 0, so pressing the button before moving
        /// the slider reports NUMBER_NOT_SELECT.
        /// </summary>
        private int dismissCount;
        /// <summary>
        /// Barracks view passed in the parameters. It may be null, in which case hiding and
        /// restoring the list are skipped.
        /// </summary>
        private BarracksView parent;

        protected override UISoldierDetail InitUI()
        {
            return UISoldierDetail.CreateInstance();
        }

        protected override void Handle()
        {
            UI.dissmionButton.onClick.Set(() =>
            {
                // A zero count means nothing was chosen, so the confirmation and the command are
                // both skipped.
                if (dismissCount > 0)
                {
                    config.Soldier soldierConfig = Config.Inst.SoldierHash[sid];
                    // The prompt shows the count and the total power, which is the count times the
                    // per-soldier power; for example, 1200 soldiers at power 3 give 3600.
                    // SendDismissCommand is passed as the confirm callback.
                    Confirm(MessageKey.SoldierDetail_dismiss, SendDismissCommand, null, new object[] { GameUtils.FormatThousandNumber(dismissCount), GameUtils.FormatThousandNumber(dismissCount * soldierConfig.Power) });
                }
                else
                {
                    ReportNetError(RetCode.NUMBER_NOT_SELECT);
                }
            });
        }

        protected override void BeforeData()
        {
            sid = ViewParam.GetString("sid");
            // A stored object that is not a BarracksView makes this cast throw, while a missing
            // entry stays null.
            parent = (BarracksView)ViewParam.GetObject("barracksView");
            if (parent != null)
            {
                parent.SoldierListVisible(false);
            }

            config.Soldier soldierConfig = Config.Inst.SoldierHash[sid];
            if (soldierConfig != null)
            {
                UI.starCom.SetPivot(0.5f, 0.5f);
                // Width grows by 34 per star, so 3 stars give a 102 by 34 strip.
                UI.starCom.SetSize(soldierConfig.Star * 34, 34, true);
                UIUitls.Set(UI.nameLabel, soldierConfig.Name);
                UIUitls.Set(UI.powerLabel, soldierConfig.Power);
                UIUitls.Set(UI.loadLabel, soldierConfig.Carry);
                UI.atkProgress.value = soldierConfig.Attack;
                // The bar maximum is the strongest attack among soldiers of this type, so the bar
                // shows this soldier relative to the best of its type.
                UI.atkProgress.max = GetAttrMax(soldierConfig.Type, "attack");
                UI.defProgress.value = soldierConfig.Defence;
                UI.defProgress.max = GetAttrMax(soldierConfig.Type, "defence");
                UI.hpProgress.value = soldierConfig.Health;
                UI.hpProgress.max = GetAttrMax(soldierConfig.Type, "health");
                UI.speedProgress.value = soldierConfig.Speed;
                UI.speedProgress.max = GetAttrMax(soldierConfig.Type, "speed");
            }
            (UI.soldierModel as UISoldierModelBig).InitWithSid(sid);
        }

        private void SetSoldiers()
        {
            nornera.proto.Soldier soldierData = data.Data.Inst.SoldierBySid(sid);
            // Only an owned count above zero updates soldierId and the slider; otherwise the
            // dismiss area switches to "none" and soldierId keeps its earlier value.
            if (soldierData != null && soldierData.count > 0)
            {
                soldierId = soldierData.id;
                UI.dissmionFlag.selectedPage = "dissmion";
                UIUitls.Set(UI.ownLabel, LocaleText(LocaleKey.Common_have, new object[] { GameUtils.FormatThousandNumber(soldierData.count) }));
                (UI.numberSlider as UINumberSlider).Init(soldierData.count, 0, 0, () => {
                    UpdateDismissCount();
                });
            }
            else
            {
                UI.dissmionFlag.selectedPage = "none";
            }
        }

        protected override void SetData()
        {
            SetSoldiers();
        }

        private void UpdateDismissCount()
        {
            dismissCount = (UI.numberSlider as UINumberSlider).Number;
        }
        /// <summary>
        /// Scans the config soldiers listed under the type and returns the largest value of the
        /// named field. For attacks 10, 25 and 18 it returns 25. It returns 0 when the type is
        /// absent or the field name matches none of the four checked. Because the scan starts from
        /// 0, no negative value is ever returned.
        /// </summary>
        private float GetAttrMax(string soldierType, string field)
        {
            float result = 0;
            List<config.Soldier> list;
            Config.Inst.soldierTypeDict.TryGetValue(soldierType, out list);
            if (list != null)
            {
                foreach (config.Soldier item in list)
                {
                    if (field.Equals("attack"))
                    {
                        if (item.Attack > result)
                        {
                            result = item.Attack;
                        }
                    }
                    else if (field.Equals("defence"))
                    {
                        if (item.Defence > result)
                        {
                            result = item.Defence;
                        }
                    }
                    else if (field.Equals("health"))
                    {
                        if (item.Health > result)
                        {
                            result = item.Health;
                        }
                    }
                    else if (field.Equals("speed"))
                    {
                        if (item.Speed > result)
                        {
                            result = item.Speed;
                        }
                    }
                }
            }
            return result;
        }

        private void SendDismissCommand()
        {
            Params param = new Params();
            // The command carries the record id and the number to dismiss, both captured when the
            // player confirms.
            param.Add("soldierId", soldierId);
            param.Add("number", dismissCount);
            SendCommand(CommandType.DISMISS_SOLDIER, param);
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
				DataType.SOLDIERS
			};
        }

        public override void OnClose()
        {
            // The base close runs first, and then the barracks list that BeforeData hid is shown
            // again.
            base.OnClose();
            if (parent != null)
            {
                parent.SoldierListVisible(true);
            }
        }
    }
}
