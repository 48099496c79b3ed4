// Stand-in for the XR runtime and its tracked devices: each input gives back what was last set for
// that device, so a test or example can play the device. It is not the runtime.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TELDEREX_Device { LeftHand, RightHand }
public enum TELDEREX_Float { Trigger }
public enum TELDEREX_Vector2 { Joystick }
public enum TELDEREX_Vector3 { Position }
public enum TELDEREX_Quaternion { Orientation }

public static class MeldatorXR
{
	private static readonly Dictionary<(TELDEREX_Device, Enum), object> inputs = new Dictionary<(TELDEREX_Device, Enum), object>();

	public static float GetDeviceFloat(TELDEREX_Device device, TELDEREX_Float input) => Get<float>(device, input);
	public static Vector2 GetDeviceVector2(TELDEREX_Device device, TELDEREX_Vector2 input) => Get<Vector2>(device, input);
	public static Vector3 GetDeviceVector3(TELDEREX_Device device, TELDEREX_Vector3 input) => Get<Vector3>(device, input);
	public static Quaternion GetDeviceQuaternion(TELDEREX_Device device, TELDEREX_Quaternion input) => Get<Quaternion>(device, input);

	public static void SetDeviceFloat(TELDEREX_Device device, TELDEREX_Float input, float value) => inputs[(device, input)] = value;
	public static void SetDeviceVector2(TELDEREX_Device device, TELDEREX_Vector2 input, Vector2 value) => inputs[(device, input)] = value;
	public static void SetDeviceVector3(TELDEREX_Device device, TELDEREX_Vector3 input, Vector3 value) => inputs[(device, input)] = value;
	public static void SetDeviceQuaternion(TELDEREX_Device device, TELDEREX_Quaternion input, Quaternion value) => inputs[(device, input)] = value;

	private static T Get<T>(TELDEREX_Device device, Enum input) => inputs.TryGetValue((device, input), out var value) ? (T)value : default;
}

public class MeldatorXRConnectionCallbackSender
{
	public event Action OnControllerLeftConnected;
	public event Action OnControllerLeftDisconnected;
	public event Action OnControllerRightConnected;
	public event Action OnControllerRightDisconnected;

	public void SetControllerConnected(TELDEREX_Device device, bool connected)
	{
		switch (device)
		{
			case TELDEREX_Device.LeftHand: (connected ? OnControllerLeftConnected : OnControllerLeftDisconnected)?.Invoke(); break;
			case TELDEREX_Device.RightHand: (connected ? OnControllerRightConnected : OnControllerRightDisconnected)?.Invoke(); break;
		}
	}
}
