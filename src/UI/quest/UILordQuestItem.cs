/*
 * Shows one lord quest category: a header with a title and icon, and a list of up to five task
 * rows. InitData picks the header page and title from the category id, handling
 * "recommendCategory" and "completeCategory" apart from configured categories, then installs the
 * list renderer. Rows hold config.Task or nornera.proto.Task entries. The renderer resolves each
 * row to a config task, sets its pages and text, and binds claim, goto and row clicks that call
 * back into the current MainQuestView.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.quest
{
	public class UILordQuestItem : GComponent
	{
		public Controller typeState;
		public GTextField questCategoryTxt;
		public GLoader typeIcon;
		public GList questList;
		public const string URL = "ui://ndmxnd8tnqie4";
		private List<object> taskList;

		public static UILordQuestItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UILordQuestItem).Namespace);
			return (UILordQuestItem)UIPackage.CreateObject("quest", "LordQuestItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			typeState = GetControllerAt(0);
			questCategoryTxt = (GTextField)GetChildAt(1);
			typeIcon = (GLoader)GetChildAt(3);
			questList = (GList)GetChildAt(4);
		}

		public void InitData(string cid, List<object> list)
		{
			taskList = list;
			string s;
			// typeState is set before InitListData because setting numItems there renders rows at
			// once, and the renderer reads typeState.selectedPage.
			if (cid == "recommendCategory")
			{
				s = Locale.Text(LocaleKey.Quest_recommend);
				typeState.SetSelectedPage("recommend");
			}
			else if (cid == "completeCategory")
			{
				typeState.SetSelectedPage("finish");
				s = Locale.Text(LocaleKey.Quest_complete);
			}
			else
			{
				typeState.SetSelectedPage("other");
				s = config.Config.Inst.TaskCategoryHash[cid].Title;
			}
			UIUitls.Set(questCategoryTxt, s);
			InitListData(cid);
			config.TaskCategory category = null;
			// If the category has no entry or an empty Icon, typeIcon keeps whatever icon it had.
			if (config.Config.Inst.TaskCategoryHash.Dict.TryGetValue(cid, out category))
			{
				if (!string.IsNullOrEmpty(category.Icon))
				{
					typeIcon.icon = UIUitls.IconPath("TaskTypes", category.Icon);
				}
			}
		}

		private void InitListData(string cid)
		{
			questList.itemRenderer = (int index, GObject obj) =>
			{
				UILordQuestDetailItem item = obj as UILordQuestDetailItem;
				// For a nornera.proto.Task entry this as-cast yields null, and the entry is
				// resolved through TaskHash by tid below.
				config.Task task = taskList[index] as config.Task;
				if (typeState.selectedPage == "recommend" && task != null)
				{
					config.TaskCategory category = null;
					if (config.Config.Inst.TaskCategoryHash.Dict.TryGetValue(task.Type, out category))
					{
						if (!string.IsNullOrEmpty(category.Icon))
						{
							item.recommendIcon.url = UIUitls.IconPath("TaskTypes", category.Icon);
						}
					}
				}
				if (task == null)
				{
					nornera.proto.Task dataTask = taskList[index] as nornera.proto.Task;
					if (dataTask != null)
					{
						task = config.Config.Inst.TaskHash[dataTask.tid];
                    }
                    // Only rows built from nornera.proto.Task get a claim handler, and it sends
                    // that record. If the row was selected, its award data is refreshed before
                    // ClearSelectFlag runs for this row.
                    item.claimButton.onClick.Set((EventContext context) =>
                    {
                        context.StopPropagation();
                        var uiMgr = GameSystem.Inst.GetManager<UIManager>();
                        var view = uiMgr.GetCurrentView<MainQuestView>();
                        if (item.ButtonState.selectedPage == "Selected")
                        {
                            view.RefreshLordAwardData(task.Id);
                        }
                        view.ClearSelectFlag(cid, index, true);
                        var cm = GameSystem.Inst.GetManager<ControllerManager>();
                        Params param = new Params();
                        param["task"] = dataTask;
                        cm.SendCommand(CommandType.GET_TASK_AWARD, param);
                    });
				}
				// The selected row is tracked in MainQuestView's static selectCate and
				// lordSelectIndex, so re-rendering restores the selection.
				if (cid == MainQuestView.selectCate && index == MainQuestView.lordSelectIndex)
				{
					item.ButtonState.selectedPage = "Selected";
				}
				else
				{
					item.ButtonState.selectedPage = "None";
				}
				item.tid = task.Id;
				UIUitls.Set(item.descTxt, QuestCommon.Inst.GetTaskTitle(task));
				item.gotoButton.onClick.Set((EventContext context) =>
				{
					context.StopPropagation();
					UIManager.Inst.CloseAll();
					JumpAssist.Inst.TaskJump(task);
				});
				// Clicking the row itself marks it through the view and shows that task's award
				// data.
				item.onClick.Set(() =>
				{
					var uiMgr = GameSystem.Inst.GetManager<UIManager>();
					var view = uiMgr.GetCurrentView<MainQuestView>();
					view.ClearSelectFlag(cid, index, true);
					view.RefreshLordAwardData(task.Id);
				});
				if (cid == "recommendCategory")
				{
					item.typeState.SetSelectedPage("recommend");
				}
				else
				{
					item.typeState.SetSelectedPage("other");
				}
				if (cid == "completeCategory")
				{
					item.State.SetSelectedPage("reward");
				}
				else if (cid == "recommendCategory")
				{
					item.State.SetSelectedPage("goto");
				}
				else
				{
					item.State.SetSelectedPage("none");
				}
			};
			// Caps the list at five rows: 8 tasks give 5 and 3 tasks give 3. ResizeToFit then
			// sizes the list to exactly that many rows.
			questList.numItems = taskList.Count >= 5 ? 5 : taskList.Count;
			questList.ResizeToFit(questList.numItems);
		}
	}
}
