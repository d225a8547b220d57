using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

// The game server stand-in on 127.0.0.1 at the port of Assets/setting.ini, once for a test class.
public class NetServerFixture : IDisposable
{
	public readonly GameServer server = new GameServer();

	public NetServerFixture()
	{
		server.Start(GameServer.ReadPort(Path.Combine(HostTest.RepoRoot(), "Assets", "setting.ini")));
	}

	public void Dispose() { server.Stop(); }
}

// The client's request packages (JXPackage) and settings (JXNetConfig) against the game server stand-in.
public class NetServerTests : HostTest, IClassFixture<NetServerFixture>
{
	public NetServerTests() { JXNetConfig.Init(); }

	static TcpClient Connect()
	{
		TcpClient c = new TcpClient(JXNetConfig.ipServer, JXNetConfig.portServer);
		c.ReceiveTimeout = 5000;
		return c;
	}

	static void Send(TcpClient c, int type, byte[] pos, byte[] data)
	{
		byte[] f = new byte[8 + pos.Length + data.Length];
		BitConverter.GetBytes(f.Length).CopyTo(f, 0);
		BitConverter.GetBytes(type).CopyTo(f, 4);
		pos.CopyTo(f, 8);
		data.CopyTo(f, 8 + pos.Length);
		c.GetStream().Write(f, 0, f.Length);
	}

	static void SendJson(TcpClient c, JsonData jd) { Send(c, 0, Encoding.UTF8.GetBytes(jd.ToJson()), new byte[0]); }

	static JsonData ReceiveJson(TcpClient c)
	{
		int type;
		byte[] f = Receive(c, out type);
		Assert.Equal(0, type);
		return JsonMapper.ToObject(Encoding.UTF8.GetString(f, 8, f.Length - 8));
	}

	static byte[] Receive(TcpClient c, out int type)
	{
		byte[] head = new byte[8];
		c.GetStream().ReadExactly(head, 0, 8);
		type = BitConverter.ToInt32(head, 4);
		byte[] f = new byte[BitConverter.ToInt32(head, 0)];
		head.CopyTo(f, 0);
		c.GetStream().ReadExactly(f, 8, f.Length - 8);
		return f;
	}

	// As the client decodes: slot i holds the offset of the value.
	static int Slot(byte[] f, int i) { return BitConverter.ToInt32(f, BitConverter.ToInt32(f, 8 + 4 * i)); }

	static JsonData ListReply(byte[] f)
	{
		string text = Encoding.UTF8.GetString(f, BitConverter.ToInt32(f, 16), Slot(f, 1));
		return JsonMapper.ToObject(text.Replace("\"", "'"));
	}

	static byte[] Ask(int type, byte[] pos, byte[] data)
	{
		using (TcpClient c = Connect())
		{
			Send(c, type, pos, data);
			int got;
			byte[] f = Receive(c, out got);
			Assert.Equal(type, got);
			return f;
		}
	}

	static byte[] AskItem(int type, uint id, uint n)
	{
		JXPackage.UseItemPackage p = new JXPackage.UseItemPackage(id, n, 5);
		p.GenerateBuffer(type, JXNetUtils.BuildRandomSeqence(1, 5));
		return Ask(type, p.posBuffer, p.dataBuffer);
	}

	static int AskAccount(int type)
	{
		JXPackage.ActivationAndReg p = new JXPackage.ActivationAndReg("player", "secret", "ABCDE12345FGHIJ", 0, 5);
		p.GenerateBuffer(type, JXNetUtils.BuildRandomSeqence(1, 12));
		return Slot(Ask(type, p.posBuffer, p.dataBuffer), 0);
	}

	[Fact]
	public void ServerListPointsAtTheSettingsServer()
	{
		Assert.Equal("127.0.0.1", JXNetConfig.ipServer);
		Assert.Equal("", JXNetConfig.userAccount + JXNetConfig.userPass + JXNetConfig.activateKey);
		JsonData list = ListReply(AskItem(12, 0, 0));
		foreach (string kind in new[] { "GameLogin", "Game", "Chat" })
		{
			Assert.Equal("127.0.0.1", list[kind][0]["ip"].ToString());
			Assert.Equal(JXNetConfig.portServer, int.Parse(list[kind][0]["port"].ToString()));
		}
	}

	[Fact]
	public void ShopListsGoods()
	{
		JsonData goods = ListReply(AskItem(3, 0, 0));
		Assert.True(goods.IsArray && goods.Count > 0);
		Assert.True(int.Parse(goods[0]["nub"].ToString()) > 0);
	}

	[Fact]
	public void PurchaseAndUseAnswerUnpaid()
	{
		foreach (int type in new[] { 2, 1, 4 })
		{
			byte[] f = AskItem(type, 4443, 1);
			Assert.Equal(0, Slot(f, 0));
			Assert.Equal(4443, Slot(f, 3));
			Assert.Equal(0, Slot(f, 4));
		}
	}

	[Fact]
	public void LicenceChecksAreRefused()
	{
		Assert.Equal(3, AskAccount(5));   // activation: bad key
		Assert.Equal(7, AskAccount(6));   // login check: not activated
		Assert.Equal(2, AskAccount(8));   // user check: no such user
		Assert.Equal(3, AskAccount(10));  // deactivation: bad key
		JXPackage.SecondActivationPackage p = new JXPackage.SecondActivationPackage(5, "ABCDE12345FGHIJ");
		p.GenerateBuffer(7, JXNetUtils.BuildRandomSeqence(1, 5));
		Assert.Equal(3, Slot(Ask(7, p.posBuffer, p.dataBuffer), 0));
	}

	[Fact]
	public void WorldChatIsRelayedToEveryone()
	{
		using (TcpClient a = Connect())
		using (TcpClient b = Connect())
		{
			foreach (TcpClient c in new[] { a, b })
			{
				JsonData login = new JsonData();
				login["type"] = "chatLogin";
				login["uid"] = 5;
				SendJson(c, login);
				Assert.Equal("success", ReceiveJson(c)["state"].ToString());
			}
			JsonData line = new JsonData();
			line["type"] = "worldChat";
			line["userName"] = "";
			line["message"] = "大家好";
			line["userType"] = 1;
			SendJson(a, line);
			foreach (TcpClient c in new[] { a, b })
			{
				JsonData got = ReceiveJson(c);
				Assert.Equal("worldChat", got["type"].ToString());
				Assert.Equal("大家好", got["message"].ToString());
				Assert.Equal("1", got["userType"].ToString());
			}
		}
	}
}
