/*
 * A button for one castle appearance whose state page is "inUse", "owned" or "locked".
 * InitWithAppearance looks the key up in config and ignores unknown keys entirely. Otherwise it
 * stores the key and price, clears the icon, and sets AppearanceId and an owned or in-use page
 * only when the player has a CityAppearance record for it. AppearanceView reads Appearance,
 * AppearanceId and Price when the item is clicked.
 */
using FairyGUI;
using nornera.proto;

namespace UI.castle
{
    /// <summary>
    /// 建筑外观项
    /// </summary>
    public class UIAppearanceItem : GButton
    {
        public Controller stateControl;
        public GLoader back;
        public GLoader border;
        public const string URL = "ui://dgb1cygi9psi21";
        public string Appearance { get; private set; }
        public int AppearanceId { get; private set; }
        public float Price { get; private set; }

        public void InitWithAppearance(string appearance)
        {
            config.Appearance appearanceConfig;
            config.Config.Inst.AppearanceHash.Dict.TryGetValue(appearance, out appearanceConfig);
            // An unknown key leaves the properties and page as they were.
            if (appearanceConfig != null)
            {
                Appearance = appearance;
                Price = appearanceConfig.Price;
                this.icon = string.Empty;
                CityAppearance cityAppearance = global::data.Data.Inst.CityAppearanceByAId(appearance);
                if (cityAppearance != null)
                {
                    // AppearanceId is set only for owned appearances; a locked item keeps its
                    // previous value, which is 0 on a new item.
                    AppearanceId = cityAppearance.id;
                    // The appearance the city currently uses shows "inUse"; other owned ones show
                    // "owned".
                    if (this.Appearance == global::data.Data.Inst.City.castleAppearance)
                    {
                        this.stateControl.SetSelectedPage("inUse");
                    }
                    else
                    {
                        this.stateControl.SetSelectedPage("owned");
                    }
                }
                else
                {
                    this.stateControl.SetSelectedPage("locked");
                }
            }
        }

        public static UIAppearanceItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIAppearanceItem).Namespace);
            return (UIAppearanceItem)
                UIPackage.CreateObject("castle", "AppearanceItem");
        }

        override public void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML (xml);
	
            // Binds by index: the state controller is controller 0, back is child 0 and border is
            // child 2.
            this.stateControl = this.GetControllerAt(0);
            this.back = (GLoader)this.GetChildAt(0);
            this.border = (GLoader)this.GetChildAt(2);
        }
    }
}
