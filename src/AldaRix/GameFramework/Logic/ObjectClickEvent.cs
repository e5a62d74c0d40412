namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// A click that picked something on the screen while a cursor mode waits; Tag holds the
    /// ClickGetThingEventArgs.
    /// </summary>
    public class ObjectClickEvent
    {
        public object Tag;
    }
}
