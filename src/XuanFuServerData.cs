using System.Collections.Generic;

/// <summary>
/// The server list of the login: every server, the recommended one and the one chosen last.
/// </summary>
public class XuanFuServerData
{
    public List<ServerInfoVO> ServerInfos = new List<ServerInfoVO>();
    public ServerInfoVO RecommendServer;
    public ServerInfoVO LastServer;
}
