/*
 * Declares the callback type that receives a Spine Event.
 */
using Spine;

namespace Spine.Unity.Playables
{
	public delegate void SpineEventDelegate (Event e);
}
