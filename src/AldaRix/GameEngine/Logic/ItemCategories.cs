namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Goods categories (Goods.xml Categoriy); the worn ones share the numbers of BodyParts.
    /// </summary>
    public enum ItemCategories
    {
        Weapon = 11,
        Helm = 12,
        Armor = 13,
        Hand = 14,
        Foot = 15,
        God = 20,
        ShouHuChong = 21,
    }

    /// <summary>
    /// The worn body parts, Weapon to Foot in one run of numbers.
    /// </summary>
    public enum BodyParts
    {
        Weapon = ItemCategories.Weapon,
        Helm,
        Armor,
        Hand,
        Foot,
    }

    /// <summary>
    /// The parts of a role model whose goods add effects, after Part_Start up to Part_Weapon.
    /// </summary>
    public enum BodyPartID
    {
        Part_Start,
        Part_God,
        Part_Armor,
        Part_Weapon,
    }
}
