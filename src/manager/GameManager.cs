/*
 * Keeps one persistent object that sets the frame rate and screen sleep at startup and reacts when
 * the app is paused, quit, or loses or regains focus. Losing focus freezes Time.timeScale and
 * pauses the war scene logic. Regaining focus restores time from the war main view's pause state,
 * or sets it to 1 when there is no such view. NotificationService is asked to create notifications
 * when the app goes away and to clear them when it returns.
 */
using data;
using DG.Tweening;
using UnityEngine;

namespace manager
{
    public class GameManager : Manager
    {
        private void Awake()
        {
            Init();
            
            // Set once here. This object survives scene loads, so the cap stays in force for the
            // whole app run.
            Application.targetFrameRate = 30;
            //IOS离开系统一段时间界面不会随着改变问题解决
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Loom is given this persistent object, and DOTween is initialized after
            // DontDestroyOnLoad has run in Init.
            Loom.Initialize(gameObject);
            DOTween.Init(true, true);
        }

        private void Init()
        {
            //由于放到了场景中，所以直接执行
            DontDestroyOnLoad(gameObject);
        }

        private void OnApplicationQuit()
        {
            // Notifications are also created on quit, not only on pause or focus loss.
            NotificationService.Inst.CreateAllNots();
        }

        private void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                NotificationService.Inst.ClearAllNots();
                if (UIManager.Inst != null)
                {
                    UI.main.WarMainView mainView = UIManager.Inst.WarMainView;
                    if (mainView != null)
                    {
                        // A paused war view keeps time frozen after the app returns. Otherwise the
                        // view restores its own time scale and the scene logic resumes.
                        if (mainView.IsPause)
                        {
                            Time.timeScale = 0;
                        }
                        else
                        {
                            mainView.RecoverTimeScale();
                            war.WarSceneLogic sceneLogic = ObjectUtils.WarSceneLogic();
                            if (sceneLogic != null)
                            {
                                sceneLogic.Resume();
                            }
                        }
                        // Returning here skips the fallback below, so timeScale is reset to 1 only
                        // when there is no UI manager or no war main view.
                        return;
                    }
                }
                Time.timeScale = 1;
            }
            else
            {
                NotificationService.Inst.CreateAllNots();
                // Losing focus freezes game time whatever scene is loaded. The scene logic is
                // paused only when one exists.
                Time.timeScale = 0;
                war.WarSceneLogic sceneLogic = ObjectUtils.WarSceneLogic();
                if (sceneLogic != null)
                {
                    sceneLogic.Pause();
                }
            }
        }
        
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                NotificationService.Inst.CreateAllNots();
            }
            else
            {
                NotificationService.Inst.ClearAllNots();
            }
        }
    }
}
