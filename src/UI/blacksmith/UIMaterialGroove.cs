/*
 * A material slot that shows the material icon when the player has enough and an empty state
 * otherwise. IsLacking reads that state back, which is how UIForgeEquipItem.CanForge checks
 * materials.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.blacksmith
{
	public class UIMaterialGroove : GComponent
	{
		public string mid;

		public Controller materialState;
		public GLabel mIcon;

		public const string URL = "ui://tvbo9qu4j2ypx";

		public UIMaterialGroove()
        {
		}

		public bool IsLacking
		{
			get
			{
				// Derived from the controller page, so it only reflects the last InitWithMaterial
				// call.
				return materialState.selectedPage == "empty";
			}
		}

		public void InitWithMaterial(string mid, bool isEnough)
		{
			this.mid = mid;
			if (isEnough)
			{
				materialState.selectedPage = "material";
				(mIcon as UIMaterialIcon).InitWithMid(mid);
			}
			else
			{
				// The icon is left uninitialised in the empty state.
				materialState.selectedPage = "empty";
			}
		}

		public static UIMaterialGroove CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMaterialGroove).Namespace);
			return (UIMaterialGroove)UIPackage.CreateObject("blacksmith", "MaterialGroove");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			materialState = GetControllerAt(0);
			mIcon = (GLabel)GetChildAt(2);
		}
	}
}
