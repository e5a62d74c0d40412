/*
 * Declares a protobuf-net contract class whose five public fields are serialized under tags one to
 * five.
 */
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class meirizaixianDate
    {
        /// <summary>
        /// Fields are matched on the wire by tag number, so changing a tag breaks reading
        /// previously serialized data.
        /// </summary>
        [ProtoMember(1)]
        public int ID;

        [ProtoMember(2)]
        public string m_LblPrompt;

        [ProtoMember(3)]
        public string m_LblShowTime;

        [ProtoMember(4)]
        public string m_strShowGoods;

        [ProtoMember(5)]
        public int state;
    }
}
