/*
 * Draws a 600 by 600 thumbnail of the 1000 by 1000 world map centred on the screen, and lets the
 * player jump the world camera to any spot on it. BeforeData computes the centring offsets first.
 * When the world scene shows the player's own kingdom, it then places the city marker, union base
 * and union members. In every case it places the temples and sizes the resource rings and their
 * labels. Every map-to-thumbnail placement scales by 0.6 from the shared offsets, and the looping
 * tweens in loopTweenList and the two reveal sequences are killed in Dispose.
 */
using System.Collections.Generic;
using System.Linq;
using config;
using data;
using DG.Tweening;
using FairyGUI;
using manager;
using nornera.proto;
using UI.components;
using UI.union;
using UnityEngine;
using Event = FairyGUI.Event;
using Object = UnityEngine.Object;

namespace UI.world
{
    public class ThumbnailView : BaseView<UIThumbnail>
    {
        /// <summary>
        /// One map unit is 0.6 thumbnail pixels, since 600 pixels cover 1000 units on each axis.
        /// </summary>
        const int THUMBNAIL_WIDTH = 600, THUMBNAIL_HEIGHT = 600;
        const int REGION_MAX = 850;
        const int MAP_WIDTH = 1000, MAP_HEIGTH = 1000;

        /// <summary>
        /// Top-left of the thumbnail when centred on GRoot; for example a root 1136 wide gives
        /// (1136 - 600) * 0.5 = 268. Set in BeforeData before any marker is placed.
        /// </summary>
        float OFFSET_X, OFFSET_Y;
        /// <summary>
        /// Member markers from the last members response; null until it arrives, so the member
        /// toggle then skips the reveal.
        /// </summary>
        List<GObject> memberList;
        /// <summary>
        /// The six resource-region labels, revealed by the region toggle.
        /// </summary>
        List<GObject> wordList;
        /// <summary>
        /// Running reveal sequences, kept so that a new reveal or Dispose can stop them.
        /// </summary>
        Sequence wordSequence;
        Sequence memberSquence;
        public ThumbnailView() : base()
        {

        }

        protected override UIThumbnail InitUI()
        {
            return UIThumbnail.CreateInstance();
        }

        /// <summary>
        /// Endless tweens for the city and union base markers, killed in Dispose.
        /// </summary>
        List<Tweener> loopTweenList;
        protected override void Handle()
        {
            UI.resGegionBtn.onClick.Set((EventContext context) =>
            {
                // Stops the click from bubbling on to other handlers.
                context.StopPropagation();
                if (UI.resGegionBtn.selected)
                {
                    UI.resControler.SetSelectedPage("show");
                    if (wordSequence != null && wordSequence.IsPlaying())
                    {
                        // Killing with complete runs the sequence's completion, which restores the
                        // recorded y values; a fresh ShowAni on half-moved labels would record the
                        // shifted y and leave them offset.
                        wordSequence.Kill(true);
                    }
                    wordSequence = ShowAni(wordList, (0.5f));
                }
                else
                {
                    UI.resControler.SetSelectedPage("hide");
                }
            });

            UI.unionMemberBtn.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                if (UI.unionMemberBtn.selected)
                {
                    UI.empty.visible = true;
                    if (memberSquence != null && memberSquence.IsPlaying())
                    {
                        // Same completion as above, so the member markers are back in place before
                        // the replay records them.
                        memberSquence.Kill(true);
                    }
                    if (memberList != null)
                    {
                        memberSquence = ShowAni(memberList, 0.1f);
                    }
                }
                else
                {
                    UI.empty.visible = false;
                }
            });

            UI.clickArea.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                // Converts the tap to thumbnail space and scales it to map units; a tap at local
                // (300, 150) gives x 300 / 600 * 1000 = 500 and y 250. Clamping keeps edge taps
                // inside 0..999.
                Vector2 pos = UI.clickArea.GlobalToLocal(new Vector2(context.inputEvent.x, context.inputEvent.y));
                int x = (int)((pos.x / THUMBNAIL_WIDTH) * MAP_WIDTH);
                x = Mathf.Min(Mathf.Max(0, x), MAP_WIDTH - 1);

