/*
 * Renders one privilege as a row of six check buttons, one for each union position 0 to 5.
 * InitWithPrivilege finds the privilege by pid, hides every button, and shows the title. It then
 * reveals and sets one button for each position configured for that privilege. Only the union
 * leader can toggle the buttons that config marks editable. A toggle sends EDIT_UNION_PRIVILEGE
 * with the position found by FindButtonIndex.
 */
using data;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using System.Collections.Generic;

namespace UI.union
{
	public class UIPrivilegeItem : GLabel
	{
		public GButton check5;
		public GButton check4;
		public GButton check3;
		public GButton check2;
		public GButton check1;
		public GButton check0;

		public const string URL = "ui://ndxf9vu1gedu6";

	    private GButton[] _checkButtons;

		public static UIPrivilegeItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIPrivilegeItem).Namespace);
            return (UIPrivilegeItem)UIPackage.CreateObject("union", "PrivilegeItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
            
			// The buttons are bound in reverse: children 1 to 6 become check5 down to check0.
			// Child 0 is not bound.
			this.check5 = (GButton)this.GetChildAt(1);
			this.check4 = (GButton)this.GetChildAt(2);
			this.check3 = (GButton)this.GetChildAt(3);
			this.check2 = (GButton)this.GetChildAt(4);
			this.check1 = (GButton)this.GetChildAt(5);
			this.check0 = (GButton)this.GetChildAt(6);
		}

	    public void InitWithPrivilege(string pid)
	    {
	        config.UnionPrivilege privilege = null;
            config.Config.Inst.UnionPrivilegeHash.Dict.TryGetValue(pid, out privilege);
	        // An unknown pid leaves the row as it was, including its title and the visibility of
	        // its buttons.
	        if (privilege != null)
	        {
                // The array index is the union position, so each configured UnionPos must lie
                // between 0 and 5.
                this._checkButtons = new[] { check0, check1, check2, check3, check4, check5 };
                // 开始的时候全部复位
                foreach (var child in _checkButtons)
	            {
	                child.visible = false;

	            }
                this.title = privilege.Name;
	            config.ConfigList<config.UnionPrivilegePos> jobPrivileges = null;
                config.Config.Inst.UnionPrivilegePosHashList.ListDict.TryGetValue(pid, out jobPrivileges);
	            if (jobPrivileges != null)
	            {
	                List<config.UnionPrivilegePos> arr = jobPrivileges.Array;
	                foreach (var jobPrivilege in arr)
	                {
	                    var unionPos = jobPrivilege.UnionPos;
	                    var buttonView = this._checkButtons[unionPos];

	                    var data = Data.Inst.UnionPrivilegeByPid(pid);
	                    var modify = UnionCommon.Inst.FindInModifyUnionPos(pid, unionPos);
	                    // If the user data has no record for this pid, the box shows checked;
	                    // otherwise FindInModifyUnionPos decides for that position.
	                    var check = data == null ? true : modify;
	                    if (Data.Inst.User.unionPos == nornera.proto.User.UnionPos.UNION_POS_LEADER)
	                    {
                            // 军团长是可以修改的选中军团长的军团成员权限
                            buttonView.visible = true;
	                        buttonView.selected = check;
                            // Only editable entries can be touched, and a button is greyed exactly
                            // when it cannot be edited.
                            buttonView.touchable = jobPrivilege.Editable > 0;
                            buttonView.grayed = jobPrivilege.Editable > 0 ? false : true;
                        }
	                    else
	                    {
                            // Users other than the leader see the same checked state, but always
                            // read-only.
                            buttonView.visible = true;
                            buttonView.selected = check;
                            buttonView.touchable = false;
	                        buttonView.grayed = true;
                        }
                        
	                    // Only buttons the leader can edit get a click handler.
	                    if (buttonView.visible && buttonView.touchable)
	                    {
	                        buttonView.onClick.Set(context =>
	                        {
	                            GButton button = (GButton) context.sender;
	                            // The position is found by matching button names instead of being
	                            // captured, and that index becomes the unionPos sent.
	                            var index = this.FindButtonIndex(button);
	                            if (index != -1)
	                            {
	                                Params @params = new Params();
	                                @params["pid"] = pid;
	                                @params["unionPos"] = index;
	                                @params["selected"] = button.selected;
	                                manager.ControllerManager manager =
	                                    GameSystem.Inst.GetManager<manager.ControllerManager>();
	                                manager.SendCommand(CommandType.EDIT_UNION_PRIVILEGE, @params);
	                            }
	                        });
	                    }
	                }
	            }
	        }
	    }

	    /// <summary>
	    /// Returns the first button whose name matches, or -1 if InitWithPrivilege has not yet
	    /// built the array or no name matches.
	    /// </summary>
	    private int FindButtonIndex(GButton target)
	    {
	        if (this._checkButtons != null)
	        {
	            for (int i = 0; i < this._checkButtons.Length; i++)
	            {
	                GButton temp = this._checkButtons[i];
	                if (temp.name == target.name)
	                {
	                    return i;
	                }
	            }
	        }
	        return -1;
	    }
	}
}
