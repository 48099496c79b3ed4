/*
 * Turns pointer calls into events: callers report hover enter, hover exit and click with the
 * pointer, and the object raises the matching event carrying it, or drops it while not
 * interactable.
 */
using System;
using UnityEngine;

namespace Meldator.Interaction
{
	/// <summary>
	/// A 3D object that pointers can hover and click. Events are raised only while it is interactable.
	/// </summary>
	public class Selectable3D : MonoBehaviour
	{
		/// <summary>
		/// Starts false, so a new object drops every call until this is set true.
		/// </summary>
		public bool IsInteractable { get; set; }

		public event Action<HoverEnterEventArgs> OnHoverEnter;
		public event Action<HoverExitEventArgs> OnHoverExit;
		public event Action<ClickEventArgs> OnClicked;


		public void HoverEnter(PointerData pointer)
		{
			if (IsInteractable) OnHoverEnter?.Invoke(new HoverEnterEventArgs { pointer = pointer });
		}

		public void HoverExit(PointerData pointer)
		{
			// An exit is dropped when interactability turned off after the enter, so listeners may
			// see an enter without its exit.
			if (IsInteractable) OnHoverExit?.Invoke(new HoverExitEventArgs { pointer = pointer });
		}

		public void Click(PointerData pointer)
		{
			if (IsInteractable) OnClicked?.Invoke(new ClickEventArgs { pointer = pointer });
		}
	}

	public class HoverEnterEventArgs { public PointerData pointer; }
	public class HoverExitEventArgs { public PointerData pointer; }
	public class ClickEventArgs { public PointerData pointer; }
}
