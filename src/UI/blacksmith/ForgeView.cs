/*
 * Shows a filterable list of forgeable armor in two tabs, by body part or by suit, each filtered
 * by quality and optionally sorted around the player's level. BeforeData picks the tab from the
 * view parameter and wires both lists. SetData restores the part, quality and sort choices from
 * LocalCache and then runs the tab handler. Every filter handler rebuilds the shared _tempArmors
 * list from config and ends in OnCheckChange, which sorts it and sets equipList.numItems so
 * RenderArmorListItem can read entries by index. Filter choices are written back to LocalCache as
 * they change.
 */
using FairyGUI;
using data;
using System.Collections.Generic;
using config;
using System.Linq;
using manager;

namespace UI.blacksmith
{
	public class ForgeView : BaseView<UIForge>
	{
		/// <summary>
		/// Read from the view parameter in BeforeData; "setforge" selects the suit tab and any
		/// other value selects the normal tab.
		/// </summary>
		private string _tabType;
		/// <summary>
		/// Armor shown in equipList, in display order; RenderArmorListItem indexes it, so its count
		/// must match equipList.numItems.
		/// </summary>
		private List<Armor> _tempArmors;
		/// <summary>
		/// Part page passed in when the view opens; SetData uses it once and then clears it.
		/// </summary>
		private string position;

		#region 初始化
		protected override UIForge InitUI()
		{
			return UIForge.CreateInstance();
		}

		public override BackgroundOption Background()
		{
			return BackgroundOption.NONE;
		}

		protected override void Handle()
		{
			UI.tabControl.onChanged.Add(OnTabOptionsChange);
			UI.partType.onChanged.Add(OnOptionsChange);
			UI.quality.onChanged.Add(OnQualityChange);
			UI.sortCheckBox.onClick.Set(OnCheckChange);

			Params paras = new Params();
			paras["type"] = "armor";
			// The storeroom button opens StoreroomView filtered to armor.
			RegisterOpenFull<StoreroomView>(UI.storeroomButton, paras);
		}
		public override void BeforeOpen()
		{
			UI.backImg.icon = UIUitls.LoadJpg("blacksmith", "forge");
		}
		#endregion

		// 参数相关两个方法
		protected override void BeforeData()
		{
			// 由外部参数确定显示哪个tab
			_tabType = ViewParam.GetString("type");
			if (_tabType.Equals("setforge"))
			{
				UI.tabControl.selectedPage = "suit";
			}
			else
			{
				UI.tabControl.selectedPage = "normal";
				// Only the normal tab takes a preset part.
				position = ViewParam.GetString("position");
			}

			_tempArmors = new List<Armor>();

			// Clicks on equipList do nothing, while clicks on suitList go to OnSuitOptionsChange.
			UIUitls.SetList(UI.equipList, RenderArmorListItem, context => { });
			UIUitls.SetList(UI.suitList, RenderSuitListItem, OnSuitOptionsChange);
		}
		protected override void SetData()
		{
			if (string.IsNullOrEmpty(position))
			{
				UI.partType.selectedPage = LocalCache.Inst.forgePositionPage;
			}
			else
			{
				UI.partType.selectedPage = position;
				// Cleared after use so later SetData calls, which data changes trigger, fall back
				// to the cached page instead of reapplying the opening parameter.
				position = null;
			}
			UI.quality.selectedPage = LocalCache.Inst.forgeQualityPage;
			UI.sortCheckBox.selected = LocalCache.Inst.forgeLevelSort;

			// A null context tells the handlers to restore the saved state rather than react to a
			// click.
			OnTabOptionsChange(null);
		}

		#region 数据渲染
		private void RenderArmorListItem(int index, GObject obj)
		{
			UIForgeEquipItem item = (UIForgeEquipItem)obj;

			string aid = _tempArmors[index].Id;
			item.InitWithArmor(aid);
			// CanForge is passed as a method rather than called here; it reads the item's material
			// grooves, so it depends on InitWithArmor having run first.
			RedDot(item.forgeButton, item.CanForge, global::UI.UIRedDot.RedDotType.NORMAL);
		}
		private void RenderSuitListItem(int index, GObject obj)
		{
			GButton item = (GButton)obj;

			// Suit order is the key order of ArmorSuitHash, the same order OnSuitOptionsChange and
			// OnQualityChange use to map a list index back to a suit id.
			string sid = Config.Inst.ArmorSuitHash.Keys().ToList()[index];
			item.title = Config.Inst.ArmorSuitHash[sid].Name;
			(item.GetChild("icon") as UISuitIcon).InitWithSid(sid);
		}
		#endregion

