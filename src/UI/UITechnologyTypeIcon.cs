/*
 * Shows a technology category with its name and a lock state. InitWithTypeId stores the type id
 * that CheckLock later reads, so it must be called first.
 */
using UnityEngine;
using data;
using config;

namespace UI
{
    public class UITechnologyTypeIcon : FairyGUI.GLabel
    {
        string _typeId;
        /// <summary>
        /// Cached in ConstructFromXML; Lock and CheckLock both read it.
        /// </summary>
        FairyGUI.Controller _lockController;

        public UITechnologyTypeIcon() { }
        
        public bool Lock
        {
            get { return _lockController.selectedPage.Equals("true"); }
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
        {
            base.ConstructFromXML(cxml);

            _lockController = this.GetController("lock");
        }

        public void CheckLock(int castleLevel)
        {
            int unlockLevel = Config.Inst.TechnologyTypeHash[_typeId].UnlockLevel;
            // bool.ToString gives "True" or "False", lowered to match the pages "true" and
            // "false": castle level 4 against unlock level 5 selects "true".
            _lockController.selectedPage = (castleLevel < unlockLevel).ToString().ToLower();
        }

        public void InitWithTypeId(string typeId)
        {
            _typeId = typeId;

            this.icon = UIUitls.IconPath("TechnologyTypes", typeId);
            this.title = Config.Inst.TechnologyTypeHash[typeId].Name;
        }
    }
}