                int y = (int)((pos.y / THUMBNAIL_HEIGHT) * MAP_HEIGTH);
                y = Mathf.Min(Mathf.Max(0, y), MAP_HEIGTH - 1);

                // Closes every view before the camera moves to the tapped tile.
                UIManager.CloseAll();
                ObjectUtils.WorldSceneLogic().CameraPosition(GameUtils.EncodeLocation(x, y));
            });

            UI.allianceBaseItem.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                UIManager.CloseAll();
                ObjectUtils.WorldSceneLogic().CameraPosition(Data.Inst.UnionCastle.xy);
            });

            UI.kingdomButton.onClick.Set(() =>
            {
                WorldSceneLogic worldScene = ObjectUtils.WorldSceneLogic();
                // Without a world scene the button does nothing.
                if (worldScene != null)
                {
                    Params param = new Params();
                    param.Add("currentKingdom", worldScene.kingdom);
                    UIManager.OpenFull<world.KingdomInfoView>(param);
                }
            });
        }

        /// <summary>
        /// 我的城市
        /// </summary>
        private void MyCity()
        {
            Vector2 cityPos = GameUtils.DecodeLocation(Data.Inst.City.xy);
            const int move = 15;
            int yOffset = 20;
            // The marker is centred horizontally on the city and sits above it by its height plus
            // yOffset, so its bottom points at the city.
            UI.myPosition.x = OFFSET_X + (cityPos.x / MAP_WIDTH) * THUMBNAIL_WIDTH - UI.myPosition.width / 2;
            UI.myPosition.y = OFFSET_Y + (cityPos.y / MAP_HEIGTH) * THUMBNAIL_HEIGHT - UI.myPosition.height - yOffset;
            // Animates yOffset from 20 to 15 over 0.4 s and back, redrawing the marker on each
            // update so it bobs by 5 pixels; the tween loops.
            var tween = DOTween.To(() => yOffset, x => yOffset = x, move, 0.4f)
                        .OnUpdate(() =>
                        {
                            UI.myPosition.y = OFFSET_Y + (cityPos.y / MAP_HEIGTH) * THUMBNAIL_HEIGHT - UI.myPosition.height - yOffset;
                        }).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                        { yOffset = 20; }).SetLoops(-1);
            loopTweenList.Add(tween);
            UI.myCity.visible = true;
            // The city icon is centred on the city, and tapping it jumps the camera there.
            SetPos(UI.myCity, Data.Inst.City.xy);
        }

        /// <summary>
        /// 我的联盟玩家
        /// </summary>
        private void MyAllianceMember()
        {
            // Members are shown only to players in a union who hold the show-location privilege.
            if (Data.Inst.User.unionId <= 0)
            {
                return;
            }
            var checkPriv = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ShowUnionLocationId, true);
            if (!checkPriv)
            {
                return;
            }
            LoadUnionMembersReq req = new LoadUnionMembersReq();
            req.isFaraway = false;
            HandleProcess((short)MsgId.ID_LOAD_UNION_MEMBERS, req.ToArray(), (byte[] pbByteArray) => {
                LoadUnionMembersResp resp = ProtoUtils.ParseFrom<LoadUnionMembersResp>(pbByteArray);
                if (resp.code == 0)
                {
                    var members = resp.userInfos;
                    // Each response replaces the list; markers go under UI.empty, whose visibility
                    // the member toggle switches.
                    memberList = new List<GObject>();
                    foreach (var user in members)
                    {
                        // Members without a position (xy 0 or below) get no marker.
                        if (user.xy <= 0)
                            continue;
                        var pos = GameUtils.DecodeLocation(user.xy);
                        UIThumbnailMember member = UIThumbnailMember.CreateInstance();
                        UI.empty.AddChild(member);
                        SetPos(member, user.xy);
                        memberList.Add(member);
                    }
                    // Reveals the markers one after another, 0.1 s each.
                    memberSquence = ShowAni(memberList, 0.1f);
                }
            });
        }

        private void SetPos(GObject obj, int xy)
        {
            // Centres the object on the map position and makes a tap on it close all views and
            // move the camera there.
            SetPosOnly(obj, xy);

            obj.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                UIManager.CloseAll();
                ObjectUtils.WorldSceneLogic().CameraPosition(xy);
            });
        }

        /// <summary>
        /// 显示到指定坐标
        /// </summary>
        private void SetPosOnly(GObject obj, int xy)
        {
            Vector2 pos = GameUtils.DecodeLocation(xy);
            // Centres the object on the mapped point; for example map (500, 250) lands at OFFSET_X
            // + 300 and OFFSET_Y + 150, minus half the object's size.
            obj.x = OFFSET_X + (pos.x / MAP_WIDTH) * THUMBNAIL_WIDTH - obj.width / 2;
            obj.y = OFFSET_Y + (pos.y / MAP_HEIGTH) * THUMBNAIL_HEIGHT - obj.height / 2;
        }

        /// <summary>
        /// 联盟基地
        /// </summary>
        private void MyAlliaceBase()
        {
            // Shown only when a union castle exists with a position above 0.
            if (Data.Inst.UnionCastle != null && Data.Inst.UnionCastle.xy > 0)
            {
                UI.allianceBase.visible = true;
                SetPosOnly(UI.allianceBase, Data.Inst.UnionCastle.xy);
                float scale = 0.6f;
                // Pulses the circle's scale between 0.6 and 1 over 0.5 s, back and forth without
                // end.
                var tween = DOTween.To(() => scale, x => scale = x, 1f, 0.5f)
                            .OnUpdate(() => { UI.allianceBaseCircle.scaleX = UI.allianceBaseCircle.scaleY = scale; })
                            .OnComplete(() => { scale = 0.6f; }).SetLoops(-1, LoopType.Yoyo);
                loopTweenList.Add(tween);
            }
            else
            {
                UI.allianceBase.visible = false;
            }
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("world", "back_thumbnail");
            // Created before MyCity and MyAlliaceBase, which add their tweens to it.
            loopTweenList = new List<Tweener>();
            wordList = new List<GObject>()
            {
                UI.resDesc1, UI.resDesc2, UI.resDesc3, UI.resDesc4, UI.resDesc5, UI.resDesc6
            };

            OFFSET_X = (GRoot.inst.width - THUMBNAIL_WIDTH) * 0.5f;
            OFFSET_Y = (GRoot.inst.height - THUMBNAIL_HEIGHT) * 0.5f;

            WorldSceneLogic worldScene = ObjectUtils.WorldSceneLogic();
            // Own-city, union base and member markers appear only when the world scene shows the
            // player's own kingdom.
            if (worldScene != null && worldScene.kingdom == Data.Inst.City.kingdom)
            {
                UI.unionMemberBtn.visible = true;
                MyCity();
                MyAlliaceBase();
                MyAllianceMember();

                var visible = UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.ShowUnionLocationId, true);
                // The member toggle is shown only for a union member with the privilege; it then
                // starts selected, with its markers visible.
                visible = visible && Data.Inst.User.unionId != 0;

                UI.unionMemberBtn.visible = visible;
                UI.unionMemberBtn.selected = visible;
                UI.empty.visible = visible;
            }
            else
            {
                UI.unionMemberBtn.visible = false;
                UI.myPosition.visible = false;
                UI.allianceBase.visible = false;
            }

            // 圣殿
            GObject[] temple = new GObject[] { UI.deities_64000001, UI.deities_64000002, UI.deities_64000003, UI.deities_64000004, UI.deities_64000005 };
            // Config temples, in reverse order, are paired by index with the five deity objects.
            // Each click handler captures its own t, so it moves the camera to that temple.
            List<Temple> templeList = Config.Inst.TempleHash.Values().ToList();
            templeList.Reverse();
            for (int index = 0; index < templeList.Count; index++)
            {
                Temple t = templeList[index];
                SetPosOnly(temple[index], GameUtils.EncodeLocation(t.X, t.Y));
                temple[index].onClick.Set((EventContext context) =>
                {
                    context.StopPropagation();
                    UIManager.CloseAll();
                    int xy = GameUtils.EncodeLocation(t.X, t.Y);
                    ObjectUtils.WorldSceneLogic().CameraPosition(xy);
                });
            }

            // Each ring is sized to 0.85 of its config outer border length; for example a length
            // of 400 gives a 340 by 340 ring.
            float r = 0.85f;  //1000米内边界到第一层 
            GObject[] region = { UI.resRegion1, UI.resRegion2, UI.resRegion3, UI.resRegion4, UI.resRegion5, UI.resRegion6 };
            List<ResourceDistribution> worldRegionList = Config.Inst.ResourceDistributionList.Array; //外边界依次变大

            for (int i = 0; i < worldRegionList.Count; i++)
            {
                int length = worldRegionList[i].OuterBorderLength; //地图坐标单位
                GObject r1 = region[i];

                r1.SetSize(length * r, length * r);
                // With pivotAsAnchor, the ring's position refers to its pivot rather than its
                // top-left corner.
                r1.pivotAsAnchor = true;
            }

            // Labels are placed after the rings are sized, since their x comes from each ring's
            // actual width.
            InitRegionDesc(wordList, region);
        }

        private void InitRegionDesc(List<GObject> list, GObject[] resRegions)
        {
            float intervalY = 10;
            float intervalX = 5;
            ///相对于父类容器的坐标
            Vector2 point = GRoot.inst.size * 0.5f; //if 父类容器是GRoot
                                                    //第一层最长，最后一层最短，从下往上设置
            GObject pre = null;
            float curR2 = 0;
            // Labels are stacked from the last one upward; curR2 is the height climbed so far, and
            // each label's x lies on its ring's edge at that height.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                GObject curWord = list[i];
                if (i == list.Count - 1)
                {
                    // The last label's bottom sits on the screen's centre line, resRegion6's
                    // radius less 5 to the right of centre.
                    curWord.xy = point + new Vector2(UI.resRegion6.actualWidth * 0.5f - intervalX, -curWord.height);
                }
                else //因为是半圆，所以第一层x取判别式
                {
                    GObject r1 = resRegions[i];
                    float r2 = r1.actualWidth * 0.5f - intervalX;
                    // For example a ring radius r2 of 200 with 120 climbed gives x = centre +
                    // sqrt(200² - 120²) = centre + 160, and the label sits 10 above the previous
                    // one.
                    curWord.SetXY(point.x + Distance(r2, curR2), pre.y - curWord.height - intervalY);
                }
                pre = curWord;
                curR2 += (curWord.height + intervalY);
                curWord.asGroup.EnsureBoundsCorrect();
            }
        }

        private float Distance(float r, float y)
        {
            // Horizontal distance from the centre to a circle of radius r at height y.
            return Mathf.Sqrt(r * r - y * y);
        }

        private Sequence ShowAni(List<GObject> list, float duration = 0.5f)
        {
            Sequence seq = DOTween.Sequence();
            List<float> recordList = new List<float>();
            foreach (var worldSites in list)
            {
                // Each item starts hidden and 8 pixels lower, then rises to its recorded y while
                // fading in.
                worldSites.alpha = 0;
                var pos = worldSites.y;
                recordList.Add(pos);
                worldSites.y += 8;
                // Append chains the items one after another and Join runs each fade alongside its
                // move, so the reveal lasts the item count times duration.
                seq.Append(worldSites.DoTweenMoveY(pos, duration).SetEase(Ease.OutSine));
                seq.Join(worldSites.DoTweenFade(1, duration).SetEase(Ease.OutQuad));
            }
            // On completion, the recorded positions are written back, so the items end exactly
            // where they started.
            seq.Play().SetAutoKill(true).onComplete = new TweenCallback(() =>
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].y = recordList[i];
                }
            });
            return seq;
        }

        protected override void SetData()
        {

        }

        public override BackgroundOption Background()
        {
            // The view draws no background.
            return BackgroundOption.NONE;
        }

        public override void Dispose()
        {
            // Stops the endless marker tweens and then the reveal sequences before the base view
            // is disposed.
            foreach (var item in loopTweenList)
            {
                if (item != null && item.IsPlaying())
                {
                    item.Kill();
                }
            }
            if (wordSequence != null)
            {
                wordSequence.Kill(true);
            }

            if (memberSquence != null)
            {
                memberSquence.Kill(true);
            }
            base.Dispose();
        }
    }
}
