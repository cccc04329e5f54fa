/*
 * Sets up a challenge map scene. On Start it works out the player's current stage from the saved
 * challenge log and loads the chapter's map prefab. After the loading screen closes, `_init` fills
 * a window of up to ten map slots, the scene objects "stage1" to "stage10", with a passed-flag,
 * city, hero or soldier model, then turns the camera, animates the current stage and places a
 * pointer over it. Each model adds a BoxCollider to its slot object, so taps raycast onto slots,
 * and `TapOnStage` turns the slot number back into a list index using `startIndex`. `_initStage`
 * must run before `_init`, because `currentStage` and `complete` come from it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using data;
using config;
using manager;
using FairyGUI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UI.main;
using UI.components;

public class ChallengeSceneLogic : MonoBehaviour
{
    /// <summary>
    /// Read by `_init` to choose the delayed rise animation, then cleared at its end, so only the
    /// next scene load sees it.
    /// </summary>
    public static bool fromWarVictory = false;

    private string currentChapter;
    private string currentStage;

    /// <summary>
    /// Set when the saved stage has no next stage; `currentStage` then stays on that last cleared
    /// stage and `_init` skips the current-stage animation and pointer.
    /// </summary>
    private bool complete = false;
    /// <summary>
    /// Index of the current stage in `stageList`, clamped to 0 when the id is not found.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// List index shown in slot 1; slot n maps to list index `startIndex + n - 1`.
    /// </summary>
    private int startIndex;
    private List<ChallengeStage> stageList;

    /// <summary>
    /// Scale for heroes missing from `scaleDict` and for every soldier model.
    /// </summary>
    private const float defaultScale = 30f;
    /// <summary>
    /// Collider box added to each filled slot object so that `Physics.Raycast` in
    /// `TapGestureCallback` can hit it.
    /// </summary>
    private readonly Vector3 colliderCenter = new Vector3 (0, 18f, 0);
    private readonly Vector3 colliderSize = new Vector3 (4f, 30, 4f);
    /// <summary>
    /// Pointer offset used for a hero whose prefab name has no entry in `pointerOffsetDict`.
    /// </summary>
    private readonly Vector3 defaultPointerOffset = new Vector3 (-0.5f, 23f, 0f);
    /// <summary>
    /// Target camera angles, updated by `CameraRotate` before its tween runs, so a pointer placed
    /// mid-tween already faces the final yaw.
    /// </summary>
    private Vector3 cameraFinalAngles;
    /// <summary>
    /// Camera yaw per slot: slot n uses `rotates[n - 1]`, one entry for each of the ten slots.
    /// </summary>
    private readonly float[] rotates = new float[] { 143f, 144f, 147f, 150f, 150f, 150f, 153f, 156f, 162f, 159f };

    /// <summary>
    /// Keyed by the prefab name from `PrefabConf`, not by hero id.
    /// </summary>
    private Dictionary<string, float> scaleDict;

    /// <summary>
    /// Also keyed by prefab name; `_placePointer` shifts these offsets a further 2 units left.
    /// </summary>
    private Dictionary<string, Vector3> pointerOffsetDict;

    void Awake()
    {
        scaleDict = new Dictionary<string, float>
        {
            { "Agronomist", defaultScale },
            { "Nobleman", 33f },
            { "ElfProfessor", 33.0f },
            { "Engineer", 32.3f },
            { "Scholar", 34.5f },
            { "Druid", 28.5f },
            { "SealMan", 25.0f },
            { "ShrewdButler", 34.5f },
            { "Architect", 31.1f },
            { "Rifleman", 33.8f },
            { "ElfInstructor", 33.8f },
            { "Healer", 33.8f },
            { "TreasureHunter", 33.8f },
            { "Ranger", 32.3f },
            { "Archmage", 36.0f },
            { "Bomberman", 27.8f },
            { "Berserker", 32.3f },
            { "KingArthur", 31.5f }
        };

        pointerOffsetDict = new Dictionary<string, Vector3>
        {
            { "Agronomist", new Vector3(2.2f, 16.5f, 0) },
            { "Nobleman", new Vector3(2.0f, 18.5f, 0) },
            { "Berserker", new Vector3(2.5f, 18.5f, 0) },
            { "Druid", new Vector3(2.2f, 20.3f, 0) },
            { "ShrewdButler", new Vector3(1.4f, 20f, 0) },
            { "Engineer", new Vector3(1.5f, 18.3f, 0) },
            { "Shaman", new Vector3(1.5f, 20f, 0) },
            { "Scholar", new Vector3(1.2f, 16.8f, 0) },
            { "Rifleman", new Vector3(1.2f, 18.5f, 0) },
            { "ElfProfessor", new Vector3(1.2f, 20f, 0) },
            { "FirefoxWarrior", new Vector3(0.8f, 17f, 0) },
            { "SealMan", new Vector3(0.8f, 22.3f, 0) },
            { "MiningExpert", new Vector3(1.5f, 16.5f, 0) },
            { "Architect", new Vector3(2f, 17.8f, 0) },
            { "Pharmacist", new Vector3(1.5f, 16f, 0) },
            { "ElfInstructor", new Vector3(1.5f, 20f, 0) },
            { "Healer", new Vector3(0.8f, 18.5f, 0) },
            { "AmberMage", new Vector3(1.5f, 19f, 0) },
            { "TreasureHunter", new Vector3(1.5f, 19.5f, 0) },
            { "Ranger", new Vector3(0.8f, 18.7f, 0) },
            { "PrairieKnight", new Vector3(1f, 20f, 0) },
            { "Archmage", new Vector3(1.2f, 21f, 0) },
            { "Bomberman", new Vector3(1.5f, 20f, 0) },
            { "LichKing", new Vector3(0.8f, 18.3f, 0) },
            { "KingArthur", new Vector3(1.9f, 19.7f, 0) },
        };
    }

    // Use this for initialization
    void Start ()
    {
        // Captured before any rotation, so `_placePointer` still has angles when `CameraRotate`
        // returns early because the camera is already at the target yaw.
        cameraFinalAngles = Camera.main.transform.eulerAngles;
        GestureManager.Inst.TapCallback ((TapGesture gesture) => {
            TapGestureCallback (gesture);
        });

        // Must come before the lookup below, which reads `currentStage`.
        _initStage ();

        var stageConf = Config.Inst.ChallengeStageHash[currentStage];
        currentChapter = stageConf.Chapter;
        Instantiate (Resources.Load<GameObject> ("Prefabs/Challenges/" + Config.Inst.ChallengeChapterHash [currentChapter].Map));

        // Waits one frame, closes the loading screen, and only then builds the stages in the close
        // callback.
        StartCoroutine (_initLater ());
        GameTips.EnableTip ();
    }

    IEnumerator _initLater(){
        yield return new WaitForEndOfFrame ();
        UILightScreenLoad.Inst.Close (() => {
            _init ();
        });
    }

    void _init ()
    {
        // If the chapter has no stage list, no slot is filled.
        if (Config.Inst.challengeChapterDict.TryGetValue (currentChapter, out stageList)) {
            // `FindIndex` returns -1 for an unknown id; `Max` turns that into 0.
            currentIndex = Mathf.Max (0, stageList.FindIndex ((ChallengeStage stage) => {
                return stage.Id == currentStage;
            }));
            // Chooses a ten-stage window. For example, with `currentIndex` 23 and 25 stages, 23 /
            // 10 * 10 = 20, and 25 - 20 = 5 < 10, so `startIndex` becomes 15 and the window shows
            // stages 16 to 25.
            startIndex = currentIndex / 10 * 10;
            if (stageList.Count - startIndex < 10) {
                startIndex = stageList.Count - 10;
            }

            // `position` is 1-based within the whole list; `position - startIndex` below gives the
            // slot number 1 to 10.
            for (int position = 1 + startIndex; position <= stageList.Count && position <= 10 + startIndex; ++position) {
                var s = stageList [position - 1];
                var id = s.Id;
                var conf = Config.Inst.ChallengeStageTroopsHashList [id];
                int wallLevel = 0;
                string hid = null;
                string sid = null;
                var array = conf.Array;
                // Scans troop entries from last to first. A wall entry or a hero entry ends the
                // scan. A soldier entry keeps the highest-star soldier seen so far and stops the
                // scan only at star 5. Because `sid` carries across entries, a hero found in an
                // earlier entry can leave both `hid` and `sid` set; the creation order below then
                // favours the hero.
                for (int index = array.Count - 1; index >= 0; --index) {
                    var css = array [index];
                    if (css.WallLevel > 0) {
                        wallLevel = css.WallLevel;
                        break;
                    } else if (!string.IsNullOrEmpty (css.Hero)) {
                        hid = css.Hero;
                        break;
                    } else {
                        var soldierids = css.SoldierIds.Split (',');
                        foreach (var soldierid in soldierids) {
                            // Strict `>` keeps the first soldier found when stars tie.
                            if (sid == null || Config.Inst.SoldierHash [soldierid].Star > Config.Inst.SoldierHash [sid].Star) {
                                sid = soldierid;
                                if (Config.Inst.SoldierHash [sid].Star == 5) {
                                    break;
                                }
                            }
                        }
                        if (sid != null && Config.Inst.SoldierHash [sid].Star == 5) {
                            break;
                        }
                    }
                }

                GameObject stageObject = null;
                var positionIndex = position - startIndex;
                // Stage ids are compared as integers; for example, a saved stage 1005 marks ids up
                // to 1005 as passed. `int.Parse` throws on a non-numeric id.
                if (!string.IsNullOrEmpty (Data.Inst.UserChallengeLog.stage) && int.Parse (Data.Inst.UserChallengeLog.stage) >= int.Parse (id)) {
                    stageObject = _createPassedStage (positionIndex);
                } else if (wallLevel > 0) {
                    stageObject = _createCity (positionIndex);
                } else if (!string.IsNullOrEmpty (hid)) {
                    stageObject = _createHero (hid, positionIndex);
                } else if (!string.IsNullOrEmpty (sid)) {
                    stageObject = _createSoldier (sid, positionIndex);
                }

                // Handles only the current stage; the `break` at its end stops the loop, so slots
                // after the current stage get no model.
                if (!complete && id == currentStage && stageObject != null) {
                    var stagePos = stageObject.transform.position;
                    // The first stage of the chapter is hidden, the camera turns, and after 1 s
                    // the model rises 12 units over 0.5 s with an effect; the pointer appears once
                    // the rise ends.
                    if (currentIndex == 0) {
                        stageObject.SetActive (false);
                        // Guards the array read; slots above 10 skip the rotation.
                        if (positionIndex <= rotates.Length){
                            CameraRotate (rotates [positionIndex - 1]);
                        }
                        // The rise needs the `stagePos` captured before the model is moved down 12
                        // units.
                        var sequence = DOTween.Sequence ();
                        sequence.SetDelay (1f);
                        sequence.AppendCallback (() => {
                            stageObject.SetActive (true);
                            stageObject.transform.position = stagePos - new Vector3 (0f, 12f, 0f);
                            stageObject.transform.DOMoveY (stagePos.y, 0.5f).OnComplete (() => {
                                _placePointer (wallLevel, hid, sid, stagePos);
                            });
                            var effect = Instantiate (Resources.Load<GameObject> ("Effects/tuitu_texiao"));
                            effect.transform.position = stagePos;
                            effect.transform.localScale = new Vector3(2f, 2f, 2f);
                        });

                    } else {
                        // After a victory, the new stage rises in the same way.
                        if (fromWarVictory){
                            stageObject.SetActive (false);
                            var sequence = DOTween.Sequence ();
                            sequence.SetDelay (0.1f);
                            sequence.AppendCallback (() => {
                                stageObject.SetActive (true);
                                stageObject.transform.position = stagePos - new Vector3 (0f, 12f, 0f);
                                stageObject.transform.DOMoveY (stagePos.y, 0.5f);
                                var effect = Instantiate (Resources.Load<GameObject> ("Effects/tuitu_texiao"));
                                effect.transform.position = stagePos;
                                effect.transform.localScale = new Vector3(2f, 2f, 2f);
                            });
                            sequence.SetDelay (1f);

                            // For slot 2 and up, the camera first snaps to the previous slot's
                            // yaw, so the callback visibly turns it from the beaten stage to the
                            // new one. Slot 1 has no previous yaw and rotates straight to
                            // `rotates[0]`.
                            if (positionIndex - 2 >= 0) {
                                var angle = Camera.main.transform.eulerAngles;
                                angle.y = rotates [positionIndex - 2];
                                Camera.main.transform.eulerAngles = angle;
                                sequence.AppendCallback (() => {
                                    CameraRotate (rotates [positionIndex - 1]);
                                    _placePointer(wallLevel, hid, sid, stagePos);
                                });
                            } else {
                                CameraRotate (rotates [positionIndex - 1]);
                            }
                        }else {
                            // A normal visit turns the camera and places the pointer at once, with
                            // no rise animation.
                            if (positionIndex <= rotates.Length){
                                CameraRotate (rotates [positionIndex - 1]);
                            }
                            _placePointer (wallLevel, hid, sid, stagePos);
                        }

                   }
                    break;
                }
            }
        }
        // Cleared whether or not a stage was animated.
        fromWarVictory = false;
    }

    /// <summary>
    /// Instantiates the pointer above a stage. Its offset depends on what stands there: a fixed
    /// height for a city, the per-prefab table (or the default) for a hero, and for a soldier a
    /// higher spot when the type is "cavalry".
    /// </summary>
    void _placePointer (int wallLevel, string hid, string sid, Vector3 stagePos)
    {
        var pointer = Instantiate (Resources.Load<GameObject> ("Prefabs/Challenges/zhandouzhong"));
        pointer.transform.localScale = Vector3.one;
        if (wallLevel > 0) {
            pointer.transform.position = stagePos + new Vector3 (-0.5f, 12.7f, 0f);
        } else if (!string.IsNullOrEmpty (hid)) {
            Vector3 offset;
            // Looked up by prefab name, like `scaleDict` in `_createHero`.
            if (pointerOffsetDict.TryGetValue (PrefabConf.Inst [hid], out offset)) {
                pointer.transform.position = stagePos + offset + new Vector3 (-2f, 0, 0);
            } else {
                pointer.transform.position = stagePos + defaultPointerOffset;
            }
        } else if (!string.IsNullOrEmpty (sid)) {
            var soldierConf = Config.Inst.SoldierHash [sid];
            if (soldierConf.Type.Equals ("cavalry")) {
                pointer.transform.position = stagePos + new Vector3 (-0.5f, 23f, 0);
            } else {
                pointer.transform.position = stagePos + new Vector3 (0f, 15.7f, 0);
            }
        }
        // Uses the camera's final yaw with pitch zeroed, so the pointer stays upright and turned
        // toward where the camera ends up.
        var eulerAngles = cameraFinalAngles;
        eulerAngles.x = 0;
        pointer.transform.eulerAngles = eulerAngles;
    }

    /// <summary>
    /// Tweens only the camera yaw. The duration is one second per 10 degrees; for example, 143 to
    /// 150 takes 0.7 s. When the angle already matches, nothing is sent.
    /// </summary>
    private void CameraRotate (float y)
    {
        var angle = Camera.main.transform.eulerAngles;
        // The early exit also leaves `cameraFinalAngles` unchanged.
        if (System.Math.Abs(angle.y - y) > float.Epsilon) {
            var duration = Mathf.Abs (angle.y - y) / 10;
            angle.y = y;
            cameraFinalAngles = angle;
            Camera.main.transform.DORotate(angle, duration).OnComplete(() => {
                // Once the turn finishes, asks for a forced-guide check for the active scene.
                GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_FORCE_GUIDE, new Params {
                    { "sceneName", SceneManager.GetActiveScene().name }
                });
            });
        }
    }

    /// <summary>
    /// Loads the hero model from "Prefabs/Heros/{name}/{name}", where name is the prefab name. The
    /// collider goes on the slot object, not the model, so a raycast returns the slot whose name
    /// `TapOnStage` parses.
    /// </summary>
    GameObject _createHero (string hid, int index)
    {
        var hero = Instantiate (Resources.Load<GameObject> (GameUtils.FormatStr ("Prefabs/Heros/{0}/{0}", PrefabConf.Inst [hid])));
        GameUtils.ChangeShader (hero, false);
        hero.transform.localEulerAngles = new Vector3 (0f, -30f, 0f);
        var stageObject = GameObject.Find ("stage" + index);
        hero.transform.position = stageObject.transform.position;
        var col = stageObject.AddComponent<BoxCollider> ();
        float scale;
        // A per-prefab scale when one is listed, otherwise `defaultScale`.
        if (scaleDict.TryGetValue(PrefabConf.Inst[hid], out scale)){
            hero.transform.localScale = scale * Vector3.one;
        }else {
            hero.transform.localScale = defaultScale * Vector3.one;
        }
        col.center = colliderCenter;
        col.size = colliderSize;
        return hero;
    }

    /// <summary>
    /// Loads the soldier model from "Prefabs/Soldiers/Soldiers_H/{name}/{name}_H"; unlike heroes,
    /// soldiers are always drawn at `defaultScale`.
    /// </summary>
    GameObject _createSoldier (string sid, int index)
    {
        var soldier = Instantiate (Resources.Load<GameObject> (GameUtils.FormatStr ("Prefabs/Soldiers/Soldiers_H/{0}/{0}_H", PrefabConf.Inst [sid])));
        GameUtils.ChangeShader (soldier, false);
        soldier.transform.localEulerAngles = new Vector3 (0f, -30f, 0f);
        var stageObject = GameObject.Find ("stage" + index);
        soldier.transform.position = stageObject.transform.position;
        var col = stageObject.AddComponent<BoxCollider> ();
        soldier.transform.localScale = defaultScale * Vector3.one;
        col.center = colliderCenter;
        col.size = colliderSize;
        return soldier;
    }

    /// <summary>
    /// The city keeps its prefab scale and sits slightly offset from the slot.
    /// </summary>
    GameObject _createCity (int index)
    {
        var city = Instantiate (Resources.Load ("Prefabs/Challenges/ChallengeCity")) as GameObject;
        city.transform.localEulerAngles = new Vector3 (0f, -30f, 0f);
        var stageObject = GameObject.Find ("stage" + index);
        city.transform.position = stageObject.transform.position + new Vector3 (-0.6f, 1.3f, 0f);
        var col = stageObject.AddComponent<BoxCollider> ();
        col.center = colliderCenter;
        col.size = colliderSize;
        return city;
    }

    /// <summary>
    /// Passed stages show a flag prefab shifted 1 unit left on x and scaled to 4.5.
    /// </summary>
    GameObject _createPassedStage (int index)
    {
        var s = Instantiate (Resources.Load ("Prefabs/Challenges/zhanqi_Challenges")) as GameObject;
        s.transform.localEulerAngles = new Vector3 (0f, -30f, 0f);
        var stageObject = GameObject.Find ("stage" + index);
        var pos = stageObject.transform.position;
        pos.x--;
        s.transform.position = pos;
        var col = stageObject.AddComponent<BoxCollider> ();
        s.transform.localScale = 4.5f * Vector3.one;
        col.center = colliderCenter;
        col.size = colliderSize;
        return s;
    }

    /// <summary>
    /// With no saved stage, play starts at the configured initial stage. Otherwise the current
    /// stage is the saved stage's `NextStage`; when that is empty every stage is cleared, so
    /// `complete` is set and the saved stage is kept.
    /// </summary>
    void _initStage ()
    {
        var stage = Data.Inst.UserChallengeLog.stage;
        if (string.IsNullOrEmpty (stage)) {
            currentStage = Config.Inst.Constants.ChallengeInitialStageId;
        } else {
            var conf = Config.Inst.ChallengeStageHash [stage];
            var nextStage = conf.NextStage;
            if (!string.IsNullOrEmpty (nextStage)) {
                currentStage = nextStage;
            } else {
                complete = true;
                currentStage = stage;
            }
        }
    }

    void TapGestureCallback (TapGesture gesture)
    {
        // Only finished taps that are not on FairyGUI UI are raycast into the scene.
        if (gesture.State == GestureState.ENDED && !Stage.isTouchOnUI) {
            RaycastHit hit;
            var ray = Camera.main.ScreenPointToRay (new Vector3 (gesture.Position.x, gesture.Position.y, 0));
            if (Physics.Raycast (ray, out hit)) {
                TapOnStage (hit.transform);
            }
        }
    }

    /// <summary>
    /// Maps a tapped slot to its stage. For example, "stage7" gives i = 7 and `stageIndex =
    /// startIndex + 6`. Objects whose names do not parse as a number after removing "stage" are
    /// ignored.
    /// </summary>
    public void TapOnStage (Transform t)
    {
        var name = t.name;
        var index = name.Replace ("stage", string.Empty);
        var i = 0;
        if (int.TryParse (index, out i)) {
            MusicUtils.PlayDefaultSound ();
            var stageIndex = startIndex + i - 1;
            var conf = stageList [stageIndex];
            // Only the current stage can be attacked. It counts as passed only when `complete` is
            // set; other stages count as passed when they come before it.
            var param = new Params {
            { "stageId", conf.Id },
            { "canAttack", stageIndex == currentIndex },
            { "isPassed", stageIndex == currentIndex ? complete : stageIndex < currentIndex },
            { "selectIndex", stageIndex },
            { "stageCount", stageList.Count}
        };
            UIManager.Inst.OpenFull<ChallengeStageView> (param);
        }
    }

    void OnDestroy ()
    {
        // Exceptions while destroying the UI are only logged, so scene teardown goes on.
        try {
            UIManager.Inst.DestroyAllUI ();
        } catch (System.Exception e) {
            Debug.Log ("DestroyAllUI error:" + e.Message);
        }
    }
}
