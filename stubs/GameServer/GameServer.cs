// Stand-in for the game's server (server list, net shop, items, world chat) and its licence server, which refuses every licence check and every payment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

// Frames both ways: int32 length (with the 8-byte header), int32 type, then the payload; little-endian.
// Type 0 is JSON text. Types 1..13 are object packages: a table of int32 offsets from the frame start,
// one per value, then the values (int32, or a string as two values: byte length and UTF-8 bytes).
// A request's values are its type and then its fields (see the client's JXPackage).
public class GameServer
{
	const int HEAD_LEN = 8;
	const int USE_ITEM = 1, BUY_ITEM = 2, QUERY_SHOP = 3, QUERY_ITEM = 4, REG_ACTIVATE = 5, LOGIN_VERIFY = 6,
		SECOND_ACTIVATE = 7, USER_CHECK = 8, BONUS_ITEM = 9, REG_DEACTIVATE = 10, GET_ITEMS = 11, GET_SERVERS = 12, GET_BONUS_ITEMS = 13;
	// Refusal codes of the client: no account exists and no key is valid.
	const int NO_USER = 2, BAD_KEY = 3, NOT_ACTIVE = 7;

	class Client
	{
		public TcpClient tcp;
		public NetworkStream stream;
		public bool inChat;
		public int uid;
	}

	// Net shop goods: item id and price in premium currency.
	static readonly int[][] s_goods = { new[] { 9001, 10 } };

	TcpListener m_listener;
	readonly List<Client> m_clients = new List<Client>();

	public int Port { get; private set; }
	// The licence keys it was asked to activate, deactivate or redeem, as received.
	public readonly List<string> Keys = new List<string>();

	public void Start(int port)
	{
		m_listener = new TcpListener(IPAddress.Loopback, port);
		m_listener.Start();
		Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
		new Thread(Accept) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		m_listener.Stop();
		lock (m_clients)
		{
			foreach (Client c in m_clients)
				c.tcp.Close();
			m_clients.Clear();
		}
	}

	// Pushes a server announcement to everyone in the chat.
	public void Announce(string text)
	{
		ToChat(new JsonObject { ["type"] = "announcement", ["message"] = text });
	}

