/*
 * Shows the hero, dragon and soldier counts of one troop. BeforeData picks its source in order. A
 * troopsId comes first. Next is a targetXy matched against the first staying troop there.
 * Otherwise the values passed in directly are used, where ownerUnkown chooses ready BHero and
 * BDragon objects over ids. SetData then fills the hero and dragon items from that source, and
 * SetSoldiers fills the soldier list and total.
 */
using FairyGUI;
using data;
using UI.components;
using nornera.proto;
using config;
using System.Collections.Generic;
using System.Linq;

namespace UI.world
{
	public class TroopsDetailView : BaseView<UITroopsDetail> 
	{
		private int _heroId;
		private int _dragonId;
		private string _soldiers;

		private BHero _hero;
		private BDragon _dragon;
		private bool _ownerUnkown;
		protected override UITroopsDetail InitUI()
		{
			return UITroopsDetail.CreateInstance();
		}

		protected override void BeforeData()
		{
			var troopsId = ViewParam.GetInt ("troopsId");
			var targetXy = ViewParam.GetInt ("targetXy");
			// A troopsId that is no longer found leaves every field at its default, so the view
			// shows empty slots and zero soldiers.
			if (troopsId > 0) 
			{
				var troops = Data.Inst.TroopsById(troopsId);
				if(troops != null)
				{
					_heroId = troops.heroId;
					_dragonId = troops.dragonId;
					_soldiers = troops.soldiers;
				}
			}else if(targetXy > 0)
			{
				foreach (var item in Data.Inst.Troopss) 
				{
					// Only the first of the player's staying troops at this target is shown.
					if(item.state == Troops.TroopState.STATE_STAY && item.targetXy == targetXy)
					{
						_heroId = item.heroId;
						_dragonId = item.dragonId;
						_soldiers = item.soldiers;
						break;
					}
				}
			}
			else{
				_ownerUnkown = ViewParam.GetBool ("ownerUnkown");
				if(_ownerUnkown)
				{
					_hero = (BHero)ViewParam.GetObject ("hero");
					_dragon = (BDragon)ViewParam.GetObject ("dragon");
				}else{
					_heroId = ViewParam.GetInt ("heroId");
					_dragonId = ViewParam.GetInt ("dragonId");
				}
				_soldiers = ViewParam.GetString ("soldiers");
			}
		}
		protected override void SetData()
		{
			var _heroItem = UI.heroItem as UIHeroAloneNameItem;
			_heroItem.touchable = false;
			var _dragonItem = UI.dragonItem as UIDragonAloneItem;
			_dragonItem.touchable = false;
			if (_ownerUnkown) 
			{
				if(_hero != null)
				{
					_heroItem.InitWithHeroInfo(_hero.hid,UICommon.Inst.QualityString((int)_hero.quality), _hero.level, _hero.star);
					_heroItem.SetHeroAttrShow(true);
					_heroItem.SetTitleBgVisible (false);
				}else{
					_heroItem.InitEmpty();
					_heroItem.noHeroTxt.visible = true;
				}
				if(_dragon != null)
				{
					_dragonItem.InitWithDragonInfo(_dragon.gid, _dragon.level);
					_dragonItem.SetTitleBgVisible (false);
				}else{
					_dragonItem.InitEmpty();
					_dragonItem.noDragonTxt.visible = true;
				}
			}else{
				if(_heroId > 0)
				{
					_heroItem.InitWithId(_heroId);
					_heroItem.SetHeroAttrShow(true);
					_heroItem.SetTitleBgVisible (false);
				}else{
					_heroItem.InitEmpty();
					_heroItem.noHeroTxt.visible = true;
				}
				// Unlike the hero, the dragon item is initialised even when the id is 0, and then
				// the no-dragon text is shown.
				_dragonItem.InitWithId(_dragonId);
				if(_dragonId > 0)
				{
					_dragonItem.SetTitleBgVisible (false);
				}else{
					_dragonItem.noDragonTxt.visible = true;
				}
			}
			SetSoldiers ();
		}

		private void SetSoldiers()
		{
			int sumSolider = 0;
			Dictionary<string, int> _soldierDict = null;
			if (!string.IsNullOrEmpty (_soldiers))
			{
				_soldierDict = new Dictionary<string, int> ();
				var soldiers = _soldiers.Split(new char[]{','});
				// The string uses the same id,count pairs as troop soldiers. A repeated id keeps
				// its last count, but every count adds to the total. For example, "a,5,a,3" lists
				// a as 3 with a total of 8.
				for (int i = 0; i < soldiers.Length/2; i++)
				{
					string soldierId = soldiers[i*2];
					int soldierCount = int.Parse(soldiers[i*2+1]);
					_soldierDict[soldierId] = soldierCount;
					sumSolider += soldierCount;
				}
			}

			UIUitls.Set (UI.sumTroopsLabel, sumSolider);
				
			if (_soldierDict != null && _soldierDict.Count > 0) 
			{
				var sidKeyList = _soldierDict.Keys.ToList();
				// The ids are sorted by CustomSidCompare. numItems is set after the renderer, so
				// each cell reads its id by index from this sorted list.
				sidKeyList.Sort (new CustomSidCompare ());
				UIUitls.SetList (UI.soldierList, (int index, GObject item) => {
					var cell = item as UITroopsSoldierItem;
					string sid = sidKeyList[index];
					int count = _soldierDict [sid];
					cell.InitWithSoldier(sid, count);
				});
				UI.soldierList.numItems = sidKeyList.Count;
			} else {
				UI.soldierList.numItems = 0;
			}
		}
	}
}
