/*
 * Implements the dragon cave screens: the dragon list and its rows, the tribute screen with its
 * goods tiles, and a quantity picker that sends the tribute command. DragonView copies the dragon
 * config once and sorts it: owned first, then unlocked, then by castle level. Its rows open the
 * detail or recruit screens. PayTributeView builds a layered Spine animation once and keeps the
 * instances in spines by fixed index. PlayRewardAnimation replays them and fires a delayed tween
 * that flies reward icons to the counters. Tapping an owned tribute tile opens TributeNumView,
 * which caps its slider at the owned count and previews the gains.
 */
using System.Collections.Generic;
using data;
using DG.Tweening;
using FairyGUI;
using manager;
using config;

namespace UI.dragoncave
{
	public class DragonView : BaseView<UIDragon>
	{
		/// <summary>
		/// Sorted copy of all configured dragons, built once in BeforeData, so a data change
		/// re-renders the rows but does not re-sort them.
		/// </summary>
		private List<config.Dragon> _tempDragons;

		public DragonView ()
		{
		}

		protected override UIDragon InitUI ()
		{
			return UIDragon.CreateInstance ();
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.DIAMOND;
		}

		protected override void BeforeData ()
		{
			_tempDragons = new List<config.Dragon> ();
			UIUitls.SetList (UI.dragonList, RenderListItem);
			foreach (var configDragon in Config.Inst.DragonHash.Dict.Values) {
				_tempDragons.Add (configDragon);
			}
			SortDragons ();
		}

		protected override void SetData ()
		{
			UI.dragonList.numItems = _tempDragons.Count;
		}

		private void RenderListItem (int index, GObject obj)
		{
			var item = (UIDragonItem)obj;

			var configDragon = _tempDragons [index];

			item.InitWithData (configDragon);
		}

		private void SortDragons ()
		{
			_tempDragons.Sort (delegate(config.Dragon a, config.Dragon b) {
				// Each comparison is negated, so higher existence and unlock values sort first.
				// Ties then go by ascending unlock castle level, so locked dragons needing castle
				// 5 and 10 appear in that order.
				int result = -DragonCommon.Inst.DragonIsExist (a.Id).CompareTo (DragonCommon.Inst.DragonIsExist (b.Id));
				if (result == 0) {
					result = -DragonCommon.Inst.DragonIsUnlock (a.Id).CompareTo (DragonCommon.Inst.DragonIsUnlock (b.Id));
					if (result == 0) {
						result = Config.Inst.DragonHash [a.Id].UnlockCastleLevel.CompareTo (Config.Inst.DragonHash [b.Id].UnlockCastleLevel);
					}
				}
				return result;
			});
		}

		protected override DataType[] DataInterests ()
		{
			return new []{ DataType.DRAGONS };
		}
	}

	public class UIDragonItem : GLabel
	{
		public Controller stateShow;

		public GButton detailButton;
		public GButton recruitButton;

		public GTextField powerLabel;
		public GGroup powerGp;
		public GTextField lockLabel;

		public const string URL = "ui://wx6twwzzqpjs3";

		public UIDragonItem ()
		{
		}

		/// <summary>
		/// The row state depends on whether the player owns the dragon. Owned dragons show their
		/// level and power; otherwise the castle's max level decides between locked and unlock.
		/// </summary>
		public void InitWithData (config.Dragon configDragon)
		{
			var did = configDragon.Id;
			((UIDragonIcon)GetChild ("icon")).InitWithGid (did);
			nornera.proto.Dragon dataDragon = global::data.Data.Inst.DragonByDid (did);
			if (dataDragon != null) {
				title = configDragon.Name + GameUtils.FormatStr ("(Lv.{0})", dataDragon.level);
				stateShow.selectedPage = "dragon";
				UIUitls.Set (powerLabel, DragonCommon.Inst.GetDragonPower (dataDragon.id));
				// Recomputes the group bounds right after the power text changes, so the group's
				// layout matches the new text.
				powerGp.EnsureBoundsCorrect ();
			}
			else {
				title = configDragon.Name;
				var maxLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.CastleId);
				if (maxLevel < configDragon.UnlockCastleLevel) {
					stateShow.selectedPage = "locked";
					// A required castle level beyond the number of castle upgrade entries cannot
					// be reached, so the Dragon_tempNotOpen text is shown instead of the level.
					// With 30 entries, a requirement of 31 shows that text.
					if (configDragon.UnlockCastleLevel > Config.Inst.CastleUpgradeList.Array.Count) {
						UIUitls.Set (lockLabel, Locale.Text (LocaleKey.Dragon_tempNotOpen));
					}
					else {
						UIUitls.Set (lockLabel, Locale.Text (LocaleKey.Dragon_unlock, configDragon.UnlockCastleLevel));
					}
				}
				else {
					stateShow.selectedPage = "unlock";
				}
			}
			// Both handlers are replaced on each InitWithData, so a reused row opens the dragon it
			// now shows.
			detailButton.onClick.Set (delegate {
				var commandParams = new Params {
					{ "dragonId", dataDragon.id },
					
				};
				UIManager.Inst.OpenFull<DragonDetailView> (commandParams);
			});
			recruitButton.onClick.Set (delegate {
				var commandParams = new Params {
					{ "did", did },
				};
				UIManager.Inst.OpenFull<DragonRecruitView> (commandParams);
			});
		}

