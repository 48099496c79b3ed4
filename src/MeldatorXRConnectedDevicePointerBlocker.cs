/*
 * Enables each hand's pointer only while its controller is known to be connected. Start subscribes
 * four handlers that set a per-hand flag on connect and disconnect events, and End removes them.
 * IsPointerActive reads the flag for the pointer's hand.
 */
namespace Meldator.Interaction
{
	/// <summary>
	///    Blocks pointing when the requested device is not connected.
	///    Useful for connecting or disconnecting controllers.
	/// </summary>
	public class MeldatorXRConnectedDevicePointerBlocker : ILogicLifecycle<MeldatorXRConnectedDevicePointerBlocker>, IPointerActiveBlocker
	{
		private readonly MeldatorXRConnectionCallbackSender meldatorXRConnectionCallbackSender;

		/// <summary>
		/// Both flags start false, so each hand's pointer stays blocked until its first connect
		/// event arrives after Start. A controller that was already connected before Start stays
		/// blocked until that event.
		/// </summary>
		private bool isLeftHandDeviceConnected;
		private bool isRightHandDeviceConnected;


		public MeldatorXRConnectedDevicePointerBlocker(MeldatorXRConnectionCallbackSender meldatorXRConnectionCallbackSender)
		{
			this.meldatorXRConnectionCallbackSender = meldatorXRConnectionCallbackSender;
		}

		public MeldatorXRConnectedDevicePointerBlocker Start()
		{
			meldatorXRConnectionCallbackSender.OnControllerLeftConnected += OnLeftHandConnected;
			meldatorXRConnectionCallbackSender.OnControllerLeftDisconnected += OnLeftHandDisconnected;
			meldatorXRConnectionCallbackSender.OnControllerRightConnected += OnRightHandConnected;
			meldatorXRConnectionCallbackSender.OnControllerRightDisconnected += OnRightHandDisconnected;

			return this;
		}

		public void End()
		{
			meldatorXRConnectionCallbackSender.OnControllerLeftConnected -= OnLeftHandConnected;
			meldatorXRConnectionCallbackSender.OnControllerLeftDisconnected -= OnLeftHandDisconnected;
			meldatorXRConnectionCallbackSender.OnControllerRightConnected -= OnRightHandConnected;
			meldatorXRConnectionCallbackSender.OnControllerRightDisconnected -= OnRightHandDisconnected;
		}


		private void OnLeftHandConnected() => isLeftHandDeviceConnected = true;
		private void OnLeftHandDisconnected() => isLeftHandDeviceConnected = false;
		private void OnRightHandConnected() => isRightHandDeviceConnected = true;
		private void OnRightHandDisconnected() => isRightHandDeviceConnected = false;


		/// <summary>
		/// Pointer devices other than the two generic hands are never blocked here, and the
		/// interaction type is ignored.
		/// </summary>
		public bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType)
		{
			switch (pointerData.pointerDeviceType)
			{
				case PointerDeviceType.GenericLeftHand: return isLeftHandDeviceConnected;
				case PointerDeviceType.GenericRightHand: return isRightHandDeviceConnected;
				default: return true;
			}
		}
	}
}
