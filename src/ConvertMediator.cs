/// <summary>
/// The exchange panel's mediator: the guide's step it shows (-1 none).
/// </summary>
public class ConvertMediator
{
    public int HelpStep = -1;

    public void ShowHelpAnim(int step, int param)
    {
        HelpStep = step;
    }
}
