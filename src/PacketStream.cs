/*
 * Splits a receive buffer into packets, each led by a two-byte length field that excludes the
 * header. GetPacket walks forward one packet per call until the rest is incomplete, and Clear then
 * moves that rest to the front so the next read appends after it.
 */
using UnityEngine;

public class PacketStream {
    public byte[] buffer;
    int bufferIndex;
    public int Left;    // bytes of a packet not yet whole, kept at the front of buffer for the next read

    public PacketStream() {
        buffer = new byte[Packet.PACKETSIZE];
        bufferIndex = 0;
    }

    int PacketSize() {
        return (short)(System.BitConverter.ToInt16(new byte[] { buffer[bufferIndex], buffer[bufferIndex + 1] }, 0) + Packet.PACKETHEADERSIZE);
    }

    public Packet GetPacket(int length) {
        if( length == 0 )
            return null;

        // length counts valid bytes from bufferIndex, so available marks the end of the received
        // data.
        int available = System.Math.Min(bufferIndex + length, buffer.Length);

        if( bufferIndex < 0 || bufferIndex + 1 >= available )
            return null;

        int size = PacketSize();

        if( size < Packet.PACKETHEADERSIZE )
            return null;

        if( size > available - bufferIndex )
            return null;

        Packet retPack = new Packet(buffer, bufferIndex, bufferIndex + size);

        bufferIndex += size;

        return retPack;
    }

    public void Clear(int left) {
        System.Buffer.BlockCopy(buffer, bufferIndex, buffer, 0, left);
        Left = left;
        bufferIndex = 0;
    }
}
