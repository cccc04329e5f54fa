/*
 * Shows one saved armor preset: its name, its six equipment slots in a list, and buttons to
 * rename, clear or apply it. CreateInstance loads the package and builds the component, and
 * ConstructFromXML then binds the child widgets. InitData must run next: it fills idArray, sets up
 * the list renderer and calls Handle to wire the click handlers. Whether any slot holds a non-zero
 * id decides whether reset is enabled and whether use sends a command or only shows a tip.
 */
using FairyGUI;

namespace UI.role
{
	public class UIPreArmorItem : GComponent
	{
		public GList armorList;
		public GTextField preArmorNameTxt;
		public GButton changeNameButton;
		public GButton resetButton;
		public GButton useButton;

		public const string URL = "ui://bwkihyt8o9k5n";

		private nornera.proto.ArmorMemory armorMemory;

		/// <summary>
		/// Slot ids in a fixed order: weapon, helmet, clothes, boots, trousers, accessory. The list
		/// index passed to each UIArmorItem is the position in this array.
		/// </summary>
		private int[] idArray;

		public UIPreArmorItem() { }

		public static UIPreArmorItem CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIPreArmorItem).Namespace);
			return (UIPreArmorItem)UIPackage.CreateObject("role", "PreArmorItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are bound by their position in the component's child order, so moving a
			// child in the layout changes which widget each cast gets.
			armorList = (GList)GetChildAt(1);
			preArmorNameTxt = (GTextField)GetChildAt(2);
			changeNameButton = (GButton)GetChildAt(4);
			resetButton = (GButton)GetChildAt(5);
			useButton = (GButton)GetChildAt(6);
		}

		/// <summary>
		/// sort is zero-based. When the preset has no name, the label is the localized plan text
		/// plus sort + 1, so sort 0 shows as plan 1.
		/// </summary>
		public void InitData(int sort, nornera.proto.ArmorMemory armorMemory)
		{
			bool flag = false;
			if(armorMemory != null)
			{
				this.armorMemory = armorMemory;
				this.enabled = true;
				idArray = new int[] {armorMemory.weaponId, armorMemory.helmetId, armorMemory.clothesId, 
						armorMemory.bootsId, armorMemory.trousersId, armorMemory.accessoryId};
				UIUitls.Set(preArmorNameTxt, armorMemory.name == string.Empty ? Locale.Text(LocaleKey.Common_plan) + (sort + 1) : armorMemory.name);
				// The preset counts as holding armor if any slot id is non-zero. If every id is
				// zero, flag stays false.
				foreach(int id in idArray)
				{
					if(id != 0)
					{
						flag = true;
						break;
					}
				}

				resetButton.enabled = flag;
			}
			else
			{
				this.enabled = false;
				UIUitls.Set(preArmorNameTxt, Locale.Text(LocaleKey.Common_plan) + (sort + 1));
				// Six zero ids keep six empty slots rendered for a missing preset.
				idArray = new int[6];
			}

			armorList.itemRenderer = delegate (int index, GObject obj) 
			{
				UIArmorItem item = obj as UIArmorItem;
				// The renderer reads idArray when each item is drawn, with index running from 0 to
				// 5.
				item.InitData(index, idArray[index], true);
			};
			armorList.numItems = idArray.Length;
			armorList.EnsureBoundsCorrect();

			Handle(flag);
		}

		/// <summary>
		/// Set replaces earlier handlers, so calling InitData again does not stack them. haveArmor
		/// is captured as it was when Handle was called.
		/// </summary>
		private void Handle(bool haveArmor)
		{
			armorList.onClickItem.Set(delegate(EventContext context) 
			{
				UIArmorItem item = context.data as UIArmorItem;
				Params param = new Params();
				// The slot's position, its current armor id and the preset id are passed to the
				// armor change view.
				param["position"] = item._position;
				param["id"] = item.armorId;
				param["memoryId"] = armorMemory.id;
				manager.UIManager _uiM = GameSystem.Inst.GetManager<manager.UIManager>() as manager.UIManager;
				_uiM.OpenFull<UI.role.ChangeArmorView>(param);
			});

			changeNameButton.onClick.Set(delegate () 
			{
                Params tempParam = new Params();
                tempParam["name"] = preArmorNameTxt.text;
                tempParam["type"] = (int)CommandType.SET_ARMOR_MEMORY_NAME;
                // The rename window is limited to names of 1 to 5 characters. sendParams carries
                // the memoryId for the SET_ARMOR_MEMORY_NAME command.
                tempParam["minLength"] = 1;
                tempParam["maxLength"] = 5;
                tempParam["check"] = false;
                Params param;
                param = new Params();
                param.Add("memoryId", armorMemory.id);
                tempParam["sendParams"] = param;
                manager.UIManager _uiM = GameSystem.Inst.GetManager<manager.UIManager>() as manager.UIManager;
                _uiM.OpenWindow<UI.components.ChangeNameView>(tempParam);
			});

			useButton.onClick.Set(delegate () 
			{
                // For an empty preset, an alert tip is shown and no apply command is sent.
                if(!haveArmor)
				{
                    manager.UIManager.Inst.Tips(MessageKey.PreArmor_useTip, GameTips.TIPSICON.ALERT);
                    return;
				}
                    
				Params param = new Params();
				param["memoryId"] = armorMemory.id;
				manager.ControllerManager _ctrM = GameSystem.Inst.GetManager<manager.ControllerManager>() as manager.ControllerManager;
				// The apply command is sent first, then the current view is closed.
				_ctrM.SendCommand(CommandType.APPLY_ARMOR_MEMORY, param);

                manager.UIManager _uiM = GameSystem.Inst.GetManager<manager.UIManager>() as manager.UIManager;
				_uiM.CloseCurrent();
			});

			resetButton.onClick.Set(delegate () 
			{
				Params param = new Params();
				param["memoryId"] = armorMemory.id;
				manager.ControllerManager _ctrM = GameSystem.Inst.GetManager<manager.ControllerManager>() as manager.ControllerManager;
				_ctrM.SendCommand(CommandType.CLEAR_ARMOR_MEMORY, param);
			});
		}
	}
}
