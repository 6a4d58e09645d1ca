/*
 * Carries the socket and its packet stream through an asynchronous receive callback.
 */
using UnityEngine;

using System.Net.Sockets;

public class StateObject {
    public Socket workSocket;
    public PacketStream Packet = new PacketStream();
}
