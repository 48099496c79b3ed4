/*
 * The trigger, joystick and UI readings that drive one pointer.
 */
using UnityEngine;

namespace Meldator.Interaction
{
	public interface IPointerInputDataSource
	{
		float Trigger { get; }
		Vector2 Joystick { get; }
		float UISubmit { get; }
		Vector2 UIScroll { get; }
	}
}
