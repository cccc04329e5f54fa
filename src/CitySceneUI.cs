using UI.main;

/// <summary>
/// Scene UI for the city scene; multi-touch stays enabled for pinch zoom.
/// </summary>
public class CitySceneUI : BaseSceneUI
{
	protected override UI.IView _createView()
	{
		return new MainView();
	}

	protected override bool _multiTouchEnable()
	{
		return true;
	}
}
