/*
 * Lists every configured dragon so the player can deploy one to or remove one from the military
 * position. BeforeData copies all config dragons into _tempDragons, sets up the list's item
 * renderer and sorts the copy. SetData then sets numItems, and each row is filled by
 * RenderListItem with the config id at that index. The sort order is owned first, then deployed,
 * then higher level, then lower unlock castle level. The view is interested in DRAGONS data.
 */
using System.Collections.Generic;

namespace UI.dragoncave
{
	public class DragonAppointView : BaseView<UIDragonAppoint>
	{
		private  List<config.Dragon> _tempDragons;

        protected override UIDragonAppoint InitUI()
        {
            return UIDragonAppoint.CreateInstance();
        }

		public override BackgroundOption Background()
		{
			return BackgroundOption.DIAMOND;
		}

		protected override void BeforeData()
		{
			_tempDragons = new List<config.Dragon> ();
            // The renderer is registered before numItems is set in SetData, so every row created
            // is filled through RenderListItem; the click callback does nothing.
            UIUitls.SetList(UI.dragonList, RenderListItem, delegate(FairyGUI.EventContext context) {
			}, false);
			foreach (var item in config.Config.Inst.DragonHash.Dict.Values) {
				_tempDragons.Add (item);
			}
			SortDragons ();
		}
		protected override void SetData()
		{
			UI.dragonList.numItems = _tempDragons.Count;
		}

		private void RenderListItem (int index, FairyGUI.GObject obj)
		{
			var item = (UIDragonAppointItem)obj;
			string gid = _tempDragons[index].Id;
			item.InitWithData (gid); 
		}

		private void SortDragons()
		{
			_tempDragons.Sort ( (config.Dragon a, config.Dragon b) => {
				// Negating the bool comparison puts true (owned) ahead of false; the appointed
				// check uses the same trick.
				int compared = -DragonCommon.Inst.DragonIsExist(a.Id).CompareTo(DragonCommon.Inst.DragonIsExist(b.Id));
				if (compared == 0) {
					compared = -DragonCommon.Inst.DragonIsAppointed(a.Id).CompareTo(DragonCommon.Inst.DragonIsAppointed(b.Id));
					if (compared == 0) {
						// Both levels are negated so higher levels come first; for example level 5
						// sorts before level 3.
						compared = (-DragonCommon.Inst.GetDragonLevel(a.Id)).CompareTo(-DragonCommon.Inst.GetDragonLevel(b.Id));
						if (compared == 0) {
							compared = config.Config.Inst.DragonHash[a.Id].UnlockCastleLevel.CompareTo(config.Config.Inst.DragonHash[b.Id].UnlockCastleLevel);
						}
					}
				}
				return compared;
			});
		}

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.DRAGONS };
        }
	}
}
