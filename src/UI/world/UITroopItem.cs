/*
 * Renders one troop row of a union castle. InitWithData stores the troop, its soldier counts and
 * the castle info, then either shows an empty row or fills the name, total soldiers and a stay or
 * marching state. Marching rows show a countdown that TimeProgress refreshes each time it is
 * called. The IsExtend setter rebuilds the soldier breakdown list, and the speed and send-back
 * handlers read the stored troop when clicked.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;
using config;
using UI.components;
using data;
using manager;

namespace UI.world
{
	public class UITroopItem : GComponent
	{
		public Controller extendShow;
		public Controller type;
		public Controller troopsState;
		public GTextField username;
		public GTextField troopLabel;
		public GList soldierList;
		public GProgressBar countDownPb;
		public GButton speedButton;
		public GButton sendBackButton;
		public const string URL = "ui://i60idwkiukmrj";

		/// <summary>
		/// Survives re-initialisation: InitWithData reapplies it, so an expanded row stays expanded
		/// and shows the new soldiers.
		/// </summary>
		private bool _isExtend = false;
		public bool isSetUser = false;
		/// <summary>
		/// The whole march duration, originalEndTime minus startTime, used as the progress
		/// denominator. It is set only on the marching path.
		/// </summary>
		private int totalTime;
		public TroopsData troopsData;
		private Dictionary<string, int> soldierDict;
		private UnionCastleInfo unionCastleInfo;

		public static UITroopItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITroopItem).Namespace);
			return (UITroopItem)UIPackage.CreateObject("world", "TroopItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			extendShow = GetControllerAt(0);
			type = GetControllerAt(1);
			troopsState = GetControllerAt(2);
			username = (GTextField)GetChildAt(1);
			troopLabel = (GTextField)GetChildAt(3);
			soldierList = (GList)GetChildAt(6);
			countDownPb = (GProgressBar)GetChildAt(9);
			speedButton = (GButton)GetChildAt(10);
			sendBackButton = (GButton)GetChildAt(11);
		}

		/// <summary>
		/// Any assignment, even of the same value, rebuilds the soldier list and switches the
		/// extendShow page.
		/// </summary>
		public bool IsExtend
		{
			get { return _isExtend; }
			set
			{
				_isExtend = value;
				SetExtend();
			}
		}

		public string Type
		{
			get { return type.selectedPage; }
		}

		public void InitWithData(TroopsData troopsData, Dictionary<string, int> soldierDict, UnionCastleInfo castleInfo)
		{
			this.troopsData = troopsData;
			this.soldierDict = soldierDict;
			unionCastleInfo = castleInfo;
			// A null troop yields an empty slot: both controllers go to "none", and the soldier
			// list collapses to zero height.
			if (troopsData == null)
			{
				type.SetSelectedPage("none");
				troopsState.SetSelectedPage("none");
				IsExtend = false;
				return;
			}
			type.SetSelectedPage("troop");
			UIUitls.Set(username, troopsData.name);
			int soldierNumber = 0;
			// Sums every soldier count, e.g. {a:100, b:50} shows 150. A null or empty dictionary
			// shows 0.
			if (soldierDict != null && soldierDict.Count > 0)
			{
				foreach (KeyValuePair<string, int> item in soldierDict)
				{
					soldierNumber += item.Value;
				}
			}
			UIUitls.Set(troopLabel, soldierNumber);
			if (troopsData.state == TroopsData.TroopsState.TROOPS_STATE_STAY)
			{
				SetTroopsStayControl();
			}
			else
			{
				troopsState.SetSelectedPage("marching");
				totalTime = troopsData.originalEndTime - troopsData.startTime;
				// Speeding up is offered only to the troop's owner or the castle commander.
				speedButton.visible = troopsData.uid == Data.Inst.User.uid || unionCastleInfo.commanderUid == Data.Inst.User.uid;
				TimeProgress();
			}
			// Send-back shows only to the commander, and never on the commander's own troop.
			sendBackButton.visible = unionCastleInfo.commanderUid == Data.Inst.User.uid && unionCastleInfo.commanderUid != troopsData.uid;
			// Reassigning the current flag reruns SetExtend, so the breakdown reflects the new
			// dictionary.
			IsExtend = _isExtend;

			// Handlers are installed with Set, which replaces earlier ones, so repeated
			// InitWithData calls do not duplicate clicks.
			ButtonHandler();
		}

		/// <summary>
		/// A staying troop's page follows the castle state. Building and destroying get their own
		/// pages, and any other state shows "stay".
		/// </summary>
		private void SetTroopsStayControl()
		{
			if (unionCastleInfo.unionCastleState == UnionCastleInfo.UnionCastleState.STATE_BUILDING)
			{
				troopsState.SetSelectedPage("build");
			}
			else if (unionCastleInfo.unionCastleState == UnionCastleInfo.UnionCastleState.STATE_DESTROYING)
			{
				troopsState.SetSelectedPage("destroy");
			}
			else
			{
				troopsState.SetSelectedPage("stay");
			}
		}

		private void SetExtend()
		{
			// Returns existing rows to the pool before rebuilding, so items are reused rather than
			// piling up.
			soldierList.RemoveChildrenToPool();
			float height = 0;
			if (_isExtend && soldierDict != null && soldierDict.Count > 0)
			{
				foreach (KeyValuePair<string, int> item in soldierDict)
				{
					UITroopsSoldierItem itemObj = (UITroopsSoldierItem)soldierList.AddItemFromPool();
					itemObj.InitWithSoldier(item.Key, item.Value);
					// The list height is the sum of the item heights, e.g. three 40-pixel rows
					// give 120. When collapsed or empty it is 0.
					height += itemObj.actualHeight;
				}
			}
			extendShow.SetSelectedPage(_isExtend ? "extend" : "none");
			soldierList.SetSize(soldierList.width, height);
		}

		private void ButtonHandler()
		{
			speedButton.onClick.Set(context =>
			{
				// Stops the click from bubbling to ancestor objects.
				context.StopPropagation();

				Params _params = new Params()
				{
					{ "queueId", troopsData.id },
					{ "rallyTroopsData", troopsData },
				};
				UIManager.Inst.OpenFull<TroopsSpeedView>(_params);
			});

			sendBackButton.onClick.Set(context =>
			{
				context.StopPropagation();

				// The params are built once per click, outside the confirm callback, and the
				// command is sent only if the player confirms.
				Params _params = new Params();
				_params.Add("troopsId", troopsData.id);
				UIManager.Inst.Confirm(MessageKey.Embassy_sendBack, () =>
				{
					ControllerManager.Inst.SendCommand(CommandType.SEND_BACK_REINFORCE_TROOPS, _params);
				});
			});
		}

		public void TimeProgress()
		{
			// Only marching rows with a positive duration update. The totalTime > 0 check also
			// keeps the division below from dividing by zero.
			if (totalTime > 0 && troopsData != null && troopsState.selectedPage.Equals("marching"))
			{
				int leftTime = troopsData.endTime - GameUtils.NowUTC();
				if (leftTime > 0)
				{
					// Percent elapsed: totalTime 600 s with 150 s left gives 100 * 450 / 600 = 75.
					countDownPb.value = (100 * (totalTime - leftTime)) / (float)totalTime;
					countDownPb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
				}
				else
				{
					// When time runs out, the row moves to a stay-family page that is never
					// "marching", so later calls to this method do nothing.
					SetTroopsStayControl();
					// When the player's own troop, not the commander's, reaches zero, an open
					// castle view rechecks its replace button.
					if (troopsData.uid == Data.Inst.User.uid && troopsData.uid != unionCastleInfo.commanderUid)
					{
						UnionCastleInfoView view = UIManager.Inst.GetOpenedView<UnionCastleInfoView>();
						if (view != null)
						{
							view.CheckReplaceBtnShow();
						}
					}
				}
			}
		}
	}
}
