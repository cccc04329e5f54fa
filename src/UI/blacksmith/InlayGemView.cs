/*
 * Shows one armor owned by the player, named by the "armorId" view parameter: its icon, name,
 * summed attributes, a suit button for gold suit armor, and a row of gem slots once the blacksmith
 * building reaches the gem opening level. SetArmor builds all of this from player data and the
 * armor config. Handle wires the slot clicks: locked slots tell how many slots the next armor tier
 * opens, filled slots show gem info, and empty slots open UIGemsChoosePopup when the player holds
 * a gem. The upgrade button switches to the forge view, and the dismantle button sends a dismantle
 * command.
 */
using FairyGUI;
using System.Collections.Generic;
using data;
using UI;
using UI.components;
using manager;

namespace UI.blacksmith
{
    public class InlayGemView : BaseView<UIGemInlay>
    {
        /// <summary>
        /// Player armor instance id from the view parameters; _aid is its config id, set by
        /// SetArmor.
        /// </summary>
        int _armorId;
        string _aid;

        public InlayGemView() : base()
        {
        }

        protected override UIGemInlay InitUI()
        {
            return UIGemInlay.CreateInstance();
        }

        protected override void Handle()
        {
            // These params are built once, so they carry the _armorId value held at the moment
            // Handle runs.
            Params _upgradeParams = new Params();
            _upgradeParams["preArmorId"] = _armorId;
            UI.upgradeButton.onClick.Set(delegate ()
            {
                // The current view is closed before the forge upgrade view opens full screen.
                UIManager.CloseCurrent();
                UIManager.OpenFull<ForgeUpgradeView>(_upgradeParams);
            });

            UI.decomposeButton.onClick.Set(delegate ()
            {
                // The dismantle command is sent only after the player confirms.
                Confirm(MessageKey.InlayGem_decompose, delegate ()
                {
                    Params parms = new Params();
                    parms["armorId"] = _armorId;
                    this.SendCommand(CommandType.DISMANTLE_ARMOR, parms);
                }, null);
            });

            UI.gemPositionList.onClickItem.Set(delegate (EventContext context)
            {
                UIGemInlayItem button = (UIGemInlayItem)context.data;
                // The slot's controller page decides the action: lock, gem, or any other page,
                // which is treated as an empty slot.
                if (button.statePage.Equals("lock"))
                {
                    config.Armor upgradeArmor;
                    // With no next armor for this aid, clicking a locked slot does nothing.
                    if(config.Config.Inst.nextArmorDict.TryGetValue(_aid, out upgradeArmor))
                    {
                        // Slots gained by upgrading: a next armor with 4 positions over a current
                        // one with 2 gives 2.
                        var positionNum = upgradeArmor.GemPosition - config.Config.Inst.ArmorHash[_aid].GemPosition;
                        // Only green, blue, purple and gold produce a tip; other qualities show
                        // nothing.
                        switch (upgradeArmor.Quality)
                        {
                            case "green":
                                Tips(MessageKey.InlayGem_openPosition, GameTips.TIPSICON.ALERT, LocaleText(LocaleKey.Common_green), positionNum);
                                break;
                            case "blue":
                                Tips(MessageKey.InlayGem_openPosition, GameTips.TIPSICON.ALERT, LocaleText(LocaleKey.Common_blue), positionNum);
                                break;
                            case "purple":
                                Tips(MessageKey.InlayGem_openPosition, GameTips.TIPSICON.ALERT, LocaleText(LocaleKey.Common_purple), positionNum);
                                break;
                            case "gold":
                                Tips(MessageKey.InlayGem_openPosition, GameTips.TIPSICON.ALERT, LocaleText(LocaleKey.Common_gold), positionNum);
                                break;
                        }
                    }
                }
				else if(button.statePage.Equals("gem"))
				{
					PopupV(UIThingInfoPop.CreateInstance().InitWithTid(button.gid), button.GetChild("border"));
				}
                else
                {
                    // Only gems with a positive count are gathered. This list only decides between
                    // the chooser and the no-gems tip, and the chooser builds its own list.
                    List<nornera.proto.Gem> gems = new List<nornera.proto.Gem>();
                    foreach(var gem in Data.Inst.Gems)
                    {
                        if(gem.number > 0)
                        {
                            gems.Add(gem);
                        }
                    }

                    if(gems.Count > 0)
                    {
                        UIGemsChoosePopup gemsChoose = UIGemsChoosePopup.CreateInstance();
                        gemsChoose.Init(button.armorId, button.gemPositionIdx);
                        PopupV(gemsChoose, button.GetChild("border"));
                    }
                    else
                    {
                        Tips(MessageKey.InlayGem_noGems, GameTips.TIPSICON.ALERT);
                    }

                }
            });

            UI.suitDetailButton.onClick.Set(delegate ()
            {
                if(!string.IsNullOrEmpty (_aid) && config.Config.Inst.ArmorHash.Contains(_aid))
                {
                    UISuitPop pop = UISuitPop.CreateInstance();
                    pop.InitData(_aid);
                    UIManager.Popup(pop, UI.suitDetailButton);
                }
            });
        }

