/*
 * Binds FairyGUI components from the "military" package to typed fields and adds the soldier and
 * troop logic that these components carry. Each class's ConstructFromXML runs when FairyGUI builds
 * the component and fills its fields by controller and child position. Each CreateInstance adds
 * the package before building one. UISoldierItem reads soldier config and the player's technology
 * data to show a soldier as locked or normal. UITroopItem wraps a number slider bounded by the
 * smaller of the owned count and a troop cap. On each slider change it passes its sid to whichever
 * current view its view type string names.
 */
namespace UI.military
{
    /// <summary>
    /// Every field stays null until FairyGUI calls ConstructFromXML while building this component,
    /// so read the fields only on an instance that has been created.
    /// </summary>
    public class UIMarch : FairyGUI.GComponent
    {
        public FairyGUI.Controller type;
        public FairyGUI.Controller empty;
        public FairyGUI.Controller task;
        public FairyGUI.Controller selection;
        public FairyGUI.Controller heroHave;
        public FairyGUI.Controller dragonControl;
        public FairyGUI.Controller formationHave;
        public FairyGUI.Controller titleControl;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel emptyCom;
        public FairyGUI.GList formationList;
        public FairyGUI.GLoader leaderShipIcon;
        public FairyGUI.GTextField leadSoldierLabel;
        public FairyGUI.GGroup leadShipGp;
        public FairyGUI.GLoader carryIcon;
        public FairyGUI.GTextField carryLabel;
        public FairyGUI.GGroup carryGp;
        public FairyGUI.GLabel resIcon;
        public FairyGUI.GTextField resNumberLabel;
        public FairyGUI.GGroup gatherResGp;
        public FairyGUI.GList soldierList;
        public FairyGUI.GTextField userName;
        public FairyGUI.GLabel userIcon;
        public FairyGUI.GLabel userXyLabel;
        public FairyGUI.GLabel unionPosIcon;
        public FairyGUI.GProgressBar leftCapacityPb;
        public FairyGUI.GButton heroItem;
        public FairyGUI.GButton clearHeroButton;
        public FairyGUI.GList heroSkillIconList;
        public FairyGUI.GImage leaderFlag;
        public FairyGUI.GGroup heroGp;
        public FairyGUI.GButton dragonIcon;
        public FairyGUI.GButton clearDragonButton;
        public FairyGUI.GLabel dragonTalentIcon;
        public FairyGUI.GGroup dragonGp;
        public UI.military.UIMarchButton btnMarch;
        public FairyGUI.GButton quickChooseButton;
        public UI.military.UIMarchButton btnMarch1;
        public FairyGUI.GButton quickChooseButton1;
        public FairyGUI.GGroup center;
        public FairyGUI.GGraph popupMask;
        public UI.military.UIChangeHero heroOrDragonChoose;
        public FairyGUI.GGroup popupGp;
        /// <summary>
        /// Key that militaryBinder passes to SetPackageItemExtension, which ties this class to its
        /// package item.
        /// </summary>
        public const string URL = "ui://czyl5vweqbrx2e";
        public static UI.military.UIMarch CreateInstance()
        {
            // The package named after this class's namespace is added first, because CreateObject
            // on the next line can only build the "March" item from a package that is loaded.
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UIMarch).Namespace);
            // The cast works only if militaryBinder.BindAll has registered UIMarch for this item's
            // URL. Otherwise FairyGUI builds a plain GComponent and the cast throws.
            return (UI.military.UIMarch)FairyGUI.UIPackage.CreateObject("military", "March");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // The base call must come first: it creates the controllers and children that the
            // index lookups below read.
            base.ConstructFromXML(xml);
            // Controllers are taken by their order in the package layout, so reordering them in
            // the editor binds these fields to different controllers.
            this.type = this.GetControllerAt(0);
            this.empty = this.GetControllerAt(1);
            this.task = this.GetControllerAt(2);
            this.selection = this.GetControllerAt(3);
            this.heroHave = this.GetControllerAt(4);
            this.dragonControl = this.GetControllerAt(5);
            this.formationHave = this.GetControllerAt(6);
            this.titleControl = this.GetControllerAt(7);
            // Children are bound by position, and gaps in the indices (0, 1, 14, 16 to 20 and
            // others) are children with no field. If a child moves, the cast either throws or
            // binds the wrong object.
            this.closeButton = (FairyGUI.GButton)this.GetChildAt(2);
            this.emptyCom = (FairyGUI.GLabel)this.GetChildAt(3);
            this.formationList = (FairyGUI.GList)this.GetChildAt(4);
            this.leaderShipIcon = (FairyGUI.GLoader)this.GetChildAt(5);
            this.leadSoldierLabel = (FairyGUI.GTextField)this.GetChildAt(6);
            this.leadShipGp = (FairyGUI.GGroup)this.GetChildAt(7);
            this.carryIcon = (FairyGUI.GLoader)this.GetChildAt(8);
            this.carryLabel = (FairyGUI.GTextField)this.GetChildAt(9);
            this.carryGp = (FairyGUI.GGroup)this.GetChildAt(10);
            this.resIcon = (FairyGUI.GLabel)this.GetChildAt(11);
            this.resNumberLabel = (FairyGUI.GTextField)this.GetChildAt(12);
            this.gatherResGp = (FairyGUI.GGroup)this.GetChildAt(13);
            this.soldierList = (FairyGUI.GList)this.GetChildAt(15);
            this.userName = (FairyGUI.GTextField)this.GetChildAt(21);
            this.userIcon = (FairyGUI.GLabel)this.GetChildAt(22);
            this.userXyLabel = (FairyGUI.GLabel)this.GetChildAt(23);
            this.unionPosIcon = (FairyGUI.GLabel)this.GetChildAt(24);
            this.leftCapacityPb = (FairyGUI.GProgressBar)this.GetChildAt(26);
            this.heroItem = (FairyGUI.GButton)this.GetChildAt(28);
            this.clearHeroButton = (FairyGUI.GButton)this.GetChildAt(30);
            this.heroSkillIconList = (FairyGUI.GList)this.GetChildAt(31);
            this.leaderFlag = (FairyGUI.GImage)this.GetChildAt(33);
            this.heroGp = (FairyGUI.GGroup)this.GetChildAt(34);
            this.dragonIcon = (FairyGUI.GButton)this.GetChildAt(36);
            this.clearDragonButton = (FairyGUI.GButton)this.GetChildAt(37);
            this.dragonTalentIcon = (FairyGUI.GLabel)this.GetChildAt(38);
            this.dragonGp = (FairyGUI.GGroup)this.GetChildAt(42);
            // btnMarch and btnMarch1 are cast to UIMarchButton, so that class must be registered
            // for its URL as well, or these casts fail.
            this.btnMarch = (UI.military.UIMarchButton)this.GetChildAt(44);
            this.quickChooseButton = (FairyGUI.GButton)this.GetChildAt(45);
            this.btnMarch1 = (UI.military.UIMarchButton)this.GetChildAt(47);
            this.quickChooseButton1 = (FairyGUI.GButton)this.GetChildAt(48);
            this.center = (FairyGUI.GGroup)this.GetChildAt(50);
            this.popupMask = (FairyGUI.GGraph)this.GetChildAt(51);
            // This cast needs UIChangeHero registered as the extension for its item, which
            // militaryBinder does.
            this.heroOrDragonChoose = (UI.military.UIChangeHero)this.GetChildAt(52);
            this.popupGp = (FairyGUI.GGroup)this.GetChildAt(53);
        }
    }
    public class UIMarchButton : FairyGUI.GButton
    {
        public FairyGUI.Controller type;
        public FairyGUI.GLabel taskIcon;
        public FairyGUI.GTextField label;
        public const string URL = "ui://czyl5vwer01125";
        public static UI.military.UIMarchButton CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UIMarchButton).Namespace);
            return (UI.military.UIMarchButton)FairyGUI.UIPackage.CreateObject("military", "MarchButton");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.type = this.GetControllerAt(0);
            // Only positions 2 and 5 get fields. Children 0, 1, 3 and 4 stay unbound.
            this.taskIcon = (FairyGUI.GLabel)this.GetChildAt(2);
            this.label = (FairyGUI.GTextField)this.GetChildAt(5);
        }
    }
    /// <summary>
    /// Uses the same positional binding. soldierList is the UISoldierList wrapper, and its inner
    /// GList is reached through that wrapper's own list field.
    /// </summary>
    public class UIMilitary : FairyGUI.GComponent
    {
        public FairyGUI.Controller radioGroup;
        public FairyGUI.Controller stateShow;
        public FairyGUI.GButton diamondLabel;
        public FairyGUI.GLabel windowTitle;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLoader armysButton;
        public FairyGUI.GLabel sumTroopsText;
        public UI.military.UIArmyItem infantryButton;
        public UI.military.UIArmyItem cavalryButton;
        public UI.military.UIArmyItem masterButton;
        public UI.military.UIArmyItem instrumentButton;
        public UI.military.UISoldierList soldierList;
        public FairyGUI.GButton detailButton;
        public FairyGUI.GTextField soldierName;
        public FairyGUI.GButton leftArrow;
        public FairyGUI.GButton rightArrow;
        public FairyGUI.GList basicResList;
        public UI.components.UINumberSlider numberSlider;
        public FairyGUI.GButton fastRecruitButton;
        public FairyGUI.GButton recruitButton;
        public FairyGUI.GGroup recruitGroup;
        public FairyGUI.GTextField queueCount;
        public FairyGUI.GProgressBar queuePb;
        public FairyGUI.GButton redoButton;
        public FairyGUI.GButton speedButton;
        public FairyGUI.GGroup queueGroup;
        public FairyGUI.GTextField unLockDesc;
        public FairyGUI.GButton gotoButton;
        public FairyGUI.GGroup lockGroup;
        public FairyGUI.GLabel ownCount;
        public FairyGUI.GGroup center;
        public const string URL = "ui://czyl5vwewblqp";
        public static UI.military.UIMilitary CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UIMilitary).Namespace);
            return (UI.military.UIMilitary)FairyGUI.UIPackage.CreateObject("military", "Military");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.radioGroup = this.GetControllerAt(0);
            this.stateShow = this.GetControllerAt(1);
            this.diamondLabel = (FairyGUI.GButton)this.GetChildAt(1);
            this.windowTitle = (FairyGUI.GLabel)this.GetChildAt(2);
            this.closeButton = (FairyGUI.GButton)this.GetChildAt(3);
            this.armysButton = (FairyGUI.GLoader)this.GetChildAt(5);
            this.sumTroopsText = (FairyGUI.GLabel)this.GetChildAt(6);
            // The four UIArmyItem casts depend on UIArmyItem being registered in militaryBinder.
            this.infantryButton = (UI.military.UIArmyItem)this.GetChildAt(7);
            this.cavalryButton = (UI.military.UIArmyItem)this.GetChildAt(8);
            this.masterButton = (UI.military.UIArmyItem)this.GetChildAt(9);
            this.instrumentButton = (UI.military.UIArmyItem)this.GetChildAt(10);
            this.soldierList = (UI.military.UISoldierList)this.GetChildAt(11);
            this.detailButton = (FairyGUI.GButton)this.GetChildAt(12);
            this.soldierName = (FairyGUI.GTextField)this.GetChildAt(13);
            this.leftArrow = (FairyGUI.GButton)this.GetChildAt(14);
            this.rightArrow = (FairyGUI.GButton)this.GetChildAt(15);
            this.basicResList = (FairyGUI.GList)this.GetChildAt(18);
            // Here numberSlider is cast to UINumberSlider, while UISoldierDetail and UITroopItem
            // keep their numberSlider as a plain GComponent.
            this.numberSlider = (UI.components.UINumberSlider)this.GetChildAt(19);
            this.fastRecruitButton = (FairyGUI.GButton)this.GetChildAt(20);
            this.recruitButton = (FairyGUI.GButton)this.GetChildAt(21);
            this.recruitGroup = (FairyGUI.GGroup)this.GetChildAt(22);
            this.queueCount = (FairyGUI.GTextField)this.GetChildAt(23);
            this.queuePb = (FairyGUI.GProgressBar)this.GetChildAt(24);
            this.redoButton = (FairyGUI.GButton)this.GetChildAt(25);
            this.speedButton = (FairyGUI.GButton)this.GetChildAt(26);
            this.queueGroup = (FairyGUI.GGroup)this.GetChildAt(27);
            this.unLockDesc = (FairyGUI.GTextField)this.GetChildAt(29);
            this.gotoButton = (FairyGUI.GButton)this.GetChildAt(30);
            this.lockGroup = (FairyGUI.GGroup)this.GetChildAt(31);
            this.ownCount = (FairyGUI.GLabel)this.GetChildAt(33);
            this.center = (FairyGUI.GGroup)this.GetChildAt(35);
        }
    }
    public class UISoldierDetail : FairyGUI.GComponent
    {
        public FairyGUI.Controller dissmionFlag;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel nameLabel;
        public FairyGUI.GLoader iconLoader;
        public FairyGUI.GComponent soldierModel;
        public FairyGUI.GComponent starCom;
        public FairyGUI.GTextField ownLabel;
        public FairyGUI.GTextField powerLabel;
        public FairyGUI.GTextField loadLabel;
        public FairyGUI.GProgressBar atkProgress;
        public FairyGUI.GProgressBar defProgress;
        public FairyGUI.GProgressBar hpProgress;
        public FairyGUI.GProgressBar speedProgress;
        public FairyGUI.GGroup attrGp;
        public FairyGUI.GComponent numberSlider;
        public FairyGUI.GButton dissmionButton;
        public FairyGUI.GGroup center;
        public const string URL = "ui://czyl5vwekgvjv";
        public static UI.military.UISoldierDetail CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UISoldierDetail).Namespace);
            return (UI.military.UISoldierDetail)FairyGUI.UIPackage.CreateObject("military", "SoldierDetail");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.dissmionFlag = this.GetControllerAt(0);
            this.closeButton = (FairyGUI.GButton)this.GetChildAt(1);
            this.nameLabel = (FairyGUI.GLabel)this.GetChildAt(2);
            this.iconLoader = (FairyGUI.GLoader)this.GetChildAt(4);
            this.soldierModel = (FairyGUI.GComponent)this.GetChildAt(5);
            this.starCom = (FairyGUI.GComponent)this.GetChildAt(6);
            this.ownLabel = (FairyGUI.GTextField)this.GetChildAt(7);
            this.powerLabel = (FairyGUI.GTextField)this.GetChildAt(10);
            this.loadLabel = (FairyGUI.GTextField)this.GetChildAt(14);
            this.atkProgress = (FairyGUI.GProgressBar)this.GetChildAt(17);
            this.defProgress = (FairyGUI.GProgressBar)this.GetChildAt(20);
            this.hpProgress = (FairyGUI.GProgressBar)this.GetChildAt(23);
            this.speedProgress = (FairyGUI.GProgressBar)this.GetChildAt(26);
            this.attrGp = (FairyGUI.GGroup)this.GetChildAt(30);
            this.numberSlider = (FairyGUI.GComponent)this.GetChildAt(31);
            this.dissmionButton = (FairyGUI.GButton)this.GetChildAt(32);
            this.center = (FairyGUI.GGroup)this.GetChildAt(33);
        }
    }
    /// <summary>
    /// Call InitWithSid before CheckLock, because CheckLock looks up soldier config by this.sid.
    /// </summary>
    public class UISoldierItem : FairyGUI.GButton
    {
        public FairyGUI.Controller itemState;
        public FairyGUI.GComponent soldierModel;
        public FairyGUI.GComponent starCom;
        public const string URL = "ui://czyl5vweotbir";
        /// <summary>
        /// Recomputed on each CheckLock, and InitWithSid also clears it before calling CheckLock.
        /// </summary>
        public System.Boolean isLocked { get; set; }
        /// <summary>兵种id</summary>
        public string sid;
        /// <summary>兵种名称</summary>
        public string soldierName;
        /// <summary>解锁兵种需要的科技id</summary>
        public string unlockTech;
        public static UI.military.UISoldierItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UISoldierItem).Namespace);
            return (UI.military.UISoldierItem)FairyGUI.UIPackage.CreateObject("military", "SoldierItem");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.itemState = this.GetControllerAt(0);
            this.soldierModel = (FairyGUI.GComponent)this.GetChildAt(1);
            this.starCom = (FairyGUI.GComponent)this.GetChildAt(2);
        }
        /// <summary>
        /// Works out the lock state from the soldier's config and the player's technology record.
        /// It then sets the itemState page, unlockTech and the model's grayscale to match, and it
        /// can be called again to refresh the item after technology data changes.
        /// </summary>
        public void CheckLock()
        {
            // Reset first so that an item reused for an unlocked soldier does not keep an earlier
            // lock.
            this.isLocked = false;
            config.Soldier soldierConfig = config.Config.Inst.SoldierHash[this.sid];
            // A soldier with a null or empty UnlockTech is never locked.
            if (!string.IsNullOrEmpty(soldierConfig.UnlockTech))
            {
                nornera.proto.Technology technology = global::data.Data.Inst.TechnologyByTid(soldierConfig.UnlockTech);
                // Because && binds tighter than ||, this locks when no technology record exists,
                // or when the level is below 1 and the state is not 0. Example: level 0 with state
                // 0 stays unlocked, level 0 with state 2 locks, and level 1 or more never locks
                // here.
                if (technology == null || technology.level < 1 && (int)technology.state != 0)
                {
                    this.isLocked = true;
                }
            }
            if (this.isLocked)
            {
                this.itemState.selectedPage = "unlock";
                // Stores the required tech id for callers to read. The unlocked branch clears it
                // to string.Empty.
                this.unlockTech = soldierConfig.UnlockTech;
                (this.soldierModel as UI.UISoldierModel).GrayScale(true);
            }
            else
            {
                this.itemState.selectedPage = "normal";
                this.unlockTech = string.Empty;
                (this.soldierModel as UI.UISoldierModel).GrayScale(false);
            }
        }
        /// <summary>
        /// Order matters: sid and the name are set and the model is initialised before CheckLock,
        /// which reads this.sid to decide the lock state.
        /// </summary>
        public void InitWithSid(string sid)
        {
            this.sid = sid;
            config.Soldier soldierConfig = config.Config.Inst.SoldierHash[sid];
            this.soldierName = soldierConfig.Name;
            // The star row is 34 wide per star and 34 high, so 3 stars gives 102 by 34. The true
            // argument is SetSize's ignorePivot flag.
            this.starCom.SetSize(soldierConfig.Star * 34, 34f, true);
            this.isLocked = false;
            (this.soldierModel as UI.UISoldierModelSmall).InitWithSid(sid);
            this.CheckLock();
        }
        /// <summary>
        /// Forwards to the model, which must be a UISoldierModel for the as-cast to give a non-null
        /// result.
        /// </summary>
        public void PlayModelAnimation(bool isPlay)
        {
            (this.soldierModel as UI.UISoldierModel).PlayModelAnimation(isPlay);
        }
    }
    public class UISoldierList : FairyGUI.GComponent
    {
        public FairyGUI.GList list;
        public const string URL = "ui://czyl5vwevojf1b";
        public static UI.military.UISoldierList CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UISoldierList).Namespace);
            return (UI.military.UISoldierList)FairyGUI.UIPackage.CreateObject("military", "SoldierList");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // The wrapper's only bound child is its list at index 1.
            this.list = (FairyGUI.GList)this.GetChildAt(1);
        }
    }
    public class UITroopItem : FairyGUI.GButton
    {
        public FairyGUI.GTextField soldierName;
        public FairyGUI.GComponent numberSlider;
        public FairyGUI.GTextField ownCount;
        public const string URL = "ui://czyl5vweipww1c";

        /// <summary>兵种sid</summary>
        public string sid;

        /// <summary>
        /// Backing value. Slider drags write it directly (see Init), so only assignments through
        /// Number are clamped.
        /// </summary>
        private int _number;
        /// <summary>数量值</summary>
        public int Number
        {
            get { return _number; }
            set
            {
                // Clamped to the range 0 to _maxNumber. With _maxNumber 80, setting 100 stores 80
                // and setting -5 stores 0. This needs a prior Init with soldier data, because
                // _uiNumberSlider is assigned only there.
                _number = value;
                _number = UnityEngine.Mathf.Clamp(_number, 0, _maxNumber);
                // The clamped value goes to the slider through SetNumberNoAction, not through the
                // change callback registered in Init.
                this._uiNumberSlider.SetNumberNoAction(_number);
            }
        }

        /// <summary>
        /// The smaller of the owned count and the current troop cap, recalculated by Init and by
        /// SetMaxNumber.
        /// </summary>
        private int _maxNumber;
        /// <summary>滑动条最大值</summary>
        public int MaxNumber{ get { return _maxNumber; } }

        /// <summary>进那行部队选择</summary>
        private string _viewType;
        /// <summary>可出征兵的最大值</summary>
        private int _maxTroopsNumber;
        /// <summary>兵种数据</summary>
        private nornera.proto.Soldier _soldierData;
        /// <summary>部队选择滑动条</summary>
        private UI.components.UINumberSlider50 _uiNumberSlider;

        public static UI.military.UITroopItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.military.UITroopItem).Namespace);
            return (UI.military.UITroopItem)FairyGUI.UIPackage.CreateObject("military", "TroopItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.soldierName = (FairyGUI.GTextField)this.GetChildAt(1);
            this.numberSlider = (FairyGUI.GComponent)this.GetChildAt(2);
            this.ownCount = (FairyGUI.GTextField)this.GetChildAt(3);
        }

        /// <summary>
        /// Stores the view type, soldier data and cap. Only when soldierData is not null does it
        /// also fill the icon, name and owned count and set up the slider. With null data, sid,
        /// _maxNumber and _uiNumberSlider stay unset, so SetMaxNumber, SetNumber, SetLimit and
        /// AdjustSliderShow need an earlier Init with data.
        /// </summary>
        public void Init(string viewType, nornera.proto.Soldier soldierData, int maxTroopsNum, float parentOffsetWidth = 0f)
        {
            _viewType = viewType;
            _soldierData = soldierData;
            _maxTroopsNumber = maxTroopsNum;
            if (soldierData != null)
            {
                sid = soldierData.sid;
                (this.GetChild("icon") as UI.UISoldierIcon).InitWithSid(sid);
                config.Soldier soldierConfig = config.Config.Inst.SoldierHash[sid];
                UIUitls.Set(this.soldierName, soldierConfig.Name);
                UIUitls.Set(this.ownCount, _soldierData.count);
                _uiNumberSlider = this.numberSlider as UI.components.UINumberSlider50;
                // Removes the slider's width relation to this item, so its width no longer follows
                // the item's and the widening below is not overridden.
                _uiNumberSlider.RemoveRelation(this, FairyGUI.RelationType.Width);
                // Widens the slider by the parent's extra width, so a slider 300 wide with an
                // offset of 40 becomes 340. A zero or negative offset leaves it unchanged.
                if (parentOffsetWidth > 0f)
                {
                    _uiNumberSlider.width = _uiNumberSlider.width + parentOffsetWidth;
                }
                // With 120 owned and a cap of 80 the slider maximum is 80. With 50 owned and the
                // same cap it is 50.
                _maxNumber = UnityEngine.Mathf.Min(_soldierData.count, _maxTroopsNumber);
                // The slider starts at 0. Its callback copies the slider value straight into
                // _number, bypassing the Number setter, and then notifies the current view.
                _uiNumberSlider.Init(_maxNumber, 0, 0, new System.Action(() =>
                {
                    _number = _uiNumberSlider.Number;
                    AdjustSoldiersNum();
                }), true);
            }
        }

        /// <summary>
        /// Takes a new cap and recomputes _maxNumber with the same min rule as Init, then hands it
        /// to the slider. Number itself is not re-clamped here.
        /// </summary>
        public void SetMaxNumber(int maxTroopsNum)
        {
            _maxTroopsNumber = maxTroopsNum;
            _maxNumber = UnityEngine.Mathf.Min(_soldierData.count, _maxTroopsNumber);
            _uiNumberSlider.SetMaxNumber(_maxNumber);
        }

        /// <summary>
        /// Sets the value through the clamping Number setter. With isLimit, the unclamped
        /// tempNumber also becomes the slider limit; without it, the limit is cleared with -1.
        /// </summary>
        public void SetNumber(int tempNumber, bool isLimit = false)
        {
            Number = tempNumber;
            SetLimit(isLimit ? tempNumber : -1);
        }

        /// <summary>
        /// A limit at or above _maxNumber becomes -1, the same value SetNumber uses for no limit.
        /// With a max of 80, SetLimit(80) and SetLimit(95) pass -1, SetLimit(50) passes 50, and
        /// negative input is passed on unchanged.
        /// </summary>
        public void SetLimit(int limitNumber = -1)
        {
            if (limitNumber >= 0 && limitNumber >= _maxNumber)
            {
                limitNumber = -1;
            }
            _uiNumberSlider.SetLimitNumber(limitNumber);
        }

        public void AdjustSliderShow()
        {
            _uiNumberSlider.ResetSliderValue();
        }

        /// <summary>
        /// Picks a branch by exact, case-sensitive match on _viewType. Each branch fetches the
        /// current view of its type and does nothing when that view is not current. The string
        /// "ChallengeAfkView" selects UI.main.ChallengeAtkView, and any other string does nothing.
        /// </summary>
        private void AdjustSoldiersNum()
        {
            if (_viewType.Equals("MarchView"))
            {
                UI.military.MarchView marchView = manager.UIManager.Inst.GetCurrentView<UI.military.MarchView>();
                if (marchView != null)
                {
                    marchView.AdjustLimitSoldierNum(sid);
                }
            }
            else if (_viewType.Equals("ChallengeAfkView"))
            {
                UI.main.ChallengeAtkView challengeView = manager.UIManager.Inst.GetCurrentView<UI.main.ChallengeAtkView>();
                if (challengeView != null)
                {
                    challengeView.AdjustLimitSoldierNum(sid);
                }
            }
            else if (_viewType.Equals("FormationSetView"))
            {
                UI.mass.FormationSetView formationView = manager.UIManager.Inst.GetCurrentView<UI.mass.FormationSetView>();
                if (formationView != null)
                {
                    formationView.AdjustLimitSoldierNum(sid);
                }
            }
        }
    }
}
