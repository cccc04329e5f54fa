/*
 * A FairyGUI row showing one troop in a rally, a reinforcement or a temple board. It shows the
 * owner name and the total soldier count, a countdown bar while the troop is not yet stationed,
 * and a list of soldier rows (plus a hero row) that can be expanded. Each of the three Init
 * methods stores the troop, the sponsor flag and the page tag, then calls InitCommon. InitCommon
 * parses the soldier string into soldierDict and totalNumber, refreshes the labels, re-applies the
 * expand state and binds the speed and send-back buttons. SetExtend rebuilds the child list from
 * that shared state. ConstructFromXML must run before any Init, and the bar advances only when
 * TimeProgress is called again, since nothing here schedules it.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using nornera.proto;
using System.Collections.Generic;
using data;
using UI.components;


namespace UI.mass
{
	public class UIRallyTroopItem : GComponent
	{
		public Controller stateShow;
		public Controller extendShow;
		public GTextField username;
		public GTextField allyTroopLabel;
		public GProgressBar countDownPb;
		public GButton sendBackButton;
		public GButton speedButton;
		public GList soldierList;
		public const string URL = "ui://acuy146acsay5";

		/// <summary>
		/// Full march span, originalEndTime minus startTime, set only on the queued branch of each
		/// Init; TimeProgress does nothing while it is zero or negative.
		/// </summary>
		int totalTime;
		public TroopsData rallyTroops;
		bool _isExtend; //是否完全展开
        bool isSponsor; //是否是集结发起者,如果是，则展示英雄头像
        string ownerPage; //归属页签

        public Dictionary<string, int> soldierDict;
        public int totalNumber;

		public static UIRallyTroopItem CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIRallyTroopItem).Namespace);
			return (UIRallyTroopItem)UIPackage.CreateObject("mass", "RallyTroopItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers and children are fetched by position, so these indexes must match the
			// child order in the package layout or the casts fail.
			stateShow = this.GetControllerAt(0);
			extendShow = this.GetControllerAt(1);
			username = (GTextField)this.GetChildAt(1);
			allyTroopLabel = (GTextField)this.GetChildAt(3);
			countDownPb = (GProgressBar)this.GetChildAt(4);
			sendBackButton = (GButton)this.GetChildAt(6);
			speedButton = (GButton)this.GetChildAt(7);
			soldierList = (GList)this.GetChildAt(9);
		}

		/// <summary>
		/// Setting this always rebuilds the soldier list through SetExtend, even when the value is
		/// unchanged.
		/// </summary>
		public bool IsExtend
		{
			set
			{
				_isExtend = value;
				SetExtend();
			}
			get
			{
				return _isExtend;
			}
		}

		public void InitWithTroops(TroopsData rallyTroops, int rallyTaskId, bool isSponsor, string ownerPage)
		{
			this.rallyTroops = rallyTroops;
            this.isSponsor = isSponsor;
			this.ownerPage = ownerPage;

            InitCommon();

			if (rallyTroops.state == TroopsData.TroopsState.TROOPS_STATE_STAY)
			{
				stateShow.selectedPage = "complete";
			}
			else
			{
				stateShow.selectedPage = "queue";
				speedButton.visible = ownerPage.Equals("mine") || ownerPage.Equals("joined");
				// For example, startTime 1000 and originalEndTime 1600 give totalTime 600, which
				// TimeProgress uses as the denominator.
				totalTime = rallyTroops.originalEndTime - rallyTroops.startTime;
				TimeProgress();
			}

            RallyTask rallyTask = global::data.Data.Inst.RallyTaskById(rallyTaskId);
            // Send-back shows only when the rally task exists, is not marching, the page is "mine"
            // and this row is not the sponsor's own troop.
            sendBackButton.visible = rallyTask != null && rallyTask.state != RallyTask.RallyState.STATE_MARCH && ownerPage.Equals("mine") && !isSponsor;
		}

        //init with 驻防队列
        public void InitWithReinforce(TroopsData reinforceTroops, int reinforceId, bool isRallyTarget, string targetPage)
        {
            // Same flow as InitWithTroops, but "mine" or "helped" pages show the speed button,
            // send-back uses the ReinforceTask for reinforceId, and isRallyTarget takes the
            // sponsor role, so the hero row appears for the target.
            rallyTroops = reinforceTroops;
            isSponsor = isRallyTarget;
            ownerPage = targetPage;

            InitCommon();

            if (rallyTroops.state == TroopsData.TroopsState.TROOPS_STATE_STAY)
            {
                stateShow.selectedPage = "complete";
            }
            else
            {
                stateShow.selectedPage = "queue";
                speedButton.visible = ownerPage.Equals("mine") || ownerPage.Equals("helped");
                totalTime = rallyTroops.originalEndTime - rallyTroops.startTime;
                TimeProgress();
            }

            ReinforceTask reinforceTask = global::data.Data.Inst.ReinforceTaskById(reinforceId);
            sendBackButton.visible = reinforceTask != null && reinforceTask.state != ReinforceTask.RallyState.STATE_MARCH && ownerPage.Equals("mine") && !isSponsor;
        }

        //init with 神殿董事会队伍
        public void InitWithTempleTroops(TroopsData templeTroops, bool isCommander, string targetPage)
        {
            // Temple variant: there is no task lookup, and send-back depends only on the page
            // being "commander" and this row not being the commander's.
            rallyTroops = templeTroops;
            isSponsor = isCommander;
            ownerPage = targetPage;

            InitCommon();

            if (rallyTroops.state == TroopsData.TroopsState.TROOPS_STATE_STAY)
            {
                stateShow.selectedPage = "complete";
            }
            else
            {
                stateShow.selectedPage = "queue";
                speedButton.visible = ownerPage.Equals("commander") || ownerPage.Equals("reinforced");
                totalTime = rallyTroops.originalEndTime - rallyTroops.startTime;
                TimeProgress();
            }

            sendBackButton.visible = ownerPage.Equals("commander") && !isSponsor;
        }

        private void InitCommon()
        {
            //集结士兵总数
            //拆分soldier数据
            totalNumber = 0;
            // soldierDict is replaced on every Init, so a reused row never lists old soldiers.
            soldierDict = new Dictionary<string, int>();
            // The soldier string holds flat id,count pairs: "s1,10,s2,5" gives soldierDict {s1:10,
            // s2:5} and totalNumber 15. Integer division drops a trailing odd element, and a
            // non-numeric count makes int.Parse throw. A repeated id keeps its last count in the
            // dictionary, but both counts are added to totalNumber.
            if (!string.IsNullOrEmpty(rallyTroops.soldiers))
            {
                string[] arr = rallyTroops.soldiers.Split(',');
                for (int i = 0; i < arr.Length / 2; i++)
                {
                    string sid = arr[i * 2];
                    int count = int.Parse(arr[i * 2 + 1]);
                    soldierDict[sid] = count;
                    totalNumber += count;
                }
            }

            //ui更新
            UIUitls.Set(allyTroopLabel, totalNumber);
            UIUitls.Set(username, rallyTroops.name);

            // Re-assigning the current value forces SetExtend to rebuild rows from the new
            // soldierDict and hero while keeping the expand state of a reused row.
            IsExtend = _isExtend;

            //item事件绑定
            speedButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                // The lambda reads the rallyTroops field at click time, so it acts on whichever
                // troop was bound last.
                Params _params = new Params { { "queueId", rallyTroops.id }, {"rallyTroopsData", rallyTroops } };
                UIManager.Inst.OpenFull<UI.components.TroopsSpeedView>(_params);
            });

            sendBackButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                Params _params = new Params();
                _params.Add("troopsId", rallyTroops.id);
                // The send-back command goes out only after the player accepts the confirm dialog.
                UIManager.Inst.Confirm(MessageKey.Embassy_sendBack, () => {
                    ControllerManager.Inst.SendCommand(CommandType.SEND_BACK_REINFORCE_TROOPS, _params);
                });
            });
        }

        void SetExtend()
        {
            // Old rows go back to the pool first, so rebuilding never leaves stale soldier rows.
            soldierList.RemoveChildrenToPool();
            float totalHeight = 0;
            if (_isExtend)
            {
                // The hero row comes first and only for the sponsor when the troop carries a hero.
                if (isSponsor && rallyTroops.hero != null)
                {
                    UITroopsInfoItem item = (UITroopsInfoItem)soldierList.AddItemFromPool();
                    item.InitWithHero(rallyTroops.hero);
                    totalHeight += item.actualHeight;
                }

                if (soldierDict != null && soldierDict.Count > 0)
                {
                    foreach (var kv in soldierDict) //创建士兵信息list
                    {
                        UITroopsInfoItem item = (UITroopsInfoItem)soldierList.AddItemFromPool();
                        item.InitWithSoldier(kv.Key, kv.Value);
                        totalHeight += item.actualHeight;
                    }

                    // A single soldier type gets at least 48 height: one 40-high row becomes 48.
                    // With a hero row the sum already includes it.
                    if (soldierDict.Count == 1)
                    {
                        totalHeight = Mathf.Max(totalHeight, 48f);
                    }
                }  
            }
            extendShow.selectedPage = _isExtend ? "extend" : "none";
            // When collapsed, totalHeight stays 0, so the list takes no space.
            soldierList.SetSize(soldierList.width, totalHeight);
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        public void TimeProgress()
        {
            if (totalTime > 0 && rallyTroops != null)
            {
				int endTime = rallyTroops.endTime;
				int now = GameUtils.NowUTC();
				if (endTime <= now)
				{
					// Only the display switches to "complete"; the troop data is left unchanged.
					stateShow.selectedPage = "complete";
				}
				else 
				{
					int leftTime = endTime - now;
					// With totalTime 600 and leftTime 150 the bar reads 75. The denominator is the
					// original span while leftTime counts to endTime, so an endTime earlier than
					// originalEndTime makes the bar start above zero.
					countDownPb.value = 100f * (totalTime - leftTime) / totalTime;
					countDownPb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
				}
            }
        }
    }
}