		public static UIDragonItem CreateInstance ()
		{

			manager.UIManager.Inst.AddPackage (typeof(UIDragonItem).Namespace);
			return (UIDragonItem)UIPackage.CreateObject ("dragoncave", "DragonItem");
		}

		/// <summary>
		/// Fields are bound by controller and child position in the DragonItem component.
		/// </summary>
		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML (xml);

			stateShow = GetControllerAt (0);
			detailButton = (GButton)GetChildAt (3);
			recruitButton = (GButton)GetChildAt (4);
			powerLabel = (GTextField)GetChildAt (6);
			powerGp = (GGroup)GetChildAt (7);
			lockLabel = (GTextField)GetChildAt (8);
		}
	}

	public class PayTributeView : BaseView<UIPayTribute>
	{
		private List<string> _tributeGoodsKeys;
		/// <summary>
		/// _sequence holds the latest reward tween so Dispose can kill it. spines holds the
		/// animation objects in creation order, and PlayRewardAnimation addresses them by index.
		/// </summary>
		private DG.Tweening.Sequence _sequence;
		private List<UnityEngine.GameObject> spines = new List<UnityEngine.GameObject> ();

		public PayTributeView ()
		{
		}

		protected override UIPayTribute InitUI ()
		{
			return UIPayTribute.CreateInstance ();
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.RESOURCE;
		}

		protected override void BeforeData ()
		{
			UI.backImg.icon = UIUitls.LoadJpg ("dragon", "dragon_pay");

			UnityEngine.GameObject monsterResourceGO = UnityEngine.Resources.Load<UnityEngine.GameObject> ("Spines/DragonPay");

			// The Spine setup runs only if the loaded prefab passes the asset check; otherwise
			// spines stays empty and PlayRewardAnimation skips the animation part.
			if (SpineManager.Inst.CheckSpineAsset (monsterResourceGO)) {
				UnityEngine.GameObject monsterReal = UnityEngine.Object.Instantiate (monsterResourceGO);
				monsterReal.name = "std1";

				UnityEngine.Vector3 oriScale = monsterReal.transform.localScale;

				monsterReal.transform.localEulerAngles = new UnityEngine.Vector3 (0f, 0f, 0f);
				monsterReal.transform.localScale = new UnityEngine.Vector3 (49f, 49f, 49f);
				monsterReal.transform.localPosition = new UnityEngine.Vector3 (186.5f, -261f, 0f);

				Spine.AnimationState ani = monsterReal.GetComponent <Spine.Unity.SkeletonAnimation> ().AnimationState;
				ani.SetAnimation (0, "std1", true);
				spines.Add (monsterReal);
				monsterReal.GetComponent <Spine.Unity.SkeletonAnimation> ().gameObject.GetComponent<UnityEngine.MeshRenderer> ().sortingOrder = 500;
				// The base is cloned four times after its sorting order is set, and each clone is
				// then renamed and reordered. spines ends up as 0 base, 1 playjinbi1vs2, 2 std2, 3
				// std3, 4 playjinbi2vs3.
				UnityEngine.GameObject caidai_fla = UnityEngine.Object.Instantiate (monsterReal);
				UnityEngine.GameObject playjingbi = UnityEngine.Object.Instantiate (monsterReal);
				UnityEngine.GameObject std3 = UnityEngine.Object.Instantiate (monsterReal);
				UnityEngine.GameObject playjingbi1 = UnityEngine.Object.Instantiate (monsterReal);

				caidai_fla.name = "playjinbi1vs2";
				caidai_fla.GetComponent <Spine.Unity.SkeletonAnimation> ().gameObject.GetComponent<UnityEngine.MeshRenderer> ().sortingOrder = 800;

				// Clones are parented to the base, so wrapping the base in one GoWrapper puts all
				// five into the holder.
				caidai_fla.transform.parent = monsterReal.transform;
				// The two coin layers start inactive and are switched on only by
				// PlayRewardAnimation, which hides them again when their animation completes.
				caidai_fla.SetActive (false);
				spines.Add (caidai_fla);

				playjingbi.name = "std2";
				playjingbi.GetComponent <Spine.Unity.SkeletonAnimation> ().gameObject.GetComponent<UnityEngine.MeshRenderer> ().sortingOrder = 1000;

				playjingbi.transform.parent = monsterReal.transform;
				ani = playjingbi.GetComponent <Spine.Unity.SkeletonAnimation> ().AnimationState;
				ani.SetAnimation (0, "std2", true);
				spines.Add (playjingbi);

				std3.name = "std3";
				std3.GetComponent <Spine.Unity.SkeletonAnimation> ().gameObject.GetComponent<UnityEngine.MeshRenderer> ().sortingOrder = 2000;

				std3.transform.parent = monsterReal.transform;
				ani = std3.GetComponent <Spine.Unity.SkeletonAnimation> ().AnimationState;
				ani.SetAnimation (0, "std3", true);
				spines.Add (std3);

				playjingbi1.name = "playjinbi2vs3";
				playjingbi1.GetComponent <Spine.Unity.SkeletonAnimation> ().gameObject.GetComponent<UnityEngine.MeshRenderer> ().sortingOrder = 1500;

				playjingbi1.transform.parent = monsterReal.transform;
				playjingbi1.SetActive (false);
				spines.Add (playjingbi1);

				GoWrapper wrapper = new GoWrapper (monsterReal);
				wrapper.supportStencil = true;
				UI.holder.SetNativeObject (wrapper);
			}

			_tributeGoodsKeys = new List<string> ();
			((UIResourceIcon)UI.dragonSoulIcon).InitWithRid (Config.Inst.ResourceIds.DragonSoulId);
			((UIResourceIcon)UI.obsidianIcon).InitWithRid (Config.Inst.ResourceIds.ObsidianId);
			// Tapping a tile with a positive owned count opens the quantity picker; a tile with
			// none owned shows the goods info popup instead.
			UIUitls.SetList (UI.treasureList, RenderTributeListItem, delegate(EventContext context) {
				var item = (UITreasureItem)context.data;
				if (item.number > 0) {
					var commandParams = new Params {
						{ "gid", item.Gid }
					};
					UIManager.OpenWindow<TributeNumView> (commandParams);
				}
				else {
					PopupV (global::UI.components.UIThingInfoPop.CreateInstance ().InitWithTid (item.Gid), item);
				}
			}, false);
			foreach (var gid in Config.Inst.DragonTributeGoodsHash.Dict.Keys) {
				_tributeGoodsKeys.Add (gid);
			}
			// Tribute goods sort by owned count, highest first, then by id, so equal counts keep a
			// fixed order. Sorting happens only here, so later count changes update the numbers
			// without reordering the tiles.
			_tributeGoodsKeys.Sort (delegate(string a, string b) {
				int result = -UICommon.Inst.GetGoodsOwnCount (a).CompareTo (UICommon.Inst.GetGoodsOwnCount (b));
				if (result == 0) {
					result = string.Compare (a, b);
				}
				return result;
			});
		}

		protected override void SetData ()
		{
			UIUitls.Set (UI.dragonSoulLabel, UICommon.Inst.GetUserResourceById (Config.Inst.ResourceIds.DragonSoulId));
			UIUitls.Set (UI.obsidianLabel, UICommon.Inst.GetUserResourceById (Config.Inst.ResourceIds.ObsidianId));
			UI.treasureList.numItems = _tributeGoodsKeys.Count;
			// The empty tip depends on the configured tribute goods, not on owned ones, so it
			// shows only when the config lists none.
			UI.emptyTip.visible = _tributeGoodsKeys.Count == 0;
		}

		private void RenderTributeListItem (int index, GObject obj)
		{
			var item = (UITreasureItem)obj;

			var gid = _tributeGoodsKeys [index];

			item.InitWithData (gid);
		}

		/// <summary>
		/// Runs when the one-shot collect animation finishes. It resets the pose and unsubscribes
		/// itself, so repeated plays do not stack this handler, then resumes the std1 loop.
		/// </summary>
		private void _Spine0CompleteEvent (Spine.TrackEntry trackEntry)
		{
			spines [0].GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.SetToSetupPose ();
			var ani = spines [0].GetComponent<Spine.Unity.SkeletonAnimation> ().AnimationState;
			ani.ClearTracks ();
			ani.Complete -= _Spine0CompleteEvent;
			ani.SetAnimation (0, "std1", true);
		}

		public void PlayRewardAnimation (string gid)
		{
			// Uses spines 0, 1 and 4, whose roles come from the creation order in BeforeData.
			if (spines.Count > 0) {
				spines [0].GetComponent<Spine.Unity.SkeletonAnimation> ().skeleton.SetToSetupPose ();
				var ani1 = spines [0].GetComponent<Spine.Unity.SkeletonAnimation> ().AnimationState;
				ani1.ClearTracks ();

				ani1.SetAnimation (0, "shouji", false);
				ani1.Complete += _Spine0CompleteEvent;

				spines [1].SetActive (true);
				var ani2 = spines [1].GetComponent<Spine.Unity.SkeletonAnimation> ().AnimationState;
				ani2.SetAnimation (0, "jingbi1v2", false);
				ani2.Complete += delegate(Spine.TrackEntry trackEntry) {
					spines [1].SetActive (false);
				};


				spines [4].SetActive (true);
				var ani3 = spines [4].GetComponent<Spine.Unity.SkeletonAnimation> ().AnimationState;
				ani3.SetAnimation (0, "jingbi2v3", false);
				ani3.Complete += delegate(Spine.TrackEntry trackEntry) {
					spines [4].SetActive (false);
				};
			}

			// After a 0.2 second delay, reward icons fly from a point near the background's right
			// edge to the dragon soul and obsidian icons. Only the resources that the goods
			// actually grant get an icon.
			_sequence = DG.Tweening.DOTween.Sequence ();
			_sequence.SetDelay (0.2f);
			_sequence.AppendCallback (() => {
				var fromPos = new UnityEngine.Vector2 (UI.backImg.x + UI.backImg.width - 100f, UI.backImg.y + 166f);

				var dragonTributeGoods = Config.Inst.DragonTributeGoodsHash [gid];
				if (dragonTributeGoods.DragonSoul > 0) {
					var toPos = new UnityEngine.Vector2 (UI.dragonSoulIcon.x, UI.dragonSoulIcon.y);
					UIEffect.Inst.GetReward (Config.Inst.ResourceIds.DragonSoulId, UI, fromPos, toPos, UI.dragonSoulIcon);
				}
				if (dragonTributeGoods.Obsidian > 0) {
					var toPos = new UnityEngine.Vector2 (UI.obsidianIcon.x, UI.obsidianIcon.y);
					UIEffect.Inst.GetReward (Config.Inst.ResourceIds.ObsidianId, UI, fromPos, toPos, UI.obsidianIcon);
				}
			});
			_sequence.SetAutoKill (true).Play ();

		}

		protected override DataType[] DataInterests ()
		{
			return new []{ DataType.GOODSS, DataType.USER_RESOURCE };
		}

		public override void Dispose ()
		{
			// Kill(true) completes the pending tween before killing it, so its delayed callback
			// cannot run after the base view is disposed.
			if (_sequence != null) {
				_sequence.Kill (true);
			}
			base.Dispose ();
		}
	}

	/// <summary>
	/// A tribute goods tile; InitWithData stores the id and owned count that the tribute list's
	/// click handler reads.
	/// </summary>
	public class UITreasureItem : GButton
	{
		public GTextField goodsCount;

		public const string URL = "ui://wx6twwzzmrqrb";

		public UITreasureItem ()
		{
		}

		public string Gid{ get; private set; }

		// 拥有量
		public int number{ get; private set; }

		public void InitWithData (string gid)
		{
			Gid = gid;
			var icon = (UIGoodsIcon)GetChild ("icon");
			icon.InitWithGid (gid);
			number = UICommon.Inst.GetGoodsOwnCount (gid);
			UIUitls.Set (goodsCount, number);
			// Goods with none owned are grayed out and their count is hidden.
			icon.grayed = number == 0;
			goodsCount.visible = number > 0;
		}

		public static UITreasureItem CreateInstance ()
		{

			manager.UIManager.Inst.AddPackage (typeof(UITreasureItem).Namespace);
			return (UITreasureItem)UIPackage.CreateObject ("dragoncave", "TreasureItem");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML (xml);

			goodsCount = (GTextField)GetChildAt (1);
		}
	}

	public class TributeNumView : BaseView<UITributeNum>
	{
		/// <summary>
		/// _goodsId is the owned goods record's id sent with the command, while _gid is the config
		/// id used for lookups.
		/// </summary>
		private int _goodsId;
		private string _gid;
		private int useNumber;
		private int maxNumber;
		private int minValue;
		private config.DragonTributeGoods tributeGoods;
		public TributeNumView ()
		{
		}

		protected override UITributeNum InitUI ()
		{
			return UITributeNum.CreateInstance ();
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.RESOURCE;
		}

		protected override void Handle ()
		{
			// The command sends the goods record id and the current slider value, both read when
			// the button is clicked.
			UI.tributeButton.onClick.Set (delegate {
				var commandParams = new Params {
					{ "goodsId", _goodsId },
					{ "number", useNumber }
				};
				SendCommand (CommandType.DRAGON_PAY_TRIBUTE, commandParams);
			});
		}

		protected override void BeforeData ()
		{
			_gid = ViewParam.GetString ("gid");
			((UIGoodsIcon)UI.goodsIcon).InitWithGid (_gid);
			var configGoods = Config.Inst.GoodsHash [_gid];
			UIUitls.Set (UI.goodsName, configGoods.Name);
			UIUitls.Set (UI.goodsDesc, configGoods.Description);
			tributeGoods = Config.Inst.DragonTributeGoodsHash [_gid];
			// Shows both gain counters or just one of them; if neither value is positive, the
			// controller keeps its current page.
			if (tributeGoods.DragonSoul > 0 && tributeGoods.Obsidian > 0) {
				UI.gainThingsControl.SetSelectedPage ("all");
			}
			else if (tributeGoods.DragonSoul > 0) {
				UI.gainThingsControl.SetSelectedPage ("dragonSoul");
			}
			else if (tributeGoods.Obsidian > 0) {
				UI.gainThingsControl.SetSelectedPage ("obsidian");
			}
			((UIResourceIcon)UI.dragonSoulIcon).InitWithRid (Config.Inst.ResourceIds.DragonSoulId);
			((UIResourceIcon)UI.obsidianIcon).InitWithRid (Config.Inst.ResourceIds.ObsidianId);
		}

		protected override void SetData ()
		{
			var selectedGoods = global::data.Data.Inst.GoodsByGid (_gid);
			// When none are owned, maxNumber becomes 0 but _goodsId keeps its earlier value; the
			// button is enabled only when both are positive.
			if (selectedGoods != null) {
				_goodsId = selectedGoods.id;
				maxNumber = selectedGoods.number;
			}
			else {
				maxNumber = 0;
			}
			var selectable = _goodsId > 0 && maxNumber > 0;
			UI.tributeButton.touchable = selectable;
			UI.tributeButton.grayed = !selectable;
			UIUitls.Set (UI.ownLabel, maxNumber);
			// minValue is 1 when at least one is owned and 0 otherwise, so the slider's start
			// never exceeds its maximum: owning 0 gives a 0..0 slider.
			minValue = UnityEngine.Mathf.Min (1, maxNumber);
			((global::UI.components.UINumberSlider)UI.numberSlider).Init (maxNumber, minValue, minValue, delegate {
				UpdateUseNumber ();
			}, false, 40);
			// Reads the slider once right after init, so the labels match its starting value
			// before any drag.
			UpdateUseNumber ();
		}

		private void UpdateUseNumber ()
		{
			useNumber = ((global::UI.components.UINumberSlider)UI.numberSlider).Number;
			// Previews gains as amount times per-item yield: 3 goods yielding 20 dragon soul each
			// show 60.
			UIUitls.Set (UI.dragonSoulLabel, useNumber * tributeGoods.DragonSoul);
			UIUitls.Set (UI.obsidianLabel, useNumber * tributeGoods.Obsidian);
		}
	}
}
