
/*
 * Creates the finger UI through BaseViewWorld and sets no data or handlers.
 */
namespace UI.components {
	/// <summary>
	/// <demo>引导手指</demo>
	/// </summary>
	public class FingerView : BaseViewWorld<UIFinger> {

		protected override UIFinger InitUI () {
			return UIFinger.CreateInstance ();
		}
		
		protected override void SetData () {
		}
	}
}
