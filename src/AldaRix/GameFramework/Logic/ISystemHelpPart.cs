namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// A part that the guide (the system help) can lead the player through: DoAction plays the
    /// guide's step on it.
    /// </summary>
    public interface ISystemHelpPart
    {
        object DoAction(int id, int param);
    }
}
