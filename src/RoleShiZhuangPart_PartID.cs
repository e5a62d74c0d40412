/// <summary>
/// The panels of the role's looks window (None before any is shown).
/// </summary>
public enum RoleShiZhuangPart_PartID
{
    None,
    GamePayerRolePart_ChiBang,
}
