/*
 * Icon label whose Attr setter picks the page with that name in its attr controller.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace UI
{
	public class UIHeroAttrIcon : GLabel
	{

		public UIHeroAttrIcon()
		{
           
		}

		public string Attr
		{
			set 
			{ 
				this.GetController("attr").selectedPage = value;
			}
		}
	}

}
