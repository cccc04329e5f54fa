/*
 * World scene UI that builds a WorldMainView with multi-touch on; WorldUIPanel, at Start, hands
 * its UIPanel's root to UIManager as WorldParent.
 */
using FairyGUI;
using UnityEngine;
using UI.main;

public class WorldSceneUI : BaseSceneUI
{
	protected override UI.IView _createView()
	{
		return new WorldMainView();
	}

	protected override bool _multiTouchEnable()
	{
        return true;
	}
}

public class WorldUIPanel : MonoBehaviour {
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		var um = GameSystem.Inst.GetManager<manager.UIManager>();
		um.WorldParent = gameObject.GetComponent<UIPanel>().ui;
		}
	
}