	public static int ReadPort(string iniPath)
	{
		string section = "";
		foreach (string raw in File.ReadAllLines(iniPath))
		{
			string line = raw.Trim();
			if (line.StartsWith("[") && line.EndsWith("]"))
				section = line.Substring(1, line.Length - 2).Trim();
			else if (section == "Server" && line.StartsWith("Port") && line.Contains('='))
				return int.Parse(line.Substring(line.IndexOf('=') + 1).Trim());
		}
		throw new InvalidDataException("no [Server] Port in " + iniPath);
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				Client c = new Client { tcp = m_listener.AcceptTcpClient() };
				c.tcp.NoDelay = true;
				c.stream = c.tcp.GetStream();
				lock (m_clients)
					m_clients.Add(c);
				new Thread(() => Serve(c)) { IsBackground = true }.Start();
			}
		}
		catch (Exception)
		{
			// the listener was stopped
		}
	}

	void Serve(Client c)
	{
		try
		{
			byte[] head = new byte[HEAD_LEN];
			while (ReadAll(c.stream, head, 0, HEAD_LEN))
			{
				int len = BitConverter.ToInt32(head, 0);
				int type = BitConverter.ToInt32(head, 4);
				if (len < HEAD_LEN)
					break;
				byte[] frame = new byte[len];
				Array.Copy(head, frame, HEAD_LEN);
				if (!ReadAll(c.stream, frame, HEAD_LEN, len - HEAD_LEN))
					break;
				if (type == 0)
					HandleJson(c, JsonNode.Parse(Encoding.UTF8.GetString(frame, HEAD_LEN, len - HEAD_LEN)));
				else
					HandlePackage(c, type, frame);
			}
		}
		catch (Exception)
		{
			// connection lost or a malformed request: the connection is dropped
		}
		lock (m_clients)
			m_clients.Remove(c);
		c.tcp.Close();
	}

	void HandlePackage(Client c, int type, byte[] f)
	{
		switch (type)
		{
			case GET_SERVERS:
				{
					JsonArray Entry() => new JsonArray(new JsonObject { ["ip"] = "127.0.0.1", ["port"] = Port });
					JsonObject list = new JsonObject { ["GameLogin"] = Entry(), ["Game"] = Entry(), ["Chat"] = Entry() };
					Send(c, type, Package(1, list.ToJsonString()));
					break;
				}
			case QUERY_SHOP:
				{
					JsonArray shop = new JsonArray();
					foreach (int[] g in s_goods)
						shop.Add(new JsonObject { ["nub"] = g[0], ["price"] = g[1] });
					Send(c, type, Package(1, shop.ToJsonString()));
					break;
				}
			case USE_ITEM:
			case BUY_ITEM:
			case QUERY_ITEM:
				// Nothing is paid for here: a purchase stays unpaid, so nobody owns a mall item to use or hold.
				// Item reply: state, uid, money, itemid, count.
				Send(c, type, Package(0, Value(f, 3), 0, Value(f, 1), 0));
				break;
			case GET_ITEMS:
			case GET_BONUS_ITEMS:
				// The user's bought items and prizes: none.
				Send(c, type, Package(1, "[]"));
				break;
			case BONUS_ITEM:
				// No prize. Prize reply: state, uid, itemid, itemcount, itemname.
				Send(c, type, Package(0, Value(f, 1), 0, 0, ""));
				break;
			case REG_ACTIVATE:
			case LOGIN_VERIFY:
				if (type == REG_ACTIVATE)
					Received(Text(f, 5));
				// Licence checks always fail. User reply with nickname: state, uid, userType, userMoney, nickname.
				Send(c, type, Package(type == REG_ACTIVATE ? BAD_KEY : NOT_ACTIVE, 0, 0, 0, ""));
				break;
			case SECOND_ACTIVATE:
				Received(Text(f, 2));
				Send(c, type, Package(BAD_KEY, 0, 0, 0));
				break;
			case USER_CHECK:
				Send(c, type, Package(NO_USER, 0, 0, 0));
				break;
			case REG_DEACTIVATE:
				Received(Text(f, 5));
				Send(c, type, Package(BAD_KEY));
				break;
		}
	}

	void HandleJson(Client c, JsonNode data)
	{
		switch ((string)data["type"])
		{
			case "chatLogin":
				c.uid = (int)data["uid"];
				c.inChat = true;
				Send(c, 0, Encoding.UTF8.GetBytes(new JsonObject { ["type"] = "chatLogin", ["state"] = "success" }.ToJsonString()));
				break;
			case "worldChat":
				if (c.inChat)
					ToChat(new JsonObject { ["type"] = "worldChat", ["userName"] = (string)data["userName"], ["message"] = (string)data["message"], ["userType"] = (int)data["userType"] });
				break;
			case "bonusItem":
				if (c.inChat)
					ToChat(new JsonObject { ["type"] = "bonusItem", ["userName"] = (string)data["userName"], ["message"] = (string)data["message"], ["sceneName"] = (string)data["sceneName"] });
				break;
			case "login":
				// No account exists.
				Send(c, 0, Encoding.UTF8.GetBytes(new JsonObject { ["type"] = "login", ["state"] = "0" }.ToJsonString()));
				break;
		}
	}

	void ToChat(JsonObject o)
	{
		byte[] text = Encoding.UTF8.GetBytes(o.ToJsonString());
		List<Client> chat = new List<Client>();
		lock (m_clients)
			foreach (Client c in m_clients)
				if (c.inChat)
					chat.Add(c);
		foreach (Client c in chat)
			Send(c, 0, text);
	}

	// An int value of a request by its index in the offset table.
	static int Value(byte[] f, int index)
	{
		return BitConverter.ToInt32(f, BitConverter.ToInt32(f, HEAD_LEN + index * 4));
	}

	// A string value of a request: its byte length at the index, its bytes at the next.
	static string Text(byte[] f, int index)
	{
		return Encoding.UTF8.GetString(f, BitConverter.ToInt32(f, HEAD_LEN + (index + 1) * 4), Value(f, index));
	}

	void Received(string key)
	{
		lock (Keys)
			Keys.Add(key);
	}

	// The payload of an object reply: the offset table, then the values in order.
	static byte[] Package(params object[] values)
	{
		List<byte[]> entries = new List<byte[]>();
		foreach (object v in values)
		{
			if (v is string s)
			{
				byte[] b = Encoding.UTF8.GetBytes(s);
				entries.Add(BitConverter.GetBytes(b.Length));
				entries.Add(b);
			}
			else
				entries.Add(BitConverter.GetBytes((int)v));
		}
		MemoryStream table = new MemoryStream(), data = new MemoryStream();
		int at = HEAD_LEN + entries.Count * 4;
		foreach (byte[] e in entries)
		{
			table.Write(BitConverter.GetBytes(at + (int)data.Length));
			data.Write(e);
		}
		data.WriteTo(table);
		return table.ToArray();
	}

	static void Send(Client c, int type, byte[] payload)
	{
		byte[] frame = new byte[HEAD_LEN + payload.Length];
		BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
		BitConverter.GetBytes(type).CopyTo(frame, 4);
		payload.CopyTo(frame, HEAD_LEN);
		try
		{
			lock (c)
				c.stream.Write(frame, 0, frame.Length);
		}
		catch (Exception)
		{
			// the connection is gone; its reader drops it
		}
	}

	static bool ReadAll(Stream s, byte[] buffer, int offset, int count)
	{
		while (count > 0)
		{
			int n = s.Read(buffer, offset, count);
			if (n <= 0)
				return false;
			offset += n;
			count -= n;
		}
		return true;
	}
}
