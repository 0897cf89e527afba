namespace Game.Network.Protocol
{
    /// <summary>
    /// The nested profile message of PlayerLoginResponse.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    internal interface IProfileData
    {
    }
}
