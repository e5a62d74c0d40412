/// <summary>
/// How an NPC's sale window sells: PayerSalle, the player buys from the NPC.
/// </summary>
public enum WindowSaleType
{
    PayerSalle,
}
