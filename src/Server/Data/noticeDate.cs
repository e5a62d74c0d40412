/*
 * Holds one protobuf-serialized notice. Every field, including times, flags and sort keys, is
 * stored as text, so readers must parse those values themselves.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using Server;
using ProtoBuf;
namespace Server.Data
{
    [ProtoContract]
    public class noticeDate
    {
        /// <summary>
        /// Tags 1 to 8 fix each field's wire identity, so declarations can move but numbers must
        /// stay.
        /// </summary>
        [ProtoMember(1)]
        public string type;
         [ProtoMember(2)]
        public string title; 
         [ProtoMember(3)]
        public string content; 
         [ProtoMember(4)]
        public string startTime; 
        [ProtoMember(5)]
        public string endTime; 
         [ProtoMember(6)]
        public string isNew;
         [ProtoMember(7)]
        public string sort; 
        [ProtoMember(8)]
        public string Psort; 
    }
    
}
