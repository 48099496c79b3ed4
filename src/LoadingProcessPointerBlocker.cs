namespace Meldator.Interaction
{
	/// <summary>
	///    Blocks pointing during the loading process.
	///    This is so it doesn't interfere with logic for the experience.
	/// </summary>
	public class LoadingProcessPointerBlocker : ILogicLifecycle<LoadingProcessPointerBlocker>, IPointerActiveBlocker
	{
		private readonly LoadingProcessHandler loadingProcessHandler;


		public LoadingProcessPointerBlocker(LoadingProcessHandler loadingProcessHandler)
		{
			this.loadingProcessHandler = loadingProcessHandler;
		}

		public LoadingProcessPointerBlocker Start()
		{
			return this;
		}

		public void End()
		{

		}

		public bool IsPointerActive(PointerData pointerData, PointerInteractionType interactionType)
		{
			// Every pointer and interaction type is blocked until loading finishes.
			return loadingProcessHandler.IsLoadingComplete();
		}
	}
}
