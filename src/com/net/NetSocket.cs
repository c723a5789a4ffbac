namespace com.net
{
    using com.game;
    using com.net.interfaces;
    using Proto;
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Threading;
    using UnityEngine;

    /// <summary>
    /// The TCP connection to the game server. A background thread connects, then reads frames
    /// and hands each one to AppNet.main's queue; the main thread dispatches them.
    /// Frames both ways: length(2, = frame size - 2) | checksum(4) | sequence(2) | command(2) | body,
    /// every number high byte first. The checksum is used only while crypto is not 0.
    /// </summary>
    public class NetSocket : ISocket
    {
        /// <summary>
        /// Checksum key; 0 sends a zero checksum and checks none on arrival.
        /// </summary>
        public static uint crypto;

        private Socket socket;
        private volatile string status = "unlink";

        public void connect(string ip, int port)
        {
            close();
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            s.NoDelay = true;
            socket = s;
            status = "linking";
            Thread thread = new Thread(() => Run(s, ip, port));
            thread.IsBackground = true;
            thread.Name = "NetSocket";
            thread.Start();
        }

        public void send(MemoryStream ms)
        {
            if (status != "linked")
            {
                Debug.Log("NetSocket: not linked, message dropped");
                return;
            }
            byte[] frame = NetData.Encode(ms);
            try
            {
                socket.Send(frame);
            }
            catch (Exception e)
            {
                Lost(socket, e);
            }
        }

        public string GetNetStatus()
        {
            return status;
        }

        public void close()
        {
            Socket s = socket;
            socket = null;
            if (s != null)
            {
                status = "close";
                s.Close();
            }
        }

        private void Run(Socket s, string ip, int port)
        {
            try
            {
                s.Connect(ip, port);
            }
            catch (Exception e)
            {
                Debug.Log("NetSocket: connect to " + ip + ":" + port + " failed: " + e.Message);
                if (socket == s)
                {
                    status = "linkFail";
                }
                return;
            }
            if (socket != s)
            {
                return;
            }
            status = "linked";
            try
            {
                byte[] head = new byte[2];
                while (ReadFull(s, head, 0, 2))
                {
                    int len = (int) ByteUtil.Bytes2Number(head, 0, 2);
                    byte[] frame = new byte[len + 2];
                    head.CopyTo(frame, 0);
                    if (len < 8 || !ReadFull(s, frame, 2, len))
                    {
                        break;
                    }
                    if (crypto != 0 && proto_util.CalcChecksum(frame, 6, crypto) != ByteUtil.Bytes2Number(frame, 2, 4))
                    {
                        Debug.Log("NetSocket: bad checksum, frame dropped");
                        continue;
                    }
                    // What NetData holds is the command and the body: the frame from offset 8.
                    NetData data = new NetData(frame.Length - 8);
                    System.Array.Copy(frame, 8, data.GetBuffer(), 0, frame.Length - 8);
                    if (socket != s)
                    {
                        // Closed meanwhile: AppNet.main may already be the next link's.
                        break;
                    }
                    AppNet.main.PushData(data);
                }
                Lost(s, null);
            }
            catch (Exception e)
            {
                Lost(s, e);
            }
        }

        private static bool ReadFull(Socket s, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = s.Receive(buffer, offset, count, SocketFlags.None);
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
                count -= n;
            }
            return true;
        }

        /// <summary>
        /// The link of s ended without close(): the status becomes "linkFail".
        /// </summary>
        private void Lost(Socket s, Exception e)
        {
            if (socket != s)
            {
                return;
            }
            Debug.Log("NetSocket: link lost" + (e != null ? ": " + e.Message : string.Empty));
            socket = null;
            status = "linkFail";
            s.Close();
        }
    }
}
