using System;
using System.Collections;
using System.IO;
using System.Text;

/// <summary>
/// The packages exchanged with the servers. A frame is an 8-byte header (int32 length, int32 type)
/// followed by a table of int32 offsets from the frame start, one per value, and then the values.
/// An int is 4 bytes; a string is two values, its byte length and its UTF-8 bytes. A request's values
/// are its type followed by its fields in declared order; they are written in the order seq gives.
/// </summary>
public class JXPackage
{
    const int HEAD_LEN = 8;

    static void Build(object[] values, int[] seq, out byte[] posBuffer, out byte[] dataBuffer)
    {
        ArrayList entries = new ArrayList();
        foreach (object v in values)
        {
            if (v is string)
            {
                byte[] str = Encoding.UTF8.GetBytes((string)v);
                entries.Add(BitConverter.GetBytes(str.Length));
                entries.Add(str);
            }
            else
            {
                entries.Add(BitConverter.GetBytes(v is uint ? unchecked((int)(uint)v) : (int)v));
            }
        }
        posBuffer = new byte[entries.Count * 4];
        MemoryStream data = new MemoryStream();
        int head = HEAD_LEN + posBuffer.Length;
        // seq may hold more numbers than there are values: the surplus is not used
        foreach (int k in seq)
        {
            if (k < 1 || k > entries.Count)
            {
                continue;
            }
            byte[] entry = (byte[])entries[k - 1];
            BitConverter.GetBytes(head + (int)data.Length).CopyTo(posBuffer, (k - 1) * 4);
            data.Write(entry, 0, entry.Length);
        }
        dataBuffer = data.ToArray();
    }

    /// <summary>
    /// Item request: use, buy, check an item; also the shop and server list queries (all zero).
    /// </summary>
    public class UseItemPackage
    {
        public uint itemid;
        public uint count;
        public int uid;
        public byte[] posBuffer;
        public byte[] dataBuffer;

        public UseItemPackage(uint itemID, uint count, int uid)
        {
            this.itemid = itemID;
            this.count = count;
            this.uid = uid;
        }

        public void GenerateBuffer(int type, int[] seq)
        {
            Build(new object[] { type, itemid, count, uid }, seq, out posBuffer, out dataBuffer);
        }
    }

    /// <summary>
    /// Prize request.
    /// </summary>
    public class BonusItemPackage
    {
        public int uid;
        public byte[] posBuffer;
        public byte[] dataBuffer;

        public BonusItemPackage(int uid)
        {
            this.uid = uid;
        }

        public void GenerateBuffer(int type, int[] seq)
        {
            Build(new object[] { type, uid }, seq, out posBuffer, out dataBuffer);
        }
    }

    /// <summary>
    /// Request for the user's bought items or prize items.
    /// </summary>
    public class GetItemPackage
    {
        public int uid;
        public byte[] posBuffer;
        public byte[] dataBuffer;

        public GetItemPackage(int uid)
        {
            this.uid = uid;
        }

        public void GenerateBuffer(int type, int[] seq)
        {
            Build(new object[] { type, uid }, seq, out posBuffer, out dataBuffer);
        }
    }

    /// <summary>
    /// Account request: register and activate, login check, user check, deactivate.
    /// </summary>
    public class ActivationAndReg
    {
        public string userName;
        public string userPass;
        public string activateKey;
        public int flag;
        public int uid;
        public byte[] posBuffer;
        public byte[] dataBuffer;

        public ActivationAndReg(string userName, string userPass, string activateKey, int flag, int uid)
        {
            this.userName = userName;
            this.userPass = userPass;
            this.activateKey = activateKey;
            this.flag = flag;
            this.uid = uid;
        }

        public void GenerateBuffer(int type, int[] seq)
        {
            Build(new object[] { type, userName, userPass, activateKey, flag, uid }, seq, out posBuffer, out dataBuffer);
        }
    }

    /// <summary>
    /// Recharge: redeems a code for a user.
    /// </summary>
    public class SecondActivationPackage
    {
        public int userId;
        public string activateKey;
        public byte[] posBuffer;
        public byte[] dataBuffer;

        public SecondActivationPackage(int userId, string activateKey)
        {
            this.userId = userId;
            this.activateKey = activateKey;
        }

        public void GenerateBuffer(int type, int[] seq)
        {
            Build(new object[] { type, userId, activateKey }, seq, out posBuffer, out dataBuffer);
        }
    }

    /// <summary>
    /// Item reply.
    /// </summary>
    public class ServerPackage
    {
        public int state;
        public int uid;
        public int money;
        public int itemid;
        public int count;
    }

    /// <summary>
    /// Account reply.
    /// </summary>
    public class ServerUserPackage
    {
        public int state;
        public int uid;
        public int userType;
        public int userMoney;
    }

    /// <summary>
    /// Prize reply.
    /// </summary>
    public class ServerBonus
    {
        public int state;
        public int uid;
        public int itemid;
        public int itemcount;
        public string itemname;
    }

    /// <summary>
    /// One chat line from the chat server.
    /// </summary>
    public class NetChatResultPackage
    {
        public string userName;
        public string msg;
        public int userType;
    }
}
