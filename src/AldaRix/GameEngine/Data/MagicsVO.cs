namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// A skill or magic of Config/Magics.xml.
    /// </summary>
    public class MagicsVO
    {
        public int ID;
        public string Name;

        /// <summary>
        /// The base occupation that learns it.
        /// </summary>
        public int ToOcuupation;

        /// <summary>
        /// How far it reaches, in map units.
        /// </summary>
        public int AttackDistance;

        /// <summary>
        /// 1: needs a weapon in hand.
        /// </summary>
        public int UseType;

        /// <summary>
        /// Whom it is aimed at: 1 and 2 nobody, 3 an enemy, 4 the locked target.
        /// </summary>
        public int TargetType;

        /// <summary>
        /// How the hit shows: 1 and 2 an effect on the target or point, 3 a magic.
        /// </summary>
        public int MagicType;

        /// <summary>
        /// Above 0: its lasting effect is laid on the map, not on the sprite.
        /// </summary>
        public int DelayDecoToMap;

        /// <summary>
        /// How long its lasting effect holds, in seconds by skill level ("3,5,8"), and the colour
        /// name that tints the sprite meanwhile.
        /// </summary>
        public string MagicTime;
        public string MagicColor;

        /// <summary>
        /// The decorations shown while it lasts and on the target.
        /// </summary>
        public int DelayDecoration;
        public int TargetDecoration;

        /// <summary>
        /// Its cooldown and the shared cooldown it starts, in ms.
        /// </summary>
        public int CDTime;
        public int PubCDTime;

        /// <summary>
        /// The magic a cast takes.
        /// </summary>
        public int NeedMagicV;
    }
}
