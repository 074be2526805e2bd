/*
 * Callback signature for notifications that carry only the sender.
 */
namespace ListViewEmbeddedControls
{
	public delegate void ScrollBottomEventHandler(object Sender);
}
