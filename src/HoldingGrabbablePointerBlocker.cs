/*
 * Tracks which of the local player's hands hold a grabbable and turns that hand's pointer off
 * while it does. The four handlers are subscribed in Start and removed in End, and they keep four
 * flags up to date from the grab handler's begin and end events. IsPointerActive reads those flags
 * whenever the pointer pipeline asks. For example, if the right hand grabs and the left hand then
 * joins as second hand, both pointers are blocked. When the two-hand grab ends, only the left
 * pointer comes back.
 */
namespace Meldator.Interaction
{
	/// <summary>
	///    Blocks pointing when the local player is holding a grabbable.
	///    This is so we can distinguish between grabbing and pointing
	///    when both interactions occur on the same input button.
	/// </summary>
	public class HoldingGrabbablePointerBlocker : ILogicLifecycle<HoldingGrabbablePointerBlocker>, IPointerActiveBlocker
	{
		private readonly Core.GrabbableHandler grabbableHandler;

		// Not getting this directly from LocalPlayer's DeviceState
		// because the grab end event reports the releasing device directly.
		private bool isLeftHandHoldingGrabbable;
		private bool isRightHandHoldingGrabbable;

		/// <summary>
		/// Set from the second hand's device in a two-hand grab, separately from the single-hand
		/// flags, so ending a two-hand grab leaves the first hand's flag untouched.
		/// </summary>
		private bool isLeftHandTwoHandHoldingGrabbable;
		private bool isRightHandTwoHandHoldingGrabbable;

    
		public HoldingGrabbablePointerBlocker(Core.GrabbableHandler grabbableHandler)
		{
			this.grabbableHandler = grabbableHandler;
		}

		public HoldingGrabbablePointerBlocker Start()
		{
			grabbableHandler.OnLocalPlayerGrabbed += OnLocalPlayerGrabBegin;
            grabbableHandler.OnLocalPlayerGrabEnd += OnLocalPlayerGrabEnd;
            grabbableHandler.OnLocalPlayerTwoHandGrabBegin += OnLocalPlayerTwoHandGrabBegin;
            grabbableHandler.OnLocalPlayerTwoHandGrabEnd += OnLocalPlayerTwoHandGrabEnd;
            return this;
		}

		public void End()
		{
            grabbableHandler.OnLocalPlayerGrabbed -= OnLocalPlayerGrabBegin;
            grabbableHandler.OnLocalPlayerGrabEnd -= OnLocalPlayerGrabEnd;
            grabbableHandler.OnLocalPlayerTwoHandGrabBegin -= OnLocalPlayerTwoHandGrabBegin;
            grabbableHandler.OnLocalPlayerTwoHandGrabEnd -= OnLocalPlayerTwoHandGrabEnd;
        }


		/// <summary>
		/// The interaction type is ignored, so every kind of pointing is blocked for a holding
		/// hand. Pointer devices other than the two generic hands always pass.
		/// </summary>
		public bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType)
		{
			switch (pointerData.pointerDeviceType)
			{
				case PointerDeviceType.GenericLeftHand: return isLeftHandHoldingGrabbable == false && isLeftHandTwoHandHoldingGrabbable == false;
				case PointerDeviceType.GenericRightHand: return isRightHandHoldingGrabbable == false && isRightHandTwoHandHoldingGrabbable == false;
				default: return true;
			}
		}

		private void OnLocalPlayerGrabBegin(Core.GrabbableData grabbableData)
		{
			// Handedness values other than Left and Right change no flag.
			switch (grabbableData.HeldByHand)
			{
				case Handedness.Left: isLeftHandHoldingGrabbable = true; break; 
				case Handedness.Right: isRightHandHoldingGrabbable = true; break;
			}
		}
    
		private void OnLocalPlayerGrabEnd(Core.GrabbableData grabbableData, LocalPlayer localPlayer, TELDEREX_Device originDevice)
		{
			// The end event is mapped back to a hand from the releasing device, not from the
			// grabbable's held hand.
			switch (HandednessUtil.FromDevice(originDevice))
			{
				case Handedness.Left: isLeftHandHoldingGrabbable = false; break; 
				case Handedness.Right: isRightHandHoldingGrabbable = false; break;
			}
		}

		private void OnLocalPlayerTwoHandGrabBegin(Core.GrabbableData grabbable)
		{
			switch (HandednessUtil.FromDevice(grabbable.localInputSecondHandDevice))
			{
				case Handedness.Left: isLeftHandTwoHandHoldingGrabbable = true; break;
				case Handedness.Right: isRightHandTwoHandHoldingGrabbable = true; break;
			}
		}

		private void OnLocalPlayerTwoHandGrabEnd(Core.GrabbableData grabbable)
		{
			// Clears the flag for whichever hand is the grabbable's second-hand device at the time
			// the end event fires.
			switch (HandednessUtil.FromDevice(grabbable.localInputSecondHandDevice))
			{
				case Handedness.Left: isLeftHandTwoHandHoldingGrabbable = false; break;
				case Handedness.Right: isRightHandTwoHandHoldingGrabbable = false; break;
			}
		}
	}
}
