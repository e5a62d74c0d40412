namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Indexes into a role's common-use int parameters.
    /// </summary>
    public enum RoleCommonUseIntParamsIndexs
    {
        ChengJiuLevel = 0,
        JingMaiLevel,
        WuXueLevel,
        ShengWangLevel,
        TianDiJingYuan,
    }
}
