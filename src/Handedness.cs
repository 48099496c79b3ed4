/*
 * Maps a tracked device to its hand; any value other than LeftHand or RightHand, such as a cast
 * -1, gives None.
 */
namespace Meldator
{
	public enum Handedness { None, Left, Right }

	public static class HandednessUtil
	{
		public static Handedness FromDevice(TELDEREX_Device device)
		{
			switch (device)
			{
				case TELDEREX_Device.LeftHand: return Handedness.Left;
				case TELDEREX_Device.RightHand: return Handedness.Right;
				default: return Handedness.None;
			}
		}
	}
}
