public enum EDisconnectReason
{
	// Ended by this side (EndClient, RealEndSocket).
	Self,
	// The peer closed the connection or the socket failed.
	Lost,
}
