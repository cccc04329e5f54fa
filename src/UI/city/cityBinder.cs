/*
 * BindAll registers no item types, so calling it has no effect.
 */
namespace UI.city
{
	public class cityBinder
	{
		public static void BindAll()
		{
		}
	}
}