		#region 事件响应
		// tab切换响应
		private void OnTabOptionsChange(EventContext context)
		{
			string tabStr = UI.tabControl.selectedPage;

			if (_tempArmors.Count > 0)
			{
				_tempArmors.Clear();
			}
			if (tabStr.Equals("normal"))
			{
				OnOptionsChange(null);
			}
			else
			{
				// One list row per suit.
				UI.suitList.numItems = Config.Inst.ArmorSuitHash.Keys().Count;
				OnSuitOptionsChange(null);
			}
		}

		// 部位options选择响应
		private void OnOptionsChange(EventContext context)
		{
			string optionsStr = UI.partType.selectedPage;
			LocalCache.Inst.forgePositionPage = optionsStr;

			// The "default" page means no part is chosen, so the tip is shown and the list is
			// emptied.
			if (!optionsStr.Equals("default"))
			{
				UI.defaultTipsGp.visible = false;
				if (UI.quality.selectedPage.Equals("default"))
				{
					// Choosing a part while quality is still "default" forces "gold", so the
					// quality filter below has a real value.
					UI.quality.selectedPage = "gold";
				}

				_tempArmors.Clear();
				config.Config.Inst.armorPartListDict.TryGetValue(optionsStr, out List<Armor> armors);
				if (armors != null)
				{
					foreach (Armor v in armors)
					{
						if (v.Quality == UI.quality.selectedPage)
						{
							_tempArmors.Add(v);
						}
					}

					// Sorts the filtered armor and pushes the count to equipList.
					OnCheckChange();

					if (_tempArmors.Count > 0)
					{
						UI.equipList.ScrollToView(0);
					}
				}
			}
			else
			{
				UI.defaultTipsGp.visible = true;
				UI.equipList.numItems = 0;
			}
		}

		// 套装切换响应
		private void OnSuitOptionsChange(EventContext context)
		{
			// A null context means a restore rather than a click; with no saved suit (index below
			// zero) the view shows the tip and an empty list.
			if(context == null && LocalCache.Inst.forgeSuitIndex < 0)
			{
				UI.defaultTipsGp.visible = true;
				UI.equipList.numItems = 0;
				UI.suitList.scrollPane.ScrollTop();
				return;
			}

			UI.defaultTipsGp.visible = false;
			GList list = context==null? UI.suitList : (GList)context.sender;
			GButton btn = context == null? (GButton)UI.suitList.GetChildAt(LocalCache.Inst.forgeSuitIndex) : (GButton)context.data;
			btn.selected = true;

			// The child index is converted to an item index so the saved value and the suit lookup
			// below use the list's item numbering.
			int fid = list.GetChildIndex(btn);
			int index = list.ChildIndexToItemIndex(fid);
			LocalCache.Inst.forgeSuitIndex = index;

			UI.suitList.ScrollToView(index);
			if (UI.quality.selectedPage.Equals("default"))
			{
				UI.quality.selectedPage = "gold";
			}

			_tempArmors.Clear();
			string sid = Config.Inst.ArmorSuitHash.Keys().ToList()[index];
			config.Config.Inst.armorSuitListDict.TryGetValue(sid, out List<Armor> armors);
			if (armors != null)
			{
				foreach (Armor v in armors)
				{
					if (v.Quality == UI.quality.selectedPage)
					{
						_tempArmors.Add(v);
					}
				}

				OnCheckChange();

				if (_tempArmors.Count > 0)
				{
					UI.equipList.ScrollToView(0);
				}
			}
		}

