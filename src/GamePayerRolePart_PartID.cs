/// <summary>
/// The pages of the character sheet.
/// </summary>
public enum GamePayerRolePart_PartID
{
    GamePayerRolePart_XingHun,
}
