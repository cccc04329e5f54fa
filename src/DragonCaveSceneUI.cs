using UI.main;

/// <summary>
/// Scene UI for the dragon cave scene, with multi-touch turned off.
/// </summary>
public class DragonCaveSceneUI : BaseSceneUI
{
	protected override UI.IView _createView()
	{
		return new DragonCaveMainView();
	}

	protected override bool _multiTouchEnable()
	{
		return false;
	}
}
