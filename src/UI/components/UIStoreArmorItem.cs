/*
 * A button showing one armor piece from player data. It has an icon, a stateControl page of
 * "none", "forging" or "dress", and a limitState page for the level requirement. InitWithArmor
 * reads the armor by id. For forging armor it shows a looping spine effect that is created once in
 * spineHolder and afterwards only toggled on and off. Otherwise it marks worn armor and can attach
 * an upgrade red dot. The same item can be re-initialized for different armor.
 */
using FairyGUI;

namespace UI.components
{
    public class UIStoreArmorItem : GButton
    {
        public int armorId;
        /// <summary>
        /// ArmorState reads this, so it needs a successful InitWithArmor first.
        /// </summary>
        private nornera.proto.Armor dataArmor;

        /// <summary>
        /// Created for the first forging armor and reused; hidden whenever another armor is shown.
        /// </summary>
        private GoWrapper forgingWrapper;

        public Controller stateControl;
        public Controller limitState;
        public GLabel armorIcon;
        public GGraph spineHolder;
        public const string URL = "ui://p6z618ofpfiv2t";

        public string statePage
        {
            get { return stateControl.selectedPage; }
        }

        public nornera.proto.Armor.ArmorState ArmorState
        {
            get { return dataArmor.state; }
        }

        /// <summary>
        /// memoryId selects a saved armor set that decides the worn mark; fromRole switches on the
        /// level-limit display and turns the red dot off.
        /// </summary>
        public void InitWithArmor(int armorId, int memoryId = 0, bool fromRole = false, bool showRedDot = true)
        {
            this.armorId = armorId;
            dataArmor = global::data.Data.Inst.ArmorById(armorId);
            // An unknown id returns before the reset below, so the earlier page and effect stay as
            // they were.
            if (dataArmor == null)
            {
                return;
            }
            config.Armor configArmor = config.Config.Inst.ArmorHash[dataArmor.aid];

            // The page and spine are reset first, so a reused item keeps nothing from the previous
            // armor.
            stateControl.SetSelectedPage("none");
            if (forgingWrapper != null)
            {
                forgingWrapper.wrapTarget.SetActive(false);
            }
            if (fromRole)
            {
                showRedDot = false;
                // A met level requirement gives the "notLimit" page and levelMeet true; otherwise
                // "limit" and false.
                if (configArmor.UserLevelLimit <= global::data.Data.Inst.User.level)
                {
                    limitState.SetSelectedPage("notLimit");
                    SetLevelRed(true);
                }
                else
                {
                    SetLevelRed(false);
                    limitState.SetSelectedPage("limit");
                }
            }

            if (dataArmor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)    //锻造中
            {
                stateControl.SetSelectedPage("forging");
                // Forging armor always shows "notLimit", overriding the level check above.
                limitState.SetSelectedPage("notLimit");
                if (fromRole)
                {
                    (armorIcon as UIArmorIcon).InitWithArmor(dataArmor);
                }
                else
                {
                    (armorIcon as UIArmorIcon).InitWithAid(dataArmor.aid, false);
                }

                if (forgingWrapper == null)
                {
                    InitForgingSpine();
                }
                // Checked again because InitForgingSpine can leave the wrapper null.
                if (forgingWrapper != null)
                {
                    forgingWrapper.wrapTarget.SetActive(true);
                }
            }
            else
            {
                (armorIcon as UIArmorIcon).InitWithArmor(dataArmor);
                if (memoryId != 0)
                {
                    nornera.proto.ArmorMemory dataMemory = global::data.Data.Inst.ArmorMemoryById(memoryId);
                    // With a memory, the worn mark follows the armor stored in that memory for
                    // this armor's position, not the live using flag, and no red dot is added.
                    int usedArmorId = UI.role.RoleCommon.Inst.GetArmorMemoryIdByPosition(configArmor.Position, dataMemory);
                    if (usedArmorId != 0 && usedArmorId == armorId)
                    {
                        stateControl.SetSelectedPage("dress");
                    }
                }
                else
                {
                    if (dataArmor.@using)
                    {
                        stateControl.SetSelectedPage("dress");
                    }
                    if (showRedDot)
                    {
                        // The red dot is given a callback that checks whether this armor config
                        // can be upgraded.
                        manager.UIManager.Inst.RedDot(armorIcon, () =>
                        {
                            return BlacksmithCommon.Inst.ArmorIsCanUpgrade(configArmor.Id);
                        }, UIRedDot.RedDotType.UPGRADE, false);
                    }
                }
            }
        }

        /// <summary>
        /// true marks the level requirement as met.
        /// </summary>
        public void SetLevelRed(bool white)
        {
            (armorIcon as UIArmorIcon).levelMeet = white;
        }

        public void SetHighLight(bool visible)
        {
            armorIcon.GetChild("highLight").visible = visible;
        }

        private void InitForgingSpine()
        {
            if (forgingWrapper == null)
            {
                // Loads the spine under spineHolder at scale 110 with a fixed offset; if this
                // returns null, nothing more is done.
                forgingWrapper = SpineManager.Inst.AddSpine2UI(spineHolder, "Spines/LevelUpgrade/Talent", 110 * UnityEngine.Vector3.one, new UnityEngine.Vector3(61, -59, 1000));
            }

            if (forgingWrapper != null)
            {
                Spine.AnimationState state = forgingWrapper.wrapTarget.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                state.ClearTracks();
                // Starts the looping animation on track 0 but leaves it hidden; InitWithArmor
                // shows it for forging armor.
                state.SetAnimation(0, "tishi_play", true);
                forgingWrapper.wrapTarget.SetActive(false);
            }
        }

        public static UIStoreArmorItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIStoreArmorItem).Namespace);
            return (UIStoreArmorItem)UIPackage.CreateObject("components", "StoreArmorItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by index, so the package layout's order of controllers and children must
            // match.
            stateControl = GetControllerAt(0);
            limitState = GetControllerAt(1);
            armorIcon = (GLabel)GetChildAt(0);
            spineHolder = (GGraph)GetChildAt(1);
        }
    }
}
