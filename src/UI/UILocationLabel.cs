/*
 * Label that shows map coordinates, optionally with a kingdom, and opens the map at that spot when
 * clicked.
 */
using System;

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace UI
{
	public class UILocationLabel : GLabel
	{

		private int _xy = -1;
		
		private string _kingdom = null;

		public UILocationLabel()
		{
           
        }
		

        public void  Init(int xy = -1, string kingdom = null)
		{
            // Component data of "stroke" gives the title a one-pixel black outline.
            if (data != null && data.ToString().Equals("stroke"))
            {
                var en = GetChild("title") as GTextField;
                en.strokeColor = Color.black;
                en.stroke = 1;
            }
            _xy = xy;
			_kingdom = kingdom;
            // A negative xy leaves the title as it was, and a click still calls GotoMap if that
            // old title is not empty.
            if (_xy > -1 && !String.IsNullOrEmpty(kingdom))
			{
				title = GameUtils.xy2StringKingdom(kingdom, _xy);
			}
			else if (_xy > -1)
			{
				title = GameUtils.xy2String(xy);
			}
			// Set replaces any earlier handler, so calling Init again does not add a second click
			// handler.
			this.onClick.Set(()=>{		

				if (!string.IsNullOrEmpty(title))
				{
					UICommon.Inst.GotoMap(_xy, _kingdom, false, true);
				}
			});
		}

    }
}
