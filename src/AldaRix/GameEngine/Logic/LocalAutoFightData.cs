namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The player's auto-fight settings and whether it is running.
    /// </summary>
    public class LocalAutoFightData
    {
        /// <summary>
        /// Auto-fight is running.
        /// </summary>
        public bool Fighting;

        /// <summary>
        /// The player has turned auto fight on: it starts again after a walk or a skipped story.
        /// </summary>
        public bool IsStartAutoFight;

        /// <summary>
        /// How far (in grids) targets are sought; 8 or less casts straight at the locked one.
        /// </summary>
        public int FightRadius;

        /// <summary>
        /// Below LifeLessThanX percent of life (when LifeLessThanXDo), leave with scroll LifeLessThanXAutoUse
        /// (0 the town scroll, 1 the other); the same for mana.
        /// </summary>
        public bool LifeLessThanXDo;
        public int LifeLessThanX;
        public int LifeLessThanXAutoUse;
        public bool MagicLessThanXDo;
        public int MagicLessThanX;
        public int MagicLessThanXAutoUse;

        /// <summary>
        /// Go back to town when the life or mana potions run out.
        /// </summary>
        public bool AutoGoBackWhenNoLifeDrugs;
        public bool AutoGoBackWhenNoMagicDrugs;

        /// <summary>
        /// Pick up dropped equipment (goods categories 0 to 30) and other things while fighting.
        /// </summary>
        public bool AutoGetEquips;
        public bool AutoGetThings;

        /// <summary>
        /// The pickup filter: white, green, blue and purple equipment, gems, feathers, potions,
        /// gold, ticket materials and other things; AutoPickThingFlags holds them as bits.
        /// </summary>
        public bool Color_Bai, Color_Lv, Color_Lan, Color_Zi, BaoShi, YuMao, YaoPin, JinBi, MenPiaoCaiLiao, QiTaDaoJu;
        public int AutoPickThingFlags;

        /// <summary>
        /// The skill auto fight casts (also the scene's default skill).
        /// </summary>
        public int SkillID;

        /// <summary>
        /// Summon the guardian beast, revive on the spot (it costs diamonds), strike back when
        /// attacked, buy potions when they run short, and leave the big bosses alone.
        /// </summary>
        public bool AutoZhaohuanShenshou;
        public bool AutoRealive;
        public bool AutoAntiAttack;
        public bool AutoGrugNoneEnough;
        public bool DontAttackBigBoss;
    }
}
