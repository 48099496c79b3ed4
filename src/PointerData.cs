/*
 * The per-pointer record that the blockers read: its device type, the selectable it targets and
 * its UI target.
 */
using System;
using UnityEngine;

namespace Meldator.Interaction
{
	public enum PointerDeviceType
	{
		GenericLeftHand,
		GenericRightHand,
		/// <summary>
		/// The editor pointer that the mouse-only input source serves.
		/// </summary>
		Mouse,
	}

	/// <summary>
	/// These are flags, so one check can ask about Point | Grab together.
	/// </summary>
	[Flags]
	public enum PointerInteractionType
	{
		Point = 1,
		Grab = 2,
	}

	public class PointerData
	{
		public PointerDeviceType pointerDeviceType;
		public State currentState = new State();
		public UIInfo uiInfo = new UIInfo();

		public class State
		{
			public Selectable3D targetInteractable;
		}

		public class UIInfo
		{
			public GameObject pointerTarget;
		}
	}
}
