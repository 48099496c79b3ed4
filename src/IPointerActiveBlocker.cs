namespace Meldator.Interaction
{
	/// <summary>
	/// Asked by the pointer pipeline whether a pointer may act; a pointer is active only when every blocker allows it.
	/// </summary>
	public interface IPointerActiveBlocker
	{
		bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType);
	}
}
