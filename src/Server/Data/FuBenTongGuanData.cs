using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// A dungeon's clear result, as the server sends it; the story's clear effect passes it on.
    /// </summary>
    [ProtoContract]
    public class FuBenTongGuanData
    {
    }
}
