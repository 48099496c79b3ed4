/*
 * Turns off grab pointing for a hand whenever the local player reports grabbing as blocked for
 * that hand, checking this on every query.
 */
namespace Meldator.Interaction
{
	/// <summary>
	///    Blocks grab pointing for a hand when the local player
	///    has grabbing blocked for that hand.
	/// </summary>
	public class LocalPlayerPointerBlocker : ILogicLifecycle<LocalPlayerPointerBlocker>, IPointerActiveBlocker
	{
		private readonly LocalPlayer localPlayer;
        
		public LocalPlayerPointerBlocker(LocalPlayer localPlayer)
		{
			this.localPlayer = localPlayer;
		}

		public LocalPlayerPointerBlocker Start()
		{
			return this;
		}
        
		public void End()
		{
			
		}
        
		public bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType)
		{
			// The interaction type is tested as a flag, so a combined type that includes Grab is
			// checked as well. Interaction types without Grab always pass.
			if (interactionType.HasFlag(PointerInteractionType.Grab))
			{
				switch (pointerData.pointerDeviceType)
				{
					case PointerDeviceType.GenericLeftHand: return localPlayer.IsGrabbingBlockedForHand(Handedness.Left) == false;
					case PointerDeviceType.GenericRightHand: return localPlayer.IsGrabbingBlockedForHand(Handedness.Right) == false;
					default: return true;
				}
			}
			
			return true;
		}
	}
}
