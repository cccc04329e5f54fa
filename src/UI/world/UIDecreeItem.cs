/*
 * Shows one temple decree with its price and buff state. Init stores the config, picks the state
 * page (none, last or cooldown) from the matching kingdom buff, and wires the buy and icon clicks.
 * TimeProgress is then called repeatedly to count down the active phase and drop back to none when
 * it ends. The config, buff and cooldown fields are the state the two calls share.
 */
namespace UI.world
{
    using FairyGUI;
    using System;
    using UI.components;
    using UnityEngine;

    public class UIDecreeItem : GComponent
    {
        public Controller state;
        public GLabel decreeIcon;
        public GButton buyButton;
        public GTextField leftTimeLabel;
        public const string URL = "ui://i60idwkidc8nv";
        private config.TempleDecree cfgTempleDecree;
        private nornera.proto.KingdomBuff kingdomBuff;
        /// <summary>
        /// Cooldown taken from the config, or 0 when the config leaves it null.
        /// </summary>
        private int coolDownTime;

        public static UIDecreeItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIDecreeItem).Namespace);
            return (UIDecreeItem) UIPackage.CreateObject("world", "DecreeItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.state = base.GetControllerAt(0);
            this.decreeIcon = (GLabel) base.GetChildAt(1);
            this.buyButton = (GButton) base.GetChildAt(2);
            this.leftTimeLabel = (GTextField) base.GetChildAt(4);
        }

        public void Init(config.TempleDecree cfgTempleDecree, bool inProtected)
        {
            this.cfgTempleDecree = cfgTempleDecree;
            this.coolDownTime = (cfgTempleDecree.CoolDown != null) ? cfgTempleDecree.CoolDown.Value : 0;
            ((UIGoodsIcon) this.decreeIcon).InitWithDecree(cfgTempleDecree.Id);
            this.buyButton.title = GameUtils.FormatNumber(cfgTempleDecree.NeedDiamond);
            // Reset to none first so a reused item does not keep an old page when no buff applies.
            this.state.SetSelectedPage("none");
            if (!string.IsNullOrEmpty(cfgTempleDecree.Buff))
            {
                // Looked up only when the decree has a buff; if no buff is found, the page stays
                // none.
                nornera.proto.KingdomBuff info = global::data.Data.Inst.KingdomBuffByTypeId(cfgTempleDecree.Id);
                if (info != null)
                {
                    this.kingdomBuff = info;
                    int num = info.endTime - GameUtils.NowUTC();
                    // e.g. endTime 5000 and now 4000 leave 1000, so the page is "last".
                    if (num > 0)
                    {
                        this.state.SetSelectedPage("last");
                    }
                    else if ((info.startTime + (this.coolDownTime * 0xe10)) > GameUtils.NowUTC())
                    {
                        // After the buff ends, cooldown lasts until startTime plus CoolDown times
                        // 0xe10. For example, startTime 1000 and CoolDown 2 give 1000 + 7200 =
                        // 8200, so cooldown holds while now is below 8200.
                        this.state.SetSelectedPage("cooldown");
                    }
                }
            }
            this.buyButton.onClick.Set(delegate {
                // The privilege check runs first. After it, the DECREE command is sent only when
                // inProtected is true; otherwise a tip is shown.
                if (WorldCommon.Inst.CheckKingPrivilege(true))
                {
                    if (!inProtected)
                    {
                        manager.UIManager.Inst.Tips(MessageKey.Temple_notProtected, GameTips.TIPSICON.ALERT, new object[0]);
                    }
                    else
                    {
                        manager.ControllerManager.Inst.SendCommand(CommandType.DECREE, new Params { { 
                            "did",
                            cfgTempleDecree.Id
                        } });
                    }
                }
            });
            this.decreeIcon.onClick.Set(delegate {
                // Tapping the icon opens an info popup for the decree, anchored to the icon.
                manager.UIManager.Inst.PopupV(UIThingInfoPop.CreateInstance().InitWithTid(cfgTempleDecree.Id, true), this.decreeIcon);
            });
        }

        public void TimeProgress()
        {
            // Only the last and cooldown pages count down; a none page or a missing buff leaves
            // the label untouched.
            if ((this.kingdomBuff != null) && (this.state.selectedPage.Equals("last") || this.state.selectedPage.Equals("cooldown")))
            {
                int num = 0;
                if (this.state.selectedPage.Equals("last"))
                {
                    num = this.kingdomBuff.endTime - GameUtils.NowUTC();
                }
                else if (this.state.selectedPage.Equals("cooldown"))
                {
                    num = (this.kingdomBuff.startTime + (this.coolDownTime * 0xe10)) - GameUtils.NowUTC();
                }
                if (num > 0)
                {
                    UIUitls.Set(this.leftTimeLabel, GameUtils.FormatLeftTime(num));
                }
                else
                {
                    // When the remaining time reaches zero the page goes to none, even from last,
                    // so cooldown is entered again only through Init.
                    this.state.SetSelectedPage("none");
                }
            }
        }
    }
}
