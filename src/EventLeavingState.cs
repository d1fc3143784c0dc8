// How the player is leaving a running timed event.
public enum EventLeavingState
{
	None,
	Abandon,
	GoBack
}
