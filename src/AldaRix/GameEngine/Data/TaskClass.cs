namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// The classes of task (TaskVO.TaskClass).
    /// </summary>
    public static class TaskClass
    {
        public const int TASK_MAIN = 0;
        public const int TASK_DAILY = 1;
        public const int TASK_MAGIC = 2;
    }
}
