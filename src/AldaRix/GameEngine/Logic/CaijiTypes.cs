namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// How a gathering is measured.
    /// </summary>
    public enum CaijiTypes
    {
        ByLife,
    }
}
