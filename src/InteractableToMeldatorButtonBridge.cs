/*
 * Connects Selectable3D hover and click events to the MeldatorButtonHandler's AddHover,
 * RemoveHover and TryToPress for a paired MeldatorButtonData. Start creates the list and registers
 * as the handler's registration listener, so Start must run before any Register call. Each pairing
 * keeps its own delegates in an entry, so Unregister and End can remove exactly the handlers that
 * were added. A button registered without a Selectable3D has one added to it at runtime. A
 * pointer's device type is converted to a TELDEREX_Device before it reaches the handler.
 */
using System.Collections.Generic;
using Meldator.Legacy;

namespace Meldator.Interaction
{
	/// <summary>
	/// Bridges the pointer pipeline with <see cref="MeldatorButtonHandler"/>.
	/// Registering a MeldatorButtonData will do a GetComponent for an InteractableData.
	/// Registering an InteractableData allows the bridge to route pointer events
	///    straight to the corresponding MeldatorButtonData.
	/// </summary>
	public class InteractableToMeldatorButtonBridge : ILogicLifecycle<InteractableToMeldatorButtonBridge>, IMeldatorButtonRegistrationListener
	{
		private readonly MeldatorButtonHandler buttonHandler;
		/// <summary>
		/// Holds one entry per Register call. Registering the same pair twice adds two entries and
		/// two sets of handlers.
		/// </summary>
		private List<InteractableToMeldatorButton> interactableAndButtons;


		public InteractableToMeldatorButtonBridge(MeldatorButtonHandler buttonHandler)
		{
			this.buttonHandler = buttonHandler;
		}

		public InteractableToMeldatorButtonBridge Start()
		{
			interactableAndButtons = new List<InteractableToMeldatorButton>();
			buttonHandler.SetRegistrationListener(this);
			return this;
		}

		public void End()
		{
			// The listener is cleared before the entries are torn down, so the handler has no
			// listener to notify during or after End.
			buttonHandler.SetRegistrationListener(null);
			// The loop runs backwards so that RemoveAt inside UnregisterEntry never shifts an
			// index that is still to be visited.
			for (var i = interactableAndButtons.Count - 1 ; i >= 0 ; i--)
			{
				UnregisterEntry(i);
			}
		}

		public void Register(Selectable3D interactableData)
		{
			// The button is looked up on the interactable's own GameObject.
			Register(interactableData, Find.ComponentOnGameObject<MeldatorButtonData>(interactableData));
		}

		public void Register(MeldatorButtonData buttonData)
		{
			if (!buttonData.TryGetComponent<Selectable3D>(out var interactableData))
			{
				// The added component is marked interactable so that it can raise the hover and
				// click events the bridge listens to.
				interactableData = buttonData.gameObject.AddComponent<Selectable3D>();
				interactableData.IsInteractable = true;
				
				UnityEngine.Debug.LogWarning($"Could not find an InteractableData on {buttonData.name}, " +
				            $"automatically adding one. Consider upgrading from {nameof(MeldatorButtonData)} " +
				            "in the future. " +
				            "Click to highlight the button with the missing component.", buttonData);
			}
			
			Register(interactableData, buttonData);
		}

		public void Register(Selectable3D interactableData, MeldatorButtonData buttonData)
		{
			// The lambdas capture buttonData and are stored in the entry, because only these same
			// delegate instances can later be removed with -=.
			var entry = new InteractableToMeldatorButton()
			{
				interactable = interactableData,
				button = buttonData,
				onHoverEnter = (args) => buttonHandler.AddHover(buttonData, PointerDeviceTypeToTELDEREXDevice(args.pointer.pointerDeviceType)),
				onHoverExit = (_) => buttonHandler.RemoveHover(buttonData),
				onClick = (args) => buttonHandler.TryToPress(buttonData, PointerDeviceTypeToTELDEREXDevice(args.pointer.pointerDeviceType)),
			};

			interactableData.OnHoverEnter += entry.onHoverEnter;
			interactableData.OnHoverExit += entry.onHoverExit;
			interactableData.OnClicked += entry.onClick;
			interactableAndButtons.Add(entry);
		}

		public void Unregister(Selectable3D interactableData)
		{
			// The search runs from the end and stops at the first match, so only the most recently
			// added entry for this interactable is removed.
			for (var i = interactableAndButtons.Count - 1 ; i >= 0 ; i--)
			{
				if (interactableAndButtons[i].interactable == interactableData)
				{
					UnregisterEntry(i);
					return;
				}
			}
		}
		
		public void Unregister(MeldatorButtonData buttonData)
		{
			for (var i = interactableAndButtons.Count - 1 ; i >= 0 ; i--)
			{
				if (interactableAndButtons[i].button == buttonData)
				{
					UnregisterEntry(i);
					return;
				}
			}
		}


		private void UnregisterEntry(int index)
		{
			var entry = interactableAndButtons[index];

			entry.interactable.OnHoverEnter -= entry.onHoverEnter;
			entry.interactable.OnHoverExit -= entry.onHoverExit;
			entry.interactable.OnClicked -= entry.onClick;
			
			interactableAndButtons.RemoveAt(index);
		}
		
		/// <summary>
		/// Only the two generic hand types map to a device. Any other pointer type becomes -1 cast
		/// to the enum, and that value is passed to the button handler.
		/// </summary>
		private TELDEREX_Device PointerDeviceTypeToTELDEREXDevice(PointerDeviceType pointerDeviceType)
		{
			switch (pointerDeviceType)
			{
				case PointerDeviceType.GenericLeftHand: return TELDEREX_Device.LeftHand;
				case PointerDeviceType.GenericRightHand: return TELDEREX_Device.RightHand;
			}

			return (TELDEREX_Device)(-1);
		}


		/// <summary>
		/// Called by the button handler through the listener set in Start, so buttons registered
		/// there are bridged without a direct call.
		/// </summary>
		public void OnButtonRegistered(MeldatorButtonData buttonData) => Register(buttonData);
		public void OnButtonUnregistered(MeldatorButtonData buttonData) => Unregister(buttonData);


		public class InteractableToMeldatorButton
		{
			public Selectable3D interactable;
			public MeldatorButtonData button;
			public System.Action<HoverEnterEventArgs> onHoverEnter;
			public System.Action<HoverExitEventArgs> onHoverExit;
			public System.Action<ClickEventArgs> onClick;
		}
	}
}
