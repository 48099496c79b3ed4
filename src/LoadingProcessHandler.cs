/*
 * A one-way flag: loading starts incomplete and, once completed, stays complete.
 */
namespace Meldator
{
	public class LoadingProcessHandler
	{
		private bool isLoadingComplete;

		public bool IsLoadingComplete() => isLoadingComplete;
		public void CompleteLoading() => isLoadingComplete = true;
	}
}
