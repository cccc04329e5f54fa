/*
 * Drives the dragon cave scene. Taps on the object named "70000005" fire pooled arrow objects;
 * when an arrow's animation finishes, an attack command is sent. ShowAttackEffect plays the
 * dragon's hit animation and particles, and LastAttack shifts the dragon, effect, background and
 * camera 200 units back along z and advances to the next ground. The movingToNewDragon flag is set
 * by MoveToNewDragon and cleared when LastAttack's camera tween completes; while it is set, taps,
 * hit effects and attack commands are ignored. currentIndex selects which entry of dragonGrounds
 * arrows are placed in front of.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UI.components;
using UI.main;
using UnityEngine;
using config;
using manager;
using nornera.proto;

public class DragonCaveSceneLogic : MonoBehaviour
{
    public GameObject effect;
    GameObjectPool leftArrowPool;
    GameObjectPool rightArrowPool;
    DragonCaveMainView mainView;

    public GameObject dragon;
    public GameObject[] dragonGrounds;
    public GameObject background;
    public GameObject uiPanel;
    Animator dragonAnim;
    int currentIndex;
    bool movingToNewDragon;
    ParticleSystem[] pss;


    void Awake()
    {
        // Both pools are created in Awake, before Start registers the tap callback, so they exist
        // before any tap can start FlyArrow.
        leftArrowPool = new GameObjectPool(5, "Prefabs/Longta_jian_l");
        rightArrowPool = new GameObjectPool(5, "Prefabs/Longta_jian_r");
    }

    // Use this for initialization
    void Start()
    {
        currentIndex = 0;
        movingToNewDragon = false;
        GestureManager.Inst.TapCallback(TapGestureCallback);
        // The loading screen is closed only once the first frame has finished rendering, via
        // WaitForEndOfFrame in _initLater.
        StartCoroutine(_initLater());
        // Particles are collected and stopped at start so they play only when ShowAttackEffect
        // calls Play on them.
        pss = effect.GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in pss)
        {
            ps.Stop();
        }
        mainView = UIManager.Inst.DragonCaveMainView;
        dragonAnim = dragon.GetComponent<Animator>();
        GameTips.EnableTip();
    }

    IEnumerator _initLater()
    {
        yield return new WaitForEndOfFrame();
        UILightScreenLoad.Inst.Close(null);
    }

    void Update()
    {
    }
    void OnDestroy()
    {
        // Both teardown calls share one try, so an exception from DestroyAllUI is only logged and
        // also skips RemoveCallbacks.
        try
        {
            UIManager.Inst.DestroyAllUI();
            GestureManager.Inst.RemoveCallbacks();
        }
        catch (System.Exception e)
        {
            Debug.Log("DestroyAllUI error:" + e.Message);
        }
    }

    public void ShowAttackEffect()
    {
        // Hit feedback is suppressed while the scene is moving to the next dragon.
        if (movingToNewDragon)
        {
            return;
        }
        if (dragonAnim != null)
        {
            dragonAnim.SetTrigger("beAttacked");
        }
        if (effect != null)
        {
            if (!effect.activeSelf)
            {
                effect.SetActive(true);
            }
        }
        if (pss != null)
        {
            foreach (var ps in pss)
            {
                ps.Play();
            }
        }
    }

    public IEnumerator FlyArrow(float x)
    {
        // On a crit both arrows fly, and the left arrow's animation is awaited first. Only the
        // left arrow triggers _afterArrowFly, so a crit still sends one attack command; the right
        // arrow is returned after its own animation ends.
        if (data.Data.Inst.EvilDragonLog.critTimes > 0)
        {
            GameObject leftArrow = leftArrowPool.New;
            _arrowPos(leftArrow);
            GameObject rightArrow = rightArrowPool.New;
            _arrowPos(rightArrow);
            var anim = leftArrow.transform.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                yield return WaitForAnimation(anim);
                _afterArrowFly();
                leftArrowPool.Return(leftArrow);
            }
            anim = rightArrow.transform.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                yield return WaitForAnimation(anim);
                rightArrowPool.Return(rightArrow);
            }
        }
        else
        {
            GameObjectPool pool;
            // x is in screen pixels and Screen.width / 2 is integer division; on a 1080-wide
            // screen a tap at 540 uses the left pool and one at 541 uses the right.
            if (x <= Screen.width / 2)
            {
                pool = leftArrowPool;
            }
            else
            {
                pool = rightArrowPool;
            }
            GameObject arrow = pool.New;
            _arrowPos(arrow);
            var anim = arrow.transform.GetComponentInChildren<Animation>();
            if (anim != null)
            {
                yield return WaitForAnimation(anim);
                _afterArrowFly();
                pool.Return(arrow);
            }
        }


    }

    void _arrowPos(GameObject arrow)
    {
        // Arrows start at x 0, y 0.5, 25 units nearer the camera (lower z) than the current dragon
        // ground.
        arrow.transform.position = new Vector3(0, 0.5f, dragonGrounds[currentIndex].transform.position.z - 25f);
    }

    void _afterArrowFly()
    {
        if (mainView != null)
        {
            if (!movingToNewDragon)
            {
                // useArrow is false on the "free" page and true on "goods"; on any other page it
                // is left unset and the command is still sent.
                var param = new Params();
                if (mainView.StagePage.Equals("free"))
                {
                    param["useArrow"] = false;
                }
                else if (mainView.StagePage.Equals("goods"))
                {
                    param["useArrow"] = true;
                }
                ControllerManager.Inst.SendCommand(CommandType.ATTACK_EVIL_DRAGON, param);

            }

        }
    }

    public void LastAttack()
    {
        if (dragonAnim != null)
        {
            dragonAnim.SetTrigger("idle");
        }
        if (effect != null)
        {
            effect.SetActive(false);
        }
        // The dragon and effect jump instantly, while the background and camera tween the same 200
        // units over 2 seconds.
        dragon.transform.position += new Vector3(0, 0, -200);
        effect.transform.position += new Vector3(0, 0, -200);
        background.transform.DOMoveZ(background.transform.position.z - 200f, 2f);
        Camera.main.transform.DOMoveZ(Camera.main.transform.position.z - 200f, 2f).OnComplete(() =>
        {
            if (mainView != null)
            {
                mainView.ResetBlood();
            }
            // The finished ground is pushed 800 units back, and the index wraps; with 4 grounds,
            // index 3 becomes 0.
            dragonGrounds[currentIndex].transform.position += new Vector3(0, 0, -800);
            currentIndex ++;
            if (currentIndex >= dragonGrounds.Length)
            {
                currentIndex = 0;
            }
            movingToNewDragon = false;
        });
    }


    public void MoveToNewDragon()
    {
        // Only sets the flag; it is cleared solely by the completion callback of LastAttack's
        // camera tween.
        movingToNewDragon = true;
    }

    IEnumerator WaitForAnimation(Animation anim)
    {
        // The do-while yields at least one frame before checking isPlaying.
        do
        {
            yield return null;
        } while (anim.isPlaying);
    }



    void TapGestureCallback(TapGesture gesture)
    {
        // Taps over FairyGUI UI or during a dragon transition are ignored, and only a gesture in
        // the ENDED state acts.
        if (!FairyGUI.Stage.isTouchOnUI && !movingToNewDragon)
        {
            if (gesture.State == GestureState.ENDED)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(gesture.Position.x, gesture.Position.y, 0));
                if (Physics.Raycast(ray, out hit))
                {
                    string name = hit.transform.name;
                    if (name.Equals("70000005"))
                    {
                        if (mainView != null)
                        {
                            mainView.ClearIdleFinger();
                            // On the goods page, if elvenArrow is below the configured per-attack
                            // number, a shortage error is shown and no sound or arrow is played.
                            if (mainView.StagePage.Equals("goods")
                                && data.Data.Inst.UserResource.elvenArrow < Config.Inst.Constants.AttackEvilDragonArrowNumber)
                            {
                                UIManager.Inst.ReportNetError(RetCode.EVILARROW_SHORTAGE);
                                return;
                            }
                        }
                        MusicUtils.PlayDefaultSound();
                        StartCoroutine(FlyArrow(gesture.Position.x));
                    }
                }
            }

        }
    }

}
