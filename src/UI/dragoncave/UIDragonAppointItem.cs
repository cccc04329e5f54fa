/*
 * A list row for one configured dragon. InitWithData shows a locked row when the dragon is not
 * owned. For an owned dragon it shows the level in the title, the talent icon, power and deploy
 * controls. A dragon already in the military position gets an undeploy button. Any other owned
 * dragon gets a deploy button, which asks for confirmation when another dragon already holds that
 * position. Both buttons send APPOINT_DRAGON with the dragon id and the target position. The
 * talent icon opens a UITalentPopup at the dragon's level.
 */
namespace UI.dragoncave
{
	public class UIDragonAppointItem : FairyGUI.GLabel
	{
		public FairyGUI.Controller stateShow;
		public FairyGUI.GButton deployButton;
		public FairyGUI.GButton unDeployButton;
		public FairyGUI.GTextField powerLabel;
		public FairyGUI.GGroup powerGp;
		public FairyGUI.GLabel talentIcon;

		public void InitWithData(string did)
		{
			(this.GetChild("icon") as UIDragonIcon).InitWithGid(did);
			config.Dragon configDragon = config.Config.Inst.DragonHash [did];
			nornera.proto.Dragon dataDragon = global::data.Data.Inst.DragonByDid (did);
			// The owned record decides the whole layout; without it only the name and the "locked"
			// page are set.
			if (dataDragon != null) {
				this.title = configDragon.Name + GameUtils.FormatStr("(Lv.{0})", dataDragon.level);
				(this.talentIcon as UIDragonTalentIcon).InitWithTid(configDragon.Talent);
				UIUitls.Set (powerLabel, DragonCommon.Inst.GetDragonPower (dataDragon.id));
				powerGp.EnsureBoundsCorrect ();
				if (dataDragon.position == nornera.proto.Dragon.DragonPosition.POSITION_MILITARY) {
					stateShow.SetSelectedPage ("undeploy");
					// onClick.Set replaces any earlier handler, so a row reused by the list does
					// not keep old callbacks.
					unDeployButton.onClick.Set (delegate() {
						manager.UIManager.Inst.Confirm(MessageKey.DragonAppoint_undeploy, delegate() {
							Params reqParams = new Params();
							reqParams.Add ("dragonId", dataDragon.id);
							// Sending POSITION_NONE removes the dragon from the military position.
							reqParams.Add ("position", nornera.proto.Dragon.DragonPosition.POSITION_NONE);
							manager.ControllerManager.Inst.SendCommand (CommandType.APPOINT_DRAGON, reqParams);
						});
					});
				} else {
					stateShow.SetSelectedPage ("change");
					deployButton.onClick.Set (delegate() {
						// The occupancy check runs at click time, so it sees the positions as they
						// are then, not as they were when the row was rendered.
						if (DragonCommon.Inst.MilitaryPosIsAppointed ()) {
							manager.UIManager.Inst.Confirm(MessageKey.DragonAppoint_change, delegate() {
								Params reqParams = new Params();
								reqParams.Add ("dragonId", dataDragon.id);
								reqParams.Add ("position", nornera.proto.Dragon.DragonPosition.POSITION_MILITARY);
								manager.ControllerManager.Inst.SendCommand (CommandType.APPOINT_DRAGON, reqParams);
							});
						} else {
							Params reqParams = new Params();
							reqParams.Add ("dragonId", dataDragon.id);
							reqParams.Add ("position", nornera.proto.Dragon.DragonPosition.POSITION_MILITARY);
							manager.ControllerManager.Inst.SendCommand (CommandType.APPOINT_DRAGON, reqParams);
						}
					});
				}
				talentIcon.onClick.Set (delegate() {
					MusicUtils.PlayDefaultSound ();
					UITalentPopup talentPop = UITalentPopup.CreateInstance ();
					// The popup uses the level captured when the row was rendered.
					talentPop.Init (configDragon.Talent, did, dataDragon.level);
					manager.UIManager.Inst.PopupV (talentPop, this.talentIcon);
				});
			} else {
				this.title = configDragon.Name;
				stateShow.SetSelectedPage ("locked");
			}
		}
        public static UIDragonAppointItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIDragonAppointItem).Namespace);
            return (UIDragonAppointItem)FairyGUI.UIPackage.CreateObject("dragoncave", "DragonAppointItem");
        }

        public const string URL = "ui://wx6twwzzmrqrd";

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by index and must match the order in the package layout.
            this.stateShow = this.GetControllerAt(0);
            this.deployButton = (FairyGUI.GButton)this.GetChildAt(3);
            this.unDeployButton = (FairyGUI.GButton)this.GetChildAt(4);
            this.powerLabel = (FairyGUI.GTextField)this.GetChildAt(6);
            this.powerGp = (FairyGUI.GGroup)this.GetChildAt(7);
            this.talentIcon = (FairyGUI.GLabel)this.GetChildAt(9);
        }
    }
}
