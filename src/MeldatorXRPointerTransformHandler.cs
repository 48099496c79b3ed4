/*
 * Moves the two pointer transforms to the tracked position and orientation of the left and right
 * hand devices each time Tick is called.
 */
using UnityEngine;

namespace Meldator.Interaction
{
	public class MeldatorXRPointerTransformHandler : ILogicLifecycle<MeldatorXRPointerTransformHandler>
	{
		private Transform leftPointerTransform;
		private Transform rightPointerTransform;

		public MeldatorXRPointerTransformHandler(Transform leftPointerTransform, Transform rightPointerTransform)
		{
			this.leftPointerTransform = leftPointerTransform;
			this.rightPointerTransform = rightPointerTransform;
		}

		public MeldatorXRPointerTransformHandler Start() => this;
		public void End()
		{
			// Tick must not be called after End, because the transforms are null and
			// SetPositionAndRotation would throw a NullReferenceException.
			leftPointerTransform = null;
			rightPointerTransform = null;
		}

		public void Tick()
		{
			// Position and rotation are set together in a single call for each hand.
			leftPointerTransform.SetPositionAndRotation(MeldatorXR.GetDeviceVector3(TELDEREX_Device.LeftHand, TELDEREX_Vector3.Position), MeldatorXR.GetDeviceQuaternion(TELDEREX_Device.LeftHand, TELDEREX_Quaternion.Orientation));
			rightPointerTransform.SetPositionAndRotation(MeldatorXR.GetDeviceVector3(TELDEREX_Device.RightHand, TELDEREX_Vector3.Position), MeldatorXR.GetDeviceQuaternion(TELDEREX_Device.RightHand, TELDEREX_Quaternion.Orientation));
		}
	}
}
