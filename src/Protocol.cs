/// <summary>
/// Packet ids of the TCP test server (TestNetwork). The id is the 2-byte field after the size in
/// the packet header (Packet.Protocol is a short), so every value fits in a short.
/// 0 is not used: a cleared receive buffer reads as a packet with id 0.
/// </summary>
public enum Protocol : short
{
	FG_CHECK_REQ = 1,		// client -> server : int clientVersion, string id, string password
	FG_CHECK_ACK = 2,		// server -> client : byte result
	FG_GAME_LOG_REQ = 3,	// client -> server : string log (JSON)
	FG_GAME_LOG_ACK = 4,	// server -> client : byte result
}
