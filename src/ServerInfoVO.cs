/// <summary>
/// One server of the server list. nStatus: 1 recommended, 4 in maintenance, 6 hidden.
/// </summary>
public class ServerInfoVO
{
    public int nServerOrder;
    public int nServerID;
    public int nOnlineNum;
    public string strServerName;
    public string strStartTime;
    public int nStatus;
    public string strURL;
    public int nServerPort;
    public string strMaintainTxt;
    public int chargeUrl;
    public string strMaintainStarTime;
    public string strMaintainTerminalTime;
    public int mWLState;
}
