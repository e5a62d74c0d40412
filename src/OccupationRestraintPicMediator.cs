/// <summary>
/// The mediator of the picture of which occupation beats which: the guide points into the panel at a step.
/// </summary>
public class OccupationRestraintPicMediator
{
    /// <summary>
    /// The step the guide points at (-1 none), and how many times it shows.
    /// </summary>
    public int HelpStep = -1, HelpTimes;

    public void ShowHelpAnim(int step, int param)
    {
        HelpStep = step;
        HelpTimes = param;
    }
}
