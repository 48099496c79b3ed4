using Meldator.Interaction;
using UnityEngine;
using Xunit;

namespace Meldator.Tests
{
	public class InputAndTransformTests
	{
		[Fact]
		public void InputSourcesReadTheirDeviceAndTheMouse()
		{
			var device = new MeldatorXRDevicePointerInputDataSource(TELDEREX_Device.RightHand);
			var editor = new EditorMeldatorXRDevicePointerInputDataSource(TELDEREX_Device.RightHand, 1);
			var mouseOnly = new EditorOnlyPointerInputDataSource();
			MeldatorXR.SetDeviceFloat(TELDEREX_Device.RightHand, TELDEREX_Float.Trigger, 0.25f);
			MeldatorXR.SetDeviceVector2(TELDEREX_Device.RightHand, TELDEREX_Vector2.Joystick, new Vector2(1, -1));
			// The left trigger is set so that a source reading the wrong hand would show 0.5.
			MeldatorXR.SetDeviceFloat(TELDEREX_Device.LeftHand, TELDEREX_Float.Trigger, 0.5f);
			Input.SetMouseButton(0, false);
			Input.SetMouseButton(1, true);
			Input.mouseScrollDelta = new Vector2(0, 3);

			Assert.Equal(0.25f, device.Trigger);
			Assert.Equal(new Vector2(1, -1), device.UIScroll);
			// UISubmit follows the trigger and is read fresh, so it shows the new 0.75.
			MeldatorXR.SetDeviceFloat(TELDEREX_Device.RightHand, TELDEREX_Float.Trigger, 0.75f);
			Assert.Equal(0.75f, device.UISubmit);

			Assert.Equal(0.75f, editor.Trigger);
			Assert.Equal(new Vector2(1, -1), editor.Joystick);
			// Mouse button 1 is held, so UISubmit is 1 rather than the trigger's 0.75, and
			// UIScroll is the mouse scroll, not the joystick.
			Assert.Equal(1, editor.UISubmit);
			Assert.Equal(new Vector2(0, 3), editor.UIScroll);

			Assert.Equal(0, mouseOnly.Trigger);
			Input.SetMouseButton(0, true);
			Assert.Equal(1, mouseOnly.Trigger);
			Assert.Equal(Vector2.zero, mouseOnly.Joystick);
			Input.SetMouseButton(0, false);
			Input.SetMouseButton(1, false);
		}

		[Fact]
		public void TransformHandlerPutsPointersAtTheHandPosesEachTick()
		{
			var left = new GameObject("left pointer").transform;
			var right = new GameObject("right pointer").transform;
			var handler = new MeldatorXRPointerTransformHandler(left, right).Start();
			var leftPosition = new Vector3(-1, 1, 0);
			var rightOrientation = new Quaternion(0, 1, 0, 0);
			MeldatorXR.SetDeviceVector3(TELDEREX_Device.LeftHand, TELDEREX_Vector3.Position, leftPosition);
			MeldatorXR.SetDeviceQuaternion(TELDEREX_Device.RightHand, TELDEREX_Quaternion.Orientation, rightOrientation);

			// Nothing moves until Tick, which reads the current device values.
			handler.Tick();
			Assert.Equal(leftPosition, left.position);
			Assert.Equal(rightOrientation, right.rotation);

			var rightPosition = new Vector3(1, 1, 2);
			MeldatorXR.SetDeviceVector3(TELDEREX_Device.RightHand, TELDEREX_Vector3.Position, rightPosition);
			handler.Tick();
			Assert.Equal(rightPosition, right.position);
		}
	}
}