        protected override void BeforeData()
        {
            _armorId = ViewParam.GetInt("armorId");
        }

        protected override void SetData()
        {
            SetArmor();
        }

        /// <summary>
        /// Every step needs both the player armor and its config entry; if either is missing,
        /// nothing on the view changes.
        /// </summary>
        private void SetArmor()
        {
            nornera.proto.Armor armor = Data.Inst.ArmorById(_armorId);
            if (armor != null)
            {
                _aid = armor.aid;
                if (config.Config.Inst.ArmorHash.Contains(_aid))
                {
                    config.Armor armorConfig = config.Config.Inst.ArmorHash[_aid];
                    (UI.armorIcon as UIArmorIcon).InitWithAid(_aid);

                    // The suit button shows only for gold armor whose suit id has addon entries,
                    // the same data UISuitPop reads.
                    if(!string.IsNullOrEmpty(armorConfig.SuitId) && armorConfig.Quality == "gold" && config.Config.Inst.ArmorSuitAddonHashList.Contains(armorConfig.SuitId))
                    {
                        UI.suitDetailButton.visible = true;
                    }
                    else
                    {
                        UI.suitDetailButton.visible = false;
                    }

                    RedDot(UI.armorIcon, () => BlacksmithCommon.Inst.ArmorIsCanUpgrade(_aid), UIRedDot.RedDotType.UPGRADE);

                    UIUitls.Set(UI.armorName, armorConfig.Name);


                    string targetArmorId = BlacksmithCommon.Inst.GetForgeTargetArmorId(_aid);
                    // An empty forge target means there is no upgrade, which switches the upgrade
                    // controller to its "no" page.
                    UI.isCanUpgrade.selectedPage = string.IsNullOrEmpty(targetArmorId) ? "no" : "yes";

                    int gemOpenLevel = config.Config.Inst.Constants.GemOpenLevel;
                    int blackSmithLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.BlacksmithId);
                    // Gem slots open when the highest blacksmith building level reaches
                    // GemOpenLevel; below that, the unlock tip shows the required level.
                    UI.stateShow.selectedPage = blackSmithLevel >= gemOpenLevel ? "open" : "lock";
                    if (UI.stateShow.selectedPage.Equals("open"))
                    {
                        UI.gemPositionList.RemoveChildrenToPool();
                        // armor.gems is a comma list with one entry per slot. UIGemInlayItem
                        // treats "0" as empty, and the entry's index becomes the slot position.
                        string[] gems = armor.gems.Split(',');
                        for (int i = 0; i < gems.Length; i++)
                        {
                            UIGemInlayItem button = UI.gemPositionList.AddItemFromPool() as UIGemInlayItem;
                            button.InitWithGem(gems[i], _armorId, i);
                        }
                    }
                    else
                    {
                        UIUitls.Set(UI.unlockTip, LocaleText(LocaleKey.InlayGem_unlock, gemOpenLevel));
                    }

                    //attr list
                    if (config.Config.Inst.ArmorAddonHashList.Contains(_aid))
                    {
                        // Each entry holds a buff name and an effect value; the cast needs the
                        // value to be stored as a float.
                        List<Dictionary<string, object>> attrs = BlacksmithCommon.Inst.GetArmorSumBuffDicList(_armorId);
                        UI.attrsList.RemoveChildrenToPool();
                        foreach(Dictionary<string, object> item in attrs)
                        {
                            UICommonAttrLabel attr = UI.attrsList.AddItemFromPool() as UICommonAttrLabel;
                            attr.InitWithAttr(item["buff"].ToString(), (float)item["effectValue"]);
                        }
                    }
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            // These are the data types SetArmor reads: building levels, armors and gems.
            return new DataType[] { DataType.BUILDINGS, DataType.ARMORS, DataType.GEMS };
        }
    }
}
