/// <summary>
/// The screens the character sheet leads to; the sheet raises ID -2 with one of these as IDType.
/// </summary>
public enum FUNCTION_TYPE
{
    ZADAN,
    StrengthenStarUp,
    SHOP,
    M_HORSE,
    MUDUIHUAN,
    ACHIEVEMENT,
    Arena,
    Spirit,
}
