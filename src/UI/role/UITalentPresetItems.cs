/*
 * One row of a preset list with two modes chosen by typeControl: a talent preset filled by
 * InitData, or a march formation filled by InitBattalionData. Each one sets the page, shows the
 * saved name or a localized default with a 1-based number, writes a count, and calls Handle.
 * Handle rebinds the set, use and rename buttons. Their handlers read typeControl.selectedPage at
 * click time to decide between formation and talent actions.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	using nornera.proto;
	public class UITalentPresetItems : GComponent {
		public Controller typeControl;
		public GTextField preTalentNameTxt;
		public GTextField talentAvailableTxt;
		public GButton setButton;
		public GButton useButton;
		public GButton changeNamebutton;
		public GTextField armyTxt;
		public const string URL = "ui://bwkihyt8ekm81g";

		/// <summary>
		/// Set only by InitData and used there for the name.
		/// </summary>
		private TalentMemory talentMemory;
		/// <summary>
		/// 1-based talent group number derived from the row index.
		/// </summary>
		private int _group;
		/// <summary>
		/// Set by InitBattalionData; may be null, in which case handlers omit the saver id.
		/// </summary>
		private BattalionSaver battalionSaver;

		public static UITalentPresetItems CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentPresetItems).Namespace) ;
			return (UITalentPresetItems)UIPackage.CreateObject("role", "TalentPresetItems");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			typeControl = GetControllerAt(0);
			preTalentNameTxt = (GTextField)GetChildAt(1);
			talentAvailableTxt = (GTextField)GetChildAt(3);
			setButton = (GButton)GetChildAt(5);
			useButton = (GButton)GetChildAt(6);
			changeNamebutton = (GButton)GetChildAt(7);
			armyTxt = (GTextField)GetChildAt(10);
		}

		//初始化天赋数据
		public void InitData(int id, int index) {
			typeControl.SetSelectedPage("talent");
			talentMemory = global::data.Data.Inst.TalentMemoryById(id);
			// Row index 0 maps to group 1, the same number used in the default name.
			_group = index + 1;
			if (talentMemory != null) {
				// A null record or an empty saved name both fall back to the localized plan label
				// plus the row number, e.g. row 0 gives that label followed by "1".
				UIUitls.Set(preTalentNameTxt, talentMemory.name == string.Empty ? Locale.Text(LocaleKey.Common_plan) + (index + 1) : talentMemory.name);
			} else {
				UIUitls.Set(preTalentNameTxt, Locale.Text(LocaleKey.Common_plan) + (index + 1));
			}
			// Shows the talent points left in this group.
			int talentLeft = RoleCommon.Inst.TalentPointLeft(_group);
			UIUitls.Set(talentAvailableTxt, talentLeft);
			Handle();
		}

		//初始化阵型数据
		public void InitBattalionData(BattalionSaver battalionSaver, int index) {
			this.battalionSaver = battalionSaver;
			typeControl.SetSelectedPage("battalion");
			int totalNum = 0;
			if (battalionSaver != null) {
				// An empty saved name falls back to the formation label plus the 1-based row
				// number.
				UIUitls.Set(preTalentNameTxt, battalionSaver.name == string.Empty ? Locale.Text(LocaleKey.March_formation) + (index + 1) : battalionSaver.name);
				if (!string.IsNullOrEmpty(battalionSaver.soldiers)) {
					// Entries alternate between id and count; only the entries at odd positions
					// are parsed as numbers.
					string[] soldierList = battalionSaver.soldiers.Split(',');
					//两个为一组, 遍历最后得到的就是出征士兵总数
					for (int i = 0; i < soldierList.Length; i += 2) {
						if (soldierList[i] != string.Empty) {
							// For "a,3,b,5" this adds 3 and 5, giving 8; a pair whose first entry
							// is empty adds nothing.
							totalNum += int.Parse(soldierList[i + 1]);
						}
					}
				}
			} else {
				UIUitls.Set(preTalentNameTxt, Locale.Text(LocaleKey.March_formation) + (index + 1));
			}
			// Stays 0 when there is no saver or its soldier string is empty.
			UIUitls.Set(armyTxt, totalNum);
			Handle();
		}

		/// <summary>
		/// Set replaces earlier listeners, so re-initializing a reused row does not stack handlers.
		/// </summary>
		private void Handle() {
			setButton.onClick.Set(() => {
				Params battalionParams = new Params();
				if (typeControl.selectedPage.Equals("battalion")) {
					// battalionSaver may be null after InitBattalionData, and then no saverId is
					// passed.
					if (battalionSaver != null) {
						battalionParams["saverId"] = battalionSaver.id;
					}
					manager.UIManager.Inst.OpenFull<mass.FormationSetView>(battalionParams);
				} else {
					// The talent branch opens TalentConfigView in preset mode for this row's
					// group.
					battalionParams["group"] = _group;
					battalionParams["isPreset"] = true;
					manager.UIManager.Inst.OpenFull<TalentConfigView>(battalionParams);
				}
			});
			useButton.onClick.Set(() => {
				Params sendParams = new Params();
				sendParams["talentGroup"] = _group;
				// Applies this row's talent group through the APPLY_TALENT command.
				ControllerManager.Inst.SendCommand(CommandType.APPLY_TALENT, sendParams);
			});
			changeNamebutton.onClick.Set(() => {
				Params changNameParams = new Params();
				changNameParams["name"] = preTalentNameTxt.text;
				// Name length limits of 1 to 5 and check=false are handed to ChangeNameView.
				changNameParams["minLength"] = 1;
				changNameParams["maxLength"] = 5;
				changNameParams["check"] = false;
				Params sendParams = new Params();
				if (typeControl.selectedPage.Equals("battalion")) {
					// The command id is passed as an int, and the view receives the matching
					// sendParams nested below.
					changNameParams["type"] = (int)CommandType.SET_BATTALION_SAVER_NAME;
					if (battalionSaver != null) {
						sendParams["saverId"] = battalionSaver.id;
					}
				} else {
					// Talent renames carry the group number instead of a saver id.
					changNameParams["type"] = (int)CommandType.SET_TALENT_MEMORY_NAME;
					sendParams["talentGroup"] = _group;
				}
				changNameParams["sendParams"] = sendParams;
				manager.UIManager.Inst.OpenWindow<components.ChangeNameView>(changNameParams);
			});
		}
	}
}
