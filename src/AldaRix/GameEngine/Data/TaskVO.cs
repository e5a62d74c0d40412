namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// A task of Config/Tasks.xml: its class, the NPC it is handed in at, the level it needs and
    /// the two counts that complete it.
    /// </summary>
    public class TaskVO
    {
        public int ID;
        public string Title;
        public int TaskClass;
        public int DestNPC;
        public int LimitLevel;
        public int TargetNum1;
        public int TargetNum2;
    }
}
