/*
 * Main role info panel. It exposes widgets for VIP, union position, user name, power, level, kill
 * count and vassal title, plus six equipment slots and the hero image. CreateInstance loads the
 * package and creates the object. ConstructFromXML binds each field to a fixed child index, so the
 * layout's child order must match these indexes. The class itself fills in no data and wires no
 * events.
 */
using FairyGUI;
using data;
using config;
using manager;

using nornera.proto;
using buff;
using UI.embassy;
using FairyGUI.Utils;

namespace UI.role
{
    public class UIRoleInfo : GComponent
    {
        public GButton closeButton;
        public GLabel nobilityFlag;
        public GLoader vipIcon;
        public GTextField vipTxt;
        public GLabel unionPos;
        public GTextField userNameTxt;
        public GButton setButton;
        public GGraph startPos;
        public UIArmorItem weapon;
        public UIArmorItem helmet;
        public UIArmorItem clothes;
        public UIArmorItem boots;
        public UIArmorItem trousers;
        public UIArmorItem accessory;
        public GButton guildButton;
        public GButton inviteInUnionBtn;
        public GComponent heroImage;
        public GLoader power;
        public GTextField powerCount;
        public GTextField userLevelLabel;
        public GLoader killPower;
        public GTextField enemyKillTxt;
        public GLoader vassalIcon;
        public GTextField vassalTitle;
        public GGroup vassalTitleGroup;
        public GButton kingAppointBtn;
        public GGroup center;

        public const string URL = "ui://bwkihyt8ghcz34";

        public UIRoleInfo() { }

        public static UIRoleInfo CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIRoleInfo).Namespace);
            return (UIRoleInfo)UIPackage.CreateObject("role", "RoleInfo");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child indexes 0–2, 4, 5, 8, 25 and 29 are not bound to fields.
            closeButton = (GButton)GetChildAt(3);
            nobilityFlag = (GLabel)GetChildAt(6);
            vipIcon = (GLoader)GetChildAt(7);
            vipTxt = (GTextField)GetChildAt(9);
            unionPos = (GLabel)GetChildAt(10);
            userNameTxt = (GTextField)GetChildAt(11);
            setButton = (GButton)GetChildAt(12);
            startPos = (GGraph)GetChildAt(13);
            // The six equipment slots sit at consecutive indexes 14–19, in the same slot order
            // that UIPreArmorItem uses.
            weapon = (UIArmorItem)GetChildAt(14);
            helmet = (UIArmorItem)GetChildAt(15);
            clothes = (UIArmorItem)GetChildAt(16);
            boots = (UIArmorItem)GetChildAt(17);
            trousers = (UIArmorItem)GetChildAt(18);
            accessory = (UIArmorItem)GetChildAt(19);
            guildButton = (GButton)GetChildAt(20);
            inviteInUnionBtn = (GButton)GetChildAt(21);
            heroImage = (GComponent)GetChildAt(22);
            power = (GLoader)GetChildAt(23);
            powerCount = (GTextField)GetChildAt(24);
            userLevelLabel = (GTextField)GetChildAt(26);
            killPower = (GLoader)GetChildAt(27);
            enemyKillTxt = (GTextField)GetChildAt(28);
            vassalIcon = (GLoader)GetChildAt(30);
            vassalTitle = (GTextField)GetChildAt(31);
            vassalTitleGroup = (GGroup)GetChildAt(32);
            kingAppointBtn = (GButton)GetChildAt(33);
            center = (GGroup)GetChildAt(34);
        }
    }
}
