// Stand-in for the networking layer: no network, only the room-left event that this library
// listens to, raised when LeaveRoom is called.
public interface INetworkManager
{
	event System.Action onLeftRoom;
}

public class StandInNetworkManager : INetworkManager
{
	public event System.Action onLeftRoom;

	public void LeaveRoom() => onLeftRoom?.Invoke();
}
