/*
 * Client-side network hub for a Unity game. It sends login, activation, item, shop, bonus and
 * server-list requests over two JXSocket connections and turns the replies into game and UI state.
 * Each request runs as a coroutine that connects, yields one frame, builds a package buffer and
 * sends it tagged with one of the integer type codes. Binary replies come in through
 * GetObjPackage, wait in msgList and are dispatched by type from Update through ProcessObjPackage.
 * JSON chat replies go through ProcessJsonPackage into chatMsg and the bonus fields, which Update
 * also drains. Init must run first, because it creates the queues and sockets and starts the
 * server-list query that leads to login.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Holds one deferred item request while a user check is pending. UseItem and CheckItem set type to
/// USE_ITEM or QUERY_ITEM and data to a JXPackage.UseItemPackage, and Update casts it back.
/// </summary>
class WaitMessage{
    public int type;
    public object data;
}

/// <summary>
/// One queued binary reply: the type code it was delivered with and its raw bytes. GetObjPackage
/// stores it and Update consumes it.
/// </summary>
class ReceivePackage{
    public int type;
	public byte[] data;
}

public class JXNetManager : MonoBehaviour
{
    /// <summary>
    /// Type codes used in both directions. Each request is sent tagged with one of these, and
    /// ProcessObjPackage dispatches each incoming binary reply on the same value.
    /// </summary>
    public const int USE_ITEM = 1;
    public const int BUY_ITEM = 2;
    public const int QUERY_SHOP = 3;
    public const int QUERY_ITEM = 4;
    public const int REG_ACTIVATE = 5;
    public const int LOGIN_VERIFY = 6;
    public const int SECOND_ACTIVATE = 7;
    public const int USER_CHECK = 8;
    public const int BONUS_ITEM = 9;
    public const int REG_DEACTIVATE = 10;
    public const int GET_ITEMS = 11;
    public const int GET_SERVERS = 12;
	public const int GET_BONUS_ITEMS = 13;

	/// <summary>
	/// Static user id placed into outgoing packages. Login, activation and user-check replies
	/// overwrite it, and SendAccountActivation sends nothing while it is 0.
	/// </summary>
	public static int uid = 5;

    /// <summary>
    /// Overwritten by successful login, activation, recharge and user-check replies, and echoed in
    /// outgoing chat packets.
    /// </summary>
    public static int userType = 0;
    /// <summary>
    /// True only during the three-second window opened by UserLawfulCountDown. UseItem, CheckItem
    /// and the deferred send in Update check it.
    /// </summary>
    public static bool userIsLawful = false;

	/// <summary>
	/// Shop list from the last QUERY_SHOP reply. It is static, so every instance sees it, and it
	/// stays null until that reply arrives.
	/// </summary>
	public static JsonData[] shopDada;

    public JXSocket GameSocket;
    public JXSocket ChatSocket;
    /// <summary>
    /// Chat lines waiting for Update to pass them to the UI. After each drain the list is replaced
    /// by a fresh one.
    /// </summary>
    ArrayList chatMsg;
    /// <summary>
    /// Holds a single pending chat text, sent once the chat login succeeds. A second call made
    /// before that replaces the first.
    /// </summary>
    private string unhandleMsg = string.Empty;
    /// <summary>
    /// FIFO of ReceivePackage items: GetObjPackage appends and Update removes from the front.
    /// </summary>
    ArrayList msgList;
    WaitMessage waitMsg;
    /// <summary>
    /// Set while waitMsg holds a request that has not been sent. Update clears it when sending, so
    /// the same waitMsg is not sent twice.
    /// </summary>
    bool sendFlag = false;
    public bool loginFlag = false;
    /// <summary>
    /// When set true, the next Update shows a bad-network prompt once and resets the flag.
    /// </summary>
    public bool networkFlag = false;

    /// <summary>
    /// Filled by a "bonusItem" chat message. Update shows them as one top prompt, then clears the
    /// item and the user name.
    /// </summary>
    public string bounsItemStr = string.Empty;
    public string bounsUserName = string.Empty;
    public string bounsSceneName = string.Empty;

    /// <summary>
    /// Closes whichever sockets exist; both are null if Init never ran.
    /// </summary>
    void OnApplicationQuit()
    {  //关闭程序时先关闭gamesocket和chatsocket的连接
        if (GameSocket != null)
        {
            GameSocket.CloseConnection();           
        }
        if (ChatSocket != null)
        {
            ChatSocket.CloseConnection();
        }
    }

    /// <summary>
    /// Must run before any packet arrives, because GetObjPackage and Update rely on msgList and
    /// chatMsg, and the coroutines rely on the sockets. It ends by requesting the server list. That
    /// reply, handled in HandleServerList, fills the login, game and chat server arrays and then
    /// calls CheckActivation.
    /// </summary>
    public void Init()
    {
        chatMsg = new ArrayList();
        msgList = new ArrayList();
        GameSocket = new JXSocket();
        ChatSocket = new JXSocket();
        JXNetConfig.Init();
        GetServersFromServer();
    }

    /// <summary>
    /// Runs after the server list is known. If the account, password or activation key is empty,
    /// the login window opens. Otherwise the saved credentials go out as a LOGIN_VERIFY request,
    /// which LoginCheck answers.
    /// </summary>
    void CheckActivation()
    {
        if (JXNetConfig.activateKey == string.Empty || JXNetConfig.userPass == string.Empty || JXNetConfig.userAccount == string.Empty)
        {
            FightUIInterface.OpenDengLuNetWindow();
        }
        else
        {
            StartCoroutine(SendLoginAndActivation(JXNetConfig.userAccount, JXNetConfig.userPass, JXNetConfig.activateKey));
        }
    }
    /// <summary>
    /// 每一项数据编码不一致如用户ID等，如果以后增加协议类型时请注意
    /// </summary>
    /// <param name="data"></param>
    public void ProcessJsonPackage(JsonData data)
    {
        // Each message carries a string "type". Types with no case fall to default and are
        // ignored.
        string type = data["type"].ToString();
        
        switch (type)
        {
            //登录返回信息
		 case "login":
            // On state "1" the uid from data.uid replaces the static uid; the explicit cast
            // expects an integer JSON value.
            if (data["state"].ToString() == "1")
            {
                uid = (int)data["data"]["uid"];
            }
            if (data["state"].ToString() == "0")
            {
            }
            break;
		//聊天服务器登录返回信息
		case "chatLogin":
			// A successful chat login flushes the one text saved while the chat socket was down.
			// The text is then cleared so it is sent only once.
			if(data["state"].ToString() == "success" && unhandleMsg.Length > 0){
				SendChatMessage(unhandleMsg);
				unhandleMsg = string.Empty;
			}
			break;
		//接收并加载聊天消息
		case "worldChat":
		{
			// World chat lines are queued rather than shown here, and Update hands them to the UI.
			// userType arrives as text and is parsed, so a non-numeric value throws.
			JXPackage.NetChatResultPackage msg = new JXPackage.NetChatResultPackage();
			msg.userName = data["userName"].ToString();
		    msg.msg = data["message"].ToString();
		    msg.userType = int.Parse(data["userType"].ToString());
            chatMsg.Add(msg);
			break;
		}
			//接收要服务器公告
		case "announcement":
		{
			JXPackage.NetChatResultPackage msg = new JXPackage.NetChatResultPackage();
			msg.userName = string.Empty;
			msg.msg = data["message"].ToString();
			// A userType of 99 with an empty user name marks the line as a server announcement for
			// the UI.
			msg.userType = 99;
			chatMsg.Add(msg);
			break;
		}
		case "bonusItem":
		{
			// Only the three bouns fields are kept from this message, and Update turns them into
			// the top prompt.
			JXPackage.NetChatResultPackage msg = new JXPackage.NetChatResultPackage();
			msg.userName = data["userName"].ToString();
			msg.msg = data["message"].ToString();
			msg.userType = 99;
			
			bounsUserName = msg.userName;
			bounsItemStr = msg.msg;
			bounsSceneName = data["sceneName"].ToString();
			
			break;
		}
           default:
            break;
        }
    }

    /// <summary>
    /// Drains every queue this class fills, so the UI and item-manager calls below run from Unity's
    /// frame loop.
    /// </summary>
    void Update()
    {
        if (networkFlag)
        {
            // The flag is reset before the prompt, so the prompt appears once for each time the
            // flag is set.
            networkFlag = false;
            FightUIInterface.ShowPromptText(Localization.Localize("GameTip-BadNetwork"), 2, 3.0f);
        }
        //处理接收到的聊天信息
		if(chatMsg != null && chatMsg.Count > 0)
		{
			// Each queued line goes to the UI with its name, text and userType (99 for
			// announcements). The list is then replaced rather than cleared.
			for(int i = 0; i < chatMsg.Count; i++)
			{
				Main.uiMgr.uiInterface.GetServerChatMessage(((JXPackage.NetChatResultPackage)chatMsg[i]).userName,((JXPackage.NetChatResultPackage)chatMsg[i]).msg,((JXPackage.NetChatResultPackage)chatMsg[i]).userType);
			}
			chatMsg = new ArrayList();
		}
        
        //服务器发的奖励消息
        if ((bounsItemStr != string.Empty)&&(bounsUserName != string.Empty))
        {
            // Runs only when both the item and the user name are set. While the game state is
            // Talking nothing is shown, but the fields are still cleared below, so that bonus
            // notice is dropped.
            if (Main.stateMgr.getCurrState() != GameStateManager.GameState.Talking)
            {
                // The scene name is wrapped in quotes and placed between two localized fragments.
                string showStr = Localization.Localize("GameTip-BounsItem1") + "' " + bounsSceneName + " '" + Localization.Localize("GameTip-BounsItem2");
                string showItemStr = Localization.Localize("GameTip-BounsItem3");
                FightUIInterface.ShowTopTextPrompt(bounsUserName, bounsItemStr, showStr, showItemStr, 20f);
            }
            bounsItemStr = string.Empty;
            bounsUserName = string.Empty;
        }

        //处理对象
        if (msgList != null && msgList.Count > 0)
        {
            // Each package is removed before it is processed, so a package whose handler throws is
            // not retried. Packages queued after it wait for the next frame.
            while (msgList.Count > 0)
            {
				ReceivePackage csp = (ReceivePackage)msgList[0];
            	msgList.Remove(msgList[0]);
                ProcessObjPackage(csp.type, csp.data);
            }
        }
        

        // Deferred path: UseItem or CheckItem stored waitMsg and started a user check. Once
        // HandleUserCheck opens the lawful window, the next frame sends the request here, clearing
        // sendFlag first so it goes only once. Only QUERY_ITEM and USE_ITEM are sent. If the
        // window closes before a frame sees it, the request stays pending while sendFlag remains
        // set.
        if (userIsLawful && waitMsg != null && sendFlag)
        {
            switch (waitMsg.type)
            {
                case QUERY_ITEM:
                    sendFlag = false;
                    JXPackage.UseItemPackage upItem3 = (JXPackage.UseItemPackage)waitMsg.data;
                    StartCoroutine(SendItemMessage(upItem3.itemid, upItem3.count, QUERY_ITEM));
                    break;
                case USE_ITEM:
                    sendFlag = false;
                    JXPackage.UseItemPackage upItem = (JXPackage.UseItemPackage)waitMsg.data;
                    StartCoroutine(SendItemMessage(upItem.itemid, upItem.count, USE_ITEM));
                    break;
                default:
                    break;
            }
        }
    }
	//对象封包
    public void GetObjPackage(int type, byte[] data)
    {
		// Only queues the bytes; parsing happens later in Update. It throws if Init has not yet
		// created msgList.
		ReceivePackage p = new ReceivePackage();
		p.type = type;
		p.data = data;
		msgList.Add(p);
    }

    /// <summary>
    /// 每一项数据编码不一致如用户ID等，如果以后增加协议类型时请注意
    /// </summary>
    /// <param name="data"></param>
    public void ProcessObjPackage(int type, byte[] data)
    {
        // Routes a binary reply to its handler by the type code it arrived with. Codes without a
        // case are ignored.
        switch (type)
        {
            case USE_ITEM:
                HandleUseItem(data);
                break;
            case BUY_ITEM:
                HandleBuyItem(data);
                break;
            case QUERY_SHOP:
                HandleShopData(data);
                break;
            case QUERY_ITEM:
                HandleCheckUserItem(data);
                break;
            case REG_ACTIVATE:
                RegAndActivation(data);
                break;
            case LOGIN_VERIFY:
                LoginCheck(data);
                break;
            case SECOND_ACTIVATE:
                HandleRecharge(data);
                break;
            case USER_CHECK:
                HandleUserCheck(data);
                break;
            case BONUS_ITEM:
                HandleServerBonus(data);
                break;
            case REG_DEACTIVATE:
                HandleDeactivate(data);
                break;
            case GET_ITEMS:
                HandleUserItems(data);
                break;
            case GET_SERVERS:
                HandleServerList(data);
                break;
		    case GET_BONUS_ITEMS:
				HandleUserBonusItems(data);
				break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checks a span before a string copy. The test is written as offset &gt; Length - count so
    /// that offset + count cannot overflow. For example, with 40 bytes, offset 30 and count 12
    /// fails because 30 &gt; 28. A negative offset or count also throws.
    /// </summary>
    private static void CheckRange(byte[] data, int offset, int count)
    {
        if (offset < 0 || count < 0 || offset > data.Length - count)
        {
            throw new ArgumentOutOfRangeException("offset");
        }
    }

    /// <summary>
    /// Reads a bonus reply. Binary replies use a table of 4-byte offsets starting at byte 8, and
    /// each entry gives the position of its 4-byte value. Entries at 8, 12, 16 and 20 give state,
    /// uid, itemid and itemcount. Entry 24 points to the name's byte length and entry 28 to its
    /// UTF-8 bytes. BitConverter reads in the machine's byte order.
    /// </summary>
    public JXPackage.ServerBonus HandleServerBonux(byte[] data)
    {
        JXPackage.ServerBonus serverPackage = new JXPackage.ServerBonus();
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 8;
        // Example: if bytes 8..11 decode to 40, the state is read from bytes 40..43.
        Array.Copy(data, pos, tempData, 0, 4);
        head = System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.state = System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.uid = System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.itemid = System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.itemcount = System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        int strLen = System.BitConverter.ToInt32(tempData, 0);
        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = System.BitConverter.ToInt32(tempData, 0);
        // The length comes from the packet, so it is range-checked before the buffer is allocated
        // and copied. An out-of-range value throws ArgumentOutOfRangeException.
        CheckRange(data, head, strLen);
        byte[] tempStrData = new byte[strLen];
        Array.Copy(data, head, tempStrData, 0, strLen);
        serverPackage.itemname = System.Text.Encoding.UTF8.GetString(tempStrData);

        return serverPackage;
    }

    /// <summary>
    /// Deactivation replies carry only a state, read through the offset entry at byte 8. The
    /// package's other fields keep their defaults.
    /// </summary>
    public JXPackage.ServerUserPackage HandleDeactivatePackage(byte[] data)
    {
        JXPackage.ServerUserPackage serverPackage = new JXPackage.ServerUserPackage();
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 8;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.state = (int)System.BitConverter.ToInt32(tempData, 0);

        return serverPackage;
    }

    /// <summary>
    /// Uses the same layout as HandleServerUserInfoPackage (state, uid, userType and userMoney at
    /// entries 8 to 20), plus a string located by entries 24 and 28. The decoded nickname is
    /// written to JXNetConfig.userNickname, not to the returned package, and chat packets later
    /// send it.
    /// </summary>
    public JXPackage.ServerUserPackage HandleServerUserInfoPackageEx(byte[] data)
    {
        JXPackage.ServerUserPackage serverPackage = new JXPackage.ServerUserPackage();
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 8;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.state = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.uid = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.userType = (int)System.BitConverter.ToInt32(tempData, 0);


        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.userMoney = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        int strLen = (int)System.BitConverter.ToInt32(tempData, 0);
        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        CheckRange(data, head, strLen);
        byte[] tempStrData = new byte[strLen];
        Array.Copy(data, head, tempStrData, 0, strLen);
        JXNetConfig.userNickname = System.Text.Encoding.UTF8.GetString(tempStrData);
        return serverPackage;
    }

    /// <summary>
    /// Reads state, uid, userType and userMoney through the offset entries at bytes 8, 12, 16 and
    /// 20. Recharge and user-check replies use it.
    /// </summary>
    public JXPackage.ServerUserPackage HandleServerUserInfoPackage(byte[] data)
    {
        JXPackage.ServerUserPackage serverPackage = new JXPackage.ServerUserPackage();
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 8;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.state = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.uid = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.userType = (int)System.BitConverter.ToInt32(tempData, 0);


        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.userMoney = (int)System.BitConverter.ToInt32(tempData, 0);
        return serverPackage;
    }

    /// <summary>
    /// Item replies: entries at bytes 8, 12, 16, 20 and 24 give state, uid, money, itemid and
    /// count, in that order. The use, buy and query-item handlers share it.
    /// </summary>
    public JXPackage.ServerPackage HandleServerPackage(byte[] data)
    {
        JXPackage.ServerPackage serverPackage = new JXPackage.ServerPackage();
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 8;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.state = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.uid = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.money = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.itemid = (int)System.BitConverter.ToInt32(tempData, 0);

        pos += 4;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        serverPackage.count = (int)System.BitConverter.ToInt32(tempData, 0);
        return serverPackage;
    }
    
    /// <summary>
    /// The shop reply starts at entry 12, not 8: entry 12 locates the JSON length and entry 16 the
    /// JSON bytes. The text must be a JSON array, which becomes the static shopDada returned by
    /// GetShopData.
    /// </summary>
    public void HandleShopData(byte[] data)
    {
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 12;
        
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);

        Array.Copy(data, head, tempData, 0, 4);
        int strLen = (int)System.BitConverter.ToInt32(tempData, 0);

        pos = 16;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);

        CheckRange(data, head, strLen);
        byte[] tempStrData = new byte[strLen];
        Array.Copy(data, head, tempStrData, 0, strLen);

        string repeat = System.Text.Encoding.UTF8.GetString(tempStrData);
        // Every double quote becomes a single quote before LitJson parses the text, including any
        // quotes inside values.
        repeat = repeat.Replace("\"", @"'");
        var test = JsonMapper.ToObject<JsonData[]>(repeat);
        shopDada = test;
    }

    /// <summary>
    /// Entries 12 and 16 locate a JSON object with "GameLogin", "Game" and "Chat" arrays of ip and
    /// port pairs. Each array replaces the matching JXNetConfig list. CheckActivation then
    /// continues the startup flow, so login starts only after this reply is handled.
    /// </summary>
    public void HandleServerList(byte[] data)
    {
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 12;

        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);

        Array.Copy(data, head, tempData, 0, 4);
        int strLen = (int)System.BitConverter.ToInt32(tempData, 0);

        pos = 16;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);

        CheckRange(data, head, strLen);
        byte[] tempStrData = new byte[strLen];
        Array.Copy(data, head, tempStrData, 0, strLen);
        string repeat = System.Text.Encoding.UTF8.GetString(tempStrData);
        repeat = repeat.Replace("\"", @"'");
        JsonData test = JsonMapper.ToObject<JsonData>(repeat);
        // Serializing each section and parsing it again turns its array into a JsonData[] that can
        // be indexed.
        JsonData[] jdLoginServers = JsonMapper.ToObject<JsonData[]>(JsonMapper.ToJson(test["GameLogin"]).ToString());
        JsonData[] jdGameServers = JsonMapper.ToObject<JsonData[]>(JsonMapper.ToJson(test["Game"]).ToString());
        JsonData[] jdChatServers = JsonMapper.ToObject<JsonData[]>(JsonMapper.ToJson(test["Chat"]).ToString());

        //登录服务器
        JXNetConfig.LoginServers = new ServerIpPort[jdLoginServers.Length];
        for (int i = 0; i < jdLoginServers.Length; i++)
        {
            JsonData tempJd = jdLoginServers[i];
            ServerIpPort tempSIP = new ServerIpPort();
            tempSIP.serverIP = tempJd["ip"].ToString();
            // Ports are parsed from their string form. A non-numeric port throws and stops the
            // handler before CheckActivation runs.
            tempSIP.serverPort = int.Parse(tempJd["port"].ToString());
            JXNetConfig.LoginServers[i] = tempSIP;
        }
        //游戏服务器
        JXNetConfig.GameServers = new ServerIpPort[jdGameServers.Length];
        for (int i = 0; i < jdGameServers.Length; i++)
        {
            JsonData tempJd = jdGameServers[i];
            ServerIpPort tempSIP = new ServerIpPort();
            tempSIP.serverIP = tempJd["ip"].ToString();
            tempSIP.serverPort = int.Parse(tempJd["port"].ToString());
            JXNetConfig.GameServers[i] = tempSIP;
        }
        //聊天服务器
        JXNetConfig.ChatServers = new ServerIpPort[jdChatServers.Length];
        for (int i = 0; i < jdChatServers.Length; i++)
        {
            JsonData tempJd = jdChatServers[i];
            ServerIpPort tempSIP = new ServerIpPort();
            tempSIP.serverIP = tempJd["ip"].ToString();
            tempSIP.serverPort = int.Parse(tempJd["port"].ToString());
            JXNetConfig.ChatServers[i] = tempSIP;
        }
        CheckActivation();
    }

    /// <summary>
    /// The state is at entry 8. When it is 1, entries 12 and 16 locate a JSON array of items with
    /// "nub", "count" and "name", each converted to a RealItemInfo. Any other state passes an empty
    /// list, so ReceiveRealItems is called for every reply.
    /// </summary>
    public void HandleUserBonusItems(byte[] data)
	{
		byte[] tempData = new byte[4];
		
		int head = 0;
		int pos = 8;
		Array.Copy(data, pos, tempData, 0, 4);
		head = System.BitConverter.ToInt32(tempData, 0);
		Array.Copy(data, head, tempData, 0, 4);
		int state = System.BitConverter.ToInt32(tempData, 0);
		
		if(state == 1)
		{
			Array.Copy(data, 12, tempData, 0, 4);
			head = System.BitConverter.ToInt32(tempData, 0);
			Array.Copy(data, head, tempData, 0, 4);
			int strLen = System.BitConverter.ToInt32(tempData, 0);
			
			pos = 16;
			Array.Copy(data, pos, tempData, 0, 4);
			head = System.BitConverter.ToInt32(tempData, 0);
			
			CheckRange(data, head, strLen);
			byte[] tempStrData = new byte[strLen];
			Array.Copy(data, head, tempStrData, 0, strLen);
			
			string repeat = Encoding.UTF8.GetString(tempStrData);
			
			repeat = repeat.Replace("\"", @"'");
			var test = JsonMapper.ToObject<JsonData[]>(repeat);
			
			ArrayList bounsItems = new ArrayList();
			
			foreach(JsonData jd in test){
				RealItemInfo item = new RealItemInfo();
				item.nID = int.Parse(jd["nub"].ToString());
	            item.nNum = int.Parse(jd["count"].ToString());
				item.strName = jd["name"].ToString();
				bounsItems.Add(item);
			}
			Main.itemMgr.ReceiveRealItems(bounsItems);
		}
		else
		{
			ArrayList emptyItems = new ArrayList();
			Main.itemMgr.ReceiveRealItems(emptyItems);
		}
	}

    /// <summary>
    /// Same layout as HandleUserBonusItems, but it builds MailItemInfo from "nub" and "count" only
    /// and passes the list to ReceiveMailItems. States other than 1 also deliver an empty list.
    /// </summary>
    public void HandleUserItems(byte[] data)
    {
        byte[] tempData = new byte[4];

        int head = 0;
        int pos = 8;
        Array.Copy(data, pos, tempData, 0, 4);
        head = (int)System.BitConverter.ToInt32(tempData, 0);
        Array.Copy(data, head, tempData, 0, 4);
        int state = (int)System.BitConverter.ToInt32(tempData, 0);

        if (state == 1)
        {
            Array.Copy(data, 12, tempData, 0, 4);
            head = (int)System.BitConverter.ToInt32(tempData, 0);
            Array.Copy(data, head, tempData, 0, 4);
            int strLen = (int)System.BitConverter.ToInt32(tempData, 0);

            pos = 16;
            Array.Copy(data, pos, tempData, 0, 4);
            head = (int)System.BitConverter.ToInt32(tempData, 0);

            CheckRange(data, head, strLen);
            byte[] tempStrData = new byte[strLen];
            Array.Copy(data, head, tempStrData, 0, strLen);

            string repeat = Encoding.UTF8.GetString(tempStrData);
            
            repeat = repeat.Replace("\"", @"'");
		    var test = JsonMapper.ToObject<JsonData[]>(repeat);
            
            ArrayList mailItems = new ArrayList();

            foreach(JsonData jd in test){
                MailItemInfo item = new MailItemInfo();
                item.nID = int.Parse(jd["nub"].ToString());
                item.nNum = int.Parse(jd["count"].ToString());
                mailItems.Add(item);
            }
            Main.itemMgr.ReceiveMailItems(mailItems);
        }
        else
        {
            ArrayList emptyItems = new ArrayList();
            Main.itemMgr.ReceiveMailItems(emptyItems);
        }
    }

    /// <summary>
    /// Returns null until a shop reply has been handled.
    /// </summary>
    public JsonData[] GetShopData()
    {
        return shopDada;
    }

    /// <summary>
    /// On state 1 the item is granted locally, then announced on the chat server as a "bonusItem"
    /// message. The message carries the item name in quotes and the current scene's display name
    /// from MiniMapConfig. Other states are ignored.
    /// </summary>
    public void HandleServerBonus(byte[] data)
    {
        JXPackage.ServerBonus serverBonus = HandleServerBonux(data);
        if (serverBonus.state == 1)
        {
            Main.itemMgr.ObtainBonus(serverBonus.itemid, serverBonus.itemname, serverBonus.itemcount);
            string itemStr = " '" + serverBonus.itemname + "' ";
            string sceneStr = Main.sceneMgr.GetCurrSceneName();
            string showSceneStr = MiniMapConfig.GetChinaSceneName(sceneStr);
            SendChatBonusItemMessage(itemStr,showSceneStr);
        }
    }

    /// <summary>
    /// Recharge reply: state 1 updates userType and gold from the reply, and states 2 and 3 show
    /// errors. Other values do nothing.
    /// </summary>
    public void HandleRecharge(byte[] data)
    {
        JXPackage.ServerUserPackage serverUserPackage = HandleServerUserInfoPackage(data);
        switch (serverUserPackage.state)
        {
            case 1:
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-RechargeSuccess"), 2, 3.0f);
                userType = serverUserPackage.userType;
                Debug.Log("剩余金额:"+serverUserPackage.userMoney);
				Main.itemMgr.SetGold(serverUserPackage.userMoney);
                break;
            case 2:
                Debug.Log("用户名错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-UserInfoWrong"), 2, 3.0f);
                break;
            case 3:
                Debug.Log("激活码错误");
				FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badactkey"), 2, 3.0f);
                break;
        }
    }



    /// <summary>
    /// On success the saved account, password and key are replaced with empty strings and loginFlag
    /// is cleared, so the next CheckActivation opens the login window. Codes 2 to 6 and 9 show
    /// their prompts; others are ignored.
    /// </summary>
    public void HandleDeactivate(byte[] data)
    {
        JXPackage.ServerUserPackage serverUserPackage = HandleDeactivatePackage(data);
        switch (serverUserPackage.state)
        {
            case 1:
                Debug.Log("反激活成功");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-DeactiveSuccess"), 2, 3.0f);
                JXNetConfig.SaveUserInfo("", "", "");
                loginFlag = false;
                break;
            case 2:
                Debug.Log("用户名错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badusername"), 2, 3.0f);
                break;
            case 3:
                Debug.Log("激活码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badactkey"), 2, 3.0f);
                break;
            case 4:
                Debug.Log("密码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badpasswd"), 2, 3.0f);
                break;
            case 5:         //机器码错误
                Debug.Log("机器码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-DeactiveFail"), 2, 3.0f);
                break;
            case 6:
                Debug.Log("超过次数限制");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-DeactiveTime"), 2, 3.0f);
                break;
            case 9:
                Debug.Log("激活码已反激活");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-IsDeactive"), 2, 3.0f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reply to SendActivationAndReg. On success it saves the JXNetConfig credentials that the send
    /// step stored before sending and takes uid and userType. It then opens the lawful window, sets
    /// gold, logs into chat if needed, opens the enter-game UI and requests the user's items with
    /// GET_ITEMS.
    /// </summary>
    public void RegAndActivation(byte[] data)
    {
        JXPackage.ServerUserPackage serverUserPackage = HandleServerUserInfoPackageEx(data);
        switch (serverUserPackage.state)
        {
            case 1:
                Debug.Log("登陆激活成功");
                FightUIInterface.CloseDengLuNetWindow();
                JXNetConfig.SaveUserInfo(JXNetConfig.userAccount, JXNetConfig.userPass, JXNetConfig.activateKey);
				uid = serverUserPackage.uid;
				userType = serverUserPackage.userType;
                loginFlag = true;
				StartCoroutine(UserLawfulCountDown());
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-loginsuccess"), 2, 3.0f);
				Main.itemMgr.SetGold(serverUserPackage.userMoney);
                
                // The chat login sends the uid assigned just above, so it must come after that
                // assignment.
                if (!ChatSocket.Connected())
                {
                    StartCoroutine(SendChatLogin());
                }
                FightUIInterface.OpenEnterGame();
                GetUserShopItems();
                
                break;
            case 2:
                Debug.Log("GameTip-badusername");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badusername"), 2, 3.0f);
                break;
            case 3:
                Debug.Log("激活码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badactkey"), 2, 3.0f);
                break;
            case 4:
                Debug.Log("GameTip-badpasswd");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badpasswd"), 2, 3.0f);
                break;
            case 5:
                Debug.Log("GameTip-dupact");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-dupact"), 2, 3.0f);
                break;
            case 8:
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-keyused"), 2, 3.0f);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reply to SendLoginAndActivation, which CheckActivation starts at startup. Success does the
    /// same as RegAndActivation without the success prompt. Each failure code shows its message and
    /// reopens the login window. Codes without a case, such as 6, do nothing.
    /// </summary>
    public void LoginCheck(byte[] data)
    {
        JXPackage.ServerUserPackage serverUserPackage = HandleServerUserInfoPackageEx(data);
        switch (serverUserPackage.state)
        {
            case 1:
                Debug.Log("登录验证成功");
                JXNetConfig.SaveUserInfo(JXNetConfig.userAccount, JXNetConfig.userPass, JXNetConfig.activateKey);
				uid = serverUserPackage.uid;
				userType = serverUserPackage.userType;
				loginFlag = true;
				StartCoroutine(UserLawfulCountDown());
                FightUIInterface.CloseDengLuNetWindow();
				Main.itemMgr.SetGold(serverUserPackage.userMoney);
                
                if (!ChatSocket.Connected())
                {
                    StartCoroutine(SendChatLogin());
                }
                FightUIInterface.OpenEnterGame();
                GetUserShopItems();
                
                break;
            case 2:
                Debug.Log("GameTip-badusername");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badusername"), 2, 3.0f);
                FightUIInterface.OpenDengLuNetWindow();
                break;
            case 3:
                Debug.Log("激活码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badactkey"), 2, 3.0f);
                FightUIInterface.OpenDengLuNetWindow();
                break;
            case 4:
                Debug.Log("GameTip-badpasswd");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-badpasswd"), 2, 3.0f);
                FightUIInterface.OpenDengLuNetWindow();
                break;
            case 5:
                Debug.Log("GameTip-dupact");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-dupact"), 2, 3.0f);
                FightUIInterface.OpenDengLuNetWindow();
                break;
            case 7:
                Debug.Log("尚未激活");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-notActive"), 2, 3.0f);
                FightUIInterface.OpenDengLuNetWindow();
                break;
        }
    }
    /// <summary>
    /// State 1 confirms the use to the item manager with the server's itemid and count; state 0
    /// only logs.
    /// </summary>
    public void HandleUseItem(byte[] data)
    {
        JXPackage.ServerPackage serverPackage = HandleServerPackage(data);
        switch (serverPackage.state)
        {
            case 1:
                Debug.Log("物品使用成功！");
                Main.itemMgr.ResponseUseItem(serverPackage.itemid, serverPackage.count);
                break;
            case 0:
                Debug.Log("物品使用失败！");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// On success gold is set from the reply's money before the item manager records the purchase.
    /// </summary>
    public void HandleBuyItem(byte[] data)
    {
        JXPackage.ServerPackage serverPackage = HandleServerPackage(data);
        switch (serverPackage.state)
        {
            case 1:
                Debug.Log("购买物品成功!");
				Main.itemMgr.SetGold(serverPackage.money);
				Main.itemMgr.ResponseBuyItem(serverPackage.itemid, serverPackage.count);
                break;
            case 0:
                Debug.Log("购买物品失败!");
                break;
        }
    }

    /// <summary>
    /// Both 0 and 1 forward the server's itemid and count to ResponseCheckItem; the state itself is
    /// not passed on.
    /// </summary>
    public void HandleCheckUserItem(byte[] data)
    {
        JXPackage.ServerPackage serverPackage = HandleServerPackage(data);
        switch (serverPackage.state)
        {
            case 1:
                Debug.Log("拥有此物品！");
                Main.itemMgr.ResponseCheckItem(serverPackage.itemid, serverPackage.count);
                break;
            case 0:
                Debug.Log("不拥有此物品！");
                Main.itemMgr.ResponseCheckItem(serverPackage.itemid, serverPackage.count);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reply to SendUserCheck. Success refreshes uid and userType and opens the three-second lawful
    /// window that lets Update send a waiting item request. Codes 2 to 4 return to the main menu.
    /// </summary>
    public void HandleUserCheck(byte[] data)
    {
        JXPackage.ServerUserPackage serverPackage = HandleServerUserInfoPackage(data);
        switch (serverPackage.state)
        {
            case 1:		//检验成功
                Debug.Log("检验成功");
                uid = serverPackage.uid;
                userType = serverPackage.userType;
				StartCoroutine(UserLawfulCountDown());
                break;
            case 2:     //用户信息不存在
                Debug.Log("用户信息不存在");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-BadUsrCheck"), 2, 3.0f);
                Main.sceneMgr.LoadMainMenu(false);
				break;
            case 3:       //激活码错误
                Debug.Log("激活码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-BadUsrCheck"), 2, 3.0f);
                Main.sceneMgr.LoadMainMenu(false);
                break;
            case 4:		//密码错误
                Debug.Log("密码错误");
                FightUIInterface.ShowPromptText(Localization.Localize("GameTip-BadUsrCheck"), 2, 3.0f);
                Main.sceneMgr.LoadMainMenu(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Connects the chat socket to a server chosen by JXNetConfig.getServerInfo, yields once, then
    /// sends a "chatLogin" JSON carrying uid. ProcessJsonPackage handles the reply under
    /// "chatLogin".
    /// </summary>
    public System.Collections.IEnumerator SendChatLogin()
    {
        JsonData jd = new JsonData();
        jd["type"] = "chatLogin";
        jd["uid"] = uid;
        string strJson = jd.ToJson();
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.ChatServers);
        ChatSocket.ConnectServer(sip.serverIP, sip.serverPort);
        // Yielding the bool from Connected makes Unity resume the coroutine on the next frame; it
        // does not wait for the value to be true.
        yield return ChatSocket.Connected();
		ChatSocket.SendStringMessage(strJson);
    }
    /// <summary>
    /// Sends a "worldChat" JSON when the chat socket is up. Otherwise it keeps the text in
    /// unhandleMsg and starts a chat login, after which ProcessJsonPackage sends the text.
    /// </summary>
    public void SendChatMessage(string msg)
    {
        if (!ChatSocket.Connected())
        {
            unhandleMsg = msg;
            StartCoroutine(SendChatLogin());
        }
        else
        {
			JsonData jDSendPackage = new JsonData();
			jDSendPackage["type"] = "worldChat";	//协议类型
			jDSendPackage["userName"] = JXNetConfig.userNickname;	//此项无效，根据socket取得信息
			jDSendPackage["message"] = msg;		//发送聊天信息
            jDSendPackage["userType"] = userType;

			string sendStr = jDSendPackage.ToJson();
			ChatSocket.SendStringMessage(sendStr);
        }
    }
    //发送获得神奇宝物消息
    public void SendChatBonusItemMessage(string msg,string sceneName)
    {
        // When the chat socket is down, msg takes the same pending slot that SendChatMessage uses,
        // and a chat login starts.
        if (!ChatSocket.Connected())
        {
            unhandleMsg = msg;
            StartCoroutine(SendChatLogin());
        }
        else
        {
            //当发送物品时把物品所属场景传过去
            JsonData jDSendPackage = new JsonData();
            jDSendPackage["type"] = "bonusItem";	//协议类型
            jDSendPackage["userName"] = JXNetConfig.userNickname;	//此项无效，根据socket取得信息
            jDSendPackage["message"] = msg;		//发送聊天信息
            jDSendPackage["userType"] = userType;
            // The bonusItem case of ProcessJsonPackage reads this sceneName into bounsSceneName
            // for the prompt.
            jDSendPackage["sceneName"] = sceneName;

            string sendStr = jDSendPackage.ToJson();
            ChatSocket.SendStringMessage(sendStr);
        }
    }
    /// <summary>
    /// Sends a JSON "login" request with name and password to a login server. ProcessJsonPackage
    /// handles the reply in its "login" case.
    /// </summary>
    public System.Collections.IEnumerator SendLoginMessage(string usrName, string usrPass)
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.LoginServers);
        JXSocket.GetInstance().ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JsonData jd = new JsonData();
        jd["type"] = "login";
        jd["data"] = new JsonData();
        jd["data"]["userName"] = usrName;
        jd["data"]["userPass"] = usrPass;
        string strJson = jd.ToJson();
        GameSocket.SendStringMessage(strJson);
    }

    /// <summary>
    /// Inside the lawful window the use request goes out at once. Otherwise it becomes the single
    /// waitMsg, replacing any earlier one, sendFlag is set and a user check goes out with the saved
    /// credentials. Update sends the request after HandleUserCheck succeeds.
    /// </summary>
    public void UseItem(uint itemID, uint count)
    {
        if (userIsLawful)
        {
            StartCoroutine(SendItemMessage(itemID, count, USE_ITEM));
        }
        else
        {
            WaitMessage wm = new WaitMessage();
            JXPackage.UseItemPackage ui = new JXPackage.UseItemPackage(itemID, count, uid);
            wm.data = ui;
            wm.type = USE_ITEM;
            waitMsg = wm;
            sendFlag = true;
            string tempUsrAcount = JXNetConfig.userAccount;
            string tempUsrPass = JXNetConfig.userPass;
            string tempActKey = JXNetConfig.activateKey;
            StartCoroutine(SendUserCheck(tempUsrAcount, tempUsrPass, tempActKey));
        }
    }

	/// <summary>
	/// Same deferral as UseItem, for a QUERY_ITEM request that HandleCheckUserItem answers.
	/// </summary>
	public void CheckItem(uint itemID, uint count)
	{
		if (userIsLawful)
		{
			StartCoroutine(SendItemMessage(itemID, count, QUERY_ITEM));
		}
		else
		{
			WaitMessage wm = new WaitMessage();
			JXPackage.UseItemPackage ui = new JXPackage.UseItemPackage(itemID, count, uid);
			wm.data = ui;
			wm.type = QUERY_ITEM;
			waitMsg = wm;
			sendFlag = true;
			string tempUsrAcount = JXNetConfig.userAccount;
			string tempUsrPass = JXNetConfig.userPass;
			string tempActKey = JXNetConfig.activateKey;
			StartCoroutine(SendUserCheck(tempUsrAcount, tempUsrPass, tempActKey));
		}
	}

    public void TryGetBonus()
    {
        // The reply arrives as BONUS_ITEM and is handled by HandleServerBonus.
        StartCoroutine(RequestBonus());
    }
    public void BuyItem(uint itemID, uint count)
    {
        // Sent at once whatever userIsLawful is; HandleBuyItem handles the reply.
        StartCoroutine(SendItemMessage(itemID, count, BUY_ITEM));
    }

    /// <summary>
    /// Connects to a game server, yields a frame, then sends a BONUS_ITEM package carrying uid.
    /// GenerateBuffer fills posBuffer and dataBuffer, and SendObjMessageEx sends both with the type
    /// code.
    /// </summary>
    public System.Collections.IEnumerator RequestBonus()
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.GameServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.BonusItemPackage bip = new JXPackage.BonusItemPackage(uid);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, 3);
        bip.GenerateBuffer(BONUS_ITEM, seq);
        GameSocket.SendObjMessageEx(BONUS_ITEM, bip.posBuffer, bip.dataBuffer);
    }

    /// <summary>
    /// Shared sender for use, query and buy requests. msgType sets the package tag, and the reply
    /// returns with that type, which picks its handler.
    /// </summary>
    public System.Collections.IEnumerator SendItemMessage(uint itemid, uint count, int msgType)
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.GameServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.UseItemPackage uip = new JXPackage.UseItemPackage(itemid, count, uid);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, 5);
        uip.GenerateBuffer(msgType, seq);
        GameSocket.SendObjMessageEx(msgType, uip.posBuffer, uip.dataBuffer);
    }

    public void GetShopItemsFromServer()
    {
        // The reply is stored by HandleShopData and read back with GetShopData.
        StartCoroutine(QueryShopMessage());
    }

    /// <summary>
    /// The shop query carries no item or user data, so the package is built with zeros.
    /// </summary>
    public System.Collections.IEnumerator QueryShopMessage()
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.GameServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.UseItemPackage uip = new JXPackage.UseItemPackage(0, 0, 0);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, 5);
        uip.GenerateBuffer(QUERY_SHOP, seq);
        GameSocket.SendObjMessageEx(QUERY_SHOP, uip.posBuffer, uip.dataBuffer);
    }

    public void GetServersFromServer()
    {
        StartCoroutine(QueryServers());
    }
    /// <summary>
    /// Connects to the fixed JXNetConfig.ipServer and portServer instead of a listed server. Its
    /// reply fills the lists that the other requests choose from.
    /// </summary>
    public System.Collections.IEnumerator QueryServers()
    {
        GameSocket.ConnectServer(JXNetConfig.ipServer, JXNetConfig.portServer);
        yield return GameSocket.Connected();
        JXPackage.UseItemPackage uip = new JXPackage.UseItemPackage(0, 0, 0);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, 5);
        uip.GenerateBuffer(GET_SERVERS, seq);
        GameSocket.SendObjMessageEx(GET_SERVERS, uip.posBuffer, uip.dataBuffer);
    }

	public void GetUserBonusItems()
	{
		StartCoroutine(QueryUserBonusItems());
	}
	/// <summary>
	/// Requests the user's bonus items; HandleUserBonusItems handles the reply.
	/// </summary>
	private System.Collections.IEnumerator QueryUserBonusItems()
	{
		ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.GameServers);
		GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
		yield return GameSocket.Connected();
		JXPackage.GetItemPackage uip = new JXPackage.GetItemPackage(uid);
		int[] seq = JXNetUtils.BuildRandomSeqence(1, 3);
		uip.GenerateBuffer(GET_BONUS_ITEMS, seq);
		GameSocket.SendObjMessageEx(GET_BONUS_ITEMS, uip.posBuffer, uip.dataBuffer);
	}
	
    public void GetUserShopItems()
    {
        StartCoroutine(QueryUserItems());
    }
    /// <summary>
    /// Requests the user's stored items after login; HandleUserItems handles the reply.
    /// </summary>
    private System.Collections.IEnumerator QueryUserItems()
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.GameServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.GetItemPackage uip = new JXPackage.GetItemPackage(uid);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, 3);
        uip.GenerateBuffer(GET_ITEMS, seq);
        GameSocket.SendObjMessageEx(GET_ITEMS, uip.posBuffer, uip.dataBuffer);
    }

    /// <summary>
    /// Stores the credentials in JXNetConfig before sending, so RegAndActivation can save them when
    /// the reply succeeds. The second sequence argument is GET_SERVERS, which is 12.
    /// </summary>
    public System.Collections.IEnumerator SendActivationAndReg(string uName, string uPass, string acKey)
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.LoginServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.ActivationAndReg rna = new JXPackage.ActivationAndReg(uName, uPass, acKey, 0, uid);
        JXNetConfig.userAccount = uName;
        JXNetConfig.userPass = uPass;
        JXNetConfig.activateKey = acKey;
        int[] seq = JXNetUtils.BuildRandomSeqence(1, GET_SERVERS);
        rna.GenerateBuffer(REG_ACTIVATE, seq);
        GameSocket.SendObjMessageEx(REG_ACTIVATE, rna.posBuffer, rna.dataBuffer);
    }

    public void DeactiveGame()
    {
        // Uses the credentials currently held in JXNetConfig; DeactiveGameByUsr takes them as
        // arguments instead.
        StartCoroutine(SendDeactivation(JXNetConfig.userAccount, JXNetConfig.userPass, JXNetConfig.activateKey));
    }

    public void DeactiveGameByUsr(string userAccount, string usrPass, string acKey)
    {
        StartCoroutine(SendDeactivation(userAccount, usrPass, acKey));
    }
    /// <summary>
    /// Sends REG_DEACTIVATE for the given credentials without storing them; HandleDeactivate
    /// handles the reply.
    /// </summary>
    public System.Collections.IEnumerator SendDeactivation(string uName, string uPass, string acKey)
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.LoginServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.ActivationAndReg rna = new JXPackage.ActivationAndReg(uName, uPass, acKey, 0, uid);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, GET_SERVERS);
        rna.GenerateBuffer(REG_DEACTIVATE, seq);
        GameSocket.SendObjMessageEx(REG_DEACTIVATE, rna.posBuffer, rna.dataBuffer);
    }

    public void ConnectServer(JXSocket socket, string ip, int port)
    {
        // Connects only; nothing is sent and no waiting is done.
        socket.ConnectServer(ip, port);
    }

    /// <summary>
    /// Same as SendActivationAndReg but tagged LOGIN_VERIFY, so LoginCheck handles the reply.
    /// </summary>
    public System.Collections.IEnumerator SendLoginAndActivation(string uName, string uPass, string acKey)
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.LoginServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.ActivationAndReg rna = new JXPackage.ActivationAndReg(uName, uPass, acKey, 0, uid);
        JXNetConfig.userAccount = uName;
        JXNetConfig.userPass = uPass;
        JXNetConfig.activateKey = acKey;
        int[] seq = JXNetUtils.BuildRandomSeqence(1, GET_SERVERS);
        rna.GenerateBuffer(LOGIN_VERIFY, seq);
        GameSocket.SendObjMessageEx(LOGIN_VERIFY, rna.posBuffer, rna.dataBuffer);
    }
    
    //登录验证激活
    public void UsrCheck()
    {
        StartCoroutine(SendUserCheck(JXNetConfig.userAccount, JXNetConfig.userPass, JXNetConfig.activateKey));
    }

    /// <summary>
    /// Sends USER_CHECK without changing the stored credentials, and HandleUserCheck answers it.
    /// UseItem and CheckItem rely on it to open the lawful window.
    /// </summary>
    public System.Collections.IEnumerator SendUserCheck(string uName, string uPass, string acKey)
    {
        ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.LoginServers);
        GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
        yield return GameSocket.Connected();
        JXPackage.ActivationAndReg rna = new JXPackage.ActivationAndReg(uName, uPass, acKey, 0, uid);
        int[] seq = JXNetUtils.BuildRandomSeqence(1, GET_SERVERS);
        rna.GenerateBuffer(USER_CHECK, seq);
        GameSocket.SendObjMessageEx(USER_CHECK, rna.posBuffer, rna.dataBuffer);
    }

    //充值
    public void GameRecharge(string accountActivateKey)
    {
        // Takes the static uid at the moment of the call.
        StartCoroutine(SendAccountActivation(accountActivateKey, uid));
    }

    public System.Collections.IEnumerator SendAccountActivation(string accountActivateKey, int userId)
    {
        // A uid of 0 sends nothing. Otherwise a SECOND_ACTIVATE package with uid and key goes to a
        // login server, and HandleRecharge answers it.
        if (userId != 0)
        {
            ServerIpPort sip = JXNetConfig.getServerInfo(JXNetConfig.LoginServers);
            GameSocket.ConnectServer(sip.serverIP, sip.serverPort);
            yield return GameSocket.Connected();
            JXPackage.SecondActivationPackage saa = new JXPackage.SecondActivationPackage(userId, accountActivateKey);
            int[] seq = JXNetUtils.BuildRandomSeqence(1, 5);
            saa.GenerateBuffer(SECOND_ACTIVATE, seq);
            GameSocket.SendObjMessageEx(SECOND_ACTIVATE, saa.posBuffer, saa.dataBuffer);
        }
    }

    /// <summary>
    /// Several instances can run at once. Whichever finishes first sets userIsLawful false, so the
    /// window ends three seconds after the earliest running start.
    /// </summary>
    public System.Collections.IEnumerator UserLawfulCountDown()
    {
        userIsLawful = true;
        yield return new WaitForSeconds(3f);
        userIsLawful = false;
    }
}
