namespace Game.Network.Protocol
{
    /// <summary>
    /// One entry of PlayerLoginResponse.Servers.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    internal class ServerInfo
    {
    }
}
