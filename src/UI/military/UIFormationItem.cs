/*
 * A list button for one saved formation slot, labelled with its 1-based position, that records
 * whether the slot holds soldiers. Init keeps the saver so that other code can read battalionSaver
 * and seted from the item.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using nornera.proto;

namespace UI.military
{
	public class UIFormationItem : GButton
	{
		public GTextField formationName;
		public const string URL = "ui://czyl5vwejmjq28";

        public BattalionSaver battalionSaver;

		public static UIFormationItem CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIFormationItem).Namespace);
			return (UIFormationItem)UIPackage.CreateObject("military", "FormationItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			formationName = (GTextField)this.GetChildAt(1);
		}

        public bool seted { get; private set; }
        public void Init(BattalionSaver battalionSaver, int index)
        {
            this.battalionSaver = battalionSaver;
            // Index 0 is shown as "1".
            UIUitls.Set(formationName, index + 1);//兵营序号从1开始

            // seted is true exactly when the saver's soldiers string is non-empty.
            seted = !string.IsNullOrEmpty(battalionSaver.soldiers);
        }
	}
}
