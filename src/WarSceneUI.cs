/*
 * War scene UI that builds a WarMainView and reports multi-touch as off.
 */
using FairyGUI;
using UnityEngine;
using UI.main;

public class WarSceneUI : BaseSceneUI
{
	protected override UI.IView _createView()
	{
		return new WarMainView();
	}

	protected override bool _multiTouchEnable()
	{
		return false;
	}
}
