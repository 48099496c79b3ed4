// Plays the game's part for the library: joins its classes as the pointer pipeline does and walks
// one short scenario, with the stand-ins playing the devices, the mouse and the network.
using System;
using System.Collections.Generic;
using System.Linq;
using Meldator;
using Meldator.Core;
using Meldator.Interaction;
using Meldator.Legacy;
using UnityEngine;

// The blockers below follow these sources, so each step changes loading, connection and network
// only through them.
var loading = new LoadingProcessHandler();
var localPlayer = new LocalPlayer();
var grabbableHandler = new GrabbableHandler(localPlayer);
var network = new StandInNetworkManager();
var connection = new MeldatorXRConnectionCallbackSender();
var leftPointer = new PointerData { pointerDeviceType = PointerDeviceType.GenericLeftHand };
var rightPointer = new PointerData { pointerDeviceType = PointerDeviceType.GenericRightHand };

// Per the tests, an ended blocker stops following its source, so each piece started here is ended
// at the bottom.
var holdingBlocker = new HoldingGrabbablePointerBlocker(grabbableHandler).Start();
var loadingBlocker = new LoadingProcessPointerBlocker(loading).Start();
var localPlayerBlocker = new LocalPlayerPointerBlocker(localPlayer).Start();
// The game sets this one up to block the hands during downtime; here it blocks neither.
var managedBlocker = new ManagedPointerBlocker(blockLeftHand: false, blockRightHand: false).Start();
var connectedBlocker = new MeldatorXRConnectedDevicePointerBlocker(connection).Start();
var networkBlocker = new NetworkTransitionPointerBlocker(network).Start();
// The target blocker stays out of this list: it blocks grabbing through the local player, which
// the local-player blocker then consults.
var blockers = new List<IPointerActiveBlocker> { holdingBlocker, loadingBlocker, localPlayerBlocker, managedBlocker, connectedBlocker, networkBlocker };
var targetBlocker = new PointerHasTargetGrabbingBlocker(leftPointer, rightPointer, true, true).Start();
localPlayer.AddGrabbingBlocker(targetBlocker);

var buttonHandler = new MeldatorButtonHandler();
var bridge = new InteractableToMeldatorButtonBridge(buttonHandler).Start();
var button = new GameObject("menu button").AddComponent<MeldatorButtonData>();
button.OnPressed += device => Console.WriteLine($"  {button.name} pressed by {device}");
buttonHandler.Register(button);
// Fetched only after Register, because the running bridge adds an interactable Selectable3D at
// that point and logs a warning naming the button.
var buttonSelectable = button.GetComponent<Selectable3D>();

var inputSource = new MeldatorXRDevicePointerInputDataSource(TELDEREX_Device.RightHand);
var leftPointerTransform = new GameObject("left pointer").transform;
var transformHandler = new MeldatorXRPointerTransformHandler(leftPointerTransform, new GameObject("right pointer").transform).Start();

// A type reads on only when all six blockers allow it; at Start loading is unfinished, so Point
// reads off for both pointers.
string State(PointerData pointer) => string.Join(", ", new[] { PointerInteractionType.Point, PointerInteractionType.Grab }
	.Select(type => $"{type} {(blockers.All(blocker => blocker.IsPointerActive(pointer, type)) ? "on" : "off")}"));
void Step(string step)
{
	Console.WriteLine(step);
	Console.WriteLine($"  left pointer: {State(leftPointer)}; right pointer: {State(rightPointer)}");
}

Step("Start");
loading.CompleteLoading();
Step("Loading completes");
// With loading done and both controllers connected, both pointers now read Point on.
connection.SetControllerConnected(TELDEREX_Device.LeftHand, true);
connection.SetControllerConnected(TELDEREX_Device.RightHand, true);
Step("The controllers connect");

Console.WriteLine("The left pointer hovers and clicks the button");
// The target is cleared afterwards because the target blocker would otherwise refuse the left grab
// below.
leftPointer.currentState.targetInteractable = buttonSelectable;
buttonSelectable.HoverEnter(leftPointer);
buttonSelectable.Click(leftPointer);
buttonSelectable.HoverExit(leftPointer);
leftPointer.currentState.targetInteractable = null;

var grabbable = new GrabbableData();
// The grab runs while the message is built, before Step prints, so the state line shows the left
// pointer's Point off while it holds.
Step($"The left hand grabs a grabbable: {(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.LeftHand) ? "held" : "refused")}");
grabbableHandler.LocalPlayerGrabEnd(grabbable, TELDEREX_Device.LeftHand);
Step("The left hand releases it");

// With this target the right grab is refused, and the right pointer reads Point on, Grab off.
rightPointer.currentState.targetInteractable = buttonSelectable;
Step($"The right pointer targets the button, and the right hand grabs: {(grabbableHandler.LocalPlayerGrab(grabbable, TELDEREX_Device.RightHand) ? "held" : "refused")}");
rightPointer.currentState.targetInteractable = null;

MeldatorXR.SetDeviceVector3(TELDEREX_Device.LeftHand, TELDEREX_Vector3.Position, new Vector3(-0.3f, 1.2f, 0.4f));
MeldatorXR.SetDeviceVector3(TELDEREX_Device.RightHand, TELDEREX_Vector3.Position, new Vector3(0.3f, 1.1f, 0.5f));
// Tick copies the poses just set; without it the left pointer would stay at its default position.
transformHandler.Tick();
var position = leftPointerTransform.position;
Step($"The devices move and the pointer transforms follow: left pointer at ({position.x}, {position.y}, {position.z})");

MeldatorXR.SetDeviceFloat(TELDEREX_Device.RightHand, TELDEREX_Float.Trigger, 0.8f);
// Prints 0.8, because the source reads the device at each access.
Console.WriteLine($"The right trigger, read through the input source: {inputSource.Trigger}");

// Leaving the room turns Point off for both pointers.
network.LeaveRoom();
Step("The player leaves the room");

// The grabbing blocker is taken off the local player before it is ended.
localPlayer.RemoveGrabbingBlocker(targetBlocker);
targetBlocker.End();
holdingBlocker.End();
loadingBlocker.End();
localPlayerBlocker.End();
managedBlocker.End();
connectedBlocker.End();
networkBlocker.End();
bridge.End();
transformHandler.End();
