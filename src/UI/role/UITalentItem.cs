/*
 * Talent tile button. InitData must run before InitUI, because InitUI reads the tid and config
 * entry that InitData stores. InitData grays the tile, records the id and click mode, and sets
 * name and icon. InitUI shows "level/max", ungrays the tile when its prerequisite talent is high
 * enough, and either binds a click that opens TalentDetailView for this tid and group or switches
 * to the countdown page.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	using config;
	using nornera.proto;
	public class UITalentItem : GButton {
		public Controller messageShow;
		public Controller stateShow;
		public GLabel iconItem;
		public GLoader effectLoader;
		public GTextField levelLabel;
		public GTextField leftTimeLabel;
		public GTextField talentName;
		public const string URL = "ui://bwkihyt8o9k511";

		/// <summary>
		/// Config key of the shown talent; the click handler reads it at click time.
		/// </summary>
		public string tid;
		private config.Talent talent;
		/// <summary>
		/// Talent group passed to the prerequisite check and to the detail window.
		/// </summary>
		private int _group;
		private bool canClick;

		public static UITalentItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentItem).Namespace) ;
			return (UITalentItem)UIPackage.CreateObject("role", "TalentItem");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			messageShow = GetControllerAt(0);
			stateShow = GetControllerAt(1);
			iconItem = (GLabel)GetChildAt(0);
			effectLoader = (GLoader)GetChildAt(1);
			levelLabel = (GTextField)GetChildAt(3);
			leftTimeLabel = (GTextField)GetChildAt(5);
			talentName = (GTextField)GetChildAt(8);
		}

		public void InitData(string tid, bool canClick = true) {
			// Starts grayed; InitUI later sets the real state from the prerequisite check.
			grayed = true;
			this.tid = tid;
			this.canClick = canClick;
			// The indexer is used directly, so the tid must exist in TalentHash.
			talent = Config.Inst.TalentHash[tid];
			UIUitls.Set(talentName, talent.Name);
			(iconItem as UITelentIcon).InitWithTid(tid);
		}

		public void InitUI(int curLevel, int group) {
			_group = group;
			int max;
			// Max level is the number of upgrade entries for this tid; with no entry it equals the
			// current level, so level 3 shows "3/3".
			if (Config.Inst.TalentUpgradeHashList.Contains(tid)) {
				max = Config.Inst.TalentUpgradeHashList[tid].Array.Count;
			} else {
				max = curLevel;
			}
			UIUitls.Set(levelLabel, curLevel + "/" + max);
			bool canUpgrade = CanUpgrade(talent.DependTalent, talent.DependTalentLevel, _group);
			// A tile that cannot be upgraded stays grayed but can still be clicked when canClick
			// is set.
			grayed = !canUpgrade;
			if (canClick) {
				Handle();
			} else {
				stateShow.selectedPage = "countdown";
				UIUitls.Set(levelLabel, curLevel + "/" + max);
			}
		}

		/// <summary>
		/// 判断能否升级
		/// </summary>
		/// <returns><c>true</c>, if upgrade was caned, <c>false</c> otherwise.</returns>
		/// <param name="preTid">Pre tid.</param>
		/// <param name="limitLevel">Limit level.</param>
		/// <param name="group">Group.</param>
		private bool CanUpgrade(string preTid, int? limitLevel, int group) {
			// No required level means the talent has no prerequisite, so it can always be
			// upgraded.
			if (limitLevel == null) {
				return true;
			}
			// The prerequisite's level is looked up within the same group: a limit of 5 with a
			// level of 4 returns false.
			int preLevel = RoleCommon.Inst.GetTalentLevel(preTid, group);
			if (limitLevel != null && preLevel >= limitLevel) {
				return true;
			}
			return false;
		}

		private void Handle(){
			// Set replaces any earlier listener, so calling InitUI again does not stack handlers;
			// the closure reads tid and _group when clicked.
			onClick.Set(()=>{
				UIManager ui = GameSystem.Inst.GetManager<UIManager>();
				Params param = new Params ();
				param ["tid"] = tid;
				param ["group"] = _group;
				ui.OpenWindow<TalentDetailView> (param);
			});
		}
	}
}
