namespace Server.Data
{
    /// <summary>
    /// The activities whose awards are fetched with CMD_SPR_FETCHACTIVITYAWARD.
    /// </summary>
    public enum ActivityTypes
    {
        eActivity_JieRiDaLiBao = 9,
    }
}
