/*
 * Supplies pointer input values from three sources: the XR device alone, the XR device with
 * mouse-driven UI input, or the mouse alone. Each property is read again on every access, so the
 * values are never cached.
 */
using UnityEngine;

namespace Meldator.Interaction
{
	public class MeldatorXRDevicePointerInputDataSource : IPointerInputDataSource
	{
		private readonly TELDEREX_Device device;

		public float Trigger => MeldatorXR.GetDeviceFloat(device, TELDEREX_Float.Trigger);
		public Vector2 Joystick => MeldatorXR.GetDeviceVector2(device, TELDEREX_Vector2.Joystick);
		/// <summary>
		/// UI submit and scroll read the same trigger and joystick as Trigger and Joystick, so one
		/// press drives both kinds of input.
		/// </summary>
		public float UISubmit => MeldatorXR.GetDeviceFloat(device, TELDEREX_Float.Trigger);
		public Vector2 UIScroll => MeldatorXR.GetDeviceVector2(device, TELDEREX_Vector2.Joystick);


		public MeldatorXRDevicePointerInputDataSource(TELDEREX_Device device)
		{
			this.device = device;
		}
	}


	public class EditorMeldatorXRDevicePointerInputDataSource : IPointerInputDataSource
	{
		private readonly TELDEREX_Device device;
		private readonly int mouseButton;

		public float Trigger => MeldatorXR.GetDeviceFloat(device, TELDEREX_Float.Trigger);
		public Vector2 Joystick => MeldatorXR.GetDeviceVector2(device, TELDEREX_Vector2.Joystick);
		/// <summary>
		/// Trigger and Joystick still come from the device, while UI submit reads the chosen mouse
		/// button as 1 or 0 and scroll reads the mouse wheel delta.
		/// </summary>
		public float UISubmit => Input.GetMouseButton(mouseButton) ? 1 : 0;
		public Vector2 UIScroll => Input.mouseScrollDelta;


		public EditorMeldatorXRDevicePointerInputDataSource(TELDEREX_Device device, int mouseButton)
		{
			this.device = device;
			this.mouseButton = mouseButton;
		}
	}


	public class EditorOnlyPointerInputDataSource : IPointerInputDataSource
	{
		/// <summary>
		/// Mouse button 0 drives both Trigger and UISubmit, and Joystick is always zero.
		/// </summary>
		public float Trigger => Input.GetMouseButton(0) ? 1 : 0;
		public Vector2 Joystick => Vector2.zero;
		public float UISubmit => Input.GetMouseButton(0) ? 1 : 0;
		public Vector2 UIScroll => Input.mouseScrollDelta;
	}
}
