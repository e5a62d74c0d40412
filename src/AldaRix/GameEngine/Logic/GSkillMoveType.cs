namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// How a skill moves its caster: not at all, turning in place, or along a line.
    /// </summary>
    public enum GSkillMoveType
    {
        None = 0,
        Rotate,
        Line,
    }
}
