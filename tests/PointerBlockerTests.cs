/*
 * Tests each pointer blocker by driving its source (the grab handler, loading flag, connection
 * sender or network) and asking through Active whether a pointer of one device type may act. Ended
 * blockers must stop following their source. The last test drives the target-based grabbing
 * blocker through GrabbableHandler.
 */
using Meldator.Core;
using Meldator.Interaction;
using Xunit;

// The XR and mouse stand-ins keep static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Meldator.Tests
{
	public class PointerBlockerTests
	{
		private const PointerDeviceType Left = PointerDeviceType.GenericLeftHand;
		private const PointerDeviceType Right = PointerDeviceType.GenericRightHand;
		private const PointerDeviceType Mouse = PointerDeviceType.Mouse;

		/// <summary>
		/// Each call makes a fresh PointerData with no targets, so only the device type and the
		/// interaction type vary; Point is the default.
		/// </summary>
		internal static bool Active(IPointerActiveBlocker blocker, PointerDeviceType type, PointerInteractionType interaction = PointerInteractionType.Point)
			=> blocker.IsPointerActive(new PointerData { pointerDeviceType = type }, interaction);

		[Fact]
		public void HoldingGrabbableBlocksEachGrabbingHandUntilItsGrabEnds()
		{
			var grabbableHandler = new GrabbableHandler(new LocalPlayer());
			var blocker = new HoldingGrabbablePointerBlocker(grabbableHandler).Start();
			var grabbable = new GrabbableData();

			// A new LocalPlayer has no grabbing blockers, so every grab here succeeds.
			Assert.True(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.LeftHand));
			Assert.False(Active(blocker, Left));
			Assert.True(Active(blocker, Right));

			// The second hand is blocked too, and it stays blocked after the first hand lets go,
			// until the two-hand grab ends.
			grabbableHandler.LocalPlayerTwoHandGrabBegin(grabbable, TELDEREX_Device.RightHand);
			Assert.False(Active(blocker, Right));

			grabbableHandler.LocalPlayerGrabEnd(grabbable, TELDEREX_Device.LeftHand);
			Assert.True(Active(blocker, Left));
			Assert.False(Active(blocker, Right));

			grabbableHandler.LocalPlayerTwoHandGrabEnd(grabbable);
			Assert.True(Active(blocker, Right));
		}

		[Fact]
		public void HoldingGrabbableClearsByTheReleasingDeviceAndStopsListeningAfterEnd()
		{
			var grabbableHandler = new GrabbableHandler(new LocalPlayer());
			var blocker = new HoldingGrabbablePointerBlocker(grabbableHandler).Start();
			var grabbable = new GrabbableData();

			grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.LeftHand);
			// Ending with the other device leaves the left hand blocked, although
			// LocalPlayerGrabEnd has already reset HeldByHand to None.
			grabbableHandler.LocalPlayerGrabEnd(grabbable, TELDEREX_Device.RightHand);
			Assert.False(Active(blocker, Left));
			Assert.True(Active(blocker, Mouse));

			grabbableHandler.LocalPlayerGrabEnd(grabbable, TELDEREX_Device.LeftHand);
			// After End the blocker ignores the right-hand grab, so the right pointer stays
			// active.
			blocker.End();
			grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.RightHand);
			Assert.True(Active(blocker, Right));
		}

		[Fact]
		public void LoadingProcessBlocksEveryPointerUntilLoadingCompletes()
		{
			var loading = new LoadingProcessHandler();
			var blocker = new LoadingProcessPointerBlocker(loading).Start();

			// Loading blocks even the mouse, and nothing turns a completed load back to
			// incomplete.
			Assert.False(Active(blocker, Mouse));
			loading.CompleteLoading();
			Assert.True(Active(blocker, Left));
		}

		[Fact]
		public void LocalPlayerBlocksGrabPointingOnlyForTheBlockedHand()
		{
			var localPlayer = new LocalPlayer();
			var leftPointer = new PointerData { pointerDeviceType = Left };
			leftPointer.currentState.targetInteractable = new UnityEngine.GameObject("target").AddComponent<Selectable3D>();
			// The spare PointerData has no targets, so only the left pointer's selectable target
			// blocks grabbing.
			localPlayer.AddGrabbingBlocker(new PointerHasTargetGrabbingBlocker(leftPointer, new PointerData(), true, true).Start());
			var blocker = new LocalPlayerPointerBlocker(localPlayer).Start();

			Assert.False(Active(blocker, Left, PointerInteractionType.Grab));
			// Any interaction that includes Grab is blocked; Point alone is not.
			Assert.False(Active(blocker, Left, PointerInteractionType.Point | PointerInteractionType.Grab));
			Assert.True(Active(blocker, Left, PointerInteractionType.Point));
			Assert.True(Active(blocker, Right, PointerInteractionType.Grab));
		}

		[Fact]
		public void ManagedBlocksOnlyTheHandsItIsToldTo()
		{
			var blocker = new ManagedPointerBlocker(blockLeftHand: true, blockRightHand: false).Start();

			Assert.False(Active(blocker, Left));
			Assert.True(Active(blocker, Right));
			// Mouse pointers pass, here with the default constructor.
			Assert.True(Active(new ManagedPointerBlocker().Start(), Mouse));
		}

		[Fact]
		public void ConnectedDeviceLetsAHandPointOnlyWhileItsControllerIsConnected()
		{
			var sender = new MeldatorXRConnectionCallbackSender();
			var blocker = new MeldatorXRConnectedDevicePointerBlocker(sender).Start();

			// A hand stays inactive until its controller connects, while the mouse passes even
			// though the right controller is not connected.
			Assert.False(Active(blocker, Left));
			sender.SetControllerConnected(TELDEREX_Device.LeftHand, true);
			Assert.True(Active(blocker, Left));
			Assert.False(Active(blocker, Right));
			Assert.True(Active(blocker, Mouse));

			sender.SetControllerConnected(TELDEREX_Device.LeftHand, false);
			Assert.False(Active(blocker, Left));

			// After End the right connection is missed, so the right hand stays inactive.
			blocker.End();
			sender.SetControllerConnected(TELDEREX_Device.RightHand, true);
			Assert.False(Active(blocker, Right));
		}

		[Fact]
		public void NetworkTransitionBlocksEveryPointerOnceTheRoomIsLeft()
		{
			var network = new StandInNetworkManager();
			var blocker = new NetworkTransitionPointerBlocker(network).Start();

			Assert.True(Active(blocker, Left));
			network.LeaveRoom();
			// Leaving the room blocks every device type, and nothing here unblocks it.
			Assert.False(Active(blocker, Left));
			Assert.False(Active(blocker, Mouse));
		}

		[Fact]
		public void PointerWithATargetBlocksThatHandsGrabAsEachCheckIsEnabled()
		{
			var leftPointer = new PointerData { pointerDeviceType = Left };
			var rightPointer = new PointerData { pointerDeviceType = Right };
			leftPointer.currentState.targetInteractable = new UnityEngine.GameObject("selectable").AddComponent<Selectable3D>();
			rightPointer.uiInfo.pointerTarget = new UnityEngine.GameObject("ui");
			var localPlayer = new LocalPlayer();
			var grabbableHandler = new GrabbableHandler(localPlayer);
			var grabbed = 0;
			grabbableHandler.OnLocalPlayerGrabbed += _ => grabbed++;

			// The third argument turns on the selectable-target check and the fourth the UI-target
			// check, so here only the left pointer's selectable target counts.
			var selectableOnly = new PointerHasTargetGrabbingBlocker(leftPointer, rightPointer, true, false).Start();
			localPlayer.AddGrabbingBlocker(selectableOnly);
			var grabbable = new GrabbableData();
			// A refused grab leaves HeldByHand at None and raises no event.
			Assert.False(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.LeftHand));
			Assert.Equal(Handedness.None, grabbable.HeldByHand);
			Assert.Equal(0, grabbed);
			Assert.True(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.RightHand));
			Assert.Equal(Handedness.Right, grabbable.HeldByHand);

			localPlayer.RemoveGrabbingBlocker(selectableOnly);
			// With only the UI-target check on, the right pointer's UI target blocks the right
			// hand and the left hand is free. The count reaches 2 from the right grab above and
			// the left grab here.
			localPlayer.AddGrabbingBlocker(new PointerHasTargetGrabbingBlocker(leftPointer, rightPointer, false, true).Start());
			Assert.True(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.LeftHand));
			Assert.False(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.RightHand));
			Assert.Equal(2, grabbed);
		}
	}
}
