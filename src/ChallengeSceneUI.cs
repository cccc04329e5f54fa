using UI.main;

/// <summary>
/// Scene UI for the challenge scene, with multi-touch turned off.
/// </summary>
public class ChallengeSceneUI : BaseSceneUI
{
	protected override UI.IView _createView()
	{
		return new ChallengeMainView();
	}

	protected override bool _multiTouchEnable()
	{
		return false;
	}
}
