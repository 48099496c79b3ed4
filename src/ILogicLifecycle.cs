namespace Meldator
{
	/// <summary>
	/// Game logic that its owner starts once and ends when it is torn down.
	/// </summary>
	public interface ILogicLifecycle<T>
	{
		T Start();
		void End();
	}
}
