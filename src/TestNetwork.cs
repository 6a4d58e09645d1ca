/*
 * Talks to a game server over TCP. ServerConnect opens the socket and starts an asynchronous
 * receive loop, FG_ requests push fields into a Packet and send it synchronously, and each
 * received packet is dispatched by its protocol number to a handler. Socket errors are recorded in
 * lastError and logged. The login answer is kept in mLoginSuccess, which stays -1 until a check
 * acknowledgement sets it.
 */
using UnityEngine;
using System;

using System.Net;
using System.Net.Sockets;

public class TestNetwork : MonoBehaviour {
    public CheckLogin cl;

    public string localizedStringsFile;
    public string language;
    public string grouping;


    int ClientVersion = 2014041801;
    private Socket sock;
    private int mLoginSuccess = -1;


    public string lastError;

    public TestNetwork() {
    }


    public void ServerConnect(string TmpServerIP) {
        try {
            IPAddress serverIP = IPAddress.Parse(TmpServerIP);

            int serverPort = 10010;

            sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            sock.Connect(serverIP, serverPort);
            Receive();

        }

        catch (SocketException e) {
            lastError = e.SocketErrorCode.ToString();
            GetLastError();
        }
    }


    void ConsoleMessage(string msg) {
        Debug.Log(msg);
    }


    public void GetLastError() {
        ConsoleMessage("GetLastError: " + lastError);
    }

    void Receive() {
        try {
            StateObject state = new StateObject();
            state.workSocket = sock;
            // Each receive loop gets its own StateObject, whose PacketStream buffer is filled from
            // offset 0 here; later reads are issued from ReceiveCallback.
            sock.BeginReceive(state.Packet.buffer, 0, state.Packet.buffer.Length, 0, new AsyncCallback(ReceiveCallback), state);
        }

        catch (SocketException e) {
            lastError = e.SocketErrorCode.ToString();
            GetLastError();
        }
    }

    private void OnApplicationQuit() {
        ConnectionClose();
    }

    private void Send(Packet pak) {
        sock.Send(pak.Buffer, pak.Size, SocketFlags.None);
    }


    public void ReceiveCallback(IAsyncResult ar) {
        StateObject state = (StateObject)ar.AsyncState;
        Socket client = state.workSocket;

        try {
            int bytesRead = client.EndReceive(ar);


            // Zero bytes means the server closed the connection; no further receive is issued, so
            // the loop stops.
            if (bytesRead > 0) {
                // Adds the bytes kept from an incomplete packet, giving the count of valid bytes
                // from the start of the buffer.
                bytesRead += state.Packet.Left;
                Packet pak = state.Packet.GetPacket(bytesRead);

                while (pak != null) {
                    Received(pak);

                    // bytesRead tracks bytes not yet parsed; for example, 30 valid bytes and a
                    // 12-byte packet leave 18 for the next GetPacket.
                    bytesRead -= pak.Size;
                    pak = state.Packet.GetPacket(bytesRead);
                }
                state.Packet.Clear(bytesRead);
                // The next read writes after the kept bytes and only into the space left, so a
                // partial packet is completed in place.
                client.BeginReceive(state.Packet.buffer, bytesRead, state.Packet.buffer.Length - bytesRead, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
            }
        }

        catch (SocketException e) {
            ///10053 , 10054 ---------- 현재 클라이언트가 그 Socket의 연결이 끊긴 상태..
            if ((int)e.SocketErrorCode == 10053 || (int)e.SocketErrorCode == 10054) {
                ConnectionClose();
            }

            ConsoleMessage("End()");
            lastError = e.SocketErrorCode.ToString();
            GetLastError();
        }
    }

    public void Received(Packet pack) {
        Protocol type = (Protocol)pack.Protocol;

        switch (type)
        {

            case Protocol.FG_CHECK_ACK:
                RecvFG_CHECK_ACK(pack);
                break;
            case Protocol.FG_GAME_LOG_ACK:
                RecvFG_GAME_LOG_ACK(pack);
                break;

        }
    }

    // Connection Close
    public void ConnectionClose() {
        // Clearing sock makes a second call, such as the one from OnApplicationQuit, do nothing.
        if (sock != null) {
            sock.Shutdown(SocketShutdown.Both);
            sock = null;
        }

    }

    // Client To Server
    public void FG_CHECK_REQ(string id, string pw) {
        Packet pak = new Packet();
        pak.Protocol = (int)Protocol.FG_CHECK_REQ;
        // The server must read these fields in the same order: version, id, password.
        pak.Push(ClientVersion);
        pak.Push(id);
        pak.Push(pw);

        Send(pak);
    }

    public void FG_GAME_LOG_REQ(string LogJsonString) {
        Packet pak = new Packet();
        pak.Protocol = (int)Protocol.FG_GAME_LOG_REQ;
        pak.Push(LogJsonString);

        Send(pak);
    }

    public void RecvFG_CHECK_ACK( Packet pak ) {
        byte success = 0;
        pak.Pop( ref success );

        Debug.Log( success );

        // Converting through text yields the same number as the byte.
        int tmpByteToInt = int.Parse(success.ToString());

        Debug.Log(tmpByteToInt);

        // Only results 0 to 3 are stored; any other byte leaves mLoginSuccess unchanged.
        switch( tmpByteToInt ) {
            case 0:
                mLoginSuccess = 0;
                break;
            case 1:
                mLoginSuccess = 1;
                break;
            case 2:
                mLoginSuccess = 2;
                break;
            case 3:
                mLoginSuccess = 3;
                break;
        }
    }

    public void RecvFG_GAME_LOG_ACK( Packet pak ) {
        byte success = 0;
        pak.Pop( ref success );
        Debug.Log( "RecvFG_GAME_LOG_ACK - Result:" + success );
    }
}
