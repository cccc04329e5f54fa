/*
 * Binds the controls of the mail package's BattleDetailContent component and fills them from one
 * BattleDetail. ConstructFromXML must have bound the fields before InitData runs. InitData picks
 * the controller pages from the battle type and ally flag, then colours the title by comparing the
 * shown side with BattleDetailInfoView.myAttak. It also shows the player, centres the
 * destroyed-count group and binds the soldier list through a renderer closure that captures the
 * detail. Each list row is a UIBattleDetailItem.
 */
namespace UI.mail
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBattleDetailContent : GComponent
    {
        public Controller normalState;
        public Controller sideState;
        public GImage titleRedBg;
        public GImage titleGreenBg;
        public GTextField sideTxt;
        public GList detailList;
        public UIPlayerItem playerItem;
        public GTextField destroyCount;
        public GGroup destoryGp;
        public GTextField mySideTip;
        public const string URL = "ui://8r791umbo1j71p";

        public static UIBattleDetailContent CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBattleDetailContent).Namespace);
            return (UIBattleDetailContent) UIPackage.CreateObject("mail", "BattleDetailContent");
        }

        private void _initTitleByType(Type type)
        {
            // The green background and the own-side tip are shown only when the panel's side
            // matches the viewer's. That is ATTACK while myAttak is true, or DEFFENCE while it is
            // false. For example, DEFFENCE with myAttak false shows green, hides red and selects
            // the "defence" page.
            bool isVisible = false;
            if ((type == Type.ATTACK) && BattleDetailInfoView.myAttak)
            {
                isVisible = true;
            }
            if ((type == Type.DEFFENCE) && !BattleDetailInfoView.myAttak)
            {
                isVisible = true;
            }
            this.mySideTip.visible = isVisible;
            this.titleGreenBg.visible = isVisible;
            this.titleRedBg.visible = !isVisible;
            if (type == Type.ATTACK)
            {
                this.sideState.SetSelectedPage("attack");
            }
            else if (type == Type.DEFFENCE)
            {
                this.sideState.SetSelectedPage("defence");
            }
            else
            {
                // For any other type, isVisible is already false, so the tip stays hidden and both
                // backgrounds are cleared. normalState is then forced to "more", overriding any
                // page InitData set earlier.
                this.sideTxt.visible = false;
                this.titleGreenBg.visible = this.titleRedBg.visible = false;
                this.normalState.SetSelectedPage("more");
            }
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The fields are bound by child and controller position, so reordering the component's
            // children breaks these casts.
            this.normalState = base.GetControllerAt(0);
            this.sideState = base.GetControllerAt(1);
            this.titleRedBg = (GImage) base.GetChildAt(0);
            this.titleGreenBg = (GImage) base.GetChildAt(4);
            this.sideTxt = (GTextField) base.GetChildAt(5);
            this.detailList = (GList) base.GetChildAt(6);
            this.playerItem = (UIPlayerItem) base.GetChildAt(14);
            this.destroyCount = (GTextField) base.GetChildAt(0x10);
            this.destoryGp = (GGroup) base.GetChildAt(0x11);
            this.mySideTip = (GTextField) base.GetChildAt(0x13);
        }

        public void InitData(BattleDetail detail)
        {
            // Any type other than ATTACK or DEFFENCE then has normalState overwritten with "more"
            // by _initTitleByType. That call must stay after this block.
            if (detail.type != Type.NORMAL)
            {
                if (detail.noAlly)
                {
                    this.normalState.SetSelectedPage("single");
                }
                else
                {
                    this.normalState.SetSelectedPage("hide");
                }
            }
            this._initTitleByType(detail.type);
            // Without a player, the player item keeps whatever leader and name it showed before.
            if (detail.player != null)
            {
                UIPlayerIcon icon = this.playerItem.playerIcon as UIPlayerIcon;
                icon.InitWithLeader(detail.player.leader);
                UIUitls.Set(this.playerItem.allyName, detail.player.name);
            }
            UIUitls.Set(this.destroyCount, GameUtils.FormatThousandNumber(detail.loseSoldier));
            // The group's bounds are refreshed first so its width reflects the new text before
            // centring. For example, a panel width of 600 and a group width of 200 give x = 300 -
            // 100 = 200.
            this.destoryGp.EnsureBoundsCorrect();
            this.destoryGp.x = (base.width * 0.5f) - (this.destoryGp.width * 0.5f);
            this.detailList.itemRenderer = delegate (int index, GObject obj) {
                UIBattleDetailItem item = obj as UIBattleDetailItem;
                SoldierInfo info = detail.soldierList[index];
                // An id found in SoldierHash is drawn as a soldier on controller page 0. Any other
                // id is treated as a monster and shown with its level.
                if (config.Config.Inst.SoldierHash.Contains(info.id))
                {
                    item.typeState.selectedIndex = 0;
                    UISoldierIcon icon = item.soldierIcon as UISoldierIcon;
                    icon.InitWithSid(info.id);
                }
                else
                {
                    item.typeState.SetSelectedPage("monster");
                    config.Monster monster = config.Config.Inst.MonsterHash[info.id] as config.Monster;
                    UIMonsterIcon icon = item.monsterIcon as UIMonsterIcon;
                    icon.InitMonster(info.id, info.level);
                }
                UIUitls.Set(item.survivalNum, GameUtils.FormatThousandNumber(info.survive));
                UIUitls.Set(item.InjuredNum, GameUtils.FormatThousandNumber(info.wounded));
                // Deaths are derived as the original count minus survivors minus wounded. For
                // example, 1000 - 600 - 150 gives 250.
                UIUitls.Set(item.deathNum, GameUtils.FormatThousandNumber((info.original - info.survive) - info.wounded));
            };
            // The renderer is assigned before numItems, because setting the count is what drives
            // the rows to render. ResizeToFit then sizes the list to show every row.
            this.detailList.numItems = detail.soldierList.Count;
            this.detailList.ResizeToFit(detail.soldierList.Count);
            this.detailList.EnsureBoundsCorrect();
        }
    }
}
