using UnityEngine;

/// <summary>
/// Hosts a scene's main view on the "UIPanel" object, whose UIPanel holds the view's component.
/// Start builds the view after every Awake and opens it (its open notice, as a window's), and the host ticks it: UpdateUI each frame and
/// TimeProgress once a second, as UIManager does for the views on its stack (scene views are not
/// on it). The view is disposed with the scene.
/// </summary>
public abstract class BaseSceneUI : MonoBehaviour
{
	private float _timePass;

	public UI.IView ui { get; private set; }

	protected abstract UI.IView _createView();

	protected abstract bool _multiTouchEnable();

	protected virtual void Start()
	{
		Input.multiTouchEnabled = _multiTouchEnable();
		ui = _createView();
		ui.Init(null);
		ui.InitData();
		ui.OnOpen();
	}

	protected virtual void Update()
	{
		if (ui == null)
		{
			return;
		}
		ui.UpdateUI();
		// The leftover fraction is dropped, as in UIManager.
		_timePass += Time.deltaTime;
		if (_timePass >= 1)
		{
			_timePass = 0;
			ui.TimeProgress();
		}
	}

	protected virtual void OnDestroy()
	{
		if (ui != null)
		{
			ui.Dispose();
			ui = null;
		}
	}
}
