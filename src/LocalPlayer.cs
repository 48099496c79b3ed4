using System.Collections.Generic;
using System.Linq;

namespace Meldator
{
	public class LocalPlayer
	{
		public interface IHandGrabbingBlocker
		{
			bool IsGrabbingBlockedForHand(Handedness handedness);
		}

		private readonly List<IHandGrabbingBlocker> grabbingBlockers = new List<IHandGrabbingBlocker>();


		public void AddGrabbingBlocker(IHandGrabbingBlocker blocker) => grabbingBlockers.Add(blocker);
		public void RemoveGrabbingBlocker(IHandGrabbingBlocker blocker) => grabbingBlockers.Remove(blocker);

		/// <summary>
		/// Grabbing is blocked for a hand when any added blocker blocks it.
		/// </summary>
		public bool IsGrabbingBlockedForHand(Handedness handedness) => grabbingBlockers.Any(blocker => blocker.IsGrabbingBlockedForHand(handedness));
	}
}
