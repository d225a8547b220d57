/// <summary>
/// One server address from the server list.
/// </summary>
public class ServerIpPort
{
    public string serverIP;
    public int serverPort;
}
