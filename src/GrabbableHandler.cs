using System;

namespace Meldator.Core
{
	/// <summary>
	/// Takes the local player's grabs and tells the listeners of each.
	/// </summary>
	public class GrabbableHandler
	{
		private readonly LocalPlayer localPlayer;

		public event Action<GrabbableData> OnLocalPlayerGrabbed;
		public event Action<GrabbableData, LocalPlayer, TELDEREX_Device> OnLocalPlayerGrabEnd;
		public event Action<GrabbableData> OnLocalPlayerTwoHandGrabBegin;
		public event Action<GrabbableData> OnLocalPlayerTwoHandGrabEnd;


		public GrabbableHandler(LocalPlayer localPlayer)
		{
			this.localPlayer = localPlayer;
		}

		/// <summary>
		/// Refused, with nothing raised, while the local player's grabbing is blocked for the device's hand.
		/// </summary>
		public bool LocalPlayerGrab(GrabbableData grabbable, TELDEREX_Device device)
		{
			var hand = HandednessUtil.FromDevice(device);
			if (localPlayer.IsGrabbingBlockedForHand(hand))
			{
				return false;
			}

			grabbable.HeldByHand = hand;
			OnLocalPlayerGrabbed?.Invoke(grabbable);
			return true;
		}

		public void LocalPlayerGrabEnd(GrabbableData grabbable, TELDEREX_Device releasingDevice)
		{
			grabbable.HeldByHand = Handedness.None;
			OnLocalPlayerGrabEnd?.Invoke(grabbable, localPlayer, releasingDevice);
		}

		public void LocalPlayerTwoHandGrabBegin(GrabbableData grabbable, TELDEREX_Device secondHandDevice)
		{
			grabbable.localInputSecondHandDevice = secondHandDevice;
			OnLocalPlayerTwoHandGrabBegin?.Invoke(grabbable);
		}

		/// <summary>
		/// The second-hand device is left as it was, so listeners can tell which hand let go.
		/// </summary>
		public void LocalPlayerTwoHandGrabEnd(GrabbableData grabbable) => OnLocalPlayerTwoHandGrabEnd?.Invoke(grabbable);
	}
}
