/*
 * Builds and reads a fixed 4096-byte message buffer with a 6-byte header. Bytes 0–1 hold the
 * payload length, bytes 2–3 the protocol id, and the payload starts at offset 6. Push methods
 * append at the current end (Size) and grow the stored length. Pop methods read in order from a
 * separate cursor that starts after the header and do nothing when too little buffer remains.
 * Numbers are copied with BitConverter, so they use the machine's byte order. Strings are a 2-byte
 * byte count followed by Encoding.Default bytes.
 */
using UnityEngine;
using System.Text;

public class Packet {
    public const int PACKETSIZE = 4096;
    public const int PACKETHEADERSIZE = 6;

    byte[] buffer;
    /// <summary>
    /// Read cursor relative to the payload start; 0 means the first byte after the header.
    /// </summary>
    int indexPop;

    public Packet() {
        buffer = new byte[PACKETSIZE];
        indexPop = 0;
    }

    public Packet(byte[] buf) {
        buffer = new byte[PACKETSIZE];
        indexPop = 0;

        // A source longer than 4096 bytes leaves the packet all zeros instead of truncating it.
        if( buf.Length > PACKETSIZE )
            return;

        for( int i = 0; i < buf.Length; i++ )
            buffer[i] = buf[i];
    }

    /// <summary>
    /// Copies buf[startIndex] through buf[endIndex] inclusive to the start of the buffer, stopping
    /// early at the end of buf. For example, start 10 and end 20 copy 11 bytes.
    /// </summary>
    public Packet(byte[] buf, int startIndex, int endIndex) {
        buffer = new byte[PACKETSIZE];
        indexPop = 0;

        if( buf.Length > PACKETSIZE )
            return;

        int index = 0;
        for( int i = startIndex; i < buf.Length; i++ ) {
            if( i > endIndex )
                break;

            buffer[index++] = buf[i];
        }
    }

    public byte[] Buffer {
        get {
            return buffer;
        }
        set {
            buffer = value;
        }
    }

    public short Protocol {
        get {
            return System.BitConverter.ToInt16(new byte[] { buffer[2], buffer[3] }, 0);
        }
        set {
            byte[] b = System.BitConverter.GetBytes(value);
            buffer[2] = b[0];
            buffer[3] = b[1];
        }
    }

    /// <summary>
    /// Total length: the stored payload length plus the 6 header bytes. An empty packet reports 6,
    /// which is also where the next Push writes. After pushing one int, the stored length is 4 and
    /// Size is 10.
    /// </summary>
    public short Size {
        get {
            return (short)(System.BitConverter.ToInt16(new byte[] { buffer[0], buffer[1] }, 0) + PACKETHEADERSIZE);
        }
        set {
            byte[] b = System.BitConverter.GetBytes(value - PACKETHEADERSIZE);
            buffer[0] = b[0];
            buffer[1] = b[1];
        }
    }

    /// <summary>
    /// Absolute buffer offset of the read cursor; the setter converts back by subtracting the
    /// header size.
    /// </summary>
    int PopIndex {
        get {
            return indexPop + PACKETHEADERSIZE;
        }
        set {
            indexPop = value - 6;
        }
    }

    /// <summary>
    /// Zeroes the bytes only; the read cursor is not reset.
    /// </summary>
    public void Clear() {
        for( int i = 0; i < buffer.Length; i++ )
            buffer[i] = 0;
    }

    bool HasRemaining(int count) {
        // Requires a non-negative count and at least that many bytes between the cursor and the
        // end of the buffer.
        return count >= 0 && PopIndex + count <= buffer.Length;
    }

    // Packet
    public void Push(string arg) {
        // The length written is the encoded byte count, not the character count, low byte first. A
        // 3-byte string writes 3 and 0 followed by its three bytes, so Size grows by 5.
        byte[] encodigBuf = Encoding.Default.GetBytes(arg);
        short sizeOffset = Size;

        buffer[sizeOffset++] = (byte)encodigBuf.Length;
        buffer[sizeOffset++] = (byte)(encodigBuf.Length >> 8);

        foreach( byte b in encodigBuf )
            buffer[sizeOffset++] = b;

        // Assigning Size stores the offset minus 6 in the header, so the new length covers the
        // appended bytes.
        Size = sizeOffset;
    }