		// quality选择响应
		private void OnQualityChange(EventContext context)
		{
			LocalCache.Inst.forgeQualityPage = UI.quality.selectedPage;

			// The quality can change before BeforeData creates the list; in that case only the
			// cache is updated.
			if (_tempArmors == null)
			{
				return;
			}

			_tempArmors.Clear();
			if (UI.tabControl.selectedPage.Equals("normal"))
			{
				string optionsStr = LocalCache.Inst.forgePositionPage;
				// With no part chosen there is nothing to filter.
				if (optionsStr.Equals("default"))
				{
					return;
				}
				config.Config.Inst.armorPartListDict.TryGetValue(optionsStr, out List<Armor> armors);
				if (armors != null)
				{
					foreach (Armor v in armors)
					{
						if (v.Quality == UI.quality.selectedPage)
						{
							_tempArmors.Add(v);
						}
					}
				}
			}
			else
			{
				int index = LocalCache.Inst.forgeSuitIndex;
				// A negative index means no suit has been chosen yet.
				if(index < 0)
				{ 
					return;
				}

				string sid = Config.Inst.ArmorSuitHash.Keys().ToList()[index];
				config.Config.Inst.armorSuitListDict.TryGetValue(sid, out List<Armor> armors);
				if (armors != null)
				{
					foreach (Armor v in armors)
					{
						if (v.Quality == UI.quality.selectedPage)
						{
							_tempArmors.Add(v);
						}
					}
				}
			}

			OnCheckChange();
		}

		// 复选框点击响应
		private void OnCheckChange()
		{
			bool checkedBool = UI.sortCheckBox.selected;
			LocalCache.Inst.forgeLevelSort = checkedBool;

			if (_tempArmors == null)
			{
				return;
			}

			// Base order is ascending level requirement, with ties broken by id.
			_tempArmors.Sort((Armor a, Armor b) => {
				int result = a.UserLevelLimit.CompareTo(b.UserLevelLimit);
				if(result == 0)
				{
					result = string.Compare(a.Id, b.Id);
				}
				return result;
			});
			if (checkedBool)
			{
				// The pivot is the highest requirement not above the user's level, found on the
				// ascending list.
				int nearLevel = NearToUserLevel();
				// Armor at or below the pivot comes first in descending level, then the rest in
				// ascending level. With requirements 10, 20 and 30 and user level 25, the pivot is
				// 20 and the order becomes 20, 10, 30.
				_tempArmors.Sort((Armor a, Armor b) =>{
					int rr = 0;
					if(a.UserLevelLimit <= nearLevel && b.UserLevelLimit <= nearLevel)
					{
						rr = -a.UserLevelLimit.CompareTo(b.UserLevelLimit);
					}
					else
					{
						rr = a.UserLevelLimit.CompareTo(b.UserLevelLimit);
					}
					if(rr == 0)
					{
						rr = string.Compare(a.Id, b.Id);
					}
					return rr;
				});
			}

			UI.equipList.numItems = _tempArmors.Count;
			if (!UI.partType.selectedPage.Equals("default"))
			{
				// The empty hint shows only when a part is chosen and nothing matched.
				UI.emptyContent.visible = _tempArmors.Count > 0 ? false : true;
			}
			else
			{
				UI.emptyContent.visible = false;
			}
		}

		private int NearToUserLevel()
		{
			// An empty list gives 0.
			if(_tempArmors.Count == 0)
			{
				return 0;
			}

			int level = Data.Inst.User.level;
			int minGap = 0;
			// Starts from the first entry, which is the lowest requirement after the ascending
			// sort. If no armor is at or below the user's level, that lowest requirement is
			// returned.
			int gap = UnityEngine.Mathf.Abs(level - _tempArmors[0].UserLevelLimit);
			int nearLevel = _tempArmors[0].UserLevelLimit;
			foreach(Armor v in _tempArmors)
			{
				if(v.UserLevelLimit <= level)
				{
					minGap = level - v.UserLevelLimit;
					if(minGap < gap)
					{
						gap = minGap;
						nearLevel = v.UserLevelLimit;
					}
				}
			}

			return nearLevel;
		}
		#endregion

		#region 监听属性变化
		protected override DataType[] DataInterests()
		{
			return new DataType[] { DataType.USER, DataType.ARMORS, DataType.MATERIALS };
		}

		protected override void HandleDataChange(DataType dataType)
		{
			switch (dataType)
			{
				case DataType.USER:
					// A user change only needs a re-sort and re-render, because the level drives
					// both the sort and each item's level check. Armor or material changes rerun
					// SetData to rebuild the list.
					RegisterDataHandler(OnCheckChange);
					break;
				default:
					RegisterDataHandler(SetData);
					break;
			}
		}
		#endregion
	}
}
