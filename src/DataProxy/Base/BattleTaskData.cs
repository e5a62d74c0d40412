namespace DataProxy.Base
{
    /// <summary>
    /// A battle daily task of Config/BattleTask.xml: TargetType 0 is killing the monster of the
    /// role's side (TargetID "side1|side2") TargetNum times.
    /// </summary>
    public class BattleTaskData
    {
        public string Title, Description, TargetID;
        public int TargetType, TargetNum;
    }
}
