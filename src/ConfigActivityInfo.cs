/// <summary>
/// A daily activity of the config: its ID, name and time slots ("HH:MM-HH:MM" joined by '|').
/// </summary>
public class ConfigActivityInfo
{
    public int ID;
    public string Name, Date;
}
