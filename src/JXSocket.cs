using UnityEngine;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

/// <summary>
/// One TCP connection to a server. Frames (see JXPackage) carry a type: 0 is JSON text, 1 to 13 an
/// object package. A background thread receives them and hands them to Main.netMgr: object packages
/// to GetObjPackage (queued there for Update), JSON to ProcessJsonPackage. A lost connection sets
/// Main.netMgr.networkFlag.
/// </summary>
public class JXSocket
{
    const int HEAD_LEN = 8;
    const int CONNECT_TIMEOUT = 3000;

    private TcpClient client;
    private NetworkStream stream;
    private string serverIP = string.Empty;
    private int serverPort = 0;
    private object sendLock = new object();

    /// <summary>
    /// The game server's socket, the one the net manager made.
    /// </summary>
    public static JXSocket GetInstance()
    {
        return Main.netMgr.GameSocket;
    }

    /// <summary>
    /// Connects and waits for the connection; an open connection to the same server is kept.
    /// </summary>
    public void ConnectServer(string ip, int port)
    {
        if (Connected() && ip == serverIP && port == serverPort)
        {
            return;
        }
        CloseConnection();
        TcpClient tc = new TcpClient();
        try
        {
            if (!tc.ConnectAsync(ip, port).Wait(CONNECT_TIMEOUT))
            {
                throw new TimeoutException();
            }
        }
        catch (Exception e)
        {
            tc.Close();
            Debug.Log("JXSocket: cannot connect to " + ip + ":" + port + " (" + e.GetBaseException().Message + ")");
            NetworkFailed();
            return;
        }
        tc.NoDelay = true;
        lock (this)
        {
            client = tc;
            stream = tc.GetStream();
            serverIP = ip;
            serverPort = port;
        }
        Thread receiver = new Thread(Receive);
        receiver.IsBackground = true;
        receiver.Start(tc);
    }

    public bool Connected()
    {
        lock (this)
        {
            return client != null && client.Connected;
        }
    }

    public void SendStringMessage(string msg)
    {
        Send(0, Encoding.UTF8.GetBytes(msg), new byte[0]);
    }

    public void SendObjMessageEx(int type, byte[] posBuffer, byte[] dataBuffer)
    {
        Send(type, posBuffer, dataBuffer);
    }

    public void CloseConnection()
    {
        lock (this)
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
            stream = null;
        }
    }

    // Not connected: the message is dropped (the failed connect was already reported).
    private void Send(int type, byte[] posBuffer, byte[] dataBuffer)
    {
        NetworkStream ns;
        lock (this)
        {
            ns = stream;
        }
        if (ns == null)
        {
            Debug.Log("JXSocket: not connected, message " + type + " dropped");
            return;
        }
        int len = HEAD_LEN + posBuffer.Length + dataBuffer.Length;
        byte[] frame = new byte[len];
        BitConverter.GetBytes(len).CopyTo(frame, 0);
        BitConverter.GetBytes(type).CopyTo(frame, 4);
        posBuffer.CopyTo(frame, HEAD_LEN);
        dataBuffer.CopyTo(frame, HEAD_LEN + posBuffer.Length);
        try
        {
            lock (sendLock)
            {
                ns.Write(frame, 0, len);
            }
        }
        catch (Exception e)
        {
            Debug.Log("JXSocket: send failed (" + e.Message + ")");
            CloseConnection();
            NetworkFailed();
        }
    }

    private void Receive(object o)
    {
        TcpClient tc = (TcpClient)o;
        try
        {
            NetworkStream ns = tc.GetStream();
            byte[] head = new byte[HEAD_LEN];
            while (ReadAll(ns, head, 0, HEAD_LEN))
            {
                int len = BitConverter.ToInt32(head, 0);
                int type = BitConverter.ToInt32(head, 4);
                if (len < HEAD_LEN)
                {
                    break;
                }
                byte[] frame = new byte[len];
                Array.Copy(head, frame, HEAD_LEN);
                if (!ReadAll(ns, frame, HEAD_LEN, len - HEAD_LEN))
                {
                    break;
                }
                Deliver(type, frame);
            }
        }
        catch (Exception)
        {
            // closed or reset: handled below
        }
        // a connection closed here on purpose is not a failure
        bool lost = false;
        lock (this)
        {
            if (client == tc)
            {
                lost = true;
                client.Close();
                client = null;
                stream = null;
            }
        }
        if (lost)
        {
            NetworkFailed();
        }
    }

    private void Deliver(int type, byte[] frame)
    {
        JXNetManager mgr = Main.netMgr;
        if ((object)mgr == null)
        {
            return;
        }
        try
        {
            // binary packages are queued there for JXNetManager.Update; JSON ones are handled at once
            if (type == 0)
            {
                mgr.ProcessJsonPackage(JsonMapper.ToObject(Encoding.UTF8.GetString(frame, HEAD_LEN, frame.Length - HEAD_LEN)));
            }
            else
            {
                mgr.GetObjPackage(type, frame);
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private static bool ReadAll(NetworkStream ns, byte[] buffer, int offset, int count)
    {
        while (count > 0)
        {
            int n = ns.Read(buffer, offset, count);
            if (n <= 0)
            {
                return false;
            }
            offset += n;
            count -= n;
        }
        return true;
    }

    private static void NetworkFailed()
    {
        JXNetManager mgr = Main.netMgr;
        if ((object)mgr != null)
        {
            mgr.networkFlag = true;
        }
    }
}
