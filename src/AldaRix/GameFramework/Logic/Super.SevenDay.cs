namespace AldaRix.GameFramework.Logic
{
    public static partial class Super
    {
        /// <summary>
        /// Shows the waiting sign with no text.
        /// </summary>
        public static void ShowNetWaiting()
        {
            ShowNetWaiting(null);
        }
    }
}
