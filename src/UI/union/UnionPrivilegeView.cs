/*
 * Lists every union privilege key from config, sorted with the culture-sensitive string.Compare
 * (so keys compare as text, e.g. "10" before "2"), as one pooled item each, and rebuilds the list
 * whenever UNION_PRIVILEGES changes.
 */
using data;
using FairyGUI;
using config;

namespace UI.union
{
	public class UnionPrivilegeView : BaseView<UIUnionPrivilege>
	{
		protected override UIUnionPrivilege InitUI()
        {
            return UIUnionPrivilege.CreateInstance();
        }

        protected override void Handle()
		{
		}

        protected override void SetData()
		{
			// Returns the old items to the pool first, so a rebuild doesn't append duplicates.
			UI.privilegeList.RemoveChildrenToPool ();
			var privilegeList = new System.Collections.Generic.List<string> ();
			foreach (var item in config.Config.Inst.UnionPrivilegeHash.Dict.Keys) {
				privilegeList.Add (item);
			}
			privilegeList.Sort ((a, b) => {
				return string.Compare (a, b);
			});
			foreach (var key in privilegeList) {
				var item = (UIPrivilegeItem)UI.privilegeList.AddItemFromPool ();
				item.InitWithPrivilege (key);
			}
		}

		protected override DataType[] DataInterests ()
		{
			return new []{DataType.UNION_PRIVILEGES};
		}
			
        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
	}
}
