using UI.main;

/// <summary>
/// Scene UI for LoadScene: the loading view, which runs the download, connect, config and login
/// steps and, through its once-a-second TimeProgress, lets CityScene activate.
/// </summary>
public class LoadSceneUI : BaseSceneUI
{
	protected override UI.IView _createView()
	{
		return new LoadingView();
	}

	protected override bool _multiTouchEnable()
	{
		return false;
	}
}
