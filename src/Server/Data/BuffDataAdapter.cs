/*
 * Pairs a BufferData record with an icon string that is set separately from the record.
 */
using Server.Tools;
using ProtoBuf;

namespace Server.Data
{
    public class BuffDataAdapter
    {
        public BufferData source;
        private string m_Icon;
        public BuffDataAdapter(BufferData data)
        {
            this.Update(data);
        }
        /// <summary>
        /// Replaces the wrapped record and leaves m_Icon alone, so an icon assigned earlier
        /// survives refreshes; the constructor uses this same path.
        /// </summary>
        public void Update(BufferData data)
        {
            source = data;
        }
        public string Icon
        {
            get { return m_Icon; }
            set { m_Icon = value;}
        }
    }
}
