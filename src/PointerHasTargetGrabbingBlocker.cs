namespace Meldator.Interaction
{
	/// <summary>
	///    Blocks grabbing if we're targeting a UI element or a Selectable.
	///    This is so we can distinguish between grabbing and pointing
	///    when both interactions occur on the same input button.
	/// </summary>
	public class PointerHasTargetGrabbingBlocker : ILogicLifecycle<PointerHasTargetGrabbingBlocker>, LocalPlayer.IHandGrabbingBlocker
	{
		private readonly PointerData leftHandPointer;
		private readonly PointerData rightHandPointer;
		
		private readonly bool blockGrabbingIfTargetingSelectable;
		private readonly bool blockGrabbingIfTargetingUI;

        
		public PointerHasTargetGrabbingBlocker(PointerData leftHandPointer, PointerData rightHandPointer, bool blockGrabbingIfTargetingSelectable, bool blockGrabbingIfTargetingUI)
		{
			this.leftHandPointer = leftHandPointer;
			this.rightHandPointer = rightHandPointer;
			
			this.blockGrabbingIfTargetingSelectable = blockGrabbingIfTargetingSelectable;
			this.blockGrabbingIfTargetingUI = blockGrabbingIfTargetingUI;
		}

		public PointerHasTargetGrabbingBlocker Start()
		{
			return this;
		}

		public void End()
		{
			
		}
        
        
		/// <summary>
		/// Grabbing is blocked when the hand's pointer targets a selectable or a UI element, if
		/// that check is enabled. Unknown handedness never blocks.
		/// </summary>
		public bool IsGrabbingBlockedForHand(Handedness handedness)
		{
			switch (handedness)
			{
				case Handedness.Left:
					// The targets are used as Unity objects in a bool test, so a destroyed target
					// counts as no target.
					return (blockGrabbingIfTargetingSelectable && leftHandPointer.currentState.targetInteractable)
					       || (blockGrabbingIfTargetingUI && leftHandPointer.uiInfo.pointerTarget);
				
				case Handedness.Right:
					return (blockGrabbingIfTargetingSelectable && rightHandPointer.currentState.targetInteractable)
					       || (blockGrabbingIfTargetingUI && rightHandPointer.uiInfo.pointerTarget);
				
				default:
					return false;
			}
		}
	}
}
