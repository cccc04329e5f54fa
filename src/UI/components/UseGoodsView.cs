/*
 * A window for one goods item that shows its icon, name, owned count and description, then picks
 * which buttons to show. A need of more than one shows a multi-use button, owning any shows the
 * plain action, and otherwise a shop offer gives a buy button or a greyed one. Parameters are read
 * in BeforeData before SetData builds the view. Every button ends in SetButtonAction, which runs
 * the caller's action or closes the window.
 */
using UnityEngine;
using nornera.proto;

namespace UI.components
{
    public class UseGoodsView : BaseView<UIUseGoods>
    {
        private string _targetId;
        private bool _buyAndUse;
        /// <summary>
        /// When no action is passed, the main button reads "sure" and only closes the window.
        /// </summary>
        private System.Action _action;
        /// <summary>
        /// Number of items the caller needs; above 1 it takes priority over the owned-count and
        /// shop checks.
        /// </summary>
        private int _needNum;

        public UseGoodsView()
        {
        }

        protected override UIUseGoods InitUI()
        {
            return UIUseGoods.CreateInstance();
        }

        protected override void Handle()
        {
            UI.actionButton.onClick.Set(() =>
            {
                SetButtonAction();
            });
        }

        protected override void BeforeData()
        {
            _targetId = ViewParam.GetString("targetId");
            _buyAndUse = ViewParam.GetBool("buyAndUse");
            _action = ViewParam.GetAction("action");
            _needNum = ViewParam.GetInt("needNum");
        }

        protected override void SetData()
        {
            SetTarget();
        }

        private void SetTarget()
        {
            int ownNumber = 0;
            global::config.Goods concreteConfig = global::config.Config.Inst.GoodsHash[_targetId];
            ((UIGoodsIcon)this.UI.goodsIcon).InitWithGid(_targetId);
            UIUitls.Set(this.UI.goodsName, concreteConfig.Name);
            ownNumber = UICommon.Inst.GetGoodsOwnCount(_targetId);
            UIUitls.Set(this.UI.ownNumber, ownNumber);
            UIUitls.Set(this.UI.goodsDesc, concreteConfig.Description);
            if (_action == null)
            {
                this.UI.actionButton.text = LocaleText(LocaleKey.Common_sure);
            }
            else
            {
                this.UI.actionButton.text = LocaleText(LocaleKey.Common_use);
            }

            // The multi-use case reuses the "haveNoGoods" page but hides the buy button and shows
            // the use-many button with the item icon and an "×N" label. Example: owning 2 with a
            // need of 3 paints "×3" red, while owning 3 paints it white.
            if (_needNum > 1)
            {
                this.UI.buttonControlPage.SetSelectedPage("haveNoGoods");
                UI.buyAndUseButton.visible = false;
                UI.useManyButton.visible = true;
                ((UIThingIcon)this.UI.thingIcon).InitWithTid(_targetId);
                this.UI.useManyButton.icon = this.UI.thingIcon.icon;
                FairyGUI.GTextField goodsLabel = (FairyGUI.GTextField)((FairyGUI.GComponent)this.UI.useManyButton).GetChild("label");
                UIUitls.Set(goodsLabel, "×" + _needNum);
                goodsLabel.color = ownNumber >= _needNum ? UnityEngine.Color.white : Color.red;
                this.UI.useManyButton.onClick.Set(() =>
                {
                    SetButtonAction();
                });
            }
            else if (ownNumber > 0)
            {
                this.UI.buttonControlPage.SetSelectedPage("haveGoods");
            }
            else
            {
                global::config.Shop concreteShopGoods = null;
                // Takes the first shop entry whose GoodsId matches the target; with no match the
                // button page becomes "buyGray".
                foreach (global::config.Shop eachConfig in BagCommon.Inst.GetShopGoods())
                {
                    if (eachConfig.GoodsId == _targetId)
                    {
                        concreteShopGoods = eachConfig;
                        break;
                    }
                }
                if (concreteShopGoods != null)
                {
                    this.UI.buttonControlPage.SetSelectedPage("haveNoGoods");
                    FairyGUI.GTextField label = (FairyGUI.GTextField)((FairyGUI.GComponent)this.UI.buyAndUseButton).GetChild("label");
                    UIUitls.Set(label, concreteShopGoods.Price);
                    this.UI.buyAndUseButton.onClick.Set(() =>
                    {
                        // The diamond balance is checked locally before any cost confirmation; a
                        // shortage is reported as DIAMOND_SHORTAGE and nothing more happens.
                        if (concreteShopGoods.Price > data.Data.Inst.User.diamond) //no enough diamond
                        {
                             ReportNetError(RetCode.DIAMOND_SHORTAGE);
                        }
                        else
                        {
                            // With buyAndUse set, confirming runs the action directly and this
                            // view sends no request. Otherwise a BuyGoodsReq for one unit is sent,
                            // and the action runs only when the response code is 0.
                            if (_buyAndUse)
                            {
                                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, concreteShopGoods.Price,
                                    () => {
                                        this.SetButtonAction();
                                    });
                            }
                            else
                            {
                                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, concreteShopGoods.Price,
                                    () => {
                                    BuyGoodsReq req = new BuyGoodsReq()
                                    {
                                        sid = concreteShopGoods.Id,
                                        number = 1
                                    };
                                    HandleProcess((short)MsgId.ID_BUY_GOODS, req.ToArray(), (byte[] pbByteArray) =>
                                    {
                                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                                        if (resp.code == 0)
                                        {
                                            this.SetButtonAction();
                                        }
                                        else
                                        {
                                            this.ReportNetError(resp.code);
                                        }
                                    });
                                });
                            }
                        }
                     });
                }
                else
                {
                    this.UI.buttonControlPage.SetSelectedPage("buyGray");
                }
            }
        }

        private void SetButtonAction()
        {
            if (_action == null)
            {
                UIManager.CloseCurrent();
            }
            else
            {
                _action();
            }
        }

        /// <summary>
        /// Depends on the page chosen in SetData, so it reflects the last SetTarget call. The
        /// "haveNoGoods" page, including the multi-use case, uses the backgroundOption parameter if
        /// present, else DIAMOND; every other page uses WINDOW.
        /// </summary>
        public override BackgroundOption Background()
        {
            if (this.UI.buttonControlPage.selectedPage.Equals("haveNoGoods"))
            {
                if (ViewParam.ContainsKey("backgroundOption"))
                {
                    return (BackgroundOption)ViewParam.GetInt("backgroundOption");
                }
                else
                {
                    return BackgroundOption.DIAMOND;
                }
            }
            return BackgroundOption.WINDOW;
        }
    }
}
