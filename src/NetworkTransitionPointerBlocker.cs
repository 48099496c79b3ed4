namespace Meldator.Interaction
{
	/// <summary>
	///    Blocks pointing when we're in between networked rooms,
	///    Before the Grabbable Handler has a chance to be replaced.
	/// </summary>
	public class NetworkTransitionPointerBlocker : ILogicLifecycle<NetworkTransitionPointerBlocker>, IPointerActiveBlocker
	{
		private readonly INetworkManager networkManager;
		/// <summary>
		/// Set on leaving a room and never reset here, so pointing stays blocked until this
		/// instance is replaced.
		/// </summary>
		private bool isTransitioningNetworkRoom;

		public NetworkTransitionPointerBlocker(INetworkManager networkManager)
		{
			this.networkManager = networkManager;
		}

		public NetworkTransitionPointerBlocker Start()
		{
			networkManager.onLeftRoom += OnLeftNetworkedRoom;

            return this;
		}

		public void End()
		{
			if (networkManager != null)
			{
				networkManager.onLeftRoom -= OnLeftNetworkedRoom;
			}
		}

        
		private void OnLeftNetworkedRoom() => isTransitioningNetworkRoom = true;


		/// <summary>
		/// Blocks all pointers, not just hand pointers.
		/// </summary>
		public bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType) => !isTransitioningNetworkRoom;
	}
}
