using AldaRix.GameEngine.SilverLight;

/// <summary>
/// A list entry of the exchange categories' plate.
/// </summary>
public class LianluEquipItem : UserControl
{
}
