namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// A part that the guide (the system help) can lead the player through.
    /// </summary>
    public interface ISystemHelpPart
    {
    }
}
