/// <summary>
/// The mediator of the picture of which occupation beats which: the guide's step it shows (-1 none).
/// </summary>
public class OccupationRestraintPicMediator
{
    public int HelpStep = -1;

    public void ShowHelpAnim(int step, int param)
    {
        HelpStep = step;
    }
}
