/*
 * Holds which hand grabbed an item and the device of its second hand.
 */
namespace Meldator.Core
{
	public class GrabbableData
	{
		public Handedness HeldByHand { get; set; }
		public TELDEREX_Device localInputSecondHandDevice;
	}
}
