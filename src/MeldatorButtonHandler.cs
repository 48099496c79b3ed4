using System.Collections.Generic;

namespace Meldator.Legacy
{
	public interface IMeldatorButtonRegistrationListener
	{
		void OnButtonRegistered(MeldatorButtonData buttonData);
		void OnButtonUnregistered(MeldatorButtonData buttonData);
	}

	/// <summary>
	/// Keeps the legacy buttons, their hover state and their presses.
	/// </summary>
	public class MeldatorButtonHandler
	{
		private readonly List<MeldatorButtonData> buttons = new List<MeldatorButtonData>();
		private IMeldatorButtonRegistrationListener registrationListener;


		/// <summary>
		/// The listener is told of every button already registered, so one set later still sees them all.
		/// Null clears it.
		/// </summary>
		public void SetRegistrationListener(IMeldatorButtonRegistrationListener listener)
		{
			registrationListener = listener;
			foreach (var button in buttons)
			{
				listener?.OnButtonRegistered(button);
			}
		}

		public void Register(MeldatorButtonData button)
		{
			buttons.Add(button);
			registrationListener?.OnButtonRegistered(button);
		}

		public void Unregister(MeldatorButtonData button)
		{
			buttons.Remove(button);
			registrationListener?.OnButtonUnregistered(button);
		}

		public void AddHover(MeldatorButtonData button, TELDEREX_Device device) => button.IsHovered = true;
		public void RemoveHover(MeldatorButtonData button) => button.IsHovered = false;

		/// <summary>
		/// Presses the button with the device only while it is hovered.
		/// </summary>
		public bool TryToPress(MeldatorButtonData button, TELDEREX_Device device)
		{
			if (!button.IsHovered)
			{
				return false;
			}

			button.Press(device);
			return true;
		}
	}
}
