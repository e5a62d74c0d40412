namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The activities that have a red dot (ActivityTipManager ids).
    /// </summary>
    public enum ActivityListEnum
    {
        SevenDayDay1 = 14001,
        SevenDayDay2,
        SevenDayDay3,
        SevenDayDay4,
        SevenDayDay5,
        SevenDayDay6,
        SevenDayDay7,
    }
}
