/*
 * Checks that the bridge links legacy buttons to the Selectable3D on their GameObjects and turns
 * hovers and clicks into presses. It also checks that the bridge adds an interactable Selectable3D
 * to buttons registered while it runs, and that it drops links on Unregister and on End.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Meldator.Interaction;
using Meldator.Legacy;
using UnityEngine;
using Xunit;

namespace Meldator.Tests
{
	public class ButtonBridgeTests
	{
		private static readonly PointerData LeftPointer = new PointerData { pointerDeviceType = PointerDeviceType.GenericLeftHand };

		[Fact]
		public void BridgePressesTheLegacyButtonsOfHoveredAndClickedSelectables()
		{
			var buttonHandler = new MeldatorButtonHandler();
			var early = new GameObject("early").AddComponent<MeldatorButtonData>();
			var earlySelectable = early.gameObject.AddComponent<Selectable3D>();
			earlySelectable.IsInteractable = true;
			buttonHandler.Register(early);
			// Started after early is registered, so the bridge must pick up buttons already in the
			// handler.
			var bridge = new InteractableToMeldatorButtonBridge(buttonHandler).Start();

			// Output is captured to catch the stub warning, which prints the context's name in
			// parentheses, and is restored before asserting.
			var console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			var late = new GameObject("late").AddComponent<MeldatorButtonData>();
			buttonHandler.Register(late);
			Console.SetOut(console);
			Assert.Contains("(late)", log.ToString());
			var lateSelectable = late.GetComponent<Selectable3D>();
			Assert.True(lateSelectable.IsInteractable);

			var presses = new List<(string, TELDEREX_Device)>();
			early.OnPressed += device => presses.Add((early.name, device));
			late.OnPressed += device => presses.Add((late.name, device));
			earlySelectable.HoverEnter(LeftPointer);
			earlySelectable.Click(LeftPointer);
			// A mouse pointer presses with device -1, which is outside both enum members, as the
			// last assert expects.
			var mouse = new PointerData { pointerDeviceType = PointerDeviceType.Mouse };
			lateSelectable.HoverEnter(mouse);
			lateSelectable.Click(mouse);

			// Early stays hovered, yet no press is expected from this click.
			buttonHandler.Unregister(early);
			earlySelectable.Click(LeftPointer);

			bridge.End();
			lateSelectable.Click(mouse);
			var afterEnd = new GameObject("after end").AddComponent<MeldatorButtonData>();
			buttonHandler.Register(afterEnd);
			Assert.Null(afterEnd.GetComponent<Selectable3D>());
			Assert.Equal(new[] { ("early", TELDEREX_Device.LeftHand), ("late", (TELDEREX_Device)(-1)) }, presses);
		}

		[Fact]
		public void ButtonsArePressedOnlyWhileHoveredThroughAnInteractableSelectable()
		{
			var buttonHandler = new MeldatorButtonHandler();
			var bridge = new InteractableToMeldatorButtonBridge(buttonHandler).Start();
			var button = new GameObject("button").AddComponent<MeldatorButtonData>();
			var selectable = button.gameObject.AddComponent<Selectable3D>();
			// The button is never registered with the handler; this call links the selectable to
			// it directly.
			bridge.Register(selectable);
			var presses = 0;
			button.OnPressed += _ => presses++;

			// The selectable is not interactable yet, so the hover is ignored.
			selectable.HoverEnter(LeftPointer);
			Assert.False(button.IsHovered);

			selectable.IsInteractable = true;
			// The selectable is interactable but not hovered, so TryToPress refuses this click.
			selectable.Click(LeftPointer);
			selectable.HoverEnter(LeftPointer);
			// The button is hovered but the selectable is not interactable, so this click and the
			// exit below are ignored; the direct press afterwards succeeds and is the only press.
			selectable.IsInteractable = false;
			selectable.Click(LeftPointer);
			selectable.HoverExit(LeftPointer);
			Assert.True(buttonHandler.TryToPress(button, TELDEREX_Device.RightHand));

			selectable.IsInteractable = true;
			selectable.HoverExit(LeftPointer);
			Assert.False(buttonHandler.TryToPress(button, TELDEREX_Device.RightHand));
			Assert.Equal(1, presses);
		}
	}
}
