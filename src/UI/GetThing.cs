/*
 * Flies reward icons across a full-screen layer toward the matching top-bar icon and pulses that
 * icon when they land. It gathers the data: before-change callbacks compare old and new records
 * and queue the ids that grew. On the end-of-change notification, the whole queue flies out from
 * near the screen centre, one icon every 0.3 seconds. Callers can also request flights directly
 * from given points, or send building-collection bursts. Every flight follows a quadratic Bezier
 * curve or a straight tween, then disposes its clip. The lazily built singleton owns the layer,
 * and _init re-attaches it to GRoot before any flight.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI.building;
using UI.main;
using UnityEngine;

namespace UI
{
    public partial class GetThing
    {
        /// <summary>
        /// Full-screen layer that hosts every flying clip and the target icons. It is created once
        /// in _init and dropped in Dispose.
        /// </summary>
        private UIGetThing ui;
        private static GetThing _inst;
        /// <summary>
        /// Set once the diamond icon URL has been filled, which can only happen after config
        /// ResourceIds is loaded.
        /// </summary>
        private bool _initResIcon;
        /// <summary>
        /// Fixed duration of every Bezier flight started by GetReward, which is also the value it
        /// returns.
        /// </summary>
        private const float BEZIER_FLY_TIME = 1f;

        /// <summary>
        /// Registers for the end-of-change signal and for before-change events on the listed data
        /// types. Those events fill awardIds, which is created here so it exists before any
        /// callback runs.
        /// </summary>
        private GetThing()
        {
            data.DataNotification.Inst.AddObservers(new[]
            {
                DataType.DATA_CHANGE_END
            }, DataChange);
            data.DataNotification.Inst.AddBeforeChangeObservers(new[]
            {
                DataType.CITY,
                DataType.USER_RESOURCE,
                DataType.GOODSS,
                DataType.HERO_FRAGMENTS,
                DataType.MATERIALS,
                DataType.ARMORS,
                DataType.GEMS,
                DataType.SOLDIERS
            }, GetThingWithWhiteList);
            awardIds = new List<string>();
        }

        /// <summary>
        /// Lazy singleton: the first access builds the instance and runs _init, so the layer exists
        /// and is attached before any caller uses ui.
        /// </summary>
        public static GetThing Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GetThing();
                    _inst._init();
                }
                return _inst;
            }
        }

        /// <summary>
        /// Ids collected during one batch of data changes. It is a list, so an id that grows twice
        /// in a batch flies twice.
        /// </summary>
        private List<string> awardIds;

        /// <summary>
        /// Message ids whose before-change data turns into flights. GetThingWithWhiteList ignores
        /// every other id, and zero.
        /// </summary>
        private HashSet<short> msgIdWhiteList = new HashSet<short>
        {
        };
        /// <summary>
        /// Id of the message that caused the current batch, read from the before-change params and
        /// reset to 0 after each flush.
        /// </summary>
        private short msgId;

        /// <summary>
        /// 监听数据变化
        /// </summary>
        /// <param name="dataType"></param>
        private void DataChange(DataType dataType)
        {
            if (dataType == DataType.DATA_CHANGE_END)
            {
                // Only flush when something was collected, so batches that awarded nothing leave
                // msgId untouched.
                if (awardIds.Count > 0)
                {
                    _getRewardsFlyInCenter(awardIds);
                    // Clearing right after scheduling is fine, because each timer closure already
                    // holds its own copy of the id.
                    awardIds.Clear();
                    msgId = 0;
                }
            }
        }
        
        /// <summary>
        /// Runs before each change of a watched type and compares the "original" record with the
        /// "current" one. For stackable items, a null original means the item is new, so it always
        /// counts. A rise in number also counts. For city and user resources, each field that
        /// increased adds its resource id once, whatever the amount. Nothing is queued here;
        /// DataChange flies the ids later.
        /// </summary>
        private void GetThingWithWhiteList(DataType dataType,Params _params)
        {
            msgId = _params.GetShort("msgId");
            if (msgId != 0 && msgIdWhiteList.Contains(msgId))
            {
                switch (dataType)
                {
                    case DataType.ARMORS:
                        var original = _params.GetObject<nornera.proto.Armor>("original");
                        var current = _params.GetObjectNotNull<nornera.proto.Armor>("current");
                        if (original.id == 0 || original.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
                        {
                            // 是新增，或者原有的正在锻造
                            if (current.state == nornera.proto.Armor.ArmorState.STATE_IDLE)
                            {
                                // 当前空闲，说明刚刚锻造完成
                                awardIds.Add(current.aid);
                            }
                        }
                        break;
                    case DataType.SOLDIERS:
                        break;

                    case DataType.CITY:
                        var originalCity = _params.GetObjectNotNull<nornera.proto.City>("original");
                        var currentCity = _params.GetObjectNotNull<nornera.proto.City>("current");
                        // Example: wood 100→150 queues WoodId, and rock 200→180 queues nothing,
                        // since only increases count.
                        if (originalCity.wood < currentCity.wood)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.WoodId);
                        }
                        if (originalCity.rock < currentCity.rock)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.RockId);
                        }
                        if (originalCity.iron < currentCity.iron)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.IronId);
                        }
                        if (originalCity.food < currentCity.food)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.FoodId);
                        }
                        if (originalCity.crystal < currentCity.crystal)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.CrystalId);
                        }
                        break;
                    case DataType.USER_RESOURCE:
                        var res = _params.GetObjectNotNull<nornera.proto.UserResource>("original");
                        var current1 = _params.GetObjectNotNull<nornera.proto.UserResource>("current");
                        if (res.exp < current1.exp)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.ExpId);
                        }
                        if (res.heroSoul < current1.heroSoul)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.HeroSoulId);
                        }
                        if (res.unionCoins < current1.unionCoins)
                        {
                            awardIds.Add(config.Config.Inst.ResourceIds.UnionCoinsId);
                        }
                        break;
                    case DataType.GOODSS:
                        var originalGoods = _params.GetObject<nornera.proto.Goods>("original");
                        var currentGoods = _params.GetObjectNotNull<nornera.proto.Goods>("current");
                        // The id comes from the current record, because the original may be null
                        // for a new entry.
                        if (originalGoods == null || originalGoods.number < currentGoods.number)
                        {
                            awardIds.Add(currentGoods.gid);
                        }
                        break;
                    case DataType.HERO_FRAGMENTS:
                        var originalFragment = _params.GetObject<nornera.proto.HeroFragment>("original");
                        var currentFragment = _params.GetObjectNotNull<nornera.proto.HeroFragment>("current");
                        if (originalFragment == null || originalFragment.number < currentFragment.number)
                        {
                            awardIds.Add(currentFragment.hid);
                        }
                        break;
                    case DataType.GEMS:
                        var originalGem = _params.GetObject<nornera.proto.Gem>("original");
                        var currentGem = _params.GetObjectNotNull<nornera.proto.Gem>("current");
                        if (originalGem == null || originalGem.number < currentGem.number)
                        {
                            awardIds.Add(currentGem.gid);
                        }
                        break;
                    case DataType.MATERIALS:
                        var originalMaterial = _params.GetObject<nornera.proto.Material>("original");
                        var currentMaterial = _params.GetObjectNotNull<nornera.proto.Material>("current");
                        if (originalMaterial == null || originalMaterial.number < currentMaterial.number)
                        {
                            awardIds.Add(currentMaterial.mid);
                        }
                        break;
                }
            }
        }

        public void Init()
        {
            _init();
        }

        private void _init()
        {
            if (ui == null)
            {
                ui = UIGetThing.CreateInstance();
                ui.MakeFullScreen();
                manager.UIManager.Inst.NotchUI(ui);
            }
            if (!_initResIcon && config.Config.Inst.ResourceIds != null)
            {
                _initResIconFunc();
                _initResIcon = true;
            }
            GRoot.inst.AddChild(ui);
        }

        private void _initResIconFunc()
        {
            ui.diamond.url = UIUitls.IconPath("BasicResources", config.Config.Inst.ResourceIds.DiamondId);
        }

        public void Dispose()
        {
            data.DataNotification.Inst.RemoveObserver(DataChange);
            data.DataNotification.Inst.RemoveBeforeChangeObserver(GetThingWithWhiteList);
            if (ui != null)
            {
                ui.Dispose();
                ui = null;
                _inst = null;
            }
        }
        
        /// <summary>
        /// Flies each id from flyPos, or from 100 above the layer centre when none is given,
        /// spacing them 0.3 seconds apart. A zero width means the icon keeps its own size.
        /// </summary>
        public void GetRewards(List<string> ids, Vector2? flyPos = null)
        {
            var flySize = Vector2.zero;
            if (!flyPos.HasValue)
            {
                flyPos = new Vector2(ui.width/2, ui.height/2-100);
            }
            
            for (int i = 0; i < ids.Count; i++)
            {
                var id = ids[i];
                // The id is copied per iteration because the loop variable i is shared, and the
                // lambda runs later. The delay is 0.3*i, so for three ids the timers fire at 0,
                // 0.3 and 0.6 seconds.
                Timers.inst.Add(0.3f * i, 1, param =>
                {
                    GetReward(id, flyPos.Value, flySize.x, flySize.y);
                });
            }
        }

        /// <summary>
        /// Same staggered flight as GetRewards with no position, used by DataChange. The start
        /// point is fixed 100 above the layer centre.
        /// </summary>
        private void _getRewardsFlyInCenter(List<string> ids)
        {
            var flyPos = new Vector2(ui.width / 2, ui.height / 2 - 100);
            var flySize = Vector2.zero;
            for (int i = 0; i < ids.Count; i++)
            {
                var id = ids[i];
                Timers.inst.Add(0.3f * i, 1, param =>
                {
                    GetReward(id, flyPos, flySize.x, flySize.y);
                });
            }
        }

        /// <summary>
        /// Flies every id at once, each from its own point, and all scale from the shared width.
        /// When the two lists differ in length, nothing flies at all.
        /// </summary>
        public void GetRewards(List<string> ids, List<Vector2> posList, float width, float height)
        {
            if (ids.Count != posList.Count)
            {
                return;
            }
            for (int i = 0; i < ids.Count; i++)
            {
                var id = ids[i];
                var pos = posList[i];
                GetReward(id, pos, width, height);
            }
        }

        /// <summary>
        /// True for ids that ConstructClipById draws as basic resources. PowerId is read from
        /// Constants, while the rest come from ResourceIds.
        /// </summary>
        private bool _isResourceDefinedId(string id)
        {
            if (id == config.Config.Inst.ResourceIds.DiamondId ||
                id == config.Config.Inst.ResourceIds.FoodId ||
                id == config.Config.Inst.ResourceIds.WoodId ||
                id == config.Config.Inst.ResourceIds.RockId ||
                id == config.Config.Inst.ResourceIds.IronId ||
                id == config.Config.Inst.ResourceIds.CrystalId ||
                id == config.Config.Inst.ResourceIds.ExpId ||
                id == config.Config.Inst.ResourceIds.HeroSoulId ||
                id == config.Config.Inst.Constants.PowerId ||
                id == config.Config.Inst.ResourceIds.UnionCoinsId ||
                id == config.Config.Inst.ResourceIds.DragonSoulId ||
                id == config.Config.Inst.ResourceIds.ObsidianId)
            {
                return true;
            }
            return false;
        }

        public UIRewardAniClip ConstructClipById(string id)
        {
            // If id matches no table below, icon stays empty and the clip shows no picture. Title
            // is only filled for goods.
            string icon = string.Empty;
            string title = string.Empty;
            // Tables are checked in order and the first match wins, so an id present in two tables
            // takes the earlier one's icon.
            if (config.Config.Inst.ArmorHash.Contains(id))
            {
                var armor = config.Config.Inst.ArmorHash[id];
                // An empty configured icon name falls back to the id itself as the file name.
                var iconName = string.IsNullOrEmpty(armor.Icon) ? id : armor.Icon;
                icon = UIUitls.IconPath("Armors", iconName);
            }
            else if (config.Config.Inst.GoodsHash.Contains(id))
            {
                var goods = config.Config.Inst.GoodsHash[id];
                var iconName = string.IsNullOrEmpty(goods.Icon) ? id : goods.Icon;
                icon = UIUitls.IconPath("Goods", iconName);
                title = goods.IconLabel ?? string.Empty;
            }
            else if (config.Config.Inst.GemHash.Contains(id))
            {
                icon = UIUitls.IconPath("Gems", id);
            }
            else if (config.Config.Inst.HeroHash.Contains(id))
            {
                // Hero ids show their fragment art, named with an "f_" prefix on the id.
                icon = UIUitls.IconPath("Heros/Fragments", "f_" + id);
            }
            else if (config.Config.Inst.MaterialHash.Contains(id))
            {
                var mat = config.Config.Inst.MaterialHash[id];
                var iconName = string.IsNullOrEmpty(mat.Icon) ? id : mat.Icon;
                icon = UIUitls.IconPath("Materials", iconName);
            }
            else if (_isResourceDefinedId(id))
            {
                var res = config.Config.Inst.ResourceIds;
                if (id == res.FoodId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("main", "icon_res_food");
                }
                else if (id == res.WoodId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("main", "icon_res_wood");
                }
                else if (id == res.RockId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("main", "icon_res_rock");
                }
                else if (id == res.IronId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("main", "icon_res_iron");
                }
                else if (id == res.CrystalId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("main", "icon_res_crystal");
                }
                else if (id == res.ExpId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("main", "icon_res_exp");
                }
                else if (id == config.Config.Inst.Constants.PowerId)
                {
                    icon = FairyGUI.UIPackage.GetItemURL("common", "icon_power");
                }
                else
                {
                    icon = UIUitls.IconPath("BasicResources", id);
                }
            }
            var clip = UIRewardAniClip.CreateInstance();
            clip.iconLoader.url = icon;
            clip.title.text = title;
            return clip;
        }
        
        /// <summary>
        /// Builds the clip for id and picks the top-bar icon it flies to: power, diamond, the five
        /// resources, hero fragments, and the bag for everything else.
        /// </summary>
        private UIRewardAniClip ConstructClip(string id, ref Vector2 pos, ref GObject endIcon)
        {
            var clip = ConstructClipById(id);
            var res = config.Config.Inst.ResourceIds;
            // This check includes ExpId, so experience flies to the power icon, and it runs before
            // the other resource checks.
            if (_isPower(id))
            {
                endIcon = ui.power;
            }
            else if (id == res.DiamondId)
            {
                endIcon = ui.diamond;
            }
            else if (id == res.FoodId)
            {
                endIcon = ui.food;
            }
            else if (id == res.WoodId)
            {
                endIcon = ui.wood;
            }
            else if (id == res.RockId)
            {
                endIcon = ui.rock;
            }
            else if (id == res.IronId)
            {
                endIcon = ui.iron;
            }
            else if (id == res.CrystalId)
            {
                endIcon = ui.crystal;
            }
            else if (config.Config.Inst.HeroHash.Contains(id))
            {
                endIcon = ui.hero;
            }
            else
            {
                endIcon = ui.bag;
            }
            // The flight ends at the target icon's own position within the layer.
            pos = endIcon.xy;
            return clip;
        }

        private bool _isPower(string thingId)
        {
            return thingId == config.Config.Inst.Constants.PowerId || thingId == config.Config.Inst.ResourceIds.ExpId;
        }

        private bool _isResource(string thingId)
        {
            return config.Config.Inst.ResourceHash.Contains(thingId);
        }

        /// <summary>
        /// Returns 0 for an empty id and starts nothing. Otherwise it returns the flight time, so
        /// callers can wait for the landing.
        /// </summary>
        public float GetReward(string id, Vector2 startPos, float width, float height)
        {
            if (string.IsNullOrEmpty(id))
            {
                return 0f;
            }
            // Ensures the layer exists and is attached to GRoot before the clip is added to it.
            _init();
            Vector2 pos;
            pos = new Vector2();

            GObject endIcon = null;
            var clip = ConstructClip(id, ref pos, ref endIcon);
            
            ui.AddChild(clip);
            // Shifts the start so the clip's centre, not its corner, sits on the requested point.
            startPos.x -= clip.width/2;
            startPos.y -= clip.height/2;
            clip.xy = startPos;

            // 直接弧线移动
            var c = startPos;
            // The control point sits halfway across in x. It is pushed 100 away from the target's
            // side vertically, so the path arcs. Example: start y 600 and target y 40 means the
            // target is above, so c.y = min(Screen.height-50, 700), and the curve first dips
            // before rising.
            c.x = (startPos.x + pos.x)/2;
            if (pos.y > startPos.y)
            {
                c.y = Mathf.Max(50, startPos.y - 100);
            }
            else
            {
                c.y = Mathf.Min(Screen.height - 50, startPos.y + 100);
            }
            var time = BEZIER_FLY_TIME;
            BezierMove(width, height, clip, startPos, pos, c, time, endIcon);
            return time;
        }

        private void _bezierMove(GObject clip, Vector2 p0, Vector2 p1, Vector2 c, float time, GObject endIcon)
        {
            float t = 0;
            DOTween.To(() => t, x => t = x, 1, time)
                .SetEase(Ease.InSine)
                .OnUpdate(() =>
                {
                    var B = (1 - t) * (1 - t) * p0.x + 2 * t * (1 - t) * c.x + t * t * p1.x;
                    var B1 = (1 - t) * (1 - t) * p0.y + 2 * t * (1 - t) * c.y + t * t * p1.y;
                    clip.x = B;
                    clip.y = B1;
                })
                .OnComplete(() =>
                {
                    clip.Dispose();
                    if (endIcon != null)
                    {
                        endIcon.visible = true;
                        endIcon.DoTweenScale(new Vector2(1.5f, 1.5f), 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            endIcon.scale = new Vector2(1, 1);
                            endIcon.visible = false;
                        });
                    }
                });
        }

        /// <summary>
        /// Moves clip along the quadratic Bezier p0→c→p1 as t eases from 0 to 1. With t=0.5, the
        /// point is 0.25*p0 + 0.5*c + 0.25*p1. The icon starts at the scale from
        /// InitRewardAniClipSize and shrinks back to 1 as it flies.
        /// </summary>
        public void BezierMove(float iconOriWidth, float iconOriHeight, UIRewardAniClip clip, Vector2 p0, Vector2 p1, Vector2 c, float time, GObject endIcon = null)
        {
            var endScale = InitRewardAniClipSize(clip, iconOriWidth, iconOriHeight);
            float t = 0;
            // Example: iconOriWidth 120 on an 80-wide clip gives a scale of 1.5, so scaleAdd is
            // 0.5. The icon loader is 1.25 at t=0.5 and 1 at t=1. With width 0, scaleAdd is 0 and
            // no scaling happens each frame.
            var scaleAdd = endScale - 1;
            DOTween.To(() => t, x => t = x, 1, time)
                .SetEase(Ease.InSine)
                .OnUpdate(() =>
                {
                    var B = (1 - t) * (1 - t) * p0.x + 2 * t * (1 - t) * c.x + t * t * p1.x;
                    var B1 = (1 - t) * (1 - t) * p0.y + 2 * t * (1 - t) * c.y + t * t * p1.y;
                    clip.x = B;
                    clip.y = B1;
                    if (!scaleAdd.Equals(0))
                    {
                        clip.iconLoader.scaleX = 1 + scaleAdd * (1 - t);
                        clip.iconLoader.scaleY = 1 + scaleAdd * (1 - t);
                    }
                })
                .OnComplete(() =>
                {
                    // On landing, the clip is freed. The target icon is shown and grown to 1.5x
                    // for 0.1 seconds, then back, then hidden again with its scale reset.
                    clip.Dispose();
                    if (endIcon != null)
                    {
                        endIcon.visible = true;
                        endIcon.DoTweenScale(new Vector2(1.5f, 1.5f), 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        {
                            endIcon.scale = new Vector2(1, 1);
                            endIcon.visible = false;
                        });
                    }
                });
        }

        /// <summary>
        /// Scales the icon loader so it matches oriWidth and returns that factor. A zero width
        /// returns 1 and leaves the loader untouched.
        /// </summary>
        private float InitRewardAniClipSize(UIRewardAniClip clip, float oriWidth, float oriHeight)
        {
            if (oriWidth.Equals(0))
            {
                return 1;
            }
            var scale = oriWidth/clip.width;
            clip.iconLoader.scale = new Vector2(scale, scale);
            return scale;
        }

        /// <summary>
        /// Real time of the last accepted GetResources call, used to drop repeats.
        /// </summary>
        private float _resFlyTime;

        public void GetResources(HashSet<int> buildingIds)
        {
            // Calls within 0.3 seconds of the last accepted one are ignored, so a double tap does
            // not send a second burst.
            if (Time.realtimeSinceStartup - _resFlyTime <= 0.3f)
            {
                return;
            }
            _resFlyTime = Time.realtimeSinceStartup;
            _init();
            
            // After 2.5 seconds, the guide is told that collection ended, whether or not any
            // building view was found.
            Timers.inst.Add(2.5f, 1, param =>
            {
                GameNotification.Inst.SendNotifiaction(NotificationType.GUIDE_CONTINUE_COLLECT_COMPLETE, new Params
                {
                    {"action", "end"}
                });
            });
            foreach (var bid in buildingIds)
            {
                _resourceAnimation(bid);
            }
        }

        /// <summary>
        /// Finds the building's world view in the current city scene and does nothing when the
        /// scene or the view is absent. It then spawns seven icons, 0.2 seconds apart, from one
        /// point beside the status icon.
        /// </summary>
        private void _resourceAnimation(int buildingId)
        {
            var currentScene = ObjectUtils.CitySceneLogic();
            BuildingInfoWorldView buildingView = null;
            if (currentScene!=null && currentScene.BuildingInfoViewDict.TryGetValue(buildingId, out buildingView))
            {
                var bid = buildingView.bid;
                var view = buildingView.GetUI() as UIBuildingInfoWorld;
                // Converts the point near the status icon into root coordinates once, so all seven
                // repeats start from the same spot.
                var pos = view.LocalToRoot(view.statusIcon.xy - view.size/2 +
                    view.statusIcon.size , GRoot.inst);
                Timers.inst.Add(0.2f, 7, param =>
                {
                    // The integer Random.Range excludes its upper bound, so each icon starts
                    // between 20 and 1 units higher.
                    var offset = new Vector2(0, Random.Range(-20, 0));
                    _resourceAnimationClip(bid, pos + offset);
                });
            }
        }

        /// <summary>
        /// Plays the collection burst from four fixed screen points without a building view,
        /// defaulting to the crystal building id. Each point gets seven icons 0.2 seconds apart.
        /// </summary>
        public void TestIconFly(string rid)
        {
            if (string.IsNullOrEmpty(rid))
            {
                rid = config.Config.Inst.BuildingIds.ResourceCrystalId;
            }
            var tests = new Vector2[]
            {
                new Vector2(282.2f, 369f),
                new Vector2(482.8f, 451.9f),
                new Vector2(174.5f, 471.8f),
                new Vector2(382.7f, 569.9f),
            };
            foreach (var pos in tests)
            {
                Timers.inst.Add(0.2f, 7, param =>
                {
                    var offset = new Vector2(0, Random.Range(-20, 0));
                    _resourceAnimationClip(rid, pos + offset);
                });
            }
        }

        /// <summary>
        /// Creates a loose loader at pos and chooses the resource art and target icon from the
        /// resource building id. It then moves the loader straight to the target and pulses the
        /// target on arrival.
        /// </summary>
        private void _resourceAnimationClip(string bid, Vector2 pos)
        {
            _init();
            var resourceIcon = UIObjectFactory.NewObject(ObjectType.Loader).asLoader;
            ui.AddChild(resourceIcon);
            resourceIcon.x = pos.x;
            resourceIcon.y = pos.y;
            resourceIcon.SetPivot(0.5f, 0.5f);
            resourceIcon.pivotAsAnchor = true;
            GObject endIcon = null;
            if (bid == config.Config.Inst.BuildingIds.ResourceFoodId)
            {
                resourceIcon.url = FairyGUI.UIPackage.GetItemURL("main", "icon_res_food");
                endIcon = ui.food;
            }
            else if (bid == config.Config.Inst.BuildingIds.ResourceWoodId)
            {
                resourceIcon.url = FairyGUI.UIPackage.GetItemURL("main", "icon_res_wood");
                endIcon = ui.wood;
            }
            else if (bid == config.Config.Inst.BuildingIds.ResourceRockId)
            {
                resourceIcon.url = FairyGUI.UIPackage.GetItemURL("main", "icon_res_rock");
                endIcon = ui.rock;
            }
            else if (bid == config.Config.Inst.BuildingIds.ResourceIronId)
            {
                resourceIcon.url = FairyGUI.UIPackage.GetItemURL("main", "icon_res_iron");
                endIcon = ui.iron;
            }
            else if (bid == config.Config.Inst.BuildingIds.ResourceCrystalId)
            {
                resourceIcon.url = FairyGUI.UIPackage.GetItemURL("main", "icon_res_crystal");
                endIcon = ui.crystal;
            }

            if (endIcon != null)
            {
                // Travel time follows from a speed of 700 units per second. Example: a distance of
                // 700 takes 1 second, so each of the four tilts lasts (1-0.1)*0.25 = 0.225
                // seconds, and the wobble ends 0.1 seconds before arrival.
                var v = 700;
                var time = (resourceIcon.xy - endIcon.xy).magnitude / v;
                var tweenTIme = (time - 0.1f) * 0.25f;
                var sequence = DOTween.Sequence();
                // This tilt sequence runs alongside the move tween below, not before it, so the
                // icon rocks while it travels.
                sequence.Append(resourceIcon.DoTweenRotate(30, tweenTIme))
                    .Append(resourceIcon.DoTweenRotate(0, tweenTIme))
                    .Append(resourceIcon.DoTweenRotate(-30, tweenTIme))
                    .Append(resourceIcon.DoTweenRotate(0, tweenTIme)).SetEase(Ease.OutQuad);
                
                resourceIcon.DoTweenMove(endIcon.xy, time).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    resourceIcon.Dispose();
                    endIcon.visible = true;
                    // Visibility is set again on every update because bursts from several
                    // buildings can reach the same icon. One pulse's completion hides it while
                    // another pulse is still running.
                    endIcon.DoTweenScale(new Vector2(1.5f, 1.5f), 0.1f).SetLoops(2, LoopType.Yoyo).OnUpdate(() =>
                    {
                        endIcon.visible = true;
                    }).OnComplete(() =>
                    {
                        endIcon.visible = false;
                    });
                });
            }
        }

    }
}