    public void Push(byte arg) {
        // Reads Size, writes the byte at that offset, then assigns Size plus one, which raises the
        // stored length by one.
        buffer[Size++] = arg;
    }

    public void Push(short arg) {
        short sizeOffset = Size;
        byte[] b = System.BitConverter.GetBytes(arg);

        buffer[sizeOffset++] = b[0];
        buffer[sizeOffset++] = b[1];

        Size = sizeOffset;
    }

    public void Push(int arg) {
        short sizeOffset = Size;
        byte[] b = System.BitConverter.GetBytes(arg);

        buffer[sizeOffset++] = b[0];
        buffer[sizeOffset++] = b[1];
        buffer[sizeOffset++] = b[2];
        buffer[sizeOffset++] = b[3];

        Size = sizeOffset;
    }

    public void Push(float arg) {
        short sizeOffset = Size;
        byte[] b = System.BitConverter.GetBytes(arg);

        buffer[sizeOffset++] = b[0];
        buffer[sizeOffset++] = b[1];
        buffer[sizeOffset++] = b[2];
        buffer[sizeOffset++] = b[3];

        Size = sizeOffset;
    }

    public void Push(long arg) {
        short sizeOffset = Size;
        byte[] b = System.BitConverter.GetBytes(arg);

        buffer[sizeOffset++] = b[0];
        buffer[sizeOffset++] = b[1];
        buffer[sizeOffset++] = b[2];
        buffer[sizeOffset++] = b[3];
        buffer[sizeOffset++] = b[4];
        buffer[sizeOffset++] = b[5];
        buffer[sizeOffset++] = b[6];
        buffer[sizeOffset++] = b[7];

        Size = sizeOffset;
    }

    // Packet
    public void Pop(ref byte arg) {
        // With too few bytes left, arg keeps its previous value and the cursor does not move;
        // every Pop overload behaves this way.
        if( !HasRemaining(1) )
            return;

        int popIndex = PopIndex;

        arg = buffer[popIndex++];

        PopIndex = popIndex;
    }

    public void Pop(ref short arg) {
        if( !HasRemaining(2) )
            return;

        int popIndex = PopIndex;

        arg = System.BitConverter.ToInt16(new byte[] { buffer[popIndex++], buffer[popIndex++] }, 0);

        PopIndex = popIndex;
    }

    public void Pop(ref int arg) {
        if( !HasRemaining(4) )
            return;

        int popIndex = PopIndex;

        arg = System.BitConverter.ToInt32(new byte[] { buffer[popIndex++], buffer[popIndex++], buffer[popIndex++], buffer[popIndex++] }, 0);

        PopIndex = popIndex;
    }

    public void Pop(ref long arg) {
        if( !HasRemaining(8) )
            return;

        int popIndex = PopIndex;

        arg = System.BitConverter.ToInt64(new byte[] { buffer[popIndex++], buffer[popIndex++], buffer[popIndex++], buffer[popIndex++], buffer[popIndex++], buffer[popIndex++], buffer[popIndex++], buffer[popIndex++] }, 0);

        PopIndex = popIndex;
    }

    public void Pop(ref string arg) {
        if( !HasRemaining(2) )
            return;

        int popIndex = PopIndex;
        short length = System.BitConverter.ToInt16(new byte[] { buffer[popIndex++], buffer[popIndex++] }, 0);

        // A zero length moves past the 2 length bytes and leaves arg unchanged. A negative length,
        // or one that runs past the buffer, leaves both arg and the cursor unchanged.
        if( length == 0 ) {
            PopIndex = popIndex;
            return;
        }

        if( length < 0 || popIndex + length > buffer.Length )
            return;

        byte[] buf = new byte[length];

        for( int i = 0; i < length; i++ )
            buf[i] = buffer[popIndex++];

        arg = Encoding.Default.GetString(buf);

        PopIndex = popIndex;
    }
}
