/*
 * Lets the player set or raise a prisoner's ransom in crystal and send SET_RANSOM. BeforeData
 * reads the prisoner's current ransom. SetData chooses the "raise" page, with the input starting
 * from that ransom, or the "set" page, with the input starting from the configured minimum. A
 * positive amount is sent only after a confirmation that shows the amount and the ransom tax,
 * while an amount of zero or less is sent at once. The view closes if the prisoner disappears from
 * the data store.
 */
using FairyGUI;
using nornera.proto;

namespace UI.prison
{
    public class SetRansomView : BaseView<UISetRansom>
    {
        private int _prisonerUid;
        /// <summary>
        /// Ransom at opening; 0 when the prisoner was not found or has no ransom. It decides
        /// whether the page is "raise" or "set".
        /// </summary>
        private int _originRansom;
        private int minRansom;

        protected override UISetRansom InitUI()
        {
            return UISetRansom.CreateInstance();
        }

        protected override void Handle()
        {
            UI.setButton.onClick.Set(() => {
                // The parameters are built before the branch, so the confirmation callback sends
                // the value that was read at click time.
                int input = ((UINumberInputLabel)UI.ransomInput).number;
                Params _params = new Params();
                _params.Add("prisonerUid", _prisonerUid);
                _params.Add("crystal", input);
                // Only a positive amount needs confirmation; zero or less goes straight to the
                // server.
                if (input > 0)
                {
                    Confirm(MessageKey.SetRansom_confirm, () => {
                        SendCommand(CommandType.SET_RANSOM, _params);
                    }
                    , null, new object[]{ GameUtils.FormatThousandNumber(input), config.Config.Inst.Constants.RansomTax});
                }
                else
                {
                    SendCommand(CommandType.SET_RANSOM, _params);
                }
            });

            UI.cancelButton.onClick.Set(() => {
                UIManager.CloseCurrent();
            });
        }
  
        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.setButton, "charge_ransom");
            _prisonerUid = ViewParam.GetInt("prisonerUid");
            Prisoner prisoner = data.Data.Inst.PrisonerByUid(_prisonerUid);
            // A missing prisoner is treated as having no ransom, which selects the "set" page.
            _originRansom = prisoner == null ? 0 : prisoner.ransom;
            (UI.originCrystalIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);
            (UI.crystalIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);
        }

        protected override void SetData()
        {
            // The configured minimum is cast to int. It sets the input's starting value on the
            // "set" page and feeds the tax tip text.
            minRansom = (int)config.Config.Inst.Constants.MinRansom;
            if (_originRansom > 0)
            {
                UI.stateShow.selectedPage = "raise";
                UIUitls.Set(UI.originLabel, _originRansom);
                ((UINumberInputLabel)UI.ransomInput).Init(10000000, _originRansom, minRansom);
            }
            else
            {
                UI.stateShow.selectedPage = "set";
                ((UINumberInputLabel)UI.ransomInput).Init(10000000, minRansom, minRansom);
            }
            // The tax tip shows the minimum ransom with thousand separators, together with the
            // configured ransom tax.
            UIUitls.Set(UI.ransomTaxTip, LocaleText(LocaleKey.SetRansom_tax, new object[]{GameUtils.FormatThousandNumber(minRansom), config.Config.Inst.Constants.RansomTax}));
        }

        private void CheckPrisoner()
        {
            // Closes this window once the prisoner no longer exists, for example after release or
            // execution.
            var prisoner = data.Data.Inst.PrisonerByUid(_prisonerUid);
            if (prisoner == null)
            {
                UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.PRISONERS};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.PRISONERS:
                    RegisterDataHandler(CheckPrisoner);
                    break;
                default:
                    break;
            }

        }

    }
}
