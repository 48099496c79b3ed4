namespace Meldator.Interaction
{
	/// <summary>
	///    Lets you setup a simple pointer blocker from a base type.
	///    Useful when you want to toggle pointing on/off during downtime.
	/// </summary>
	public class ManagedPointerBlocker : ILogicLifecycle<ManagedPointerBlocker>, IPointerActiveBlocker
	{
		private readonly bool blockLeftHand;
		private readonly bool blockRightHand;
		
		/// <summary>
		/// With the defaults, both hand pointers are blocked for as long as this blocker is active.
		/// Other pointer types are never blocked.
		/// </summary>
		public ManagedPointerBlocker(bool blockLeftHand = true, bool blockRightHand = true)
		{
			this.blockLeftHand = blockLeftHand;
			this.blockRightHand = blockRightHand;
		}

		public ManagedPointerBlocker Start()
		{
			return this;
		}

		public void End()
		{
			
		}

		public bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType)
		{
			switch (pointerData.pointerDeviceType)
			{
				case PointerDeviceType.GenericLeftHand: return blockLeftHand == false;
				case PointerDeviceType.GenericRightHand: return blockRightHand == false;
				default: return true;
			}
		}
	}
}
