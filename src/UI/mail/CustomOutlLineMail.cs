/*
 * Wraps a server outline mail with list-view flags; setting Selected to true also sets the wrapped
 * mail's unread count to zero.
 */
namespace UI.mail
{
	public class CustomOutlLineMail
	{
		public nornera.proto.OutlineMail outline;
		private bool _selected;
		public bool Selected{
			get{
				return _selected;
			}
			set{
				_selected = value;
				if(_selected){
					outline.unRead = 0;
				}
			}
		}
		public bool operationSelected;
		public int index;
		
		public bool markDelete;


		public CustomOutlLineMail (nornera.proto.OutlineMail m)
		{
			this.outline = m;
			
			
			
		}
	}
}
