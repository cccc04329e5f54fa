/*
 * Builds one row of the title-appointment list from a title config, a privilege flag and the
 * current holder data, then wires its buttons. Init stores the title id and holder uid in fields
 * that the click handlers read later, picks a controller page from holder and privilege, and sizes
 * the buff list to its rows. The appoint button sends an award command or opens the member view;
 * the cancel button sends a revoke command for the holder.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using config;
using UI.components;
using UI.embassy;
using UI.role;

namespace UI.world
{
	public class UITempleAppointItem : GComponent
	{
		public Controller type;
		public GLabel playerIcon;
		public GLabel officerIcon;
		public GList buffList;
		public GTextField officerName;
		public GTextField nameLabel;
		public GGroup nameGp;
		public GButton appointButton;
		public GButton cancelButton;
		public Transition t0;
		public const string URL = "ui://i60idwkidc8nr";

		public static UITempleAppointItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UITempleAppointItem).Namespace);
			return (UITempleAppointItem)UIPackage.CreateObject("world", "TempleAppointItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			playerIcon = (GLabel)GetChildAt(1);
			officerIcon = (GLabel)GetChildAt(2);
			buffList = (GList)GetChildAt(3);
			officerName = (GTextField)GetChildAt(4);
			nameLabel = (GTextField)GetChildAt(5);
			nameGp = (GGroup)GetChildAt(6);
			appointButton = (GButton)GetChildAt(8);
			cancelButton = (GButton)GetChildAt(10);
			t0 = GetTransitionAt(0);
		}

		// 初始化
		public string tid;
		public int vassalUid;
		public void Init(VassalTitle cfgVassalTitle, bool _privilege, KingdomTitlesData titleData) {
			// 是否拥有权限
			// 官员id
			tid = cfgVassalTitle.Id;
			// Reset first so a row reused for a vacant title does not keep the previous holder's
			// uid.
			vassalUid = 0;
			(officerIcon as UIVassalIcon).InitWithVassal(tid);
			bool isKingOrQueen = tid.Equals(Config.Inst.VassalTitleIds.KingId) ||
				tid.Equals(Config.Inst.VassalTitleIds.QueenId);
			officerName.textFormat.size = isKingOrQueen ? 24 : 20;
			UIUitls.Set(officerName, cfgVassalTitle.Name);
			UIUitls.Set(nameLabel, string.Empty);
			// Page choice: a king or queen holder gets "check" and a row click that opens the
			// holder's role view; another holder gets "cancel" with privilege, else "check"; a
			// vacant title gets "appoint" with privilege, else "none".
			if (titleData != null) {
				vassalUid = titleData.uid;
				if (isKingOrQueen) {
					type.SetSelectedPage("check");
					onClick.Set(()=>{
						// The handler stays when the row is initialised again, so a vacant
						// title opens nothing.
						if (vassalUid == 0) return;
						var tempView = UIManager.Inst.GetCurrentView<TempleAppointView>();
						// With a target role set, every view closes before the role view opens;
						// otherwise the role view opens on top.
						if (tempView.TargetRole != null) {
							UIManager.Inst.CloseAll();
							UIManager.Inst.OpenFull<RoleInfoView>(new Params {
								{ "roleUid", vassalUid }
							});
						} else {
							UIManager.Inst.OpenFull<RoleInfoView>(new Params {
								{ "roleUid", vassalUid }
							});
						}
					});
				} else if (_privilege) {
					type.SetSelectedPage("cancel");
				} else {
					type.SetSelectedPage("check");
				}
				(playerIcon as UIPlayerIcon).InitWithLeader(titleData.leader, titleData.lockedFigure);
				UIUitls.Set(nameLabel, GameUtils.FormatTagAndName(titleData.unionTag, titleData.userName));
			} else {
				if (_privilege) {
					type.SetSelectedPage("appoint");
				} else {
					type.SetSelectedPage("none");
				}
			}
			// Buffs and BuffValues are comma-separated lists read pairwise by index, so BuffValues
			// needs at least as many entries as Buffs, each parseable as a float.
			if (!string.IsNullOrEmpty(cfgVassalTitle.Buffs)) {
				// buff attr
				var buffIdArr = cfgVassalTitle.Buffs.Split(',');
				var buffValueArr = cfgVassalTitle.BuffValues.Split(',');
				float sumHeight = 0;
				UIUitls.SetList(buffList, (int index, GObject item) => {
					var buffItem = item as UICommonAttrLabel;
					buffItem.SetLabelFontSize(18);
					buffItem.SetValueLabelFontSize(20);
					buffItem.InitWithAttr(buffIdArr[index], float.Parse(buffValueArr[index]), string.Empty, string.Empty);
					sumHeight += buffItem.actualHeight;
				});
				buffList.numItems = buffIdArr.Length;
				// Gaps between rows are added: e.g. three rows of height 30 with lineGap 5 give 90
				// + 2 × 5 = 100, raised to minHeight if that is larger.
				sumHeight += (buffIdArr.Length - 1) * buffList.lineGap;
				sumHeight = UnityEngine.Mathf.Max(buffList.minHeight, sumHeight);
				buffList.SetSize(buffList.width, sumHeight);
			} else {
				buffList.numItems = 0;
				buffList.SetSize(buffList.width, buffList.minHeight);
			}
			EnsureBoundsCorrect();

			// A target role holding no titles gets this tid sent straight as AWARD_TITLE after the
			// view closes; otherwise the member view opens in vassal mode to pick someone.
			appointButton.onClick.Set(() => {
				// 任命
				var tView = UIManager.Inst.GetCurrentView<TempleAppointView>();
				if (tView.TargetRole != null &&
					tView.TargetRole.vassalTitleIds.Count == 0) {
					UIManager.Inst.CloseCurrent();
					var poster = new Params {
						{ "tid", tid },
						{ "targetUid", tView.TargetRole.uid }
					};
					ControllerManager.Inst.SendCommand(CommandType.AWARD_TITLE, poster);
				} else {
					// 官员滚正
					var poster = new Params {
						{ "type", "vassal" },
						{ "tid", tid }
					};
					UIManager.Inst.OpenFull<MemberView>(poster);
				}
			});
			cancelButton.onClick.Set((context) => {
				// Stops the click from also reaching the row's own onClick handler.
				context.StopPropagation();
				// cancel
				// 罢免
				var tView = UIManager.Inst.GetCurrentView<TempleAppointView>();
				// titleData comes from this Init call; the view closes only when its target role
				// is the holder being removed, and CANCEL_AWARD_TITLE is sent for that holder.
				if (tView.TargetRole != null &&
					tView.TargetRole.uid == titleData.uid) {
					UIManager.Inst.CloseCurrent();
				}
				var poster = new Params {
					{ "targetUid", titleData.uid }
				};
				ControllerManager.Inst.SendCommand(CommandType.CANCEL_AWARD_TITLE, poster);
			});
		}
	}
}
