/*
 * Edits one saved troop formation (a hero, a dragon and soldier counts). BeforeData loads the
 * saver named by the "saverId" view parameter, parses its soldier string into _soldierDict and
 * restores the two check flags. SetData builds the free hero, free dragon and soldier lists and
 * fills the slots, and AfterData pushes the saved counts into the rendered rows. All later totals,
 * such as the lead count, the carry and the save string, come from the troop rows in
 * UI.soldierList rather than from soldierList. Saving sends SET_BATTALION_SAVER with the view
 * parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI;
using config;
using UI.military;
using nornera.proto;
using manager;
using data;
using buff;
using System.Linq;
using UI.dragoncave;
using System.Text;
using UI.hero;

namespace UI.mass
{
	public class FormationSetView :BaseView<UIFormationSet>
	{
		private int _saverId = 0;
		/// <summary>
		/// Selected hero id; 0 means the slot is empty, and _setHero renders it as such.
		/// </summary>
		private int _heroId = 0;
		/// <summary>
		/// Selected dragon id; 0 means the slot is empty, and _setDragon picks the "empty" or
		/// "lock" page.
		/// </summary>
		private int _dragonId = 0;
		/// <summary>
		/// Two flags packed as decimal digits: the tens digit is the hero check and the ones digit
		/// is the dragon check. For example, 11 selects both and 10 selects only the hero.
		/// </summary>
		private int _saverCheck = 0;
		/// <summary>
		/// Saved soldier counts by sid, filled only from the saver in BeforeData and read by
		/// AutoSelectSoldiers.
		/// </summary>
		private Dictionary<string,int> _soldierDict;//sid:number
		private BattalionSaver _battalionSaver;
		/// <summary>
		/// Heroes offered in the hero chooser; ChangeHero accepts only ids found here.
		/// </summary>
		private List<nornera.proto.Hero> freeHeroList;
		private List<nornera.proto.Dragon> freeDragonList;
		/// <summary>
		/// Soldiers with a positive count, sorted; row index N of UI.soldierList shows entry N.
		/// </summary>
		private List<nornera.proto.Soldier> soldierList;
		/// <summary>
		/// Skills of the selected hero, backing the rows of heroSkillIconList; set only when a hero
		/// is chosen.
		/// </summary>
		private List<Skill> heroCfgSkillList;
		private components.UIHeroAloneNameItem uiHeroAloneItem;
		private components.UIDragonAloneItem uiDragonAloneItem;
		public FormationSetView()
		{

		}

		protected override UIFormationSet InitUI ()
		{
			return UIFormationSet.CreateInstance ();
		}

		protected override void Handle ()
		{
			UI.saveButton.onClick.Set (delegate {
				string soldiers=AppendSoldierStr();
				// An empty string means no row has a positive number, so saving is refused with a
				// tip.
				if(string.IsNullOrEmpty(soldiers)){
					Tips(MessageKey.March_noSoldier,GameTips.TIPSICON.ALERT);
					return;
				}
				// The view parameters, which carry saverId, are reused as the command payload, so
				// the saver id travels with the new values.
				Params param=ViewParam;
				param["heroId"]=_heroId;
				param["dragonId"]=_dragonId;
				param["soldiers"]=soldiers;
				param["heroCheck"]= UI.heroCheckBtn.selected;
				param["dragonCheck"]= UI.dragonCheckBtn.selected;
				SendCommand(CommandType.SET_BATTALION_SAVER,param);
			});

			UI.heroItem.onClick.Set (delegate {
				uiHeroAloneItem.HideHighLight();
				SetHeroPopupShow();
			});

			UI.dragonIcon.onClick.Set (delegate{
				// The "lock" page is set by _setDragon when the player owns no dragons, so no
				// chooser is opened.
				if(UI.dragonControl.selectedPage.Equals("lock")){
					return;
				}
				SetDragonPopupShow();

			});

			UI.clearHeroButton.onClick.Set (delegate {
				// Clearing the hero changes the lead cap, so ChangeHeroHandle must run to shrink
				// the counts. Clearing the dragon has no such step because MaxTroopsNumber depends
				// only on the hero.
				_heroId=0;
				_setHero();
				ChangeHeroHandle();
			});
			UI.clearDragonButton.onClick.Set (delegate {
				_dragonId=0;
				_setDragon();
			});

			UI.dragonTalentIcon.onClick.Set(delegate {
				MusicUtils.PlayDefaultSound();
				UITalentPopup talentPopup = UITalentPopup.CreateInstance();
				// The talent id is the one _setDragon stored in the icon's data.
				talentPopup.Init(UI.dragonTalentIcon.data.ToString(), _dragonId);
				Popup(talentPopup,UI.dragonTalentIcon);
			});

			UI.popupMask.onClick.Set(delegate {
				UI.popupGp.visible=false;
			});
			_iconHandle();
		}

		void SetHeroPopupShow()
		{
			if (_heroId > 0) {
				// The current hero is left out of the choices; freeHeroList itself is not changed.
				List<nornera.proto.Hero> heroList = freeHeroList.FindAll(hero => hero.id != _heroId);
				UI.heroOrDragonChoose.InitWithHero(heroList);
			} else {
				UI.heroOrDragonChoose.InitWithHero(freeHeroList);
			}
			UI.popupGp.visible = true;
			// Places the chooser to the left of the hero slot, overlapping it by 10 pixels and
			// raised by 26.
			UI.heroOrDragonChoose.SetXY(UI.heroItem.x - UI.heroOrDragonChoose.width + 10,
			                      UI.heroItem.y - 26);
		}

		void SetDragonPopupShow()
		{
			if (_dragonId > 0) {
				List<nornera.proto.Dragon> dragonList = freeDragonList.FindAll(hero => hero.id != _dragonId);
				UI.heroOrDragonChoose.InitWithDragon(dragonList);
			} else {
				UI.heroOrDragonChoose.InitWithDragon(freeDragonList);
			}
			UI.popupGp.visible = true;
			// The dragon variant sits 78 pixels higher, and its arrow is moved to y 106 to point
			// back at the dragon slot.
			UI.heroOrDragonChoose.SetXY(UI.dragonIcon.x - UI.heroOrDragonChoose.width + 10,
			                      UI.dragonIcon.y - 78);
			UI.heroOrDragonChoose.arrow.y = 106;

		}

		protected override void BeforeData ()
		{
			uiHeroAloneItem = UI.heroItem as components.UIHeroAloneNameItem;
			uiDragonAloneItem = UI.dragonIcon as components.UIDragonAloneItem;
			_saverId = ViewParam.GetInt("saverId");
			// Null when no saver matches the id, which leaves the hero, dragon and soldier
			// selections empty.
			_battalionSaver = Data.Inst.BattalionSaverById (_saverId);
			_soldierDict = new Dictionary<string, int>();

			if(_battalionSaver!=null){
				_heroId=_battalionSaver.heroId;
				_dragonId=_battalionSaver.dragonId;
				string soldierStr=_battalionSaver.soldiers;
				if(!string.IsNullOrEmpty(soldierStr)){
					// The string alternates sid and count. For example, "a,200,b,50," splits into
					// a, 200, b, 50 and a trailing empty entry. Stepping by two pairs each sid
					// with the next element, and the empty-sid check skips the trailing entry.
					string[] kvs=soldierStr.Split(',');
					for(int i=0;i<kvs.Length;i+=2){
						string sid=kvs[i];
						if(sid!=string.Empty){
							// int.Parse throws on a non-numeric count, and Add throws on a
							// repeated sid.
							int number=int.Parse(kvs[i+1]);
							_soldierDict.Add(sid,number);
						}
					}
				}
			}

			// Check flags are stored locally per saver and are read only when the local store
			// belongs to the current user. Otherwise _saverCheck stays 0 and both checks start
			// unselected.
			if(LocalData.Inst.LocalUid==Data.Inst.User.uid){
				_saverCheck= LocalData.Inst.GetBattalionSaverValue(_saverId);
			}

			UI.heroCheckBtn.selected=_saverCheck / 10>0;
			UI.dragonCheckBtn.selected=_saverCheck% 10>0;

			// Soldier rows are drawn by RenderSoldierListItem; the click handler does nothing.
			UIUitls.SetList (UI.soldierList,RenderSoldierListItem ,delegate(EventContext context) {
			});

			UIUitls.SetList (UI.heroSkillIconList, delegate(int index, GObject obj) {
				if(heroCfgSkillList!=null && index< heroCfgSkillList.Count){
					Skill skillDb=heroCfgSkillList[index];
					UISkillIcon skillIcon=obj as UISkillIcon;
					skillIcon.data=skillDb.Id;
					skillIcon.InitWithSimpleSid(skillDb.Id);
				}
			}, delegate(EventContext context) {
				MusicUtils.PlayDefaultSound();
				UISkillIcon skillIcon=context.data as UISkillIcon;
				UISkillPopup sp=UISkillPopup.CreateInstance();
				// Opens the skill popup using the hid of the currently selected hero and the skill
				// id held in the icon's data.
				sp.InitWithSkill(Data.Inst.HeroById(_heroId).hid,skillIcon.data.ToString(), 0);
				Popup(sp,skillIcon);
			},false);

		}

		protected override void SetData ()
		{
			// A hero is offered when it is free. If it is the user's leader hero, it is offered
			// only while the leader state is normal.
			freeHeroList = Data.Inst.Heros.Where (delegate(nornera.proto.Hero hero) {
				bool b=false;
				if(hero.state==nornera.proto.Hero.HeroState.STATE_FREE){
					if(Data.Inst.UserRole.leader==hero.hid){
						if(Data.Inst.UserRole.leaderState==nornera.proto.UserRole.LeaderState.LEADER_STATE_NORMAL){
							b=true;
						}
					}else{
						b=true;
					}
				}
				return b;
			}).ToList();
			freeHeroList.Sort (delegate(nornera.proto.Hero a, nornera.proto.Hero b) {
				return TroopsCommon.Inst.MarchHeroCompare(string.Empty,a, b, string.Empty,MAP_TYPE.BLANK);
			});

			freeDragonList = Data.Inst.Dragons.Where (dragon => dragon.state == nornera.proto.Dragon.DragonState.STATE_FREE).ToList ();

			// The slots are filled after the free lists are built because _setDragon reads
			// freeDragonList.
			_setHero ();
			_setDragon ();

			soldierList = Data.Inst.Soldiers.Where (delegate(nornera.proto.Soldier soldier) {
				return soldier.count > 0;
			}).ToList ();
			soldierList.Sort (new CustomDataSoldierCompare());

			// Setting numItems renders the rows through RenderSoldierListItem. The saved counts
			// are applied afterwards in AfterData.
			UI.soldierList.numItems = soldierList.Count;

			// Turns the boolean into the page name "true" or "false".
			UI.empty.selectedPage=(soldierList.Count <= 0).ToString().ToLower();
		}

		void RenderSoldierListItem (int index, GObject obj)
		{
			UITroopItem troop=(UITroopItem)obj;
			if(soldierList!=null && index< soldierList.Count){
				nornera.proto.Soldier soldier=soldierList[index];
				// Each row receives the current lead cap from MaxTroopsNumber.
				troop.Init("FormationSetView",soldier,MaxTroopsNumber(),0);
			}
		}

		private void _setHero(){
			if(_heroId>0){
				UI.heroHave.SetSelectedPage("true");

				uiHeroAloneItem.InitWithId(_heroId,string.Empty);
				uiHeroAloneItem.SetHeroAttrShow(true,-7f,-4f);
				uiHeroAloneItem.SetTitleBgVisible(false);

				// The leader flag is shown on the view's own overlay and hidden on the item
				// itself.
				UI.leaderFlag.visible=uiHeroAloneItem.IsLeader;

				uiHeroAloneItem.HideLeaderFlag();

				heroCfgSkillList=HeroCommon.Inst.GetHeroSkills(_heroId);
				
				// Resetting numItems re-renders the skill icons for the new hero.
				UI.heroSkillIconList.numItems=heroCfgSkillList.Count;
			}else{
				
				UI.heroHave.SetSelectedPage("false");
				uiHeroAloneItem.InitEmpty();
			}
		}

		public void ChangeHero (int heroId)
		{
			UI.popupGp.visible = false;
			foreach (var hero in freeHeroList) {
				if (hero.id == heroId) {
					// Ids not in freeHeroList are ignored, but the chooser is still closed.
					_heroId = heroId;
					_setHero();
					ChangeHeroHandle();
					break;
				}
			}

		}

		private void _setDragon(){
			if(_dragonId>0){
				UI.dragonControl.SetSelectedPage("normal");

				uiDragonAloneItem.InitWithId(_dragonId);
				uiDragonAloneItem.SetTitleBgVisible(false);

				UISkillIcon talentIcon=UI.dragonTalentIcon as UISkillIcon;

				// The talent comes from the dragon's config entry, looked up by its gid; a missing
				// entry throws from the dictionary indexer.
				string talent=Config.Inst.DragonHash[Data.Inst.DragonById(_dragonId).gid].Talent;
				talentIcon.data=talent;

				talentIcon.InitWithDragonTalent(talent);
				
			}else{

				// Shows "empty" when the player owns any dragon and "lock" when they own none,
				// which also blocks the slot click in Handle.
				if(freeDragonList.Count>0 || Data.Inst.Dragons.Count>0){
					UI.dragonControl.SetSelectedPage("empty");
					uiDragonAloneItem.InitWithId(0);
				}else{
					UI.dragonControl.SetSelectedPage("lock");
					uiDragonAloneItem.InitWithId(0);
				}

			}
		}

		public void ChangeDragon(int dragonId){
			UI.popupGp.visible=false;
			foreach (var dragon in freeDragonList) {
				if(dragon.id==dragonId){
					_dragonId=dragonId;
					_setDragon();
					break;
				}
			}
		}

		private int MaxTroopsNumber(){
			return TroopsCommon.Inst.MaxLeadTroopsNum (_heroId,string.Empty);
		}

		//更换武将
		void ChangeHeroHandle(){
			// Each row first gets the new cap. If the total then exceeds the cap, every non-zero
			// row loses its share of the excess, rounded up. For example, with cap 1000 and rows
			// of 900 and 300, the excess is 200. The first row loses ceil(200*900/1200)=150 and
			// drops to 750; the second loses 50 and drops to 250.
			int canMaxSoldierNum=MaxTroopsNumber();
			int occupySoldierNum=0;
			GObject[] items=UI.soldierList.GetChildren ();
			foreach (var item in items) {
				UITroopItem troopItem=item as UITroopItem;
				troopItem.SetMaxNumber(canMaxSoldierNum);
				occupySoldierNum+=troopItem.Number;
			}
			int more = occupySoldierNum - canMaxSoldierNum;
			if (more > 0) {
				foreach (var item in items) {
					UITroopItem troopItem=item as UITroopItem;
					if (troopItem.Number > 0) {
						// Because each share is rounded up, the rows together lose at least the
						// excess, so the total ends at or under the cap.
						troopItem.Number -= Mathf.CeilToInt (more * (troopItem.Number * 1f) / occupySoldierNum);
					}
				}
			}
			
			UpdateTroopsAndCarry ();
		}

		public void UpdateTroopsAndCarry(){
			int canMaxSoldierNum = MaxTroopsNumber();
			//军队
			Params pramas = AlreadySelectSoldierParams(string.Empty);
			int occupySoldierNum = pramas.GetInt ("number");
			UIUitls.Set (UI.leadSoldierLabel,GameUtils.FormatStr ("{0}/{1}", GameUtils.FormatThousandNumber(occupySoldierNum),GameUtils.FormatThousandNumber(canMaxSoldierNum)));
			//负载
			float carry = pramas.GetFloat ("carry");
			// The carry is rounded up before ArmyWeight applies hero-based adjustments for
			// _heroId.
			int totalCarry = MilitaryBuff.Inst.ArmyWeight(_heroId, Mathf.CeilToInt (carry),false);
			UIUitls.Set (UI.carryLabel,GameUtils.FormatThousandNumber(totalCarry));
			// Recomputes the group bounds so the layout follows the new label width.
			UI.carryGp.EnsureBoundsCorrect();
		}

		/// <summary>
		/// exceptSid 是否要排除该sid的兵,传入空字符串不排除任何项
		/// </summary>
		/// <returns>The selected soldier number and carry.</returns>
		public Params AlreadySelectSoldierParams(string exceptSid){
			Params param=new Params ();
			GObject[] items=UI.soldierList.GetChildren ();
			int selectSoldierNumber = 0;
			float carry = 0f;
			foreach (var item in items) {
				UITroopItem troopItem=item as UITroopItem;
				// Rows whose sid equals exceptSid are left out. Each counted row adds its number
				// times the per-unit Carry from the soldier config; a sid missing from SoldierHash
				// throws.
				if (!troopItem.sid.Equals(exceptSid)) {
					selectSoldierNumber += troopItem.Number;
					carry += troopItem.Number * Config.Inst.SoldierHash [troopItem.sid].Carry;
				}
			}
			param ["number"] = selectSoldierNumber;
			param ["carry"] = carry;
			return param;
		}

		/// <summary>
		/// 更改修改某项兵之后，相应调整各种兵的数量
		/// </summary>
		/// <param name="currentSid">Current sid.</param>
		public void AdjustLimitSoldierNum(string currentSid)
		{
			int selectSoldierNumber = 0;
			// Despite its name, this holds a count: the summed numbers of every row other than
			// currentSid.
			int exceptSid = 0;
			UITroopItem  currentSidTroopItem = null;
			GObject[] items=UI.soldierList.GetChildren ();

			foreach (var item in items) {
				UITroopItem troopItem = item as UITroopItem;
				selectSoldierNumber += troopItem.Number;
				if (!troopItem.sid.Equals(currentSid)) {
					exceptSid += troopItem.Number;
				} else {
					currentSidTroopItem = troopItem;
				}
			}

			if (currentSidTroopItem != null) {
				int leadMaxNum = MaxTroopsNumber ();
				// The room left for the current row once the other rows are counted.
				int maxNum = leadMaxNum - exceptSid;
				//当前兵总数超过带兵上限，设置当前兵为带兵上限减去步兵的总数
				if (currentSidTroopItem.Number > maxNum) {
					// For example, with cap 1000, other rows 700 and the current row at 400, the
					// current row is set to 300.
					currentSidTroopItem.SetNumber (maxNum,true);
				} else {
					//此兵起作用后其他兵的数量未超过带兵上限，则调整其他兵的最大数量
					foreach (var item in items) {
						UITroopItem troopItem= item as UITroopItem;
						if (!troopItem.sid.Equals(currentSid)) {
							// Each other row's limit is its own number plus the free capacity. For
							// example, with cap 1000, total 800 and a row at 200, that row's limit
							// is 400.
							troopItem.SetLimit (leadMaxNum - selectSoldierNumber + troopItem.Number);
						}
					}
				}
			}
			UpdateTroopsAndCarry ();
		}
		private string AppendSoldierStr(){
			StringBuilder sb = new StringBuilder ();
			GObject[] items=UI.soldierList.GetChildren ();
			foreach (var item in items) {
				UITroopItem troopItem=item as UITroopItem;
				if(troopItem.Number>0){
					// Writes "sid,count," pairs, the same format BeforeData parses, including the
					// trailing comma.
					sb.Append (troopItem.sid).Append(",").Append(troopItem.Number).Append(",");
				}
			}
			if(sb.Length>0){
				return sb.ToString();
			}else{
				return string.Empty;
			}

		}

		protected override void AfterData ()
		{
			// Saved counts go through the row items, so the rows must already exist from SetData's
			// numItems assignment.
			AutoSelectSoldiers ();
		}

		public void AutoSelectSoldiers(){	
			GObject[] items=UI.soldierList.GetChildren ();
			// With no saved soldiers the rows are left as they are, and only the labels are
			// refreshed.
			if(_soldierDict.Count>0){
				for (int i=0; i<items.Length; i++) {
					UITroopItem troopItem=items[i] as UITroopItem;
					int targetSoldierNum;
					// TryGetValue leaves 0 for a sid absent from the saver, so such rows are set
					// to 0.
					_soldierDict.TryGetValue(troopItem.sid,out targetSoldierNum);
					troopItem.SetNumber(targetSoldierNum,false);
				}
			}
			UpdateTroopsAndCarry ();
		}

		private void _iconHandle(){
			UI.leaderShipIcon.onClick.Set(delegate {
				Popup(PopupKey.LeaderShip_tips,UI.leaderShipIcon);
			});
			UI.carryIcon.onClick.Set(delegate {
				Popup(PopupKey.MarchCarry_tips,UI.carryIcon);
			});
		}


    }
}
