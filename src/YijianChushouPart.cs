/// <summary>
/// One-click selling: the equipment in the bag that it would sell.
/// </summary>
public class YijianChushouPart : YijianPart
{
}
