namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// A kind of goods of Config/Goods.xml.
    /// </summary>
    public class GoodVO
    {
        public string Title;
        public int ID;

        /// <summary>
        /// The name of the goods' image: its id.
        /// </summary>
        public string IconCode { get { return ID.ToString(); } }

        /// <summary>
        /// 0 to 30 are equipment.
        /// </summary>
        public int Categoriy;

        /// <summary>
        /// The rebirth count and level needed to use it, and the base occupation (-1 any).
        /// </summary>
        public int ToZhuanSheng;
        public int ToLevel;
        public int ToOccupation;

        /// <summary>
        /// Its cooldown after a use, in ms.
        /// </summary>
        public int CDTime;

        /// <summary>
        /// The 3D model worn with it; empty for goods that change no look.
        /// </summary>
        public string ResName;

        /// <summary>
        /// The effect shown on the model of the goods (Resources "Effect/"), and a pet's height above the ground.
        /// </summary>
        public string Effect;
        public int PetHigh;
        /// <summary>
        /// The grade of its set.
        /// </summary>
        public int SuitID;
    }
}
