/*
 * Drives one building-queue slot on the main screen, showing whether it is idle, building,
 * finishable for free, or, for the extra queue, waiting to be bought. InitWithBuilding wires the
 * click handler once, stores the current build, and either refreshes progress or falls back to the
 * idle or extra-queue state. QueueProgress recomputes everything from the current UTC time on each
 * call: state page, countdown label, progress fill, the looping icon tweens and the sleeping
 * effect. The click handler reads the state page QueueProgress or SetExtraQueue last chose to
 * decide what to open or send.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using System;
using System.Linq;
using UnityEngine;
using nornera.proto;
using config;
using manager;
using data;

namespace UI.main
{
	public class UICircleQueueItem : GButton
	{
		public Controller stateControl;
		public Controller timeTickType;
		public GImage workIcon;
		public GLoader buildingIcon;
		public GLoader processBar;
		public GTextField leftTimeLabel;
		public GGraph modelHolder;
		public GLoader freeFlag;
		public Transition work;

		public const string URL = "ui://cw6b9otjtm0z2l";

		/// <summary>
		/// A null value means the slot has no running build; QueueProgress sets it back to null
		/// once the remaining time reaches zero.
		/// </summary>
		private nornera.proto.Building buildingQueue;
		/// <summary>
		/// Read on every refresh to choose the "extra" page names and the SetExtraQueue path, so it
		/// has to be set before InitWithBuilding for the first refresh to use it.
		/// </summary>
		public bool isExtraQueue;
		private bool isInit;
		/// <summary>
		/// Both tweens stay null while stopped; the start methods only build one when null, so
		/// repeated refreshes never stack animations.
		/// </summary>
		private DG.Tweening.Tween freeTween;
		private DG.Tweening.Sequence buildSequence;

		protected GoWrapper wrapper;
		private GameObject zzz;

		public static UICircleQueueItem CreateInstance()
		{
			// load package
			UIManager.Inst.AddPackage(typeof(UICircleQueueItem).Namespace);
			return (UICircleQueueItem)UIPackage.CreateObject("main", "CircleQueueItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Fields are bound by controller, child and transition index, so reordering the
			// package component breaks these casts.
			stateControl = this.GetControllerAt(0);
			timeTickType = this.GetControllerAt(1);
			workIcon = (GImage)this.GetChildAt(3);
			buildingIcon = (GLoader)this.GetChildAt(4);
			processBar = (GLoader)this.GetChildAt(5);
			leftTimeLabel = (GTextField)this.GetChildAt(6);
			modelHolder = (GGraph)this.GetChildAt(7);
			freeFlag = (GLoader)this.GetChildAt(8);
			work = GetTransitionAt(0);
		}

		private void InitZZZ()
		{
			// The effect prefab is loaded and attached to modelHolder at most once per item; later
			// calls leave the existing instance alone.
			if (zzz == null)
			{
				GameObject asset = Resources.Load<GameObject>("Effects/zzzz_texiao");
				this.zzz = GameObject.Instantiate(asset) as GameObject;
				wrapper = new GoWrapper(zzz);
				modelHolder.SetNativeObject(wrapper);

				var item = zzz.transform.Find("zzzz");
				item.localPosition = new Vector3(50f, -50f, 0f);
				item.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				item.localEulerAngles = new Vector3(0f, 30f, -90f);
			}
		}

		private void ActiveZZZ(bool active)
		{
			// Does nothing until InitZZZ has created the effect.
			if (zzz)
			{
				zzz.SetActive(active);
			}
		}

		public void SetExtraQueue()
		{
			int extraBuildQueueVipLevel = Config.Inst.VIPUnlockHash[Config.Inst.VIPUnlockIds.ExtraBuildQueueId].UnlockLevel;
			// At or above the unlock VIP level the extra queue is free to use, so it always shows
			// as idle with no countdown.
			if (Data.Inst.User.vipLevel >= extraBuildQueueVipLevel)
			{
				this.visible = true;
				stateControl.SetSelectedPage("idle");
				UIUitls.Set(leftTimeLabel, string.Empty);
				ActiveZZZ(true);
			}
			else
			{
				// An end time above zero shows the slot; with zero, visibility is left as it was.
				if (Data.Inst.City.extraBuildQueueEndTime > 0)
				{
					this.visible = true;
				}

				// the extra build queue is buy but is not use.
				if (Data.Inst.City.extraBuildQueueEndTime > GameUtils.NowUTC())
				{
					// A bought but unused extra queue counts down to its expiry, e.g. an end time
					// 3600 seconds after now shows that hour as the label.
					timeTickType.SetSelectedPage("extraQueue");
					int leftTime = Data.Inst.City.extraBuildQueueEndTime - GameUtils.NowUTC();
					UIUitls.Set(leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
					stateControl.SetSelectedPage("idle");
					ActiveZZZ(true);
				}
				else
				{
					UIUitls.Set(leftTimeLabel, string.Empty);
					stateControl.SetSelectedPage("needMoney");
				}
			}
		}

		private void Init()
		{
			// The guard keeps the effect setup and click wiring to a single run.
			if (isInit)
			{
				return;
			}
			InitZZZ();
			isInit = true;
			onClick.Set((EventContext context) =>
			{
				if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
				{
					return;
				}

				// In a free state with a build present, a tap finishes the upgrade and skips the
				// other branches.
				if (stateControl.selectedPage.Equals("free") || stateControl.selectedPage.Equals("extraFree"))
				{
					if (buildingQueue != null)
					{
						Params param = new Params().Add("buildingId", buildingQueue.id);
						ControllerManager.Inst.SendCommand(CommandType.UPGRADE_COMPLETE, param);
						return;
					}
				}

				if (stateControl.selectedPage.Equals("idle"))
				{
					// Idle taps pass 0 rather than a building id.
					MainCommon.Inst.QueueGotoBuild(0);
				}
				else if (stateControl.selectedPage.Equals("busy") || stateControl.selectedPage.Equals("extraBusy"))
				{
					MainCommon.Inst.QueueGotoBuild(buildingQueue.id);
				}
				else if (stateControl.selectedPage.Equals("needMoney") && isExtraQueue)
				{
					// Only the extra queue opens the purchase window from the needMoney state.
					UIManager.Inst.OpenWindow<ExtraBuildingQueueAddView>(new Params());
				}
			});
		}

		public void InitWithBuilding(nornera.proto.Building buildingQueue)
		{
			Init();
			this.buildingQueue = buildingQueue;
			if (buildingQueue != null)
			{
				QueueProgress();
			}
			else if (isExtraQueue)
			{
				SetExtraQueue();
			}
			else
			{
				UIUitls.Set(leftTimeLabel, string.Empty);
				stateControl.SetSelectedPage("idle");
			}
		}

		private void QueueIsGone()
		{
			processBar.visible = false;
		}

		private void DoBuildIconAni()
		{
			// The icon URL is refreshed on every call, even while the sequence is already running.
			_initBuildingIcon();
			if (buildSequence == null)
			{
				// The work icon is hidden while the building icon animates; StopBuildIconAni sets
				// alpha back to 1.
				workIcon.alpha = 0.001f;
				buildSequence = DG.Tweening.DOTween.Sequence();
				// One cycle runs a 1.5 s fade-in, a 1 s pause, a 1.5 s flip to scaleX -1, a 1.5 s
				// flip back and a 4 s pause, then repeats without end.
				buildSequence.Append(buildingIcon.DoTweenFade(1f, 1.5f).SetEase(DG.Tweening.Ease.OutQuart));
				buildSequence.AppendInterval(1f);

				buildSequence.Append(buildingIcon.DoTweenScaleX(-1f, 1.5f).SetEase(DG.Tweening.Ease.InOutQuad));
				buildSequence.Append(buildingIcon.DoTweenScaleX(1f, 1.5f).SetEase(DG.Tweening.Ease.InOutQuad));
				buildSequence.AppendInterval(4);
				buildSequence.SetLoops(-1);
			}
		}

		private void DoFreeAni()
		{
			float angle = 0f;
			if (freeTween == null)
			{
				freeFlag.rotationY = 0f;
				// Spins the free flag from 0 to 360 degrees over 6 s, looping without end, with a
				// 2 s delay set on the tween.
				freeTween = DG.Tweening.DOTween.To(() => angle, (float fx) => { angle = fx; }, 360f, 6f)
				.OnUpdate(() => { freeFlag.rotationY = angle; })
			   .SetLoops(-1)
					.SetDelay(2f);
			}
		}

		private void StopFreeAni()
		{
			if (freeTween != null)
			{
				// Kill(true) completes the tween before killing it, and the field is cleared so
				// DoFreeAni can build a new one.
				freeTween.Kill(true);
				freeTween = null;
			}
		}

		private void StopBuildIconAni()
		{
			if (buildSequence != null)
			{
				workIcon.alpha = 1f;
				buildingIcon.scaleX = 1f;
				buildSequence.Kill(true);
				buildSequence = null;
			}
		}

		private void _initBuildingIcon()
		{
			string bid = buildingQueue.bid;
			int level = buildingQueue.level;
			buildingIcon.url = _getBuildingIconUrl(bid, level);
		}

		private string _getBuildingIconUrl(string bid, int level)
		{
			// Stays empty when the level is below every threshold.
			string url = string.Empty;
			if (Config.Inst.BuildingIds.CastleId == bid)
			{
				// Thresholds are scanned from the highest down, so the first one at or below the
				// level wins; with thresholds {1, 10, 20} and level 15, i is 1 and the suffix is
				// "_2".
				for(int i = BuildingCommon.Inst.castleChangeLevels.Length - 1; i >= 0; i--)
				{
					if (level >= BuildingCommon.Inst.castleChangeLevels[i])
					{
						url = UIUitls.IconPath("BuildingsQueue", bid + "_" + (i + 1));
						break;
					}
				}
			}else
			{
				for (int i = BuildingCommon.Inst.buildingChangeLevels.Length - 1; i >= 0; i--)
				{
					if (level >= BuildingCommon.Inst.buildingChangeLevels[i])
					{
						url = UIUitls.IconPath("BuildingsQueue", bid + "_" + (i + 1));
						break;
					}
				}
			}
			return url;
		}

		public void QueueProgress()
		{
			if (buildingQueue != null)
			{
				// Times are in the same seconds unit as GameUtils.NowUTC().
				int leftTime = buildingQueue.stateEndTime - GameUtils.NowUTC();
				if (leftTime > 0)
				{
					// build
					timeTickType.SetSelectedPage("build");
					UIUitls.Set(leftTimeLabel, GameUtils.FormatLeftTime(leftTime));

					int buildingFreeTime = BuildingCommon.Inst.GetBuildingFreeTime();
					// Once the remaining time drops to the free-finish limit, the slot switches to
					// the free state and the flag spin replaces the icon animation.
					if (leftTime <= buildingFreeTime)
					{
						stateControl.selectedPage = isExtraQueue ? "extraFree" : "free";
						StopBuildIconAni();
						DoFreeAni();

					}
					else
					{
						stateControl.selectedPage = isExtraQueue ? "extraBusy" : "busy";
						StopFreeAni();
						DoBuildIconAni();
					}

					///ani
					if (!work.playing)
					{
						// When the other queue's work transition is already playing, Play is
						// called on it again just before this item's own Play, so both are started
						// in the same step.
						var main = UIManager.Inst.MainView;
						if (isExtraQueue)
						{
							if (main.UI.defaultBuildingQueue.work.playing)
							{
								main.UI.defaultBuildingQueue.work.Play();
							}
						}else
						{
							if (main.UI.extraBuildingQueue.work.playing)
							{
								main.UI.extraBuildingQueue.work.Play();
							}
						}

						work.Play();
					}

					int totalBuildingTime = buildingQueue.originalEndTime - buildingQueue.stateStartTime;
					// Fill is elapsed over total time, clamped to at least 0.02; a 100 s build
					// with 40 s left fills 0.6, and one just started fills 0.02 instead of 0.
					processBar.fillAmount = Mathf.Max(0.02f, (totalBuildingTime - leftTime) * 1.0f / totalBuildingTime);


					this.processBar.visible = true;
					ActiveZZZ(false);
				}
				else
				{
					// idle
					if (work.playing)
					{
						work.Stop();
					}
					UIUitls.Set(leftTimeLabel, string.Empty);
					stateControl.SetSelectedPage("idle");
					StopFreeAni();
					StopBuildIconAni();

					ActiveZZZ(true);

					// Clearing the build makes later calls take the empty branch below.
					buildingQueue = null;
					QueueIsGone();
				}
			}
			else
			{
				if (work.playing)
				{
					work.Stop();
				}
				// This reads the page chosen by an earlier refresh, before SetExtraQueue below can
				// change it.
				if (stateControl.selectedPage.Equals("needMoney") && isExtraQueue)
				{
					ActiveZZZ(false);
				}
				else
				{
					ActiveZZZ(true);
				}

				StopFreeAni();
				StopBuildIconAni();
				QueueIsGone();
				if (isExtraQueue)
				{
					SetExtraQueue();
				}
			}
		}

		public override void Dispose()
		{
			// The tweens are stopped first so none keeps writing to the icon or flag after they
			// are disposed.
			StopFreeAni();
			StopBuildIconAni();
			base.Dispose();
		}
	}
}
