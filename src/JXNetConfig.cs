using UnityEngine;

/// <summary>
/// Server addresses and the saved account. The server-list server is read from setting.ini
/// ([Server] IP and Port); the other servers come from its list. Account, password and key are
/// kept in PlayerPrefs and are empty until a login succeeds.
/// </summary>
public static class JXNetConfig
{
    public static string ipServer = "127.0.0.1";
    public static int portServer = 0;

    public static string userAccount = string.Empty;
    public static string userPass = string.Empty;
    public static string activateKey = string.Empty;
    public static string userNickname = string.Empty;

    public static ServerIpPort[] LoginServers;
    public static ServerIpPort[] GameServers;
    public static ServerIpPort[] ChatServers;

    public static void Init()
    {
        IniHelper ini = new IniHelper(Application.dataPath + "/setting.ini");
        ipServer = ini.IniReadValue("Server", "IP");
        if (!int.TryParse(ini.IniReadValue("Server", "Port"), out portServer))
        {
            portServer = 0;
        }
        userAccount = PlayerPrefs.GetString("userAccount", string.Empty);
        userPass = PlayerPrefs.GetString("userPass", string.Empty);
        activateKey = PlayerPrefs.GetString("activateKey", string.Empty);
        userNickname = string.Empty;
        LoginServers = null;
        GameServers = null;
        ChatServers = null;
    }

    public static void SaveUserInfo(string account, string pass, string key)
    {
        userAccount = account;
        userPass = pass;
        activateKey = key;
        PlayerPrefs.SetString("userAccount", account);
        PlayerPrefs.SetString("userPass", pass);
        PlayerPrefs.SetString("activateKey", key);
    }

    /// <summary>
    /// The first server of a list; the server-list server while no list has arrived.
    /// </summary>
    public static ServerIpPort getServerInfo(ServerIpPort[] servers)
    {
        if (servers == null || servers.Length == 0)
        {
            ServerIpPort sip = new ServerIpPort();
            sip.serverIP = ipServer;
            sip.serverPort = portServer;
            return sip;
        }
        return servers[0];
    }
}
