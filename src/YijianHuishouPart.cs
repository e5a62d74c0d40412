/// <summary>
/// One-click recycling: the equipment in the bag that it would recycle.
/// </summary>
public class YijianHuishouPart : YijianPart
{
}
