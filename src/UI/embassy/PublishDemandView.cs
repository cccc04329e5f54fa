/*
 * Lets the player publish a request for five resource types. SetData sets up each resource label
 * from the locally stored need amounts, and the publish button sends the amounts currently entered
 * on the labels as a single command.
 */
using config;
using UnityEngine;
using UnityEngine.UI;

namespace UI.embassy
{
    public class PublishDemandView : BaseView<UIPublishRequirement>
    {
        public PublishDemandView() : base()
        {
        }

        protected override UIPublishRequirement InitUI()
        {
            return UIPublishRequirement.CreateInstance();
        }

        protected override void Handle()
        {
            this.UI.publishButton.onClick.Set(() =>
            {
                // The keys are the names the publish command receives. Each value is read from its
                // label at click time, not when the view opened.
                Params _params = new Params() {
                    { "wood", this.UI.woodLabel.PublishNumber },
                    { "food", this.UI.foodLabel.PublishNumber },
                    { "iron", this.UI.ironLabel.PublishNumber },
                    { "rock", this.UI.rockLabel.PublishNumber },
                    { "crystal", this.UI.crystalLabel.PublishNumber },
                };
                SendCommand(CommandType.PUBLISH_RESOURCE_NEED, _params);
            });
        }

        protected override void SetData()
        {
            InitResPublish();
        }

        private void InitResPublish()
        {
            // True when any of the five stored needs is nonzero, so a need of only 500 food gives
            // true. The same flag is passed to every label.
            bool hasNeed = (data.LocalData.Inst.FoodNeed + data.LocalData.Inst.WoodNeed +
                data.LocalData.Inst.RockNeed + data.LocalData.Inst.IronNeed +
                data.LocalData.Inst.CrystalNeed) > 0;
            this.UI.foodLabel.InitWithPublish(Config.Inst.ResourceIds.FoodId, data.LocalData.Inst.FoodNeed, hasNeed);
            this.UI.woodLabel.InitWithPublish(Config.Inst.ResourceIds.WoodId, data.LocalData.Inst.WoodNeed, hasNeed);
            this.UI.rockLabel.InitWithPublish(Config.Inst.ResourceIds.RockId, data.LocalData.Inst.RockNeed, hasNeed);
            this.UI.ironLabel.InitWithPublish(Config.Inst.ResourceIds.IronId, data.LocalData.Inst.IronNeed, hasNeed);
            this.UI.crystalLabel.InitWithPublish(Config.Inst.ResourceIds.CrystalId, data.LocalData.Inst.CrystalNeed, hasNeed);
        }
    }
}
