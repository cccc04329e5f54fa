/*
 * Central UI controller for the game: it sets up FairyGUI fonts, strings, packages and binders,
 * then runs every full-screen view and window through one stack whose top decides visibility,
 * background, camera culling and where the modal click layer sits. Opening and closing are
 * deferred to the end of a frame by coroutines, and every close path goes through a view's
 * "closeButton" handler so the stack, animations and background reset stay in step. Beside the
 * stack it keeps world-anchored views, per-target popups, one-shot confirm and alert dialogs, red
 * dots and badges, a delayed loading mask for pending requests, and a 35-second heartbeat. A
 * missed heartbeat or a lost connection leads to a maintenance check and a reconnect or quit
 * dialog.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UI;
using UI.components;
using UI.main;
using UI.building;
using UI.military;
using UI.technology;
using UI.hero;
using UI.summon;
using UI.castle;
using UI.blacksmith;
using UI.hospital;
using UI.warehouse;
using UI.market;
using UI.wall;
using UI.prison;
using UI.bag;
using UI.dragoncave;
using UI.altar;
using UI.union;
using UI.watchtower;
using UI.embassy;
using UI.mass;
using UI.nobility;
using UI.quest;
using UI.mail;
using UI.chat;
using UI.vip;
using SPacket = nornera.proto.HeartbeatResp;
using CPacket = nornera.proto.HeartbeatReq;
using nornera.proto;
using UI.world;
using bundleload;
using config;

namespace manager
{
	/// <summary>
	/// Acts as a component with Awake and Update. Inst fetches it from GameSystem, so other code
	/// reaches it through that singleton rather than holding a reference.
	/// </summary>
	public class UIManager : Manager
	{
		public enum ConfirmType
		{
			YesNo,
			Yes
		}

		/// <summary>
		/// Width thresholds used by _similarSize to put panels into small, medium and large buckets
		/// when deciding whether to replay a show animation.
		/// </summary>
		private const float LARGE_UI_W = 1000f;
		private const float SMALL_UI_W = 500f;

		/// <summary>
		/// Set once in InitUI for screens at least twice as wide as they are tall, and read by
		/// NotchUI.
		/// </summary>
		private bool isNotch;
		/// <summary>
		/// Top of this stack is the active view. Many methods rely on this: AdjustVisible,
		/// AdjustModal, GetCurrentView, the modal click handler and the close-button closures.
		/// </summary>
		private Stack<IView> openedViewStack;
		/// <summary>
		/// Holds views detached by _cacheAllUI until _restoreAllUI puts them back.
		/// </summary>
		private Stack<IView> cachedViewStack;
		private List<IViewWorld> viewWorlds;
		private Dictionary<int, UIMessagePopup> popups;
		private Dictionary<int, UIMessagePopupV> popupvs;
		private Dictionary<int, UIMessagePopupH> popuphs;
		protected Dictionary<int, UIRedDot> redDots;
		protected Dictionary<int, UIRedDot> badges;
		/// <summary>
		/// Names of packages loaded on demand, most recently used first. SetBackgroundNormal
		/// unloads from the tail when the list grows too long.
		/// </summary>
		private LinkedList<string> addedPackages;
		private HashSet<string> defautlAddedPackages;
		/// <summary>
		/// Accumulates frame time so Update can call TimeProgress about once per second.
		/// </summary>
		private float timePass;
        private float heartBeatTimePass;
        /// <summary>
        /// Counts heartbeats sent without a successful reply. HeartBeat treats a value of 1 at the
        /// next tick as a lost link.
        /// </summary>
        private int heartBeatFail;

        /// <summary>
        /// Camera culling mask saved while BackgroundOption.NONE has blanked the main camera, so it
        /// can be restored later.
        /// </summary>
        private int normalCulling;
		/// <summary>
		/// True between CloseCurrent or CloseOpenedViews and the end-of-frame close. During that
		/// time GetCurrentView searches the whole stack instead of only the top.
		/// </summary>
		private bool uiClosing;

		bool isQuitConfirm;

		/// <summary>
		/// Equal to -1 when no request is pending. Otherwise it counts seconds since StartRequest
		/// so Update can show the loading mask after 0.3 s.
		/// </summary>
		private float _startRequestTime = -1f;


		public static UIManager Inst
		{
			get
			{
				return GameSystem.Inst.GetManager<UIManager>();
			}
		}

		private void InitUI()
		{
			// Aspect test for tall phones: 2340x1080 gives 2340 >= 2160, so notch is true;
			// 1920x1080 gives 1920 < 2160, so it is false.
			if (Screen.width >= Screen.height * 2)
			{
				isNotch = true;
			}
			UIConfig.defaultFont = "Arial";
			FontManager.GetFont("Arial").customBold = true;
			FontManager.RegisterFont(FontManager.GetFont("Font/acmeregular"), "Acme");
			FontManager.GetFont("Font/acmeregular").customBold = true;
			LocaleManager localeMgr = GameSystem.Inst.GetManager<LocaleManager>();
			string lang = localeMgr.Language;
			// Loads the UI string table for the current language, for example "i18n/ui_en". If the
			// asset is missing, the packages keep their built-in strings.
			TextAsset txt = Resources.Load<TextAsset>("i18n/ui_" + lang);
			if (txt != null)
			{
				string str = txt.text;
				FairyGUI.Utils.XML xml = new FairyGUI.Utils.XML(str);
				UIPackage.SetStringsSource(xml);
			}

			// The modal layer sits just below the top view (see AdjustModal), so this handler
			// receives taps that land outside that view.
			GRoot.inst.modalLayer.onClick.Set((context) =>
			{
				if (openedViewStack.Count <= 0)
				{
					return;
				}

				IView currentView = GetCurrentView<IView>();
				string currentName = currentView.ToString();
				BackgroundOption backgroundOption = currentView.Background();
				bool touchOnDiamond = false;
				// Under DIAMOND or BUILD backgrounds the main HUD diamond label shows through. The
				// tap is tested against that label's rectangle in the HUD's local coordinates, and
				// a hit is forwarded to the label instead of closing the view.
				if (backgroundOption == BackgroundOption.DIAMOND || backgroundOption == BackgroundOption.BUILD)
				{
					MainView mainView = this.MainView;
					if (mainView != null)
					{
						Vector2 pos = mainView.UI.GlobalToLocal(context.inputEvent.position);
						if (pos.x >= mainView.UI.diamondLabel.x &&
							pos.x <= mainView.UI.diamondLabel.x + mainView.UI.diamondLabel.actualWidth &&
							pos.y >= mainView.UI.diamondLabel.y &&
							pos.y <= mainView.UI.diamondLabel.y + mainView.UI.diamondLabel.actualHeight)
						{
							touchOnDiamond = true;
						}
					}
					WorldMainView worldMainView = this.WorldMainView;
					if (worldMainView != null)
					{
						Vector2 pos = worldMainView.UI.GlobalToLocal(context.inputEvent.position);
						if (pos.x >= worldMainView.UI.diamondLabel.x &&
							pos.x <= worldMainView.UI.diamondLabel.x + worldMainView.UI.diamondLabel.actualWidth &&
							pos.y >= worldMainView.UI.diamondLabel.y &&
							pos.y <= worldMainView.UI.diamondLabel.y + worldMainView.UI.diamondLabel.actualHeight)
						{
							touchOnDiamond = true;
						}
					}
				}
				// A diamond hit fires the label's click on every main view that exists. Any other
				// tap closes the current view only if it allows touch closing.
				if (touchOnDiamond)
				{
					MainView mainView = this.MainView;
					if (mainView != null)
					{
						mainView.UI.diamondLabel.onClick.Call();
					}
					WorldMainView worldMainView = this.WorldMainView;
					if (worldMainView != null)
					{
						worldMainView.UI.diamondLabel.onClick.Call();
					}
				}
				else if (currentView.IsTouchClosable())
				{
					CloseCurrent();
				}
			}); 

			// CANCONNECT is also sent by HeartBeat after a missed reply, so both paths reach
			// ReconnectConfirm.
			GameNotification.Inst.AddObserver(NotificationType.CANCONNECT, ReconnectConfirm);

			// Default packages must be loaded before the next line, because GetItemURL resolves
			// the error icon from the "common" package.
			AddDefaultPackages();
			UIConfig.loaderErrorSign = UIPackage.GetItemURL("common", "icon_errorSign");
			UIObjectFactory.SetLoaderExtension(typeof(UI.GameIconLoader));
			// Binders register the generated component classes with FairyGUI. They must run before
			// any view or dialog is created, or CreateInstance/CreateObject would not yield the
			// typed classes this manager casts to.
			CustomBinder.BindAll();
			IconBinder.BindAll();
			mainBinder.BindAll();
			buildingBinder.BindAll();
			militaryBinder.BindAll();
			castleBinder.BindAll();
			technologyBinder.BindAll();
			summonBinder.BindAll();
			heroBinder.BindAll();
			blacksmithBinder.BindAll();
			hospitalBinder.BindAll();
			componentsBinder.BindAll();
			warehouseBinder.BindAll();
			marketBinder.BindAll();
			wallBinder.BindAll();
			prisonBinder.BindAll();
			bagBinder.BindAll();
			dragoncaveBinder.BindAll();
			altarBinder.BindAll();
			unionBinder.BindAll();
			watchtowerBinder.BindAll();
			UI.role.roleBinder.BindAll();
			embassyBinder.BindAll();
			massBinder.BindAll();
			nobilityBinder.BindAll();
			questBinder.BindAll();
			worldBinder.BindAll();
			mailBinder.BindAll();
			UI.chat.chatBinder.BindAll();
			UI.guide.guideBinder.BindAll();
			UI.activity.activityBinder.BindAll();
			UI.vip.vipBinder.BindAll();
			UI.@set.setBinder.BindAll();
			UI.shop.shopBinder.BindAll();
		}

	    #region 世界视图数据
	    public GComponent WorldParent { get; set; }
	    #endregion


    private void Awake()
	    {
		    // Packages that stay loaded for the whole session. AddPackage skips them and the LRU
		    // trim in SetBackgroundNormal subtracts their count from its budget.
		    defautlAddedPackages = new HashSet<string>
		    {
			    "UI/common",
			    "UI/components",
			    "UI/hashicons",
			    "UI/main",
			    "UI/building",
			    "UI/guide",
                "UI/hero",
                "UI/bag",
                "UI/quest",
                "UI/mail",
                "UI/role",
                "UI/building",
                "UI/military"
            };

		// Init reads defautlAddedPackages through InitUI/AddDefaultPackages, so the set must be
		// built first.
		Init();
	    }

		private void Init()
		{
			openedViewStack = new Stack<IView>();
			cachedViewStack = new Stack<IView>();
			viewWorlds = new List<IViewWorld>();
			addedPackages = new LinkedList<string>();
			popups = new Dictionary<int, UIMessagePopup>();
			popupvs = new Dictionary<int, UIMessagePopupV>();
			popuphs = new Dictionary<int, UIMessagePopupH>();
			redDots = new Dictionary<int, UIRedDot>();
			badges = new Dictionary<int, UIRedDot>();

			// The key is prefixed with the stored passport, so each account keeps its own setting.
			// Mute 0 gives sound volume 1, and any other value gives 0.
			int mute = PlayerPrefs.GetInt(_formatLocalKey("MusicEffectMute"));
			GRoot.inst.soundVolume = mute == 0 ? 1 : 0;

			AudioClip buttonSound = Resources.Load<AudioClip>("Sound/button/default");
			if (buttonSound != null)
			{
				UIConfig.buttonSound = new NAudioClip(buttonSound);
			}

			InitUI();
		}

		public void AddDefaultPackages()
		{
			foreach (string str in defautlAddedPackages)
			{
				UIPackage.AddPackage(str);
			}
		}

		public void NotchUI(GComponent ui)
		{
			if (isNotch)
			{
				// Only components that define a "notch" controller are switched. Others are left
				// unchanged.
				Controller notchCtrl = ui.GetController("notch");
				if (notchCtrl != null)
				{
					notchCtrl.selectedPage = "true";
				}
			}
		}

		private string _formatLocalKey(string key)
		{
			// Builds per-account PlayerPrefs keys: passport 42 and key "MusicEffectMute" give
			// "42_MusicEffectMute".
			return PlayerPrefs.GetInt("passport") + "_" + key;
		}

		public void CacheAllUI()
		{
			StartCoroutine(_cacheAllUI());
		}

		private IEnumerator _cacheAllUI()
		{
			yield return new WaitForEndOfFrame();
			// Pops from the top, so the cached stack ends up reversed. With A at the bottom and B
			// on top, cached holds A on top. Views are only detached from the display tree, not
			// disposed.
			while (openedViewStack.Count > 0)
			{
				IView view = openedViewStack.Pop();
				view.GetUI().RemoveFromParent();
				cachedViewStack.Push(view);
			}
		}

		public void RestoreAllUI()
		{
			StartCoroutine(_restoreAllUI());
		}

		private IEnumerator _restoreAllUI()
		{
			yield return new WaitForEndOfFrame();
			// Popping the reversed cache re-pushes views bottom-first, rebuilding the original
			// order (A then B, B on top). Each view's package is re-added from its namespace in
			// case it was unloaded while cached.
			while (cachedViewStack.Count > 0)
			{
				IView view = cachedViewStack.Pop();
				AddPackage(view.GetUI().GetType().Namespace);
				GRoot.inst.AddChild(view.GetUI());
				openedViewStack.Push(view);
				if (view.IsWindow)
				{
					view.GetUI().Center();
				}
				else
				{
					view.GetUI().MakeFullScreen();
				}
			}
			if (openedViewStack.Count > 0)
			{
				_blurCamera(true);
				AdjustVisible();
			}
		}

		private void _blurCamera(bool blur)
		{
		}

		public void DestroyAllUI()
		{
			// Iterates a snapshot and then clears the stack. Unlike CloseAll, it neither removes
			// views from GRoot nor calls SetBackgroundNormal; it only hides the modal layer.
			foreach (IView view in openedViewStack.ToArray())
			{
				view.OnClose();
				DOTween.Kill(view.GetUI());
				view.Dispose();
			}
			openedViewStack.Clear();
			foreach (IViewWorld worldView in viewWorlds.ToArray())
			{
				DOTween.Kill(worldView.GetUI());
				worldView.Dispose();
			}
			viewWorlds.Clear();
			foreach (UIMessagePopup popup in popups.Values)
			{
				DOTween.Kill(popup);
				popup.Dispose();
			}
			popups.Clear();
			foreach (UIMessagePopupV popup in popupvs.Values)
			{
				DOTween.Kill(popup);
				popup.Dispose();
			}
			popupvs.Clear();
			foreach (UIMessagePopupH popup in popuphs.Values)
			{
				DOTween.Kill(popup);
				popup.Dispose();
			}
			popuphs.Clear();
			GRoot.inst.modalLayer.visible = false;
		}

		/// <summary>
		/// Creates a world-anchored view and keeps viewWorlds sorted by UI y so that items lower on
		/// screen draw over higher ones.
		/// </summary>
		public T CreateWorldUI<T>(Vector3 worldPosition, Params _params = null) where T : IViewWorld, new()
		{
			T world = new T();
			world.Init(worldPosition, _params);
			viewWorlds.Add(world);
			viewWorlds.Sort((IViewWorld v1, IViewWorld v2) =>
			{
				// The float difference is truncated, so UIs whose y differs by less than 1 compare
				// equal. For example, 10.8 - 10.2 gives 0.
				return (int)(v1.GetUI().y - v2.GetUI().y);
			});
            if (WorldParent != null)
            {
                // Re-adding every child in sorted order moves each to the end of WorldParent, so
                // the child order matches the list. With no WorldParent the view is tracked but
                // not shown.
                foreach (IViewWorld viewWorld in viewWorlds)
                {
                    WorldParent.AddChild(viewWorld.GetUI());
                }
            }
			return world;
		}

		public void ResetWorldUIPosition()
		{
			if (viewWorlds != null)
			{
				foreach (IViewWorld viewWorld in viewWorlds)
				{
					viewWorld.ResetPosition();
				}
			}
		}

		/// <summary>
		/// Init and InitData run immediately and the view is returned at once. It is pushed onto
		/// the stack only at the end of the frame, so GetCurrentView does not see it until then.
		/// </summary>
		private T OpenUI<T>(Params _params, bool isWindow) where T : IView, new()
		{
			T view = new T();
			view.Init(_params);
			view.InitData();
			view.IsWindow = isWindow;
			StartCoroutine(_openUI(view));
			return view;
		}

		private IEnumerator _openUI(IView view)
		{
			// Waiting for the end of frame lets the caller finish configuring the returned view
			// before it is laid out and shown.
			yield return new WaitForEndOfFrame();

			bool isWindow = view.IsWindow;

			IView lastView = null;
			// The previous top is captured before pushing, so UIShowAnimation can compare the new
			// view's size with it.
			int uiNum = openedViewStack.Count;
			if (uiNum == 0)
			{
				_blurCamera(true);
			}
			else
			{
				lastView = openedViewStack.Peek();
			}

			GComponent uiComponent = view.GetUI();
			if (isWindow)
			{
				uiComponent.Center();
			}
			else
			{
				uiComponent.MakeFullScreen();
			}
			// The view is pushed before BeforeOpen and before it is added to GRoot, so code in
			// those hooks already sees it as the current view.
			openedViewStack.Push(view);
			view.BeforeOpen();
			GRoot.inst.AddChild(uiComponent);

			GComponent lastUI = null;
			if (lastView != null)
			{
				lastUI = lastView.GetUI();
			}
			// OnOpen runs only when the show tween completes, or not at all if that tween is
			// killed first.
			UIShowAnimation(uiComponent, lastUI, isWindow, () => {
				view.OnOpen();
			});

			CloseButtonAction(uiComponent, isWindow);

			AdjustVisible();
			// When the first view opens over the scene, world-anchored UIs are hidden.
			// SetBackgroundNormal shows them again once the stack is empty.
			if (openedViewStack.Count == 1)
			{
				_worldViewVisible(false);
			}
		}

		/// <summary>
		/// Turns a namespace such as "UI.hero" into the package path "UI/hero". Default packages
		/// are ignored.
		/// </summary>
		public void AddPackage(string spacename)
		{
			string packname = spacename.Replace('.', '/');
			if (defautlAddedPackages.Contains(packname))
			{
				return;
			}
			// A package already in the list is only moved to the front. It is loaded from disk
			// only when Remove finds nothing, so the list works as a most-recently-used order.
			if (!addedPackages.Remove(packname))
			{
				UIPackage.AddPackage(packname);
			}
			addedPackages.AddFirst(packname);
		}

       private void _closeButtonVisible(GComponent uiComponent, bool visible)
		{
			GObject closeButton = uiComponent.GetChild("closeButton");
			if (closeButton != null)
			{
				closeButton.visible = visible;
			}
		}


		public void SetBackground(BackgroundOption option)
		{            
            LogUtils.D(option);

			// Multi-touch, used for scene camera gestures, is turned off while any view is open.
			// SetBackgroundNormal restores it.
			if (openedViewStack.Count > 0)
			{
				if (Input.multiTouchEnabled)
				{
					Input.multiTouchEnabled = false;
				}
			}

			// Scene HUDs listen for MAIN_BACKGROUND to change their own backdrop for the option.
			GameNotification.Inst.SendNotifiaction(NotificationType.MAIN_BACKGROUND, new Params { { "backgroundOption", option } });

            // NONE stores the live culling mask and zeroes it so the main camera renders nothing
            // behind a full view. Any other option restores the stored mask only if the camera is
            // currently blanked.
            if (option == BackgroundOption.NONE)
            {
                if (Camera.main.cullingMask != 0)
                {
                    normalCulling = Camera.main.cullingMask;
                    Camera.main.cullingMask = 0;
                }
            }
            else if (Camera.main.cullingMask == 0 && normalCulling != 0)
            {
                Camera.main.cullingMask = normalCulling;
            }
		}

		/// <summary>
		/// Runs when the view stack has just emptied, or from CloseAll. It returns the scene to
		/// normal input, camera and background, drops all cached popups, and trims loaded packages.
		/// </summary>
		private void SetBackgroundNormal()
		{
			if (openedViewStack.Count == 0)
			{
				if (!Input.multiTouchEnabled)
				{
					string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
					// Multi-touch is only re-enabled in the two map scenes.
					if (sceneName == "CityScene" || sceneName == "WorldScene")
					{
						Input.multiTouchEnabled = true;
					}
				}
			}
			// Package budget beyond the defaults, never below 1. The default set holds 12 distinct
			// names, so maxPack = 20 - 12 = 8, and the least recently used packages past 8 are
			// unloaded and forgotten.
			int maxPack = Mathf.Max(1, 20 - defautlAddedPackages.Count);
			while (addedPackages.Count > maxPack)
			{
				UIPackage p = UIPackage.GetByName(addedPackages.Last.Value);
				if (p != null)
				{
					p.UnloadAssets();
				}
				addedPackages.RemoveLast();
			}
			SetBackground(BackgroundOption.NORMAL);

			CameraControl cameraControl = ObjectUtils.CameraControl();
			if (cameraControl != null)
			{
				cameraControl.UnFocusCamera(false, null);
			}
            _blurCamera(false);

			foreach (var p in popups.Values)
			{
				DOTween.Kill(p);
				p.Dispose();
			}
			popups.Clear();

			foreach (var p in popupvs.Values)
			{
				DOTween.Kill(p);
				p.Dispose();
			}
			popupvs.Clear();

			foreach (var p in popuphs.Values)
			{
				DOTween.Kill(p);
				p.Dispose();
			}
		    popuphs.Clear();
            _worldViewVisible(true);
		}

		/// <summary>
		/// Opens T as a centered window. Other windows beneath it are hidden by AdjustVisible.
		/// </summary>
		public T OpenWindow<T>(Params _params = null) where T : IView, new()
		{
			return OpenUI<T>(_params, true);
		}

		/// <summary>
		/// Opens T stretched to the screen.
		/// </summary>
		public T OpenFull<T>(Params _params = null) where T : IView, new()
		{
			return OpenUI<T>(_params, false);
		}

		/// <summary>
		/// Returns true when both widths fall in the same bucket: at most 500, strictly between 500
		/// and 1000, or at least 1000. For example, 480 and 500 are similar, 500 and 600 are not,
		/// and 1000 and 1400 are similar.
		/// </summary>
		private bool _similarSize(Vector2 size1, Vector2 size2)
		{
			if (size1.x >= LARGE_UI_W && size2.x >= LARGE_UI_W)
			{
				return true;
			}
			if (size1.x <= SMALL_UI_W && size2.x <= SMALL_UI_W)
			{
				return true;
			}
			if (size1.x > SMALL_UI_W && size1.x < LARGE_UI_W && size2.x > SMALL_UI_W && size2.x < LARGE_UI_W)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Picks one show animation by checking parts in order: a "center" child or the whole
		/// window scales in, a "right" child slides from the right edge, a "left" child slides from
		/// the left. The fallback fades from 60% opacity. A part's animation is skipped when the
		/// previous top has a matching part of similar width, so panels of the same size replace
		/// each other without movement.
		/// </summary>
		private void UIShowAnimation(GComponent uiComponent, GComponent lastUI, bool isWindow, TweenCallback action)
		{
			GObject windowUI = uiComponent.GetChild("center");
			if (windowUI != null || isWindow)
			{
				windowUI = windowUI ?? uiComponent;
				bool should = true;
				if (lastUI != null)
				{
					GObject lastWindowUI = lastUI.GetChild("center");
					// A previous view without a "center" child is compared by its whole size.
					lastWindowUI = lastWindowUI ?? lastUI;
					if (_similarSize(windowUI.size, lastWindowUI.size))
					{
						should = false;
					}
				}
				if (should)
				{
					WindowShowAnimation(uiComponent, action);
					return;
				}
			}

			GObject rightUI = uiComponent.GetChild("right");
			if (rightUI != null)
			{
				bool should = true;
				if (lastUI != null)
				{
					GObject lastRightUI = lastUI.GetChild("right");
					lastRightUI = lastRightUI ?? uiComponent;
					if (_similarSize(rightUI.size, lastRightUI.size))
					{
						should = false;
					}
				}
				if (should)
				{
					float targetX = rightUI.x;
					// Starts the right panel just past the screen's right edge and tweens it back
					// to its laid-out x over 0.2 s.
					rightUI.x = GRoot.inst.width;
					rightUI.DoTweenMoveX(targetX, 0.2f).SetEase(Ease.OutQuint).OnComplete(action);
					return;
				}
			}

			GObject leftUI = uiComponent.GetChild("left");
			if (leftUI != null)
			{
				bool should = true;
				if (lastUI != null)
				{
					GObject lastLeftUI = lastUI.GetChild("left");
					lastLeftUI = lastLeftUI ?? uiComponent;
					if (_similarSize(leftUI.size, lastLeftUI.size))
					{
						should = false;
					}
				}
				if (should)
				{
					float targetX = leftUI.x;
					// Starts the left panel fully off the left edge, at minus its width, and
					// tweens it back to its laid-out x.
					leftUI.x = -leftUI.width;
					leftUI.DoTweenMoveX(targetX, 0.2f).SetEase(Ease.OutQuint).OnComplete(action);
					return;
				}
			}

			// The fallback is always reached if no branch returned, so action is invoked through
			// some tween on every call.
			uiComponent.alpha = 0.6f;
			uiComponent.DoTweenFade(1f, 0.2f).OnComplete(action);
		}

		private void WindowShowAnimation(GComponent uiComponent, TweenCallback action)
		{
			// Pivot at the center makes the 0.9 to 1.0 scale grow from the middle. OutBack
			// overshoots slightly before settling.
			uiComponent.SetPivot(0.5f, 0.5f);
			uiComponent.SetScale(0.9f, 0.9f);
			uiComponent.DoTweenScale(new Vector2(1f, 1f), 0.2f).SetEase(Ease.OutBack).OnComplete(action);
		}

		private void UICloseAnimation(GComponent uiComponent, bool isWindow, TweenCallback action)
		{
			// Calls the callback at once, so every close path finishes synchronously inside the
			// click that started it.
			action();
		}

		private void CloseButtonAction(GComponent uiComponent, bool isWindow)
		{
			GObject closeButton = uiComponent.GetChild("closeButton");
			if (closeButton != null)
			{
				// This closure pops whatever view is on top when the button is clicked, not a
				// fixed view. CloseCurrent and CloseOpenedViews rely on this to close the top view
				// by invoking its close button.
				closeButton.asButton.onClick.Add(() =>
				{
					int uinum = openedViewStack.Count;
					if (uinum > 0)
					{
						IView view = openedViewStack.Pop();
						view.BeforeClose();
						UICloseAnimation(view.GetUI(), isWindow, () =>
						{
							GRoot.inst.RemoveChild(view.GetUI());
							view.OnClose();
							view.Dispose();
							// After a close, the revealed view is refreshed with UpdateUI and
							// TimeProgress at once instead of waiting for the next Update or
							// one-second tick. An empty stack resets the scene instead.
							if (openedViewStack.Count > 0)
							{
								IView lastView = openedViewStack.Peek();
								lastView.UpdateUI();
								lastView.TimeProgress();
							}
							else
							{
								SetBackgroundNormal();
							}
							AdjustVisible();
						});
					}
					else
					{
						SetBackgroundNormal();
					}
				});
			}
		}

		/// <summary>
		/// Closes every stacked view at the end of the frame without animations, then resets the
		/// scene through SetBackgroundNormal.
		/// </summary>
		public void CloseAll()
		{
			StartCoroutine(_closeAll());
		}

		private IEnumerator _closeAll()
		{
			yield return new WaitForEndOfFrame();

			// Enumerates the live stack top-first. The stack is cleared only after the loop, so no
			// view is popped during enumeration.
			foreach (IView view in openedViewStack)
			{
				if (view != null)
				{
					view.OnClose();
					DOTween.Kill(view.GetUI());
					view.Dispose();
					view.BeforeClose();
					GRoot.inst.RemoveChild(view.GetUI());
				}
			}
			openedViewStack.Clear();
			SetBackgroundNormal();
			GRoot.inst.modalLayer.visible = false;
		}

		/// <summary>
		/// Closes only the top view, and only if it has a "closeButton" child, by simulating a
		/// click on that button.
		/// </summary>
		public void CloseCurrent()
		{
			uiClosing = true;
			StartCoroutine(_closeCurrent());
		}

		private IEnumerator _closeCurrent()
		{
			yield return new WaitForEndOfFrame();
			if (openedViewStack.Count > 0)
			{
				IView view = openedViewStack.Peek();
				GObject closeButton = view.GetUI().GetChild("closeButton");
				if (closeButton != null)
				{
					closeButton.onClick.Call();
				}
			}
			uiClosing = false;
		}

		public void CloseOpenedViews(int count)
		{
			uiClosing = true;
			StartCoroutine(_closeOpenedViews(count));
		}

		private IEnumerator _closeOpenedViews(int count)
		{
			yield return new WaitForEndOfFrame();
			int i = 0;
			// Each pass clicks the current top's close button. If a view has no close button it
			// stays on top and later passes retry it, so the loop always ends after at most count
			// passes.
			while (openedViewStack.Count > 0 && i < count)
			{
				IView view = openedViewStack.Peek();
				GObject closeButton = view.GetUI().GetChild("closeButton");
				if (closeButton != null)
				{
					closeButton.onClick.Call();
				}
				i++;
			}
			uiClosing = false;
		}

		/// <summary>
		/// Returns the top view cast to T, or default when the top is another type or the stack is
		/// empty. While a close is pending it returns the nearest view of type T anywhere in the
		/// stack, because the top is about to go.
		/// </summary>
		public T GetCurrentView<T>() where T : IView
		{
			if (uiClosing)
			{
				return GetOpenedView<T>();
			}

			if (openedViewStack.Count > 0)
			{
				IView view = openedViewStack.Peek();
				if (view is T)
				{
					return (T)view;
				}
				else
				{
					return default(T);
				}
			}
			else
			{
				return default(T);
			}
		}

		public IView GetCurrentViewBase()
		{
			if (openedViewStack.Count > 0)
			{
				return openedViewStack.Peek();
			}
			else
			{
				return null;
			}
		}

		public T GetOpenedView<T>() where T : IView
		{
			if (openedViewStack.Count > 0)
			{
				// A stack enumerates from top to bottom, so the view of type T nearest the top
				// wins.
				foreach (IView view in openedViewStack.ToArray())
				{
					if (view is T)
					{
						return (T)view;
					}
				}
			}
			return default(T);
        }

        public bool HasOpenedView()
        {
            return openedViewStack.Count > 0;
        }

	    private bool _reconnectConfirmByOtherThread;

        public bool IsReconnectConfirm
	    {
	        get { return _reconnectConfirmByOtherThread; }
	        set { _reconnectConfirmByOtherThread = value; }
	    }

        /// <summary>
        /// Consumes the reconnect request flag here in the per-frame loop, so HeartBeat can ask for
        /// the reconnect dialog without building UI itself.
        /// </summary>
        private void Update()
		{
		    if (IsReconnectConfirm)
		    {
		        IsReconnectConfirm = false;
		        ReconnectConfirm(null);
		    }
			// Visible stacked views and all world views get UpdateUI every frame. Views hidden by
			// AdjustVisible are skipped.
			foreach (IView view in openedViewStack)
			{
				if (view != null && view.GetUI().visible)
				{
					view.UpdateUI();
				}
			}

			for (int i = 0; i < viewWorlds.Count; i++)
			{
				IViewWorld worldView = viewWorlds[i];
				if (worldView != null)
				{
					worldView.UpdateUI();
				}
			}

			// Resets to 0 rather than subtracting 1, so TimeProgress runs roughly once per second
			// and leftover fractions are dropped.
			timePass += Time.deltaTime;
			if (timePass >= 1)
			{
				timePass = 0;
				foreach (IView view in openedViewStack)
				{
					if (view != null && view.GetUI().visible)
					{
						view.TimeProgress();
					}
				}

				for (int i = 0; i < viewWorlds.Count; i++)
				{
					IViewWorld worldView = viewWorlds[i];
					if (worldView != null)
					{
						worldView.TimeProgress();
					}
				}
			}

		    // Comparing against the -1 sentinel tells whether a request is pending. The mask
		    // appears once the request has been outstanding for 0.3 s, and _maskLoadingAdded stops
		    // it being added again every frame.
		    if (!_startRequestTime.Equals(-1f))
		    {
		        _startRequestTime += Time.deltaTime;
                if (_startRequestTime >= 0.3f && !_maskLoadingAdded)
                {
                    AddRequestMaskLoading();
                }
            }


			// The Android back key closes the top view unless the guide is running. Otherwise it
			// opens a single quit confirmation, and isQuitConfirm blocks duplicates until it is
			// dismissed with No.
			if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
			{
				MusicUtils.PlayDefaultSound();
				if (openedViewStack.Count > 0 && !UI.Guide.Inst.IsOpen)
				{
					CloseCurrent();
				}
				else if (!isQuitConfirm)
				{
                    isQuitConfirm = true;
                    UI.Guide.Inst.TempExitGuide();
                    // The guide is paused while the quit dialog is up and resumed only on the No
                    // path. Yes quits the game.
                    Confirm(MessageKey.Common_quit, GameSystem.Inst.Quit, () =>
                    {
                        isQuitConfirm = false;
                        UI.Guide.Inst.TempResumeGuide();
                    });
				}
            }

            heartBeatTimePass += Time.deltaTime;
            // A heartbeat is sent every 35 s, but only after a user with a positive uid is loaded.
            if (heartBeatTimePass >= 35f && data.Data.Inst.User.uid > 0)
            {
                heartBeatTimePass = 0f;
                HeartBeat();
            }
		}

        #region 气泡提示
        /// <summary>
        /// Looks up popup text by enum name and turns literal "\n" sequences from the config into
        /// real line breaks before showing it.
        /// </summary>
        public void Popup(PopupKey key, GObject target, params object[] args)
		{
			string text = Config.Inst.PopupTextHash[key.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
                PlainPopup(text, target, args);
            }
			else
			{
				LogUtils.D(key.ToString() + ":not exist");
			}
		}

		public void Popup(GObject child, GObject target)
		{
			UIMessagePopup popup;
			// Popups are cached per target by hash code, so repeated calls for the same target
			// reuse one instance. Because TogglePopup is used, a second call while it is showing
			// hides it.
			int hashKey = target.GetHashCode();
			if (!popups.TryGetValue(hashKey, out popup))
			{
				popup = UIMessagePopup.CreateInstance();
				popups.Add(hashKey, popup);
			}
			GRoot.inst.TogglePopup(popup);
			// AdjustModal runs after the toggle so the modal layer returns under the top view
			// rather than over the popup.
			AdjustModal();
			popup.Init(child, target);
		}

		public void PlainPopup(string text, GObject target, params object[] args)
		{
			UIMessagePopup popup;
			int hashKey = target.GetHashCode();
			if (!popups.TryGetValue(hashKey, out popup))
			{
				popup = UIMessagePopup.CreateInstance();
				popups.Add(hashKey, popup);
			}
			GRoot.inst.TogglePopup(popup);
			AdjustModal();
			// Text is passed through GameUtils.FormatStr only when arguments are supplied.
			if (args.Length > 0)
			{
				popup.Init(GameUtils.FormatStr(text, args), target);
			}
			else
			{
				popup.Init(text, target);
			}
		}

		public void PopupV(PopupKey key, GObject target, params object[] args)
		{
			string text = Config.Inst.PopupTextHash[key.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
				PlainPopupV(text, target, args);
			}
			else
			{
				LogUtils.D(key.ToString() + ":not exist");
			}
		}

		public void PopupV(GObject child, GObject target)
		{
			UIMessagePopupV popup;
			int hashKey = target.GetHashCode();
			if (!popupvs.TryGetValue(hashKey, out popup))
			{
				popup = UIMessagePopupV.CreateInstance();
				popupvs.Add(hashKey, popup);
			}
			GRoot.inst.TogglePopup(popup);
			AdjustModal();
			popup.Init(child, target);
		}

		/// <summary>
		/// Reports visibility only for vertical popups. A target that never had one returns false.
		/// </summary>
		public bool CheckPopupVisible(GObject target)
		{
			UIMessagePopupV popup;
			int hashKey = target.GetHashCode();
			if (!popupvs.TryGetValue(hashKey, out popup))
			{
				return false;
			}
			return popup.visible;
		}

		public void PlainPopupV(string text, GObject target, params object[] args)
		{
			UIMessagePopupV popup;
			int hashKey = target.GetHashCode();
			if (!popupvs.TryGetValue(hashKey, out popup))
			{
				popup = UIMessagePopupV.CreateInstance();
				popupvs.Add(hashKey, popup);
			}
			GRoot.inst.TogglePopup(popup);
			AdjustModal();
			if (args.Length > 0)
			{
				popup.Init(GameUtils.FormatStr(text, args), target);
			}
			else
			{
				popup.Init(text, target);
			}
		}

		/// <summary>
		/// Updates an existing vertical popup's message in place. It does nothing if the target
		/// never had one.
		/// </summary>
		public void SetPopupText(string text, GObject target)
		{
			UIMessagePopupV popup;
			int hashKey = target.GetHashCode();
			if (popupvs.TryGetValue(hashKey, out popup))
			{
				popup.SetMessage(text);
			}
		}

		public bool HasPopup(GObject target)
		{
			int hashKey = target.GetHashCode();
			// The second test is global: it is true when the target has a vertical or horizontal
			// popup instance and any popup at all is showing, not necessarily this target's.
			return (popupvs.ContainsKey(hashKey) || popuphs.ContainsKey(hashKey)) && GRoot.inst.hasAnyPopup;
		}

		/// <summary>
		/// designOffsetY is passed through to the horizontal popup's Init to shift its placement
		/// vertically.
		/// </summary>
		public void PopupH(PopupKey key, GObject target, float designOffsetY = 0f, params object[] args)
		{
			string text = Config.Inst.PopupTextHash[key.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
				PlainPopupH(text, target, designOffsetY, args);
			}
			else
			{
				LogUtils.D(key.ToString() + ":not exist");
			}
		}

		public void PopupH(GObject child, GObject target, float designOffsetY = 0f)
		{
			UIMessagePopupH popup;
			int hashKey = target.GetHashCode();
			if (!popuphs.TryGetValue(hashKey, out popup))
			{
				popup = UIMessagePopupH.CreateInstance();
				popuphs.Add(hashKey, popup);
			}
			GRoot.inst.TogglePopup(popup);
			AdjustModal();
			popup.Init(child, target, designOffsetY);
		}

		public void PlainPopupH(string text, GObject target, float designOffsetY = 0f, params object[] args)
		{
			UIMessagePopupH popup;
			int hashKey = target.GetHashCode();
			if (!popuphs.TryGetValue(hashKey, out popup))
			{
				popup = UIMessagePopupH.CreateInstance();
				popuphs.Add(hashKey, popup);
			}
			GRoot.inst.TogglePopup(popup);
			AdjustModal();
			if (args.Length > 0)
			{
				popup.Init(GameUtils.FormatStr(text, args), target, designOffsetY);
			}
			else
			{
				popup.Init(text, target, designOffsetY);
			}
		}
		#endregion

        #region 提示
        /// <summary>
        /// Shows a transient tip from the message table. A missing text shows the key name itself
        /// and logs it.
        /// </summary>
        public void Tips(MessageKey textKey, GameTips.TIPSICON type = GameTips.TIPSICON.ALERT, params object[] args)
		{
			string text = Config.Inst.MessageTextHash[textKey.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
				if (args.Length > 0)
				{
					PlainTips(GameUtils.FormatStr(text, args), type);
				}
				else
				{
					PlainTips(text, type);
				}
			}
			else
			{
				PlainTips(textKey.ToString(), type);
				LogUtils.D(textKey + ":not exist");
			}
		}

		public void PlainTips(string tips, GameTips.TIPSICON type = GameTips.TIPSICON.NORMAL)
		{
			GameTips.PlainTips(tips, type);
		}

		/// <summary>
		/// SERVER_FAIL is handled apart from the others: it shows an alert whose close quits the
		/// game. Other codes show the configured fail tip, or the code name, together with an alert
		/// sound.
		/// </summary>
		public void ReportNetError(RetCode code)
		{
			if (code == RetCode.SERVER_FAIL)
			{
				PlainAlert("Server Unavailable!", () => GameSystem.Inst.Quit());
				return;
			}
			string tip = Config.Inst.FailTipHash[code.ToString()].TipText;
			if (!string.IsNullOrEmpty(tip))
			{
				PlainTips(tip, GameTips.TIPSICON.ALERT);
			}
			else
			{
				PlainTips(code.ToString(), GameTips.TIPSICON.ALERT);
				LogUtils.D("fail text not exist for " + code.ToString());
			}
			MusicUtils.PlaySound("alert_remind");
		}

		/// <summary>
		/// Shows the configured success tip for a message id, or the id name if none exists.
		/// </summary>
		public void ReportNetSuccess(MsgId msgId)
		{
			string tip = Config.Inst.SuccessTipHash[msgId.ToString()].TipText;
			if (!string.IsNullOrEmpty(tip))
			{
				PlainTips(tip, GameTips.TIPSICON.NORMAL);
			}
			else
			{
				PlainTips(msgId.ToString(), GameTips.TIPSICON.NORMAL);
				LogUtils.D("success text not exist for " + msgId.ToString());
			}
		}
		#endregion

		#region 确认提示
		/// <summary>
		/// Resolves and formats the message, then calls PlainConfirm. A missing text still shows a
		/// confirm using the key name, so the callbacks remain reachable.
		/// </summary>
		public void Confirm(MessageKey key, Action yesAction, Action noAction = null, params object[] args)
		{
			string text = Config.Inst.MessageTextHash[key.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
				if (args.Length > 0)
				{
					PlainConfirm(GameUtils.FormatStr(text, args), yesAction, noAction);
				}
				else
				{
					PlainConfirm(text, yesAction, noAction);
				}
			}
			else
			{
				PlainConfirm(key.ToString(), yesAction, noAction);
			}
		}

		/// <summary>
		/// Single reused instance. It is set to null when the dialog is dismissed through a closing
		/// path, and ReconnectConfirm removes it from GRoot when a reconnect begins.
		/// </summary>
		private UIUpgradeConfirm upgradeConfirm;
		public void UpgradeConfirm(string text, Action upgradeAction, bool upgradeAfterClose = false, Action noAction = null)
		{
			if (upgradeConfirm == null)
			{
				upgradeConfirm = UIUpgradeConfirm.CreateInstance();
			}
			upgradeConfirm.message.title = text.Replace("\\n", "\n");

			GRichTextField titleField = upgradeConfirm.message.GetChild("title") as GRichTextField;
			if (titleField.displayObject is FairyGUI.RichTextField)
			{
				TextField textField = (titleField.displayObject as FairyGUI.RichTextField).textField;
				// Text spanning more than one line is left-aligned. A single line is centered.
				if (textField.lines.Count > 1)
				{
					titleField.align = AlignType.Left;
				}
				else
				{
					textField.align = AlignType.Center;
				}
			}

			// Centers the text vertically inside the message area. For example, height 200 and
			// text height 80 give y = (200 - 80) / 2 = 60; text taller than the area is pinned to
			// the top.
			if (titleField.textHeight < upgradeConfirm.message.height)
			{
				titleField.y = (upgradeConfirm.message.height - titleField.textHeight) / 2;
			}
			else
			{
				titleField.y = 0;
			}

			// Without a noAction the "force" page is used; otherwise "notice".
			upgradeConfirm.typeControl.selectedPage = noAction == null ? "force" : "notice";
			// ShowModal moves the modal layer to the top of GRoot first, so the dialog added next
			// sits directly above it and blocks the views below.
			ShowModal();
			GRoot.inst.AddChild(upgradeConfirm);
			upgradeConfirm.Center();
			GRoot.inst.modalLayer.visible = true;
			WindowShowAnimation(upgradeConfirm, null);
			// Handlers are replaced each time the dialog is shown on the reused instance. Yes closes
			// the dialog only when upgradeAfterClose is set; otherwise it stays open after the
			// action.
			upgradeConfirm.yesBtn.onClick.Set((EventContext closeMe) =>
			{
				if (upgradeAction != null)
				{
					upgradeAction();
				}
				if (upgradeAfterClose)
				{
					GRoot.inst.modalLayer.visible = false;
					upgradeConfirm.RemoveFromParent();
					upgradeConfirm.Dispose();
					AdjustModal();
					upgradeConfirm = null;
				}
			});
			upgradeConfirm.noBtn.onClick.Set(() =>
			{
				if (noAction != null)
				{
					noAction();
				}
				GRoot.inst.modalLayer.visible = false;
				upgradeConfirm.RemoveFromParent();
				upgradeConfirm.Dispose();
				AdjustModal();
				upgradeConfirm = null;
			});
		}

		/// <summary>
		/// Creates a one-button dialog with no No or close button, so Yes is the only way out.
		/// </summary>
		public void ConfirmWithLeftTime(string message, int leftTime, Action yesAction)
		{
			UIConfirm confirm = UIConfirm.CreateInstance();
			confirm.noBtn.visible = false;
			// Centers the lone Yes button horizontally. For example, width 600 and button 200 give
			// x = 300 - 100 = 200.
			confirm.yesBtn.x = confirm.width / 2 - confirm.yesBtn.width / 2;
			confirm.closeButton.visible = false;
			// The initial text is the message plus the formatted remaining time. SetTimer, called
			// at the end, receives the bare message and the seconds to keep it updated.
			confirm.message.text = message + GameUtils.FormatLeftTime(leftTime);
			ShowModal();
			GRoot.inst.AddChild(confirm);
			confirm.Center();
			GRoot.inst.modalLayer.visible = true;
			GComponent lastUI = null;
			if (openedViewStack.Count > 0)
			{
				lastUI = openedViewStack.Peek().GetUI();
			}
			// Window-style show animation compared against the current top view. No callback is
			// needed once it completes.
			UIShowAnimation(confirm, lastUI, true, null);
			// Shared teardown for every dismissal path: hide the modal layer, detach, kill tweens,
			// dispose, then call AdjustModal to put the layer back under the top stacked view if
			// one remains.
			TweenCallback closeAction = () =>
			{
				GRoot.inst.modalLayer.visible = false;
				confirm.RemoveFromParent();
				DOTween.Kill(confirm);
				confirm.Dispose();
				AdjustModal();
			};
			confirm.yesBtn.onClick.Add(() =>
			{
				if (yesAction != null)
				{
					yesAction();
				}
				UICloseAnimation(confirm, true, closeAction);
			});
			confirm.SetTimer(message, leftTime);
		}

		/// <summary>
		/// One-button dialog. The close button, when shown, dismisses it without running yesAction.
		/// </summary>
		public void ConfirmTip(string message, Action yesAction, bool hideCloseButton)
		{
			UIConfirm confirm = UIConfirm.CreateInstance();
			confirm.noBtn.visible = false;
			confirm.yesBtn.x = confirm.width / 2 - confirm.yesBtn.width / 2;
			confirm.closeButton.visible = !hideCloseButton;
			confirm.message.text = message;
			ShowModal();
			GRoot.inst.AddChild(confirm);
			confirm.Center();
			GRoot.inst.modalLayer.visible = true;
			GComponent lastUI = null;
			if (openedViewStack.Count > 0)
			{
				lastUI = openedViewStack.Peek().GetUI();
			}
			UIShowAnimation(confirm, lastUI, true, null);
			TweenCallback closeAction = () =>
			{
				GRoot.inst.modalLayer.visible = false;
				confirm.RemoveFromParent();
				DOTween.Kill(confirm);
				confirm.Dispose();
				AdjustModal();
			};
			confirm.closeButton.onClick.Add(() =>
			{
				UICloseAnimation(confirm, true, closeAction);
			});
			confirm.yesBtn.onClick.Add(() =>
			{
				if (yesAction != null)
				{
					yesAction();
				}
				UICloseAnimation(confirm, true, closeAction);
			});
		}

		/// <summary>
		/// Creates a fresh dialog on each call and disposes it on close. The close button and No
		/// both run noAction, so dismissing counts as declining.
		/// </summary>
		public void PlainConfirm(string message, Action yesAction, Action noAction = null)
		{
			UIConfirm confirm = UIConfirm.CreateInstance();
			confirm.message.text = message;
			ShowModal();
			GRoot.inst.AddChild(confirm);
			confirm.Center();
			GRoot.inst.modalLayer.visible = true;
			GComponent lastUI = null;
			if (openedViewStack.Count > 0)
			{
				lastUI = openedViewStack.Peek().GetUI();
			}
			UIShowAnimation(confirm, lastUI, true, null);
			TweenCallback closeAction = () =>
			{
				GRoot.inst.modalLayer.visible = false;
				confirm.RemoveFromParent();
				DOTween.Kill(confirm);
				confirm.Dispose();
				AdjustModal();
			};
			confirm.closeButton.onClick.Add(() =>
			{
				if (noAction != null)
				{
					noAction();
				}
				UICloseAnimation(confirm, true, closeAction);
			});
			confirm.yesBtn.onClick.Add(() =>
			{
				if (yesAction != null)
				{
					yesAction();
				}
				UICloseAnimation(confirm, true, closeAction);
			});
			confirm.noBtn.onClick.Add(() =>
			{
				if (noAction != null)
				{
					noAction();
				}
				UICloseAnimation(confirm, true, closeAction);
			});
		}

		public void Alert(MessageKey key, Action okAction = null, params object[] args)
		{
			string text = Config.Inst.MessageTextHash[key.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
				if (args.Length > 0)
				{
					PlainAlert(GameUtils.FormatStr(text, args), okAction);
				}
				else
				{
					PlainAlert(text, okAction);
				}
			}
			else
			{
				PlainAlert(key.ToString(), okAction);
				LogUtils.D(key.ToString() + ":not exist");
			}
		}

		/// <summary>
		/// The close button and OK both run okAction before teardown.
		/// </summary>
		public void PlainAlert(string message, Action okAction = null)
		{
			UIAlert alert = UIAlert.CreateInstance();
			alert.message.text = message;
			ShowModal();
			GRoot.inst.AddChild(alert);
			alert.Center();
			GComponent lastUI = null;
			if (openedViewStack.Count > 0)
			{
				lastUI = openedViewStack.Peek().GetUI();
			}
			UIShowAnimation(alert, lastUI, true, null);
			TweenCallback closeAction = () =>
			{
				GRoot.inst.modalLayer.visible = false;
				alert.RemoveFromParent();
				DOTween.Kill(alert);
				alert.Dispose();
				AdjustModal();
			};
			alert.closeButton.onClick.Add(() =>
			{
				if (okAction != null)
				{
					okAction();
				}
				UICloseAnimation(alert, true, closeAction);
			});
			alert.okBtn.onClick.Add(() =>
			{
				if (okAction != null)
				{
					okAction();
				}
				UICloseAnimation(alert, true, closeAction);
			});
		}

		public void CostConfirm(LocaleKey key, Action yesAction, Action noAction = null,string confirmType="costDiamond", params object[] args)
		{
			string text = Config.Inst.LocaleTextHash[key.ToString()].Text.Replace("\\n", "\n");
			if (!string.IsNullOrEmpty(text))
			{
				if (args.Length > 0)
				{
					PlainCostConfirm(GameUtils.FormatStr(text, args), yesAction, noAction, confirmType);
				}
				else
				{
					PlainCostConfirm(text, yesAction, noAction, confirmType);
				}
			}
			else
			{
				// A missing cost text falls back to a plain alert with the key name, and neither
				// callback runs.
				PlainAlert(key.ToString());
				LogUtils.D(key.ToString() + ":not exist");
			}
		}

		public void PlainCostConfirm(string message, Action yesAction, Action noAction = null, string confirmType="costDiamond")
		{
			UIDiamondCostConfirm costConfirm = UIDiamondCostConfirm.CreateInstance();
			costConfirm.message.text = message;
			costConfirm.type.selectedPage = confirmType;
			// For "appoint" the remind checkbox starts checked.
			if (confirmType.Equals("appoint"))
			{
				costConfirm.remindCheckBtn.selected = true;
			}
			ShowModal();
			GRoot.inst.AddChild(costConfirm);
			costConfirm.Center();
			GComponent lastUI = null;
			if (openedViewStack.Count > 0)
			{
				lastUI = openedViewStack.Peek().GetUI();
			}
			UIShowAnimation(costConfirm, lastUI, true, null);
			TweenCallback closeAction = () =>
			{
				// The checkbox is saved on every dismissal path. "appoint" stores today's UTC date
				// string when checked and an empty string otherwise. Other types store
				// ShowCostConfirm as 0 when checked and 1 when unchecked.
				if (confirmType.Equals("appoint"))
				{
					data.LocalData.Inst.RemindDay = costConfirm.remindCheckBtn.selected ? GameUtils.TodayUTC() : string.Empty;
				}
				else {
					data.LocalData.Inst.ShowCostConfirm = costConfirm.remindCheckBtn.selected ? 0 : 1;
				}
				
				GRoot.inst.modalLayer.visible = false;
				costConfirm.RemoveFromParent();
				DOTween.Kill(costConfirm);
				costConfirm.Dispose();
				AdjustModal();
			};
			costConfirm.closeButton.onClick.Add(() =>
			{
				if (noAction != null)
				{
					noAction();
				}
				UICloseAnimation(costConfirm, true, closeAction);
			});
			costConfirm.yesBtn.onClick.Add(() =>
			{
				if (yesAction != null)
				{
					yesAction();
				}
				UICloseAnimation(costConfirm, true, closeAction);
			});
			costConfirm.noBtn.onClick.Add(() =>
			{
				if (noAction != null)
				{
					noAction();
				}
				UICloseAnimation(costConfirm, true, closeAction);
			});
		}

		/// <summary>
		/// Only the topmost child of GRoot is examined. If it is one of these three dialog types,
		/// its close button is clicked, which runs that dialog's no or ok handling and teardown.
		/// </summary>
		public void CloseTopConfirmOrAlert()
		{
			int num = GRoot.inst.GetChildren().Length;
			if (num > 0)
			{
				GObject top = GRoot.inst.GetChildAt(num - 1);
				if (top is UI.components.UIConfirm)
				{
					((UI.components.UIConfirm)top).closeButton.onClick.Call();
				}
				else if (top is UIDiamondCostConfirm)
				{
					((UIDiamondCostConfirm)top).closeButton.onClick.Call();
				}
				else if (top is UIAlert)
				{
					((UIAlert)top).closeButton.onClick.Call();
				}
			}
		}
        #endregion
        #region 红点
        /// <summary>
        /// One dot per target hash. A repeat call only re-runs the check with the new function and
        /// ignores type and dotSmallSize.
        /// </summary>
        public void RedDot(GObject target, Func<bool> checkFunc, UIRedDot.RedDotType type = UIRedDot.RedDotType.NORMAL, bool dotSmallSize = false)
		{
			UIRedDot redDot;
			if (redDots.TryGetValue(target.GetHashCode(), out redDot))
			{
				redDot.Check(checkFunc);
			}
			else
			{
				switch (type)
				{
					case UIRedDot.RedDotType.NORMAL:
                        GObject red = UIPackage.CreateObject("common", "RedDot");
                        redDot = red as UIRedDot;
                        // Selects the controller page "true" or "false" from the bool.
                        redDot.GetController("isSmallDot").selectedPage = dotSmallSize.ToString().ToLower();
                        break;
                    case UIRedDot.RedDotType.EXCLAMATION_POINT:
                        GObject mark = UIPackage.CreateObject("common", "RedDotMark");
                        redDot = mark as UIRedDot;
						redDot.title = "!";
						break;
					case UIRedDot.RedDotType.UPGRADE:
                        GObject upgrade = UIPackage.CreateObject("common", "RedDotUpgrade");
                        redDot = upgrade as UIRedDot;
						break;
				}
				// When creation or the cast fails nothing is registered, so a later call will try
				// to create the dot again.
				if (redDot != null)
				{
					redDot.targetHash = target.GetHashCode();
					redDots[redDot.targetHash] = redDot;
					redDot.Init(target, checkFunc);
				}
			}
		}

		/// <summary>
		/// Only forgets the registration. The dot object itself is not removed or disposed here.
		/// </summary>
		public void RemoveRedDot(int targetHash)
		{
			redDots.Remove(targetHash);
		}

		public void RemoveBadge(int targetHash)
		{
			badges.Remove(targetHash);
		}

		/// <summary>
		/// A numeric badge built from the same "RedDot" asset, cached per target in a separate
		/// dictionary from the plain dots.
		/// </summary>
		public void Badge(GObject target, Func<int> numberFunc)
		{
			UIRedDot redDot;
			if (badges.TryGetValue(target.GetHashCode(), out redDot))
			{
				redDot.ResetNumber(numberFunc);
			}
			else
			{
                GObject red = UIPackage.CreateObject("common", "RedDot");
                redDot = red as UIRedDot;
				if (redDot != null)
				{
					redDot.targetHash = target.GetHashCode();
					badges[redDot.targetHash] = redDot;
					redDot.Init(target, numberFunc);
                }
            }
        }
        #endregion

        #region modal 显示规则设置
        private void ShowModal()
		{
			GRoot.inst.modalLayer.visible = true;
			GRoot.inst.AddChild(GRoot.inst.modalLayer);
		}

		/// <summary>
		/// Keeps the invisible modal layer (alpha 0) directly under the top stacked view, so it
		/// catches taps outside that view and routes them to the handler set in InitUI. With no
		/// views it is hidden.
		/// </summary>
		private void AdjustModal()
		{
			if (openedViewStack.Count > 0)
			{
				IView topView = openedViewStack.Peek();
				GRoot.inst.modalLayer.visible = true;
				GRoot.inst.modalLayer.alpha = 0;
				int topIndex = GRoot.inst.GetChildIndex(openedViewStack.Peek().GetUI());
				if (GRoot.inst.modalLayer.parent == null)
				{
					GRoot.inst.AddChildAt(GRoot.inst.modalLayer, topIndex);
				}
				else
				{
					GRoot.inst.SetChildIndexBefore(GRoot.inst.modalLayer, topIndex);
				}
			}
			else
			{
				GRoot.inst.modalLayer.visible = false;
			}
		}
        #endregion

        #region 世界UI显隐设置
        private void _worldViewVisible(bool visible)
		{
			foreach (IViewWorld worldView in viewWorlds)
			{
				worldView.TempVisible(visible);
			}
		}

		/// <summary>
		/// Walks the stack top-first. The top view is always shown with its close button, and its
		/// background is applied. Below a window, further windows are hidden and only the first
		/// full view is shown, with its close button hidden. Below a full view, everything is
		/// hidden. For example, with top-to-bottom [WinA, WinB, FullC, FullD]: A is shown, B
		/// hidden, C shown, D hidden.
		/// </summary>
		private void AdjustVisible()
		{
			int prev = 0;
			bool lastIsWindow = false;
			bool lastIsFull = false;
			foreach (IView view in openedViewStack)
			{
				GComponent uiCom = view.GetUI();
				if (prev == 0)
				{
					uiCom.visible = true;
					_closeButtonVisible(uiCom, true);
					lastIsWindow = view.IsWindow;
					SetBackground(view.Background());
				}
				else
				{
					if (lastIsWindow)
					{
						if (view.IsWindow)
						{
							uiCom.visible = false;
						}
						else if (!lastIsFull)
						{
							uiCom.visible = true;
							_closeButtonVisible(uiCom, false);
							lastIsFull = true;
						}
						else
						{
							uiCom.visible = false;
						}
					}
					else
					{
						uiCom.visible = false;
					}
				}
				prev++;
			}
			AdjustModal();
		}
		#endregion

		public void HidePopup()
		{
			GRoot.inst.HidePopup();
		}

        public void HidePopup(GObject popup)
        {
            GRoot.inst.HidePopup(popup);
        }

        public void TogglePopup(GObject popup, GObject target)
        {
            GRoot.inst.TogglePopup(popup, target);
            AdjustModal();
        }


        /// <summary>
        /// Downloads the maintenance notice before offering a reconnect. An active maintenance
        /// window shows a countdown dialog whose only button quits. An expired or missing notice,
        /// or a failed download, shows a reconnect-or-quit confirm.
        /// </summary>
        private void _checkServerMaintain()
        {
            string savePath = DownloadMgr.Inst.MaintainSavePath();
            string url = DownloadMgr.Inst.DownLoadMaintainUrl();
            DownloadMgr.Inst.OnDownLoadStart();
            DownloadMgr.Inst.AddDownloadEvent(url, savePath, (errorCode, errorMsg) =>
            {
                if (errorCode == 0)
                {
                    MaintainInfo maintainInfo = DownloadMgr.Inst.ParseMaintainFile();

                    //重连时维护过期
                    if (maintainInfo == null || maintainInfo.Endtime < GameUtils.NowUTC())
                    {
                        LocaleManager localeMgr = GameSystem.Inst.GetManager<LocaleManager>();
                        string title = localeMgr.I18NText("_reconnect");
                        PlainConfirm(title, () =>
                        {
                            GameNotification.Inst.SendNotifiaction(NotificationType.RECONNECT, null);
                            // Clearing the guard here allows later reconnect prompts. On the
                            // maintenance path it stays set, and AddRequestMaskLoading stays
                            // suppressed.
                            isReconnectConfirm = false;
                        }, GameSystem.Inst.Quit);

                        return;
                    }

                    // Seconds left until maintenance ends. Both values come from the same UTC
                    // clock helper.
                    int leftTime = maintainInfo.Endtime - GameUtils.NowUTC();
                    ConfirmWithLeftTime(maintainInfo.Content, leftTime, GameSystem.Inst.Quit);
                }
                else
                {
                    LocaleManager localeMgr = GameSystem.Inst.GetManager<LocaleManager>();
                    string title = localeMgr.I18NText("_reconnect");
                    PlainConfirm(title, () =>
                    {
                        GameNotification.Inst.SendNotifiaction(NotificationType.RECONNECT, null);
                        isReconnectConfirm = false;
                    }, GameSystem.Inst.Quit);
                }
            }, (curSize, totalSize) =>
            {
            });
        }

        private bool isReconnectConfirm = false;
        /// <summary>
        /// Entry for both the CANCONNECT notification and the flag polled in Update. The guard
        /// keeps only one reconnect flow open. Pending requests are ended so the loading mask does
        /// not cover the dialog.
        /// </summary>
        private void ReconnectConfirm(Params _params)
        {
            if (isReconnectConfirm)
            {
                return;
            }
            isReconnectConfirm = true;
            if (upgradeConfirm != null)
            {
                GRoot.inst.RemoveChild(upgradeConfirm);
            }
            UI.Guide.Inst.CloseGuide();
            Inst.EndRequest();
            Loom.Current.ResumeLoom();
            _checkServerMaintain();
        }

        public MainView MainView
        {
            get
            {
                // Looks up "UIPanel" on every access and returns the city HUD only when that
                // GameObject carries a CitySceneUI with a built ui. The other scene HUD properties
                // below follow the same pattern with their own component types.
                CitySceneUI cityUI = GameObject.Find("UIPanel").GetComponent<CitySceneUI>();
                if (cityUI != null && cityUI.ui != null)
                {
                    UI.main.MainView ret = (UI.main.MainView)cityUI.ui;
                    return ret;
                }
                return null;
            }
        }

        public WorldMainView WorldMainView
        {
            get
            {
                WorldSceneUI worldUI = GameObject.Find("UIPanel").GetComponent<WorldSceneUI>();
                if (worldUI != null && worldUI.ui != null)
                {
                    UI.main.WorldMainView ret = (UI.main.WorldMainView)worldUI.ui;
                    return ret;
                }
                return null;
            }
        }

	    public WarMainView WarMainView
	    {
	        get
	        {
	            WarSceneUI warUI = GameObject.Find("UIPanel").GetComponent<WarSceneUI>();
	            if (warUI != null&&warUI.ui!=null)
	            {
	                UI.main.WarMainView ret = (UI.main.WarMainView)warUI.ui;
	                return ret;
	            }
                return null;
            }
        }
	    public ChallengeMainView ChallengeMainView
	    {
	        get
	        {
	            ChallengeSceneUI challengeUI = GameObject.Find("UIPanel").GetComponent<ChallengeSceneUI>();
	            if (challengeUI != null && challengeUI.ui != null)
	            {
	                UI.main.ChallengeMainView ret = (UI.main.ChallengeMainView)challengeUI.ui;
	                return ret;
	            }
	            return null;
	        }
	    }
	    public DragonCaveMainView DragonCaveMainView
	    {
	        get
	        {
	            DragonCaveSceneUI dragonCaveUI = GameObject.Find("UIPanel").GetComponent<DragonCaveSceneUI>();
	            if (dragonCaveUI != null && dragonCaveUI.ui != null)
	            {
	                UI.main.DragonCaveMainView ret = (UI.main.DragonCaveMainView)dragonCaveUI.ui;
	                return ret;
	            }
	            return null;
	        }
	    }

        /// <summary>
        /// Hides both panels, reloads the string table for the current language, then unloads every
        /// package and reloads only the defaults. On-demand packages load again through AddPackage
        /// with the new strings.
        /// </summary>
        public void ReloadI18n()
        {
            GameObject uiPanel = GameObject.Find("UIPanel");
            UIPanel panel = uiPanel.GetComponent<UIPanel>();
            panel.ui.visible = false;

            GameObject worldUIPanel = GameObject.Find("WorldUIPanel");
            UIPanel worldPanel = worldUIPanel.GetComponent<UIPanel>();
            worldPanel.ui.visible = false;

            LocaleManager localeMgr = GameSystem.Inst.GetManager<LocaleManager>();
            string lang = localeMgr.Language;
            TextAsset txt = Resources.Load<TextAsset>("i18n/ui_" + lang);
            if (txt != null)
            {
                string str = txt.text;
                FairyGUI.Utils.XML xml = new FairyGUI.Utils.XML(str);
                UIPackage.SetStringsSource(xml);
            }

            addedPackages.Clear();
            UIPackage.RemoveAllPackages();
            AddDefaultPackages();
        }

        #region 网络请求时中间过度界面
        /// <summary>
        /// Only one request is tracked. A second call replaces the id and restarts the 0.3 s delay.
        /// </summary>
        public void StartRequest(short msgId)
        {
            _startRequestTime = 0;
            _startReqId = msgId;
        }

        /// <summary>
        /// Unconditional variant: clears any pending request and removes the mask. ReconnectConfirm
        /// uses it.
        /// </summary>
        public void EndRequest()
        {
            _startRequestTime = -1;
            _startReqId = 0;
            if (_requestLoading != null)
                GRoot.inst.RemoveChild(_requestLoading);
            _maskLoadingAdded = false;
        }

        public void EndRequest(short msgId)
        {
            // Ends the wait only for the id passed to StartRequest, or for id 1. Replies to other
            // messages leave the mask timer running.
            if (msgId == _startReqId || msgId == 1)
            {
                _startRequestTime = -1;
                _startReqId = 0;

                if (_requestLoading != null)
                    GRoot.inst.RemoveChild(_requestLoading);
                _maskLoadingAdded = false;
            }
        }

        private short _startReqId = 0;           //开始请求的msgId
        private UILoadingSmallTip _requestLoading;
        private bool _maskLoadingAdded = false;
        /// <summary>
        /// Created lazily on first use with its spine animation and then reused. It returns early
        /// while a reconnect prompt is active so the mask never covers that dialog.
        /// </summary>
        public void AddRequestMaskLoading()
        {
            if (isReconnectConfirm)
            {
                return;
            }
            if (_requestLoading == null)
            {
                _requestLoading = UILoadingSmallTip.CreateInstance();
                SpineManager.Inst.AddSpine2UI(_requestLoading.loadingHolder, "Spines/LoadingMask", new Vector3(20f, 20f, 20f), new Vector3(50, -50, 1000));
                _requestLoading.MakeFullScreen();
            }
            GRoot.inst.AddChild(_requestLoading);
            _maskLoadingAdded = true;
        }
        #endregion

        private NetworkManager _networkManager;
        /// <summary>
        /// A closed connection requests the reconnect dialog through the Update flag. Otherwise a
        /// heartbeat still unanswered from the previous 35 s tick triggers CANCONNECT. Example: at
        /// 35 s one is sent and heartBeatFail = 1; a success reply resets it to 0. With no reply,
        /// at 70 s the count is still 1, so it is reset and reconnect starts.
        /// </summary>
        private void HeartBeat()
        {
            if (_networkManager == null)
            {
                _networkManager = GameSystem.Inst.GetManager<NetworkManager>();
            }
            if (!_networkManager.IsConnected)
            {
                Inst.IsReconnectConfirm = true;
                return;
            }

            if (heartBeatFail >= 1)
            {
                heartBeatFail = 0;
                GameNotification.Inst.SendNotifiaction(NotificationType.CANCONNECT, null);
                return;
            }
            heartBeatFail++;
            CPacket cPacket = new CPacket();
            cPacket.timestamp = GameUtils.NowLocalWithoutTimeOffset();
            _networkManager.HandleProcess((short)MsgId.ID_HEART_BEAT, ProtoUtils.ToArray(cPacket), (pbByteData) =>
            {
                SPacket sPacket = ProtoUtils.ParseFrom<SPacket>(pbByteData);
                if (sPacket.code == RetCode.SUCCESS)
                {
                    // A successful reply also refreshes the server time offset stored in the
                    // shared data.
                    data.Data.Inst.TimeOffset = sPacket.timeOffset;
                    heartBeatFail = 0;
                }
            });
        }
    }
}
